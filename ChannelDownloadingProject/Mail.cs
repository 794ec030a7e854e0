/*
 * Sends one report through an SMTP server with System.Net.Mail. The sender is the user who logs
 * in through auth, which also chooses whether the connection takes STARTTLS. The timeout is given
 * in seconds.
 */
using System.Net;
using System.Net.Mail;

namespace ChannelDownloadingProject
{
    public class Mail
    {
        private string host;
        private int port;
        private int timeout;
        private string user;
        private string password;
        private bool enableSsl;
        private string to;
        private string subject;
        private string message;

        public string To { get => to; set => to = value; }
        public string Subject { get => subject; set => subject = value; }
        public string Message { get => message; set => message = value; }

        public Mail(string host, int port, int timeout)
        {
            this.host = host;
            this.port = port;
            this.timeout = timeout;
        }

        public void auth(string user, string password, bool enableSsl)
        {
            this.user = user;
            this.password = password;
            this.enableSsl = enableSsl;
        }

        public void send()
        {
            using (var client = new SmtpClient(host, port))
            using (var mailMessage = new MailMessage(user, To, Subject, Message))
            {
                client.Timeout = timeout * 1000;
                client.EnableSsl = enableSsl;
                client.Credentials = new NetworkCredential(user, password);
                client.Send(mailMessage);
            }
        }
    }
}
