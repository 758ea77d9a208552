// Stand-in for CRMTCWLMobileSMS, the SMS gateway's client class (the gateway vendor's SDK, which can't be had here).
// getMD5 is a real MD5 hex digest. Mt sends nothing: it records each message (account, numbers, text) as one file in
// the outbox folder named by the appSetting "SmsOutboxDir" (relative paths are under the site root) and answers the
// gateway's "-6" parameter error text when a parameter is missing; any other answer means "sent".
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class CRMTCWLMobileSMS
{
    /// <summary>The gateway's answer for a missing parameter (the text the callers compare with).</summary>
    public const string ParameterError = "发送失败！参数错误，请检测所有参数。返回值是：-6";

    public static string getMD5(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>Sends content to the comma-separated mobiles; answers the message id, or ParameterError.</summary>
    public static string Mt(string uid, string pwd, string mobiles, string content, string p4, string p5, string p6)
    {
        if (string.IsNullOrEmpty(uid) || string.IsNullOrEmpty(pwd) || string.IsNullOrEmpty(mobiles) || string.IsNullOrEmpty(content))
        {
            return ParameterError;
        }
        string dir = ConfigurationManager.AppSettings["SmsOutboxDir"];
        if (string.IsNullOrEmpty(dir))
        {
            dir = "App_Data/SmsOutbox";
        }
        dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dir);
        Directory.CreateDirectory(dir);
        string id = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        string text = "account: " + uid + "\nmobiles: " + mobiles + "\ncontent: " + content + "\n";
        File.WriteAllText(Path.Combine(dir, id + ".txt"), text, new UTF8Encoding(false));
        return id;
    }
}
