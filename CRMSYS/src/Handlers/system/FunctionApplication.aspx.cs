/*
 * Answers AJAX requests about feature applications, dispatched on Method. All pages through the
 * application log, AllGn pages through features that can still be applied for, and Add records a
 * new application and writes back whatever the business class returns. As in the other handlers,
 * the decrypted Edition setting decides whether the decrypted srvid narrows the queries. Paging
 * turns page and rows into a start and end row, so page 2 with rows 15 asks for 16 to 30.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace CRMSYS.Handlers.system
{
    public partial class FunctionApplication : System.Web.UI.Page
    {
        /// <summary>
        /// Decrypted once per class and shared by all requests.
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);//版本

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 功能申请
            string action = Request["Method"].ToString();
            switch (action)
            {

                    #region 申请日志
                case "All":

                    int m = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int n = Convert.ToInt32(Request["rows"].ToString());

                    string serviceID = "";

                    if (Edition == "0")
                    {
                        serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }
                    // Two filters are built in step: where uses the T alias and wheresy uses bare
                    // column names. Both go to GetListByPage, so a change to one must be mirrored
                    // in the other.
                    string where = ""  ;
                    string wheresy = ""  ;
                    // Without a where parameter, only the service condition applies; outside
                    // Edition 0, both filters stay empty.
                    if (Request["where"] == null)
                    {
                        if (Edition == "0")
                        {
                            where = "  T.ServiceID='" + serviceID + "' ";
                            wheresy = "  ServiceID='" + serviceID + "' ";
                        }

                    }
                    else
                    {
                        string start = Request["start"].ToString().Replace("'", "''");
                        string end = Request["end"].ToString().Replace("'", "''");

                        if (Edition == "0")
                        {
                            where = " T.ServiceID='" + serviceID + "' ";
                            wheresy = "  ServiceID='" + serviceID + "' ";
                        }
                        else
                        {
                            where = " 1=1 ";
                            wheresy = " 1=1 ";
                        }

                        if (start.Length > 0)
                        {
                            where = where + " and (CONVERT(nvarchar(11),T.ApplicationTime,120)>='" + start + "'";
                            wheresy = wheresy + " and (CONVERT(nvarchar(11),ApplicationTime,120)>='" + start + "'";

                            if (end.Length > 0)
                            {
                                where = where + " and CONVERT(nvarchar(11),T.ApplicationTime,120)<='" + end + "') ";
                                wheresy = wheresy + " and CONVERT(nvarchar(11),ApplicationTime,120)<='" + end + "') ";
                            }
                            else
                            {
                                where += ") ";
                                wheresy += ") ";
                            }
                        }
                        else
                        {
                            if (end.Length > 0)
                            {
                                where = where + " and CONVERT(nvarchar(11),T.ApplicationTime,120)<='" + end + "'";
                                wheresy = wheresy + " and CONVERT(nvarchar(11),ApplicationTime,120)<='" + end + "'";
                            }
                        }
                    }
                    BLL.RENDATIX_B_FunctionApplication bll = new BLL.RENDATIX_B_FunctionApplication();
                    Response.Clear();
                    Response.Write(bll.GetListByPage(where, "", (m - 1) * n + 1, m * n,wheresy));
                    Response.End();

                    break;
                #endregion 申请日志

                    #region 功能介绍
                case "AllGn":

                    int L = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int G = Convert.ToInt32(Request["rows"].ToString());

                    string serviceIDgn = "";

                    string where1 = "";

                    if (Edition == "0")
                    {
                        serviceIDgn = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());

                        // Lists features whose frees and TorF columns are 1 and whose ID is not
                        // yet in RENDATIX_Tree for this service. Outside Edition 0, any ID present
                        // in RENDATIX_Tree is excluded.
                        where1 = " frees='1' and TorF = '1' and ID not in ( select id from RENDATIX_Tree where serviceID= '" + serviceIDgn + "') ";
                    }
                    else
                    {
                        where1 = " frees='1' and TorF = '1' and ID not in ( select id from RENDATIX_Tree ) ";
                    }

                    BLL.RENDATIX_B_FunctionApplication bllgn = new BLL.RENDATIX_B_FunctionApplication();

                    Response.Clear();
                    Response.Write(bllgn.GetListByGn(where1, "", (L - 1) * G + 1, L * G));
                    Response.End();

                    break;
                #endregion 功能介绍

                #region 添加申请
                case "Add":

                    // Unlike the other branches, Add decrypts srvid whatever the Edition, so the
                    // parameter must always be present.
                    string serviceIDS = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());

                    string UserID = Request["userID"].ToString();

                    string gn = Request["gn"].ToString();

                    // gn is URL-decoded and passed on unchanged, and the Add result is written
                    // back as text.
                    gn = Server.UrlDecode(gn);

                    BLL.RENDATIX_B_FunctionApplication bll1 = new BLL.RENDATIX_B_FunctionApplication();
                     Response.Clear();
                    Response.Write(bll1.Add(serviceIDS, UserID, gn));
                    Response.End();
                    break;
                #endregion 添加申请

            }





            #endregion 功能申请






        }
    }
}
