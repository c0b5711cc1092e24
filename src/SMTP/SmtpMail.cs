/*
 * Sends a mail message through a statically configured SMTP server, using the caller's
 * credentials.
 */
using System.Net.Sockets;
using System.Net.Security;

namespace SMTP
{
    public class SmtpMail
    {
        private static string _SmtpServer;

        public static string SmtpServer
        {
            get { return _SmtpServer; }
            set { _SmtpServer = value; }
        }

        public static bool Send(MailMessage mailMessage, string username, string password)
        {
            SmtpServerHelper mailHelper = new SmtpServerHelper();
            // SmtpServer must be set before calling Send, and the port is always 25.
            return mailHelper.SendEmail(_SmtpServer, 25, username, password, mailMessage);
        }
    }
}
