/*
 * Handles the system settings requests selected by Method. These cover loading and saving a
 * service's company information, checking and changing a user's password, listing common problems
 * and notices, uploading a logo image and writing an operation log entry. Most branches decrypt
 * the srvid parameter, pass it with the Edition setting to the company information business class
 * and write its result to the response. LoadNotice does not query notices itself: it calls this
 * same handler over HTTP with Method=LoadNotice_dj at the configured Link address and relays the
 * first line of the reply.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.IO;
using System.Net;
using BLL;
using Model;
using System.Data;

namespace CRMSYS.Handlers.system
{
    public partial class SetInfo : System.Web.UI.Page
    {
        private static string Edition = Common.DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);//版本
        /// <summary>
        /// Extensions accepted by fileImg are listed in lower case; uploads are lower-cased before
        /// lookup, so .PNG matches .png.
        /// </summary>
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };//允许的图片类型
        protected void Page_Load(object sender, EventArgs e)
        {

            // A Method value that matches no case falls through, and the page goes on to render
            // normally.
            switch (Request["Method"].ToString())
            {
                case "Load":
                    {
                        Load();

                        break;
                    }
                case "LoadNotice":
                    {
                        LoadNotice();

                        break;
                    }
                case "Commonproblem": //获取常见问题
                    {
                        Commonproblem();
                        break;
                    }
                case "Commonproblem_BH":
                    {
                        // Returns the content of one common problem by ID, with the Link_Help
                        // setting passed along to the business class.
                        string Link_Help = ConfigurationManager.AppSettings["Link_Help"];//帮助文档地址

                        string ID = Request["ID"].ToString();//编号
                        BLL.RENDATIX_B_CompanyInformation Rendatix_B_CompanyInformation = new BLL.RENDATIX_B_CompanyInformation();
                        Response.Clear();
                        Response.Write(Rendatix_B_CompanyInformation.Commonproblem_Con(ID, Link_Help));
                        Response.End();
                        break;
                    }
                case "LoadNotice_dj":
                    {
                        RENDATIX_B_CompanyInformation rendatix_B_CompanyInformation = new RENDATIX_B_CompanyInformation();
                        Response.Clear();
                        // The sort value is passed through unchanged; LoadNotice supplies it from
                        // the company record.
                        int m = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                        int n = Convert.ToInt32(Request["rows"].ToString());
                        string sort = Request["sort"].ToString();
                        Response.Write(rendatix_B_CompanyInformation.GetNotice_D(m, n, sort));
                        Response.End();
                        break;
                    }
                case "PwdCheck"://验证原密码
                    {
                        Response.Clear();
                        RENDATIX_B_CompanyInformation rendatix_B_CompanyInformation = new RENDATIX_B_CompanyInformation();
                        string user = Request["userid"].ToString();
                        string pwdOld = Request.Form["pwdOld"].ToString().Trim();
                        string serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                        // The old password is trimmed before checking, so leading or trailing
                        // spaces typed by the user are ignored.
                        if (rendatix_B_CompanyInformation.GetPwd(serviceID, user, pwdOld, Edition))
                        {
                            Response.Write("success");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                        break;
                    }
                case "PwdModify"://修改密码
                    {
                        Response.Clear();
                        RENDATIX_B_CompanyInformation rendatix_B_CompanyInformation = new RENDATIX_B_CompanyInformation();
                        string user = Request["userid"].ToString();
                        string pwdOld = Request.Form["pwdOld"].ToString().Trim();
                        string pwdNew = Request.Form["pwdNew"].ToString().Trim();//新密码
                        string serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                        // Because of the &&, ModifyPwd runs only after the old password has been
                        // verified; a wrong old password leaves the stored one untouched and the
                        // reply is failed.
                        if (rendatix_B_CompanyInformation.GetPwd(serviceID, user, pwdOld, Edition) && rendatix_B_CompanyInformation.ModifyPwd(serviceID, user, Edition, pwdNew))
                        {
                            Response.Write("success");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                        break;
                    }
                case "Update":
                    {
                        Update();
                    }
                    break;
                case "upload":
                    {
                        fileImg();
                        break;
                    }
                case "Insertlog":
                    {
                        Insertlog();
                        break;
                    }

            }

        }
        #region 系統信息 /Handlers/system/SetInfo.aspx?Method=Load
        private void Load()
        {
            RENDATIX_B_CompanyInformation rendatix_B_CompanyInformation = new RENDATIX_B_CompanyInformation();

            string user = Request["userid"].ToString();
            Response.Clear();
            string serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
            // When GetModel finds no record, nothing is written and the reply is empty.
            RENDATIX_M_CompanyInformation model = rendatix_B_CompanyInformation.GetModel(serviceID, Edition);
            if (model != null)
            {
                Response.Write(rendatix_B_CompanyInformation.GetByID(serviceID, Edition));
            }
            Response.End();
        }
        #endregion
        #region  通知公告  /Handlers/system/SetInfo.aspx?Method=LoadNotice
        private void LoadNotice()
        {
            string ServiceID = Request["srvid"].ToString();
            RENDATIX_B_CompanyInformation rendatix_B_CompanyInformation = new RENDATIX_B_CompanyInformation();


            string sort = "";

            // Only the first row's sort column is used, so GetGongSiXX must return at least one
            // row; an empty value becomes 00000.
            DataTable dt = rendatix_B_CompanyInformation.GetGongSiXX();
            if (dt.Rows[0]["sort"].ToString() == "")
            {
                sort = "00000";
            }
            else
            {
                sort = dt.Rows[0]["sort"].ToString();
            }
            string link = ConfigurationManager.AppSettings["Link"];

            string url = "";

            // Without userid the notice list is fixed to the first five entries; with userid, the
            // caller's page and rows are forwarded.
            if (Request["userid"] != null)
            {
                int m = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                int n = Convert.ToInt32(Request["rows"].ToString());
                // ServiceID is forwarded still encrypted, while LoadNotice_dj itself reads only
                // page, rows and sort.
                url = link + "/Handlers/system/SetInfo.aspx?Method=LoadNotice_dj&srvid=" + ServiceID + "&page=" + m + "&rows=" + n + "&sort=" + sort;
            }
            else
            {
                url = link + "/Handlers/system/SetInfo.aspx?Method=LoadNotice_dj&srvid=" + ServiceID + "&page=1&rows=5&sort=" + sort;
            }

            // The nested request goes to the Link address rather than to the current request's
            // host, so that setting must point at a site serving this handler.
            HttpWebRequest WebReq = (HttpWebRequest)WebRequest.Create(new Uri(url));
            WebResponse WebResp = WebReq.GetResponse();
            Stream Answer = WebResp.GetResponseStream();
            StreamReader _Answer = new StreamReader(Answer);
            // ReadLine keeps only the first line of the reply, which is then relayed as this
            // response.
            string strjson = _Answer.ReadLine();
            WebResp.Close();
            Response.Clear();
            Response.Write(strjson);
            Response.End();
        }
        #endregion
        #region 常见问题

        /// <summary>
        ///常见问题
        /// </summary>
        private void Commonproblem()
        {
            string where = "";
            // Without a where parameter the filter stays empty and all common problems are listed.
            // The search text is decoded before its quotes are doubled.
            if (Request["where"] != null)
            {
                string name = Request["name"].ToString();

                name = Server.UrlDecode(name);

                where = " T.notice like '%" + name.Replace("'", "''") + "%' ";
            }
            RENDATIX_B_CompanyInformation Rendatix_B_CompanyInformation = new RENDATIX_B_CompanyInformation();
            Response.Clear();
            Response.Write(Rendatix_B_CompanyInformation.Commonproblem(where));
            Response.End();
        }
        #endregion
        #region 保存信息 /Handlers/system/SetInfo.aspx?Method=Update

        /// <summary>
        /// 修改信息
        /// </summary>
        private void Update()
        {



            RENDATIX_B_CompanyInformation rendatix_B_CompanyInformation = new RENDATIX_B_CompanyInformation();
            string user = Request["userid"].ToString();//当前用户

            string serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());

            string ComName = Request.Form["ComName"].ToString();
            string ComYm = Request.Form["ComYm"].ToString();
            string logo = Request.Form["comlogo"].ToString();
            string ComAddr = Request.Form["ComAddr"].ToString();
            string ComLink = Request.Form["ComLink"].ToString();
            string ComEmail = Request.Form["ComEmail"].ToString();
            string ComSort = Request.Form["ComSort"].ToString();
            string ComPhone = Request.Form["ComPhone"].ToString();
            string Province = Request.Form["sheng"].ToString();
            string City = Request.Form["shi"].ToString();
            string County = Request.Form["qu"].ToString();
            // Province, city and county are joined with commas into one Area value; for example,
            // sheng A, shi B and qu C give A,B,C.
            string Area = Province + "," + City + "," + County;
            string ComMessage = Request.Form["ComMessage"].ToString();

            #region 公司信息添加/修改

            RENDATIX_M_CompanyInformation model = new RENDATIX_M_CompanyInformation();
            Response.Clear();
            // The fresh model is replaced by the stored record. When none exists, no update is
            // attempted and the reply is empty.
            model = rendatix_B_CompanyInformation.GetModel(serviceID, Edition);
            if (model != null)
            {
                model.ServiceID = serviceID;
                model.Name = ComName;
                model.DomainName = ComYm;
                model.Address = ComAddr;
                model.Contacts = ComLink;
                model.sort = ComSort;
                model.Email = ComEmail;
                model.phone = ComPhone;
                model.Area = Area;
                model.Signature = ComMessage;
                // An empty comlogo keeps the stored logo and logoState; a non-empty one replaces
                // the logo and sets logoState to true.
                if (logo != "")
                {
                    model.logoState = true;
                    model.Logo = logo;
                }

                if (rendatix_B_CompanyInformation.Update(model))//修改
                {
                    Response.Write("success");
                }
                else
                {
                    Response.Write("failed");
                }
            }
            Response.End();

            #endregion
        }
        #endregion
        #region  图片上传  /Handlers/system/SetInfo.aspx?Method=upload
        private void fileImg()
        {

            // The reply is plain UTF-8 text holding the saved image's relative path.
            Response.ContentType = "text/plain";
            Response.Charset = "utf-8";//字符类型




            HttpPostedFile UploadFile = Request.Files["Filedata"];//上传的文件

            string serviceID = Common.DESEncrypt.Decrypt(Request["srv"].ToString());

            // Images are stored two levels above this handler, in the CompanyLogo Images folder,
            // which is created on first use.
            string FilePath = HttpContext.Current.Server.MapPath("../../") + "BELRETECUploadFile\\FileUpload\\CompanyLogo\\Images//";

            Response.Clear();
            string Extension = UploadFile != null ? Path.GetExtension(UploadFile.FileName).ToLowerInvariant() : "";
            // A request without Filedata, or with any other extension, gets no path and no
            // Response.End here, so the page goes on to render normally.
            if (UploadFile != null && Array.IndexOf(ImageExtensions, Extension) >= 0)//判断 是否文件流
            {
                if (!Directory.Exists(FilePath))
                {
                    Directory.CreateDirectory(FilePath);//创建目录
                }

                //保存图片的名字
                string NewName = Common.PublicMethod.NewNumber() + Extension;


                //保存图片
                UploadFile.SaveAs(FilePath + NewName);
                // The path uses the name from NewNumber plus the lower-cased extension, so the
                // client learns where the saved copy is and the uploaded file name is not kept.
                Response.Write("../BELRETECUploadFile/FileUpload/CompanyLogo/Images/" + NewName);//返回客户端
                Response.End();
            }
        }
        #endregion
        #region 添加日志 /Handlers/system/SetInfo.aspx?Method=Insertlog
        /// <summary>
        /// 添加日志
        /// </summary>
        private void Insertlog()
        {

            string serviceID = "";
            // The service ID is recorded only in Edition 0; otherwise the log entry gets an empty
            // one.
            if (Edition == "0")
            {
                serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
            }
            // The user ID comes from the parameter user, not userid as in the other branches.
            string userID = Request["user"].ToString();//当前用户ID

            string txt = Request["txt"].ToString();//操作说明

            // Only the operation text is URL-decoded.
            txt = Server.UrlDecode(txt);

            RENDATIX_M_LogTree model = new RENDATIX_M_LogTree();
            model.serviceID = serviceID;//服务ID
            model.userID = userID;//用户ID
            model.doSomething = txt;//操作内容

            BLL.common.RENDATIX_B_UserLog log = new BLL.common.RENDATIX_B_UserLog();
            Response.Clear();
            // Whatever Insertlog returns is written back as text.
            Response.Write(log.Insertlog(model));
            Response.End();
        }
        #endregion

    }
}
