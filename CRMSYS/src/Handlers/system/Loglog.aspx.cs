/*
 * Returns one page of log entries for Method=All. The entries are filtered by service when the
 * decrypted Edition setting is 0, and by an optional date range on TimeStr. The finished filter is
 * handed to the log business class along with a start and end row computed from page and rows.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace CRMSYS.Handlers.system
{
    public partial class Loglog : System.Web.UI.Page
    {
        private static string Edition = Common.DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);//版本


        protected void Page_Load(object sender, EventArgs e)
        {
            #region 日誌
            string action = Request["Method"].ToString();
            switch (action)
            {

                    #region 日誌
                case "All":

                    // Page 0 counts as page 1, so page 0 and page 1 both fetch rows 1 to n.
                    int m = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int n = Convert.ToInt32(Request["rows"].ToString());

                    string serviceID = "";

                    if (Edition == "0")
                    {
                        serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }

                    string where = "";
                    if (Request["where"] == null)
                    {
                        if (Edition == "0")
                        {
                            where = "  T.ServiceID='" + serviceID + "' ";
                        }
                    }
                    else
                    {
                        // Dates are compared as yyyy-mm-dd text against the first 11 characters of
                        // the style-120 conversion, so they must arrive in that form.
                        string start = Request["start"].ToString().Replace("'", "''");
                        string end = Request["end"].ToString().Replace("'", "''");

                        if (Edition == "0")
                        {
                            where = " T.ServiceID='" + serviceID + "' ";
                        }

                        // Outside Edition 0, where is still empty here, so and is prefixed only
                        // when something precedes it. For example, outside Edition 0 with only
                        // start set, the filter becomes the opening parenthesis, the start
                        // comparison and the closing parenthesis.
                        if (start.Length > 0)
                        {
                            where = where + (where.Length > 0 ? " and" : "") + "  (CONVERT(nvarchar(11),T.TimeStr,120)>='" + start + "'";

                            if (end.Length > 0)
                            {
                                where = where + " and CONVERT(nvarchar(11),T.TimeStr,120)<='" + end + "') ";
                            }
                            else
                            {
                                where += ") ";
                            }
                        }
                        else
                        {
                            if (end.Length > 0)
                            {
                                where = where + (where.Length > 0 ? " and" : "") + "  CONVERT(nvarchar(11),T.TimeStr,120)<='" + end + "'";
                            }
                        }
                    }

                    BLL.RENDATIX_B_Loglog log = new BLL.RENDATIX_B_Loglog();
                     Response.Clear();
                    Response.Write(log.GetListByPage(where, "", (m - 1) * n + 1, m * n));
                    Response.End();

                    #endregion

                    break;
            }

            #endregion 日誌




        }
    }
}
