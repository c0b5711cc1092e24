using System;
using System.Net;

namespace SMTP
{
    /// <summary>
    /// Sends a MailMessage through the SMTP server at the host and port it is given, and nowhere
    /// else.
    /// </summary>
    public class SmtpServerHelper
    {
        /// <summary>
        /// False when the mail could not be sent. Callers send from a background thread, where an
        /// exception would end the program, so failures are returned rather than thrown.
        /// </summary>
        public bool SendEmail(string server, int port, string username, string password, MailMessage mailMessage)
        {
            try
            {
                using (System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage())
                using (System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(server, port))
                {
                    mail.From = new System.Net.Mail.MailAddress(mailMessage.From, mailMessage.FromName);
                    foreach (string recipient in mailMessage.Recipients)
                    {
                        mail.To.Add(recipient);
                    }
                    mail.Subject = mailMessage.Subject;
                    mail.Body = mailMessage.Body;

                    client.Credentials = new NetworkCredential(username, password);
                    client.Send(mail);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
