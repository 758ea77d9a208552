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

        private static readonly object NumberLock = new object();
        private static long lastNumber;

        /// <summary>
        /// 按当前时间生成编号 yyyyMMddHHmmssfff；同一毫秒内再取时顺延一位，编号不重复
        /// </summary>
        public static string NewNumber()
        {
            lock (NumberLock)
            {
                lastNumber = Math.Max(lastNumber + 1, long.Parse(DateTime.Now.ToString("yyyyMMddHHmmssfff")));
                return lastNumber.ToString();
            }
        }

        /// <summary>
        /// 上传文件到服务器目录，返回保存的文件名
        /// </summary>
        public static string UploadFileIntoDir(FileUpload upload, string fileName)
        {
            string dir = HttpContext.Current.Server.MapPath(UploadDir);
            Directory.CreateDirectory(dir);
            upload.PostedFile.SaveAs(Path.Combine(dir, fileName));
            return fileName;
        }

        public static string UploadFileIntoDir_One(FileUpload upload, string fileName)
        {
            return UploadFileIntoDir(upload, fileName);
        }
    }
}
