/*
 * Runs the stand-ins for YouTube's servers and for the mail server until it is stopped:
 *   mono Servers.exe SITE_FOLDER SITE_PORT MAIL_FOLDER SMTP_PORT CERTIFICATE.pfx
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: mono Servers.exe SITE_FOLDER SITE_PORT MAIL_FOLDER SMTP_PORT CERTIFICATE.pfx");
                Environment.Exit(2);
            }
            var site = new YouTubeSite(args[0], int.Parse(args[1]));
            var smtp = new SmtpServer(args[2], new X509Certificate2(args[4], ""), int.Parse(args[3]));
            Console.WriteLine("YouTube stand-in on 127.0.0.1:" + site.Port + " serving " + args[0]);
            Console.WriteLine("SMTP stand-in on 127.0.0.1:" + smtp.Port + " writing into " + args[2]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
