/*
 * Serves user, unit and renewal-log requests from one Web Forms page by switching on the Method
 * request value and writing a plain-text or JSON-like body. Each case reads request fields, builds
 * either a model object or a SQL where-fragment, passes it to RENDATIX_B_User or RENDATIX_B_Unit,
 * writes what comes back and ends the response. The decrypted Edition setting decides whether list
 * and search queries are limited to the service named by the decrypted srvid value. Free text
 * placed inside quoted literals goes through SqlText, and a request value used as a column name
 * must first pass IsColumnName. Paged cases turn page and rows into an inclusive 1-based row
 * range.
 */
using System;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.Sql;
using Model.common;
using BLL.system;
using Model.system;
using Common;


namespace CRMSYS.Handlers.system
{
    public class user : Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is returned as null, which string concatenation and string.Format
        /// then treat as an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Accepts a letter or underscore followed by letters, digits, underscores or dots, so
        /// T.userName passes while "userName desc", "a-b" or an empty string fail; callers check
        /// this before putting a request value into a fragment as a column name.
        /// </summary>
        private static bool IsColumnName(string value)
        {
            return !string.IsNullOrEmpty(value) && Regex.IsMatch(value, @"^[A-Za-z_][A-Za-z0-9_.]*$");
        }

        protected void Page_Load(object sender, EventArgs e)
        {

                // Read and decrypted once per request; only the exact string "0" switches on the
                // per-service filters below, and any other value leaves them off.
                string Edition = DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);

                // The match is case-sensitive, so Del and del, or addUser and adduser, reach
                // different cases; a request without Method fails here because ToString is called
                // on null, and an unknown Method falls through and writes nothing.
                switch (Request["Method"].ToString())
                {
                    case "loaduser":
                        int pageindex;
                        // Page 0 is treated as page 1; any other value must parse as an integer or
                        // Convert throws, and a missing page or rows value throws on ToString.
                        if (Request["page"].ToString() == "0")
                        {
                            pageindex = 1;
                        }
                        else {

                            pageindex = Convert.ToInt32(Request["page"].ToString());
                        }
                        int cur = pageindex;
                        int size = Convert.ToInt32(Request["rows"].ToString());
                        // The service id is decrypted first and escaped afterwards, so quotes in
                        // the decrypted text are doubled before it reaches the fragment.
                        string SeviceId = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                        string userWhere = "";
                        string where2 = "";
                        // For any Edition other than "0" both fragments stay empty, so
                        // getUser2Json gets no service or log condition at all.
                        if (Edition == "0")
                        {
                            userWhere = string.Format(" T.serviceID='{0}'", SeviceId);
                            // Unlike userWhere this fragment has no T. prefix on its columns, and
                            // it is passed as the last argument of getUser2Json.
                            where2 = string.Format(" State = '0' and doSomething='用户续费' and serviceID='" + SeviceId + "' ");

                        }

                        RENDATIX_B_User b = new RENDATIX_B_User();
                        // Clear drops anything already buffered, so the body holds only the result
                        // written next; most cases below repeat this Clear, Write, End sequence.
                        Response.Clear();
                        // Rows are requested as an inclusive 1-based range: page 3 with rows 10
                        // gives (3-1)*10+1 = 21 to 3*10 = 30.
                        Response.Write(b.getUser2Json(userWhere, "", (cur - 1) * size + 1, cur * size, where2));
                        Response.End();

                        break;

                    case "ImportAll":

                        // The decrypted service id goes to ImportAll together with Edition; IDS
                        // and user are optional and default to empty strings.
                        string sid = DESEncrypt.Decrypt(Request["srvid"].ToString());
                        string arrs = "";
                        if (Request["IDS"]!=null)
                        {
                            arrs = Request["IDS"].ToString();
                        }
                        string ser = (Request["user"] == null) ? "" : Request["user"].ToString();
                        RENDATIX_B_User user15 = new RENDATIX_B_User();
                        Response.Clear();
                        // The client receives only "1" or "0", not any detail from ImportAll.
                        if (user15.ImportAll(sid, Edition, arrs, ser))
                        {
                            Response.Write("1");
                        }
                        else
                        {
                            Response.Write("0");
                        }
                        Response.End();
                        break;
                    // Edits an existing user found by txtUsersID; the password is not touched
                    // here, Activation is forced to "1", and SPos, belongRole and dep default to
                    // empty while every other field must be posted or ToString throws.
                    case "updateUser":
                        RENDATIX_M_UserInfo user16 = new RENDATIX_M_UserInfo();
                        user16.userName = Request.Form["loginName"].ToString();
                        user16.ID = Request.Form["txtUsersID"].ToString();
                        user16.userXM = Request.Form["txtName"].ToString();
                        user16.pos = (Request.Form["SPos"] == null) ? "" : Request.Form["SPos"].ToString();
                        user16.belongRole = (Request.Form["belongRole"] == null) ? "" : Request.Form["belongRole"].ToString();
                        user16.sex = Request.Form["sex"].ToString();
                        user16.phone = Request.Form["txtphone"].ToString();
                        user16.state = Request.Form["states"].ToString();
                        user16.Activation = "1";
                        // Presence is checked in the posted form, but the value is read through
                        // the Request indexer, which looks in the query string before the form.
                        user16.belongDeparment = (Request.Form["dep"] == null) ? "" : Request["dep"].ToString();
                        user16.Email = Request.Form["txtemail"].ToString();
                        user16.address = Request.Form["txtaddress"].ToString();
                        RENDATIX_B_User bll23 = new RENDATIX_B_User();
                        Response.Clear();
                        Response.Write(bll23.editUser(user16));
                        Response.End();
                        break;
                    // Creates a user from the posted form; Activation is forced to "1" and srvid
                    // is optional, giving an empty serviceID when absent.
                    case "addUser":
                        RENDATIX_M_UserInfo user1 = new RENDATIX_M_UserInfo();
                        user1.userXM = Request.Form["txtName"].ToString();
                        user1.pos = (Request.Form["SPos"] == null) ? "" : Request.Form["SPos"].ToString();
                        user1.belongRole = (Request.Form["belongRole"] == null) ? "" : Request.Form["belongRole"].ToString();
                        user1.sex = Request.Form["sex"].ToString();
                        user1.phone = Request.Form["txtphone"].ToString();
                        user1.state = Request.Form["states"].ToString();
                        user1.Activation = "1";
                        user1.belongDeparment = (Request.Form["dep"] == null) ? "" : Request["dep"].ToString();
                        user1.userName = Request.Form["loginName"].ToString();
                        // The login password is stored through userMM only in DESEncrypt form;
                        // Unbundling encrypts its pwd the same way before passing it on.
                        user1.userMM = DESEncrypt.Encrypt(Request.Form["loginpwd"].ToString());
                        user1.Email = Request.Form["txtemail"].ToString();
                        user1.address = Request.Form["txtaddress"].ToString();
                        user1.serviceID = (Request["srvid"] == null) ? "" : DESEncrypt.Decrypt(Request["srvid"].ToString());
                        RENDATIX_B_User bll21 = new RENDATIX_B_User();
                        Response.Clear();
                        Response.Write(bll21.addUser(user1));
                        Response.End();
                        break;
                    // Reports success or failed according to CheckUser for the given name.
                    case "check":
                        var userNames = Request["name"].ToString();
                        RENDATIX_B_User bll2 = new RENDATIX_B_User();
                        Response.Clear();
                        if (bll2.CheckUser(userNames))
                        {
                            Response.Write("success");
                        }
                        else
                        {
                            Response.Write("failed");
                        }
                        Response.End();
                        break;
                    // reset, Del and Dels pass the id text unchanged to the user layer and echo
                    // its result; Dels takes the whole ids string in one call.
                    case "reset":
                        var ids1 = Request["id"].ToString();
                        RENDATIX_B_User bll2Res = new RENDATIX_B_User();
                        Response.Clear();
                        Response.Write(bll2Res.reset(ids1));
                        Response.End();
                        break;
                    case "Del":
                        var idN = Request["id"].ToString();
                        RENDATIX_B_User b1 = new RENDATIX_B_User();
                        Response.Clear();
                        Response.Write(b1.DelUser(idN));
                        Response.End();
                        break;
                    case "Dels":
                        var idsN = Request["ids"].ToString();
                        RENDATIX_B_User bl = new RENDATIX_B_User();
                        Response.Clear();
                        Response.Write(bl.DelsUser(idsN));
                        Response.End();
                        break;
                    // Searches users by a substring of either login name or userXM; the search
                    // text is escaped before it is embedded.
                    case "searcher":
                        int pageindex2;
                        var seccher = SqlText(Request["value"].ToString());
                        if (Request["page"].ToString() == "0")
                        {
                            pageindex2 = 1;
                        }
                        else
                        {
                            pageindex2 = Convert.ToInt32(Request["page"].ToString());
                        }

                        int cur2 = pageindex2;
                        int size2 = Convert.ToInt32(Request["rows"].ToString());
                        string SeviceId2 = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                        string userWhere2 = "";
                        string where3 = "";
                        if (Edition == "0")
                        {
                            // The OR is wrapped in parentheses so the service condition holds for
                            // both matches: value ab with service S gives T.serviceID='S' and
                            // (T.userName like '%ab%' or T.userXM like '%ab%').
                            userWhere2 = string.Format(" T.serviceID='{0}' and (T.userName like '%{1}%' or T.userXM like '%{2}%' )", SeviceId2, seccher, seccher);
                            where3 = string.Format(" State = '0' and doSomething='用户续费' and serviceID='" + SeviceId2 + "' ");
                        }
                        else {
                            // Without a service filter the fragment is the bare OR, and the log
                            // fragment keeps only the state and doSomething conditions.
                            userWhere2 = string.Format(" T.userName like '%{0}%' or T.userXM like '%{1}%' ", seccher, seccher);
                            where3 = string.Format(" State = '0' and doSomething='用户续费' ");
                        }
                        RENDATIX_B_User bl2 = new RENDATIX_B_User();
                        Response.Clear();
                        Response.Write(bl2.getUser2Json(userWhere2, "", (cur2 - 1) * size2 + 1, cur2 * size2,where3));
                        Response.End();
                        break;
                    case "ld":
                        // Writes this fixed literal unchanged and reads no other request values.
                        string demoTxt = "{'for-sale':{'name':'For Sale','type':'folder'},'vehicles':{name:'Vehicles','type':'folder'},'rentals':{'name':'Rentals','type': 'folder'},'real-estate':{'name':'Real Estate',type:'folder'},'pets':{'name':'Pets','type':'folder'},'tickets':{'name':'Tickets','type':'item'},'services :{'name':'Services','type':'item'},'personals':{'name':'Personals','type':'item'}}";
                        Response.Clear();
                        Response.Write(demoTxt);
                        Response.End();
                        break;
                    // Add, del, edit and adduser work on units through RENDATIX_B_Unit; here txtID
                    // is the parent unit and the new unit gets the decrypted service id.
                    case "Add":
                        RENDATIX_M_Unit ItemUnit = new RENDATIX_M_Unit();
                        ItemUnit.unitName = Request.Form["txtName"].ToString();
                        ItemUnit.serviceID = DESEncrypt.Decrypt(Request["srvid"].ToString());
                        ItemUnit.parentID = Request.Form["txtID"].ToString();
                        RENDATIX_B_Unit b2 = new RENDATIX_B_Unit();
                        Response.Clear();
                        Response.Write(b2.addUnit(ItemUnit));
                        Response.End();
                        break;
                    case "del":
                        var id = Request["id"].ToString();
                        RENDATIX_B_Unit bl3 = new RENDATIX_B_Unit();
                        Response.Clear();
                        Response.Write(bl3.delUnit(id));
                        Response.End();
                        break;
                    // txtID now names the unit being changed rather than a parent; only unitName
                    // and ID are set on the model.
                    case "edit":
                        RENDATIX_M_Unit unit = new RENDATIX_M_Unit();
                        unit.unitName = Request.Form["txtName"].ToString();
                        unit.ID = Request.Form["txtID"].ToString();
                        RENDATIX_B_Unit b23 = new RENDATIX_B_Unit();
                        Response.Clear();
                        Response.Write(b23.editUnit(unit));
                        Response.End();
                        break;
                    // Lowercase adduser links an existing user to a unit by the two ids, whereas
                    // addUser creates a new user.
                    case "adduser":
                        var depid = Request["depid"].ToString();
                        var userid = Request["userid"].ToString();
                        Response.Clear();
                        RENDATIX_B_Unit bl2ddd = new RENDATIX_B_Unit();
                        Response.Write(bl2ddd.addUserByUnit(userid, depid));
                        Response.End();
                        break;

                    // Lists users whose belongDeparment text contains parentID anywhere, so an id
                    // that is a substring of another id also matches it.
                    case "loadperson":
                        int pageindex8;
                        if (Request["page"].ToString() == "0")
                        {
                            pageindex8 = 1;
                        }
                        else
                        {
                            pageindex8 = Convert.ToInt32(Request["page"].ToString());
                        }
                        int cur8 = pageindex8;
                        int size8 = Convert.ToInt32(Request["rows"].ToString());
                        string SrvID = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                        string parentId = SqlText(Request["parentID"].ToString());
                        RENDATIX_B_Unit bl3q = new RENDATIX_B_Unit();

                        var wherr88 = "";
                        if (Edition == "0")
                            wherr88 = "  T.ServiceID='" + SrvID + "'   and T.belongDeparment like '%" + parentId + "%'";
                        else
                            wherr88 = " T.belongDeparment like '%" + parentId + "%'";

                        // This call passes "0" as the fifth argument where loadallperson passes
                        // "1", and hands Edition through as well.
                        Response.Write(bl3q.getClientByUnit2json(wherr88, "", (cur8 - 1) * size8 + 1, cur8 * size8, "0", Edition));
                        Response.End();
                        break;
                    // Searches users by a caller-chosen column; name gives the column and value
                    // the text matched as a substring.
                    case "loadallperson":
                        int pageindex9;
                        if (Request["page"].ToString() == "0")
                        {
                            pageindex9 = 1;
                        }
                        else {
                            pageindex9 = Convert.ToInt32(Request["page"].ToString());

                        }

                        int cur9 = pageindex9;
                        int size9 = Convert.ToInt32(Request["rows"].ToString());
                        string SrvID2 = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                        RENDATIX_B_Unit bl4q = new RENDATIX_B_Unit();
                        Response.Clear();
                        string wherr44 = "";
                        string column44 = Request["name"].ToString();
                        // A name that fails the check ends the request with an empty body, because
                        // Clear has already run and nothing is written.
                        if (!IsColumnName(column44))
                        {
                            Response.End();
                            break;
                        }

                        if (Edition == "0")
                        {
                            // With name T.userXM, value li and service S this gives
                            // T.ServiceID='S' and T.userXM like '%li%'.
                            wherr44 = "  T.ServiceID='" + SrvID2 + "' and " + column44 + "  like '%" + SqlText(Request["value"].ToString()) + "%'";
                            Response.Write(bl4q.getClientByUnit2json(wherr44, "", (cur9 - 1) * size9 + 1, cur9 * size9, "1", Edition));
                        }
                        else
                        {
                            wherr44 = "  " + column44 + "  like '%" + SqlText(Request["value"].ToString()) + "%'";
                            Response.Write(bl4q.getClientByUnit2json(wherr44, "", (cur9 - 1) * size9 + 1, cur9 * size9, "1",Edition));
                        }
                        Response.End();
                        break;
                    // Finds users by exact login name; unlike the other list cases this one
                    // applies no service filter whatever the Edition.
                    case "selectuser":
                        int pageindex13;
                        if (Request["page"].ToString() == "0")
                        {
                            pageindex13 = 1;
                        }
                        else {

                            pageindex13 = Convert.ToInt32(Request["page"].ToString());
                        }
                        int cur13 = pageindex13;
                        int size13 = Convert.ToInt32(Request["rows"].ToString());
                        var username = SqlText(Request["user"].ToString());
                        string where4 = "T.userName = '" + username + "'";
                        string logWhere = " State = '0' and doSomething='用户续费' ";
                        RENDATIX_B_User b5 = new RENDATIX_B_User();
                        Response.Clear();
                        Response.Write(b5.getUser2Json(where4, "", (cur13 - 1) * size13 + 1, cur13 * size13,logWhere));
                        Response.End();
                        break;
                    // Pages the renewal log, optionally filtered by a start and end date; wher
                    // uses the T alias and wh the same conditions without it.
                    case "GetAddUser_Money_Log":
                        int pageindex12;
                        if (Request["page"].ToString() == "0")
                        {
                            pageindex12 = 1;
                        }
                        else {
                            pageindex12 = Convert.ToInt32(Request["page"].ToString());

                        }
                        int cur12 = pageindex12;
                        int size12 = Convert.ToInt32(Request["rows"].ToString());
                        // The service id is decrypted only for Edition "0", so srvid is read only
                        // then.
                        string sername = "";
                        if (Edition=="0")
                        {
                            sername = SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                        }
                       
                        string wher = "";
                        string wh = "";
                        // With no where parameter and Edition other than "0", both fragments stay
                        // empty.
                        if (Request["where"] == null)
                        {

                            if (Edition == "0")
                            {
                                wher = "  T.ServiceID='" + sername + "' and T.doSomething='用户续费' and T.state='0' ";

                                wh = "  ServiceID='" + sername + "' and doSomething='用户续费' and state='0' ";
                            }                            
                        }
                        else
                        {
                            // When where is present, start and end must both be sent, but either
                            // may be empty to leave that bound off.
                            var time = SqlText(Request["start"].ToString());
                            var times = SqlText(Request["end"].ToString());
                            if (Edition=="0")
                            {

                                wher = " T.ServiceID='" + sername + "' and T.doSomething='用户续费' and T.state='0' ";
                                wh = "  ServiceID='" + sername + "' and doSomething='用户续费' and state='0' ";
                            }
                            else
                            {
                                // 1=1 gives the date conditions below a base to append " and ..."
                                // onto when there is no service filter.
                                wher = " 1=1 ";
                                wh = " 1=1 ";
                            }
                            // CONVERT with style 120 into nvarchar(11) keeps the yyyy-mm-dd part
                            // of timeStr, which is compared as text with start and end.
                            if (time.Length > 0)
                            {
                                // The opening parenthesis is closed either by the end bound or by
                                // the ") " added when end is empty, so start alone or both bounds
                                // always give balanced text.
                                wher = wher + " and (CONVERT(nvarchar(11),T.timeStr,120)>='" + time + "'";
                                wh = wh + " and (CONVERT(nvarchar(11),timeStr,120)>='" + time + "'";
                                if (times.Length > 0)
                                {
                                    wher = wher + " and CONVERT(nvarchar(11),T.timeStr,120)<='" + times + "') ";
                                    wh = wh + " and CONVERT(nvarchar(11),timeStr,120)<='" + times + "') ";
                                }
                                else
                                {
                                    wher += ") ";
                                    wh += ") ";
                                }

                            }
                            else
                            {
                                // With only an end bound the condition is added without
                                // parentheses, since nothing has been opened.
                                if (times.Length > 0)
                                {
                                    wher = wher + " and CONVERT(nvarchar(11),T.timeStr,120)<='" + times + "'";
                                    wh = wh + " and CONVERT(nvarchar(11),timeStr,120)<='" + times + "'";
                                }
                            }

                        }
                        RENDATIX_B_User b6 = new RENDATIX_B_User();
                        Response.Clear();
                        Response.Write(b6.GetAddUserMoneyLog(wher, "", (cur12 - 1) * size12 + 1, cur12 * size12,wh));
                        Response.End();
                        break;
                    // Pages users with T.state=1; select, if given, names a column to search with
                    // value.
                    case "User_Money":
                        int pageindex19;
                        if (Request["page"].ToString() == "0")
                        {
                            pageindex19 = 1;
                        }
                        else
                        {
                            pageindex19 = Convert.ToInt32(Request["page"].ToString());
                        }
                        int cur19 = pageindex19;
                        int size19 = Convert.ToInt32(Request["rows"].ToString());
                        RENDATIX_B_User b16 = new RENDATIX_B_User();
                        Response.Clear();
                        string sids=SqlText(DESEncrypt.Decrypt(Request["srvid"].ToString()));
                     
                        string wr = " T.state=1 ";
                        // Without select, frees='0' and the service filter are added only for
                        // Edition "0"; with select, frees='0' is added for every Edition.
                        if (Request["select"] == null)
                        {
                            if (Edition=="0")
                            {
                                wr = wr + " and T.serviceID = '" + sids + "' and frees='0' ";
                            }
                            Response.Write(b16.User_Money(wr, "", (cur19 - 1) * size19 + 1, cur19 * size19));
                        }
                        else
                        {
                            var who = Request["select"].ToString();
                            // A select that fails the column check ends the request with an empty
                            // body.
                            if (!IsColumnName(who))
                            {
                                Response.End();
                                break;
                            }
                            // The value is URL-decoded and passed to User_Money as a separate
                            // argument, while the fragment refers to @name where the text would
                            // go, so the search text is not concatenated into this string.
                            string cki = Server.UrlDecode(Request["value"].ToString());
                            if (Edition=="0")
                            {
                                wr = wr + " and T.serviceID = '" + sids + "' and " + who + " like '%'+@name+'%' and frees='0' ";
                            }
                            else
                            {
                                wr=wr+" and "+who+" like '%'+@name+'%' and frees='0' ";
                            }
                            Response.Write(b16.User_Money(wr, "", (cur19 - 1) * size19 + 1, cur19 * size19, cki));
                        }
                        Response.End();
                        break;
                    // Binds a phone to a user only when the code kept in Session is non-empty and
                    // equals syzm; otherwise failed is written.
                    case "Binding":
                        var name = Request["user"].ToString();
                        var qq = Request["phone"].ToString();
                        
                        string sa = "";
                       
                        // The encrypted "1" and the empty sa are passed unchanged to bindPhone
                        // alongside the name and phone.
                        string qqs = DESEncrypt.Encrypt("1");
                        RENDATIX_B_User bl1 = new RENDATIX_B_User();
                            var code = "";
                            if (Session["code"] != null)
                            {
                                code = Session["code"].ToString();
                            }
                            Response.Clear();
                            if (code != "" && code == Request["syzm"])//与phonecode一样核对手机验证码
                            {
                                Response.Write(bl1.bindPhone(name, qq, qqs, sa));
                            }
                            else
                            {
                                Response.Write("failed");
                            }
                            Response.End();
                        break;
                    // Unbinds a phone, checking no session code; the password is sent in the same
                    // DESEncrypt form that addUser gives userMM.
                    case "Unbundling":
                        var nameu = Request["user"].ToString();
                        var qqu = Request["phone"].ToString();
                        var pwd=Request["pwd"].ToString();
                        string qqsu = DESEncrypt.Encrypt("1");
                        pwd=DESEncrypt.Encrypt(pwd);
                        RENDATIX_B_User bl1u = new RENDATIX_B_User();
                            Response.Clear();
                            Response.Write(bl1u.unbindPhone(nameu,pwd, qqu, qqsu));
                            Response.End();
                        break;
                     // Writes whatever GetBinding returns for the given user name.
                     case "GetBinding":
                        var nameb = Request["user"].ToString();
                        RENDATIX_B_User bl1d = new RENDATIX_B_User();
                            Response.Clear();
                            Response.Write(bl1d.GetBinding(nameb));
                            Response.End();
                        break;
                }

        }
    }
}
