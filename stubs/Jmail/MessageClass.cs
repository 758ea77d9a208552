// Stand-in for the jmail component's Message class (w3 JMail, a Windows COM server that can't run here).
// It implements the project's own declaration jmail.IMessage (CRMSYS/src/jmail/IMessage.cs) and hands the
// message to System.Net.Mail, which, with no mail server here, writes it as an .eml file into the pickup folder
// named by the appSetting "MailPickupDir" (relative paths are under the site root).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace jmail
{
    public class MessageClass : IMessage
    {
        private readonly List<MailAddress> recipients = new List<MailAddress>();
        private readonly List<string> attachments = new List<string>();

        public string Subject { get; set; }
        public string From { get; set; }
        public string Body { get; set; }
        public string Charset { get; set; }
        /// <summary>
        /// Logging is stored but never read in this stub, so no session log is kept, unlike jmail,
        /// whose Log property records the mail session when Logging is true.
        /// </summary>
        public bool Logging { get; set; }
        public bool Silent { get; set; }
        public string MailServerUserName { get; set; }
        public string MailServerPassWord { get; set; }

        public void AddRecipient(string emailAddress, string recipientName, string PGPKey)
        {
            recipients.Add(new MailAddress(emailAddress, recipientName ?? ""));
        }

        public string AddAttachment(string FileName, bool isInline, string ContentType)
        {
            attachments.Add(FileName);
            return Path.GetFileName(FileName);
        }

        public bool Send(string mailServer, bool enque)
        {
            try
            {
                using (MailMessage mail = new MailMessage())
                {
                    Encoding encoding = string.IsNullOrEmpty(Charset) ? Encoding.UTF8 : Encoding.GetEncoding(Charset);
                    mail.From = new MailAddress(From);
                    foreach (MailAddress to in recipients)
                    {
                        mail.To.Add(to);
                    }
                    mail.Subject = Subject ?? "";
                    mail.SubjectEncoding = encoding;
                    mail.Body = Body ?? "";
                    mail.BodyEncoding = encoding;
                    mail.IsBodyHtml = true;
                    foreach (string file in attachments)
                    {
                        mail.Attachments.Add(new Attachment(file));
                    }
                    string dir = ConfigurationManager.AppSettings["MailPickupDir"];
                    if (string.IsNullOrEmpty(dir))
                    {
                        dir = "App_Data/MailPickup";
                    }
                    dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dir);
                    Directory.CreateDirectory(dir);
                    using (SmtpClient client = new SmtpClient(mailServer))
                    {
                        client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                        client.PickupDirectoryLocation = dir;
                        client.Credentials = new NetworkCredential(MailServerUserName, MailServerPassWord);
                        client.Send(mail);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                if (Silent)
                {
                    return false;
                }
                throw;
            }
        }

        /// <summary>
        /// Close does nothing in this stub; in jmail it closes the connection to the mail server,
        /// which this stub never opens.
        /// </summary>
        public void Close()
        {
        }
    }
}
