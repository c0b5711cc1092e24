using System.Collections.Generic;

namespace SMTP
{
    /// <summary>
    /// One mail for SmtpMail.Send: sender, its display name, recipients, subject and body.
    /// </summary>
    public class MailMessage
    {
        private List<string> _Recipients = new List<string>();

        public string From { get; set; }

        public string FromName { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public MailFormat BodyFormat { get; set; }

        /// <summary>
        /// 添加收件人
        /// </summary>
        public void AddRecipients(params string[] recipients)
        {
            _Recipients.AddRange(recipients);
        }

        public IList<string> Recipients
        {
            get { return _Recipients; }
        }
    }
}
