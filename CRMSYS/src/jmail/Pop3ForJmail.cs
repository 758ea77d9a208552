/// <summary>
/// 用 jmail 组件发送邮件
/// </summary>
public static class Pop3ForJmail
{
    /// <summary>
    /// 发送一封 HTML 邮件；发送失败时抛出异常
    /// </summary>
    /// <param name="userName">SMTP 账号</param>
    /// <param name="passWord">SMTP 密码</param>
    /// <param name="smtpServer">SMTP 服务器</param>
    /// <param name="subject">标题</param>
    /// <param name="body">内容</param>
    /// <param name="from">发件人地址</param>
    /// <param name="to">收件人地址</param>
    /// <param name="attachment">附件路径，空串表示无附件</param>
    public static void SendMail(string userName, string passWord, string smtpServer, string subject, string body, string from, string to, string attachment)
    {
        jmail.IMessage message = new jmail.MessageClass();
        message.Silent = false;
        message.Logging = false;
        message.Charset = "utf-8";
        message.MailServerUserName = userName;
        message.MailServerPassWord = passWord;
        message.From = from;
        message.Subject = subject;
        message.Body = body;
        message.AddRecipient(to, "", "");
        if (!string.IsNullOrEmpty(attachment))
        {
            message.AddAttachment(attachment, false, "");
        }
        message.Send(smtpServer, false);
        message.Close();
    }
}
