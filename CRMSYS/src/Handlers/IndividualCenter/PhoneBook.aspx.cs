/*
 * Serves AJAX requests for a phone book, dispatched on the Method parameter. All returns one page
 * of entries filtered by visibility and an optional name. Add, Update and Del change one entry
 * through the phone-book business class and answer with the plain text sucess or failed. The
 * Edition setting decides whether queries and new entries are tied to the decrypted srvid service
 * ID. Each branch clears the response, writes its result and calls Response.End, which stops the
 * page from running further; a Method value that matches no case writes nothing here.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
namespace CRMSYS.Handlers.IndividualCenter
{
    public partial class PhoneBook : System.Web.UI.Page
    {
        /// <summary>
        /// Because the field is static, the setting is decrypted once, when the class is first
        /// used, and every later request reuses that value.
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);//版本

        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Request["Method"].ToString();
            switch (action)
            {
                #region 查詢號碼
                case "All":

                    // Page 0 is treated as page 1. Both page and rows must be numeric, or
                    // Convert.ToInt32 throws.
                    int m = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int n = Convert.ToInt32(Request["rows"].ToString());

                    string serviceID = "";
                    // Single quotes are doubled because these values are placed inside quoted SQL
                    // literals in the filter built below.
                    string userID = Request["userID"].ToString().Replace("'", "''");
                    string ss = Request["ss"].ToString().Replace("'", "''");

                    if (Edition == "0")
                    {
                        serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString()).Replace("'", "''");
                    }

                    string where = "";
                    if (Request["where"] == null)
                    {
                        #region 用户
                        // ss picks the visibility: 0 limits results to entries the user created, 2
                        // allows the user's own entries or those with State 1, and any other value
                        // matches State equal to ss.
                        if (ss != "2")
                        {
                            if (ss == "0")
                            {
                                where = where + "  T.FounderUser = '" + userID + "' ";
                            }
                            else
                            {
                                where = where + " T.State = '" + ss + "' ";
                            }
                        }
                        else
                        {
                            where = where + " (T.FounderUser = '" + userID + "' or T.State = '1' )";
                        }
                        #endregion



                        // With Edition 0 the filter is narrowed to the service. Otherwise ss 0
                        // appends the same FounderUser test a second time, which does not change
                        // the rows matched.
                        if (Edition == "0")
                        {
                            where = where + " and T.ServiceID='" + serviceID + "' ";
                        }
                        else
                        {
                            if (ss == "0")
                            {
                                where = where + " and T.FounderUser = '" + userID + "' ";
                            }
                        }



                    }
                    else
                    {
                        // When a where parameter is present, the visibility filter is replaced by
                        // a name substring match followed by a state condition; ss values other
                        // than 0, 1 or 2 add no condition.
                        string searchName = Request["name"].ToString();

                        // Decoding happens before quotes are doubled, so a quote that arrived
                        // percent-encoded is doubled too.
                        searchName = Server.UrlDecode(searchName).Replace("'", "''");

                        if (Edition == "0")
                        {
                            where = " T.ServiceID='" + serviceID + "' and T.Name like '%" + searchName + "%'";
                        }
                        else
                        {
                            where = " T.Name like '%" + searchName + "%'";
                        }

                        if (ss == "1")
                        {
                            where = where + " and T.State = '" + ss + "'  ";
                        }
                        if (ss == "0")
                        {
                            where = where + " and T.State = '" + ss + "' and T.FounderUser = '" + userID + "'  ";
                        }
                        if (ss == "2")
                        {
                            where = where + " and (T.FounderUser='" + userID + "' or T.State='1') ";
                        }

                    }
                    BLL.RENDATIX_B_PhoneBook phoneBook = new BLL.RENDATIX_B_PhoneBook();
                     Response.Clear();
                    // Paging becomes a start and end row: page 3 with rows 10 passes 21 and 30.
                    Response.Write(phoneBook.GetListByPage(where, "", (m - 1) * n + 1, m * n));
                    Response.End();
                    break;
                #endregion 查詢號碼

                #region 添加號碼
                // Fields arrive under short parameter names, mapped below as ss to State, xm to
                // Name, dh to Phone, xb to Sex, bm to Department, yx to Email and bz to Remarks.
                case "Add":
                    string rudio = Request["ss"].ToString();
                    string name = Request["xm"].ToString();
                    string phone = Request["dh"].ToString();
                    string sex = Request["xb"].ToString();
                    string dep = Request["bm"].ToString();
                    string email = Request["yx"].ToString();
                    string content = Request["bz"].ToString();

                    string ServiceIDs = "";

                    if (Edition == "0")
                    {
                        // Outside Edition 0 the entry is stored with an empty service ID.
                        ServiceIDs = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }

                    string user = Request["userID"].ToString();


                    // Every value is URL-decoded here but not quote-escaped, since it goes to the
                    // business class inside a model rather than into a filter string built in this
                    // handler.
                    rudio = Server.UrlDecode(rudio);
                    name = Server.UrlDecode(name);
                    phone = Server.UrlDecode(phone);
                    sex = Server.UrlDecode(sex);
                    dep = Server.UrlDecode(dep);
                    email = Server.UrlDecode(email);
                    content = Server.UrlDecode(content);
                    ServiceIDs = Server.UrlDecode(ServiceIDs);
                    user = Server.UrlDecode(user);
                    //是否公有

                    Model.RENDATIX_M_PhoneBook model = new Model.RENDATIX_M_PhoneBook();
                    model.State = rudio;
                    model.Name = name;
                    model.Phone = phone;
                    model.Sex = sex;
                    model.Department = dep;
                    model.Email = email;
                    model.Remarks = content;
                    model.serviceID = ServiceIDs;
                    model.FounderUser = user;
                    BLL.RENDATIX_B_PhoneBook bll = new BLL.RENDATIX_B_PhoneBook();
                    bool Flag = bll.Add(model);
                    Response.Clear();
                    if (Flag)
                    {
                        // Callers receive the literal spelling sucess, so changing it changes the
                        // reply they compare against.
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                #endregion 添加號碼

                #region 更改號碼
                // Update sets no service ID or founder; it sets only the editable fields and the
                // id of the entry to change.
                case "Update":
                    string rudio1 = Request["ss"].ToString();
                    string name1 = Request["xm"].ToString();
                    string phone1 = Request["dh"].ToString();
                    string sex1 = Request["xb"].ToString();
                    string dep1 = Request["bm"].ToString();
                    string email1 = Request["yx"].ToString();
                    string content1 = Request["bz"].ToString();
                    string ID = Request["id"].ToString();
                    rudio1 = Server.UrlDecode(rudio1);
                    name1 = Server.UrlDecode(name1);
                    phone1 = Server.UrlDecode(phone1);
                    sex1 = Server.UrlDecode(sex1);
                    dep1 = Server.UrlDecode(dep1);
                    email1 = Server.UrlDecode(email1);
                    content1 = Server.UrlDecode(content1);
                    ID = Server.UrlDecode(ID);
                    Model.RENDATIX_M_PhoneBook model1 = new Model.RENDATIX_M_PhoneBook();
                    model1.State = rudio1;
                    model1.Name = name1;
                    model1.Phone = phone1;
                    model1.Sex = sex1;
                    model1.Department = dep1;
                    model1.Email = email1;
                    model1.Remarks = content1;
                    model1.ID = ID;
                    BLL.RENDATIX_B_PhoneBook bll1 = new BLL.RENDATIX_B_PhoneBook();
                    bool Flag1 = bll1.Update(model1);
                    Response.Clear();
                    if (Flag1)
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                #endregion

                #region 刪除號碼
                case "Del":
                    // Del reads the parameter ID and passes it to Delete without decoding.
                    string ID1 = Request["ID"].ToString();

                    BLL.RENDATIX_B_PhoneBook bll2 = new BLL.RENDATIX_B_PhoneBook();
                    bool Flag2 = bll2.Delete(ID1);
                    Response.Clear();
                    if (Flag2)
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                #endregion 刪除號碼

            }


        }
    }
}
