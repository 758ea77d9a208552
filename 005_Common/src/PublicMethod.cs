using System.IO;
using System.Web;
using System.Web.UI.WebControls;

namespace Common
{
    /// <summary>
    /// 公共方法：上传文件
    /// </summary>
    public static class PublicMethod
    {
        private const string UploadDir = "~/BELRETECUploadFile/PublicManagement/";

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
