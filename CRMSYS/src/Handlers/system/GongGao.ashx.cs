/*
 * Serves records with title, type, content, state and attachment fields through
 * RENDATIX_B_GongGaoGuanLi, dispatching on the Method parameter. The cases cover paged listing,
 * lookups by ID, add, edit, single and bulk delete, and file upload, plus two cases that relay a
 * request to the server named by the Link app setting. Most branches clear the response, write one
 * string and end the response; that string is either data from the business class or a
 * "success"/"failed" word. When the decrypted Edition setting equals "0", the list queries are
 * narrowed to the caller's decrypted service ID. Add and edit always store the decrypted srvid.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Net;
using BLL;
using Model;
using Common;

namespace CRMSYS.Handlers.system
{
    public class GongGao : System.Web.UI.Page
    {
        /// <summary>
        /// Read and decrypted once per type and shared by all requests; only the Load and LoadNews
        /// filters consult it.
        /// </summary>
        private static string Edition = DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);

        protected void Page_Load(object sender, EventArgs e)
        {
            // A Method value with no matching case falls through the switch without writing a
            // body.
            switch (Request["Method"].ToString())
            {
                case "Load":
                    Response.Clear();
                    RENDATIX_B_GongGaoGuanLi gonggao = new RENDATIX_B_GongGaoGuanLi();
                    // pageSize is declared here, but locals in a switch block share one scope, so
                    // LoadNews assigns and reuses it too.
                    int pageIndex, pageSize;
                    // Page "0" is treated as page 1; any other value must parse as an integer or
                    // Convert throws.
                    if (Request["page"].ToString() != "0")
                    {
                        pageIndex = Convert.ToInt32(Request["page"].ToString());
                    }
                    else
                    {
                        pageIndex = 1;
                    }

                    // rows must be present and numeric; rows of 0 gives a range from 1 to 0.
                    pageSize = Convert.ToInt32(Request["rows"].ToString());
                    string Person = Request["userid"].ToString();
                    string sid = DESEncrypt.Decrypt(Request["srvid"].ToString());

                    // Without a where parameter the list has no title filter, and the where string
                    // stays empty unless the service clause is added.
                    if (Request["where"] == null)
                    {
                        string where = "";
                        // Single quotes in the decrypted ID are doubled so the value stays inside
                        // its SQL string literal.
                        if (Edition == "0")
                        {
                            where = " G.ServiceID = '" + sid.Replace("'", "''") + "'";
                        }
                        // GetGGList receives the first and last row numbers: page 3 with rows 10
                        // gives (3-1)*10+1 = 21 through 3*10 = 30.
                        Response.Write(gonggao.GetGGList(where, "", (pageIndex - 1) * pageSize + 1, pageIndex * pageSize));
                        Response.End();
                    }
                    else
                    {
                        string Title = Request.Form["ggTitle"].ToString();

                        // The search text is not concatenated into the clause; it is passed to
                        // GetGGList as an extra argument beside the @title placeholder, which
                        // matches titles containing it anywhere.
                        string where = " Title like '%'+@title+'%' ";
                        if (Edition == "0")
                        {
                            where += " and G.ServiceID = '" + sid.Replace("'", "''") + "'";
                        }
                        Response.Write(gonggao.GetGGList(where, "", (pageIndex - 1) * pageSize + 1, pageIndex * pageSize, Title));
                        Response.End();
                    }

                    break;
                case "LoadNews":
                    Response.Clear();
                    RENDATIX_B_GongGaoGuanLi gonggao1 = new RENDATIX_B_GongGaoGuanLi();
                    int pageIndex1;
                    if (Request["page"].ToString() != "0")
                    {
                        pageIndex1 = Convert.ToInt32(Request["page"].ToString());
                    }
                    else
                    {
                        pageIndex1 = 1;
                    }

                    pageSize = Convert.ToInt32(Request["rows"].ToString());
                    string Person1 = Request["userid"].ToString();
                    string sid1 = DESEncrypt.Decrypt(Request["srvid"].ToString());


                    // Uses the same paging as Load but lists only rows with G.State=1; the Edition
                    // check appends the service filter with "and".
                    string where1 = " G.State=1";
                    if (Edition == "0")
                    {
                        where1 += " and G.ServiceID = '" + sid1.Replace("'", "''") + "'";
                    }
                    Response.Write(gonggao1.GetGGList(where1, "", (pageIndex1 - 1) * pageSize + 1, pageIndex1 * pageSize));
                    Response.End();
                    break;
                case "Caution":

                    // Requests the same page with Method=Caution on the Link server and relays
                    // only the first line of its reply; an unreachable server or an error status
                    // makes GetResponse throw.
                    string ServerLink = ConfigurationManager.AppSettings["Link"];
                    string Url = ServerLink + "/Handlers/system/GongGao.aspx?Method=Caution";
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(new Uri(Url));
                    WebResponse response = req.GetResponse();
                    Stream stream = response.GetResponseStream();
                    StreamReader sr = new StreamReader(stream);
                    string stra = sr.ReadLine();
                    // Closing the response also releases its stream and the reader built on it.
                    response.Close();
                    Response.Clear();
                    Response.Write(stra);
                    Response.End();
                    break;
                case "Add":
                    Response.Clear();
                    // The new model is filled entirely from the request; the content is
                    // URL-decoded, while title and type are stored as posted.
                    RENDATIX_B_GongGaoGuanLi gg = new RENDATIX_B_GongGaoGuanLi();
                    RENDATIX_M_GongGaoGuanLi gg1 = new RENDATIX_M_GongGaoGuanLi();

                    // srvid is decrypted whatever the Edition, so Add needs it on every call, and
                    // GgState must parse as an int.
                    string sid2 = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    string name = Request["userID"].ToString();
                    string title = Request.Form["ggTitle"].ToString();
                    string type = Request.Form["ggType"].ToString();
                    string con = System.Web.HttpUtility.UrlDecode(Request.Form["txtAddContent"].ToString());
                    string zt = Request.Form["GgState"].ToString();
                    string filename = Request.Form["hidfile"].ToString();
                    gg1.LeiXing = type;
                    gg1.ServiceID = sid2;
                    gg1.Title = title;
                    gg1.AddUser = name;
                    gg1.ContentStr = con;
                    gg1.State = int.Parse(zt);
                    gg1.Attachment = filename;
                    if (gg.Add(gg1))
                    {
                        Response.Write("success");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                // del and Deletelist pass the ID or ID list as received to the business class,
                // whose boolean result picks the reply word.
                case "del":
                    Response.Clear();
                    RENDATIX_B_GongGaoGuanLi gg3 = new RENDATIX_B_GongGaoGuanLi();
                    string id = Request["ID"].ToString();
                    if (gg3.Delete(id))
                    {
                        Response.Write("success");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "Deletelist":
                    Response.Clear();
                    RENDATIX_B_GongGaoGuanLi gg4 = new RENDATIX_B_GongGaoGuanLi();
                    string IDlist = Request["IDS"].ToString();
                    if (gg4.DeleteList(IDlist))
                    {
                        Response.Write("success");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                // get, getCon and getZx each write whatever the business class returns for the ID;
                // getZx and the local branch of getGG call the same GetGg method.
                case "get":
                    Response.Clear();
                    RENDATIX_B_GongGaoGuanLi gg5 = new RENDATIX_B_GongGaoGuanLi();
                    string id5 = Request["ID"].ToString();
                    Response.Write(gg5.GetTbByID(id5));
                    Response.End();
                    break;
                case "getCon":
                    Response.Clear();
                    RENDATIX_B_GongGaoGuanLi gg6 = new RENDATIX_B_GongGaoGuanLi();
                    string id6 = Request["ID"].ToString();
                    Response.Write(gg6.GetConByID(id6));
                    Response.End();
                    break;
                case "getZx":
                    Response.Clear();
                    RENDATIX_B_GongGaoGuanLi gg7 = new RENDATIX_B_GongGaoGuanLi();
                    string id7 = Request["ID"].ToString();
                    Response.Write(gg7.GetGg(id7));
                    Response.End();
                    break;
                case "getGG":
                    Response.Clear();
                    RENDATIX_B_GongGaoGuanLi gg8 = new RENDATIX_B_GongGaoGuanLi();
                    string id8 = Request["ID"].ToString();
                    // With xt present, the request is forwarded to the Link server with xt=xt and
                    // the ID appended, and the first line of the reply is relayed. Response.End
                    // there stops the request, so the End after the if is reached only in the
                    // local branch.
                    if (Request["xt"] != null)
                    {
                        string ServerLink1 = ConfigurationManager.AppSettings["Link"];
                        string Url1 = ServerLink1 + "/Handlers/system/GongGao.aspx?Method=getGG&xt=xt&ID=" + id8;
                        HttpWebRequest req1 = (HttpWebRequest)WebRequest.Create(new Uri(Url1));
                        WebResponse response1 = req1.GetResponse();
                        Stream stream1 = response1.GetResponseStream();
                        StreamReader sr1 = new StreamReader(stream1);
                        string strb = sr1.ReadLine();
                        response1.Close();
                        Response.Clear();
                        Response.Write(strb);
                        Response.End();
                    }
                    else
                    {
                        Response.Write(gg8.GetGg(id8));
                    }
                    Response.End();
                    break;
                case "edit":
                    Response.Clear();
                    RENDATIX_B_GongGaoGuanLi gg9 = new RENDATIX_B_GongGaoGuanLi();
                    RENDATIX_M_GongGaoGuanLi gg10 = new RENDATIX_M_GongGaoGuanLi();

                    string EditId = Request.Form["EditHid"].ToString();
                    // The stored record is loaded first, so fields not set below keep their
                    // values; a missing record yields "failed" without reading the form.
                    gg10 = gg9.GetModel(EditId);
                    if (gg10 != null)
                    {
                        string sid3 = DESEncrypt.Decrypt(Request["srvid"].ToString());
                        string name2 = Request["userID"].ToString();
                        string title2 = Request.Form["eggTitle"].ToString();
                        string type2 = Request.Form["eggType"].ToString();
                        string con2 = System.Web.HttpUtility.UrlDecode(Request.Form["etxtAddContent"].ToString());
                        string zt2 = Request.Form["eGgState"].ToString();
                        string filename2 = Request.Form["ehidfile"].ToString();
                        gg10.LeiXing = type2;
                        gg10.ServiceID = sid3;
                        gg10.Title = title2;
                        // AddUser is overwritten with the editing user's ID, and ServiceID with
                        // the decrypted srvid.
                        gg10.AddUser = name2;
                        gg10.ContentStr = con2;
                        gg10.State = int.Parse(zt2);
                        gg10.Attachment = filename2;
                        if (gg9.Update(gg10))
                        {
                            Response.Write("success");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "upload":
                    // Upload expects the file under the Filedata key and replies in plain text.
                    Response.ContentType = "text/plain";
                    Response.Charset = "utf-8";
                    HttpPostedFile file1 = Request.Files["Filedata"];
                    string se = DESEncrypt.Decrypt(Request["srv"].ToString());
                    string filepath = System.Web.HttpContext.Current.Server.MapPath("../../") + "HNTCWLUploadFile\\FileUpload\\CompanyNews\\Files//";//服务端保存路径
                    Response.Clear();
                    // A missing file, or one that PublicMethod.IsServerFile flags, skips the save;
                    // this branch then writes nothing and does not end the response.
                    if (file1 != null && !PublicMethod.IsServerFile(file1.FileName))
                    {
                        if (!System.IO.Directory.Exists(filepath))
                        {
                            System.IO.Directory.CreateDirectory(filepath);//不存在这个目录就创建
                        }
                        // The extension is taken from the first dot, so "report.v2.pdf" is saved
                        // as the new number plus ".v2.pdf", and a name without a dot gets no
                        // extension.
                        int dot = file1.FileName.IndexOf(".");
                        string report = PublicMethod.NewNumber() + (dot >= 0 ? file1.FileName.Substring(dot) : "");
                        file1.SaveAs(filepath + report);//在服务端保存
                        // The reply is a relative URL to the saved file, built from the same
                        // folder names as the physical save path.
                        Response.Write("../HNTCWLUploadFile/FileUpload/CompanyNews/Files/" + report);
                        Response.End();
                    }
                    break;
            }
        }
    }
}
