/*
 * Supplies time-based numbers and saves uploaded files into one fixed folder under the site.
 * NewNumber is serialised by a static lock and remembers the last value it gave out.
 * UploadFileIntoDir first checks the name with IsServerFile and throws ArgumentException instead
 * of saving a file the site would execute.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

namespace Common
{
    /// <summary>
    /// 公共方法：上传文件、按时间生成编号
    /// </summary>
    public static class PublicMethod
    {
        private const string UploadDir = "~/BELRETECUploadFile/PublicManagement/";

        // 网站会当作服务端代码运行的扩展名，上传的文件不以这些扩展名保存
        private static readonly string[] ServerExtensions = { ".aspx", ".ashx", ".asmx", ".asax", ".ascx", ".axd", ".svc", ".master",
            ".config", ".cs", ".vb", ".asp", ".asa", ".cer", ".cshtml", ".vbhtml", ".shtml", ".stm" };

        private static readonly object NumberLock = new object();
        private static long lastNumber;

        /// <summary>
        /// 按当前时间生成编号 yyyyMMddHHmmssfff；同一毫秒内再取时顺延一位，编号不重复
        /// </summary>
        public static string NewNumber()
        {
            lock (NumberLock)
            {
                // Taking the larger of last+1 and the current timestamp keeps numbers strictly
                // rising within this process. If the clock value T equals the last number, T+1 is
                // returned, so numbers can run ahead of the clock.
                lastNumber = Math.Max(lastNumber + 1, long.Parse(DateTime.Now.ToString("yyyyMMddHHmmssfff")));
                return lastNumber.ToString();
            }
        }

        /// <summary>
        /// 文件名的扩展名是否为网站会当作服务端代码运行的类型
        /// </summary>
        public static bool IsServerFile(string fileName)
        {
            // Trailing dots and spaces are removed first, so "a.aspx. " is checked as .aspx. The
            // lowercase match makes .ASPX count too.
            return Array.IndexOf(ServerExtensions, Path.GetExtension(fileName.TrimEnd('.', ' ')).ToLowerInvariant()) >= 0;
        }

        /// <summary>
        /// 上传文件到服务器目录，返回保存的文件名（服务端代码类型的文件不保存，抛出异常）
        /// </summary>
        public static string UploadFileIntoDir(FileUpload upload, string fileName)
        {
            if (IsServerFile(fileName))
            {
                throw new ArgumentException("file type not allowed: " + fileName);
            }
            string dir = HttpContext.Current.Server.MapPath(UploadDir);
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(dir);
            upload.PostedFile.SaveAs(Path.Combine(dir, fileName));
            // The name is returned as passed because the file is saved under it unchanged.
            return fileName;
        }

        public static string UploadFileIntoDir_One(FileUpload upload, string fileName)
        {
            return UploadFileIntoDir(upload, fileName);
        }
    }
}
