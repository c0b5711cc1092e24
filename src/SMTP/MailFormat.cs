namespace SMTP
{
    /// <summary>
    /// 邮件正文格式
    /// </summary>
    public enum MailFormat
    {
        Text,
    }
}
