/*
 * Answers plan AJAX calls as a plain HTTP handler: ProcessRequest reads Method, and each branch
 * calls the plan BLL object and writes a text/plain reply. Add, Update, Del and UpdateJHZhuangTai
 * reply "sucess" only when the result reads "True", and "failed" otherwise. SelectPage returns a
 * JSON page for a 1-based inclusive row range. Add stores empty strings for the service ID and
 * user, ZT is used without URL decoding, and a Method that matches no case leaves the body empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL.KaiFaJiHua;

namespace CRMSYS.Handlers
{
    /// <summary>
    /// ZhiDingKaiFaJiHua 的摘要说明
    /// </summary>
    public class ZhiDingKaiFaJiHua : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            // Set first so that every branch, including one that writes nothing, answers as plain
            // text.
            context.Response.ContentType = "text/plain";

            // Params searches the query string, form, cookies and server variables. A missing
            // Method throws before the switch.
            string method = context.Request.Params["Method"].ToString();
            switch (method)
            {
                case "All":
                    RENDATIX_B_DevelopmentPlan developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    string DevelopmentPlanST = developmentPlan.SelectAll("all");
                    context.Response.Write(DevelopmentPlanST);
                    break;
                case "Add":
                    string JHNeiRong = context.Request.Form["JHNeiRong"].ToString();
                    string JHRiQi = context.Request.Form["JHRiQi"].ToString();
                    string JiHuiBianHao = context.Request["JiHuiBianHao"].ToString();
                    developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    // The service ID and user name are passed as empty strings; only the content,
                    // date and JiHuiBianHao come from the request.
                    string selectadd = developmentPlan.SelectAdd(JHNeiRong, JHRiQi, JiHuiBianHao,"","");
                    if (selectadd == "True")
                    {
                        context.Response.Write("sucess");
                    }
                    else
                    {
                        context.Response.Write("failed");
                    }
                    break;
                case "Update":
                    string UpdateJHNeiRong = context.Request.Form["UpdateJHNeiRong"].ToString();
                    string UpdateJHRiQi = context.Request.Form["UpdateJHRiQi"].ToString();
                    string UpdateJiHuaZhuangTai = context.Request.Form["UpdateJiHuaZhuangTai"].ToString();
                    string JHID = context.Request.Form["UpdateJHID"].ToString();
                    developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    string Update = developmentPlan.SelectUpdate(UpdateJHNeiRong, UpdateJHRiQi, UpdateJiHuaZhuangTai, JHID);
                    if (Update == "True")
                    {
                        context.Response.Write("sucess");
                    }
                    else
                    {
                        context.Response.Write("failed");
                    }
                    break;
                case "Del":
                    string ID = context.Request["ID"].ToString();
                    developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    // The result is converted to text so that it can be checked against "True".
                    string Delete = developmentPlan.Delete(ID).ToString();
                    if (Delete == "True")
                    {
                        context.Response.Write("sucess");
                    }
                    else
                    {
                        context.Response.Write("failed");
                    }
                    break;
                case "SelectPage":
                    // Page 0 is treated as page 1. With Page=2 and rows=20 the BLL is asked for
                    // rows 21 to 40.
                    int pageNumb = context.Request["Page"].ToString() == "0" ? 1 : Convert.ToInt32(context.Request["Page"].ToString());
                    int rows = Convert.ToInt32(context.Request["rows"].ToString());
                    developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    // Clears buffered output so the reply holds only the JSON.
                    context.Response.Clear();
                    if (context.Request["ID"] == null)
                    {
                        context.Response.Write(developmentPlan.GetListByPage2Json("", "", (pageNumb - 1) * rows + 1, pageNumb * rows));
                    }
                    else
                    {
                        // Quotes in the ID are doubled so it stays one SQL literal. Without an ID
                        // parameter the whole list is paged.
                        string where = " JiHuiBianHao = '" + context.Request["ID"].ToString().Replace("'", "''") + "' ";
                        context.Response.Write(developmentPlan.GetListByPage2Json(where, "", (pageNumb - 1) * rows + 1, pageNumb * rows));
                    }
                    break;
                case "UpdateJHZhuangTai":
                    // ZT is passed exactly as received, with no URL decoding.
                    string ZT = context.Request["ZT"].ToString();
                    string ID2 = context.Request["ID"].ToString();
                    developmentPlan = new RENDATIX_B_DevelopmentPlan();
                    string UpdateJHZhuangTai = developmentPlan.UpdateJHZhuangTai(ZT, ID2).ToString();
                    if (UpdateJHZhuangTai == "True")
                    {
                        context.Response.Write("sucess");
                    }
                    else
                    {
                        context.Response.Write("failed");
                    }
                    break;
            }
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request instead of
        /// reusing one.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
