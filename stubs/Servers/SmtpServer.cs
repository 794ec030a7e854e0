/*
 * Stand-in for the mail server (smtp.gmail.com), which can't be reached here. A small SMTP server
 * that offers STARTTLS with the given certificate, then AUTH LOGIN or PLAIN (it takes any user and
 * password), and writes each message it receives into a folder as one .eml file.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace Servers
{
    public class SmtpServer : LoopbackServer
    {
        readonly string mailFolder;
        readonly X509Certificate2 certificate;
        int received;

        /// <summary>Listens on 127.0.0.1; port 0 takes a free port.</summary>
        public SmtpServer(string mailFolder, X509Certificate2 certificate, int port = 0)
        {
            this.mailFolder = mailFolder;
            this.certificate = certificate;
            Directory.CreateDirectory(mailFolder);
            Listen(port);
        }

        protected override void Serve(TcpClient client)
        {
            using (client)
            {
                Stream stream = client.GetStream();
                try
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    bool secure = false, authenticated = false;
                    string from = null, line;
                    writer.WriteLine("220 localhost ESMTP stand-in");
                    while ((line = reader.ReadLine()) != null)
                    {
                        var verb = line.Split(' ')[0].ToUpperInvariant();
                        if (verb == "EHLO")
                        {
                            writer.WriteLine("250-localhost");
                            writer.WriteLine(secure ? "250-AUTH LOGIN PLAIN" : "250-STARTTLS");
                            writer.WriteLine("250 8BITMIME");
                        }
                        else if (verb == "HELO" || verb == "NOOP" || verb == "RSET") writer.WriteLine("250 OK");
                        else if (verb == "STARTTLS" && !secure)
                        {
                            writer.WriteLine("220 Ready to start TLS");
                            var ssl = new SslStream(stream);
                            ssl.AuthenticateAsServer(certificate);
                            stream = ssl;
                            reader = new StreamReader(stream, Encoding.ASCII);
                            writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                            secure = true;
                        }
                        else if (verb == "AUTH" && !secure) writer.WriteLine("530 Must issue a STARTTLS command first");
                        else if (verb == "AUTH")
                        {
                            var words = line.Split(' ');
                            var mechanism = words.Length > 1 ? words[1].ToUpperInvariant() : "";
                            if (mechanism == "LOGIN")
                            {
                                writer.WriteLine("334 VXNlcm5hbWU6"); // Username:
                                reader.ReadLine();
                                writer.WriteLine("334 UGFzc3dvcmQ6"); // Password:
                                reader.ReadLine();
                            }
                            else if (mechanism == "PLAIN" && words.Length < 3)
                            {
                                writer.WriteLine("334 ");
                                reader.ReadLine();
                            }
                            else if (mechanism != "PLAIN")
                            {
                                writer.WriteLine("504 Unrecognized authentication type");
                                continue;
                            }
                            authenticated = true;
                            writer.WriteLine("235 Accepted");
                        }
                        else if (verb == "MAIL" && !authenticated) writer.WriteLine("530 Authentication Required");
                        else if (verb == "MAIL")
                        {
                            from = line;
                            writer.WriteLine("250 OK");
                        }
                        else if (verb == "RCPT") writer.WriteLine(from == null ? "503 Need MAIL command" : "250 OK");
                        else if (verb == "DATA" && from != null)
                        {
                            // DATA is taken as soon as MAIL has been given, even when no RCPT
                            // came, and recipient addresses are neither checked nor kept, so each
                            // message only lands in the folder. A standard SMTP server refuses
                            // DATA that has no accepted recipient, and it delivers the message to
                            // each recipient.
                            writer.WriteLine("354 Go ahead");
                            var message = new StringBuilder();
                            while ((line = reader.ReadLine()) != null && line != ".")
                                message.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                            var name = DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fff") + "-" + Interlocked.Increment(ref received) + ".eml";
                            File.WriteAllText(Path.Combine(mailFolder, name), message.ToString());
                            from = null;
                            writer.WriteLine("250 OK " + name);
                        }
                        else if (verb == "QUIT")
                        {
                            writer.WriteLine("221 Bye");
                            return;
                        }
                        else writer.WriteLine("502 Command not implemented");
                    }
                }
                catch (IOException) { } // the client went away
                finally { stream.Dispose(); }
            }
        }
    }
}
