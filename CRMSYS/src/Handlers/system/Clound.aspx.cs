/*
 * Dispatches on the Method request value to cloud-account, role and backup operations, each
 * writing one plain-text result and ending the response. The role cases pass request values
 * straight to RENDATIX_B_Role. bk, bfid and loadDenglu check or create cloud accounts, some with
 * values passed through DESEncrypt.Encrypt once or twice first. bfsj selects records for a user
 * and date range, serialises them to JSON and posts them with encrypted credentials to
 * cloudSave.aspx on the server named by the Link setting. It then relays that server's first
 * response line; pdbfid likewise relays that server's bfid answer.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.Configuration;
using System.Net;
using System.IO;
using System.Data;
using System.Text;
using BLL.system;
using Model.system;

namespace CRMSYS.Handlers.system
{
    public class Clound : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Read once per application domain; "0" adds the ServiceID, BID or LogID filters in bfsj,
        /// loadCloundLog and loadClound, and is handed to the role BLL in loadau and roleAu.
        /// </summary>
        private static string Edition = DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);

        /// <summary>
        /// Doubles single quotes so values stay inside quoted SQL literals; null stays null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing Method throws on ToString. All switch sections share one scope, so bid,
            // link, cb, uid, where, srvid2, userID2, bcc and MM1 are declared in one case and
            // reused in later ones; each case assigns them before reading.
            switch (Request["Method"].ToString())
            {
                case "loadC"://加载客户信息
                    RENDATIX_B_Clound cc = new RENDATIX_B_Clound();
                    string bid = Request["bid"];
                    // Page "0" means page 1; page 2 with 10 rows asks for rows 11 to 20.
                    int page = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int rows = Convert.ToInt32(Request["rows"].ToString());
                    Response.Clear();
                    Response.Write(cc.loadCloundClient(bid, (page-1) * rows + 1, page * rows));
                    Response.End();
                    break;
                case "bk":
                    string ip = System.Web.HttpContext.Current.Request.UserHostAddress.ToString();
                    string uid = Request["uid"];
                    string flag = Request.Form["txtOP"];
                    string key = Request.Form["txtMM"];
                    bid = Request.Form["txtName"];
                    string cb = Request["cb"];
                   
                    RENDATIX_M_Clound myClound = new RENDATIX_M_Clound();
                    myClound.UID = uid;
                    myClound.BID = bid;
                    myClound.BMM = key;
                    myClound.flag = flag;
                    myClound.check = cb;
                    myClound.ip = ip;
                    RENDATIX_B_Clound myCB = new RENDATIX_B_Clound();
                    Response.Clear();
                   
                    // A txtOP of "1" means an existing account: the client is created only when
                    // IDorPWD returns exactly sucess, otherwise error---- is written. Any other
                    // txtOP creates the record from uid and the key, with 8 as the last argument.
                    if (flag == "1")
                    {
                        Response.Clear();
                        string res=myCB.IDorPWD(bid, key);
                        if (res == "sucess")
                        {
                            
                            Response.Write(myCB.CreateClient(myClound));
                        }
                        else
                        {
                            Response.Write("error----");
                        }
                    }
                    else
                    {
                        Response.Write(myCB.createCInf(uid, key,8));
                        
                    }
                    Response.End();
                    break;
                case "updateRole":
                    RENDATIX_B_Role role = new RENDATIX_B_Role();
                    string name = Request["name"];
                    string roleID = Request["ID"];
                    Response.Clear();
                    Response.Write(role.updateRole(name,roleID));
                    Response.End();
                    break;
                case "delRole":
                    RENDATIX_B_Role role1 = new RENDATIX_B_Role();
                 
                    string roleID1 = Request["ID"];
                    Response.Clear();
                    Response.Write(role1.delRole(roleID1));
                    Response.End();
                    break;
                case "addRole":
                    RENDATIX_B_Role role2 = new RENDATIX_B_Role();
                    string name2 = Request["name"];
                    string srvid = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    Response.Clear();
                    Response.Write(role2.addRole(name2, srvid));
                    Response.End();
                    break;
                case "loadau":
                    RENDATIX_B_Role role3 = new RENDATIX_B_Role();
                    string srvid3 = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    Response.Clear();
                    Response.Write(role3.loadAllRole(Edition, srvid3));
                    Response.End();
                    break;
                case "roleAu":
                    RENDATIX_B_Role role4 = new RENDATIX_B_Role();
                    string srvid4 = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    string ID = Request["ID"];
                    Response.Clear();
                    Response.Write(role4.getAuByRole(Edition, ID, srvid4));
                    Response.End();
                    break;
                case "setau":
                    break;
                case "lj":
                    // Returns the configured Link value unchanged; pdbfid and bfsj use the same
                    // value as the base URL for their remote calls.
                    String link = ConfigurationManager.AppSettings["Link"];
                    Response.Clear();
                    Response.Write(link);
                    Response.End();
                    break;
                case "bfid":
                    string id = Request["id"].ToString();
                    string mm = Request["mm"].ToString();
                    RENDATIX_B_Clound clouddata = new RENDATIX_B_Clound();
                    Response.Clear();
                    Response.Write(clouddata.IDorPWD(id, mm));
                    Response.End();
                    break;
                case "pdbfid":
                    string id1 = Request["id"].ToString();
                    string mm1 = Request["mm"].ToString();
                    link = ConfigurationManager.AppSettings["Link"];
                    // Calls the bfid case on the Link server; id and mm are URL-encoded so
                    // characters such as & or + survive the query string.
                    string urlSM = link + "/Handlers/system/Clound.aspx?Method=bfid&id=" + Server.UrlEncode(id1) + "&mm=" + Server.UrlEncode(mm1);
                    HttpWebRequest PDreq = (HttpWebRequest)WebRequest.Create(new Uri(urlSM));
                    WebResponse PDres = PDreq.GetResponse();
                    Stream PDsm = PDres.GetResponseStream();
                    StreamReader PDtxt = new StreamReader(PDsm);
                    // Only the first line of the remote reply is relayed.
                    string retPD = PDtxt.ReadLine();
                    PDres.Close();
                    Response.Clear();
                    Response.Write(retPD);
                    Response.End();
                    break;
                case "bfsj":
                    int page1 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int rows1 = Convert.ToInt32(Request["rows"].ToString());
                    BLL.RENDATIX_B_Management bfdata = new BLL.RENDATIX_B_Management();
                    Response.Clear();
                    string userID2 = Request["userid"].ToString();
                    string srvid2 = "";
                    string where = "";
                    string id2 = "";
                    string mmstr = "";
                    cb = "";
                    uid = "";
                    // Records qualify when KeHuSuoShu and TrueorFalse are '0' and userid equals
                    // ChuangJianRen or appears anywhere in GongXiangRenYuan; Edition "0" also
                    // limits them to the decrypted srvid.
                    if (Edition == "0")
                    {
                        srvid2 = DESEncrypt.Decrypt(Request["srvid"].ToString());
                        where = " KeHuSuoShu='0' and TrueorFalse = '0' and T.ServiceID = '" + SqlEscape(srvid2) + "' and (ChuangJianRen = '" + SqlEscape(userID2) + "' or GongXiangRenYuan like'%" + SqlEscape(userID2) + "%')";
                    }
                    else
                    {
                        where = " KeHuSuoShu='0' and TrueorFalse = '0' and (ChuangJianRen = '" + SqlEscape(userID2) + "' or GongXiangRenYuan like'%" + SqlEscape(userID2) + "%') ";
                    }
                    string sj_start = Request["start"].ToString();
                    string sj_end = Request["end"].ToString();
                    // TimeStr is converted with style 120 and cut to 11 characters, then compared
                    // as text, so start and end must use the same year-month-day text form. With
                    // both bounds, the two tests share one bracket, opened here and closed in the
                    // inner branch. With only end, a single test is added; with neither, no date
                    // test is added.
                    if (sj_start.Length > 0)
                    {
                        where = where + " and (CONVERT(nvarchar(11),T.TimeStr,120)>='" + SqlEscape(sj_start) + "'";
                        if (sj_end.Length > 0)
                        {
                            where = where + " and CONVERT(nvarchar(11),T.TimeStr,120)<='" + SqlEscape(sj_end) + "') ";
                        }
                        else
                        {
                            where = where + ") ";
                        }
 
                    }
                    else
                    {
                        if (sj_end.Length > 0)
                        {
                            where = where + " and CONVERT(nvarchar(11),T.TimeStr,120)<='" + SqlEscape(sj_end) + "'";
                        }
                    }
                    DataTable datatb = bfdata.GetBFList(where, "", (page1 - 1) * rows1 + 1, page1 * rows1);
                
                    // Credentials are read only when at least one row matched. id goes through
                    // Encrypt once and mm twice, the same treatment loadDenglu gives name and MM.
                    // With no rows, False is written and Response.End stops the request before the
                    // upload.
                    if (datatb.Rows.Count >0)
                    {
                        id2 = Request["id"].ToString();
                        mmstr = Request["mm"].ToString();
                        cb = Request["cb"].ToString();
                        uid = Request["uid"].ToString();
                        id2 = DESEncrypt.Encrypt(id2);

                        mmstr = DESEncrypt.Encrypt(DESEncrypt.Encrypt(mmstr));
                        
                    }
                    else
                    {
                        Response.Write("False");
                        Response.End();
                    }
                    string  jsonstr = JsonHelper.DataTableToJson(datatb);

                    HttpWebResponse responses = null;
                    try
                    {
                        // The JSON is sent as GB2312 bytes, with ContentLength and the FileSize
                        // header both set to that byte count.
                        Encoding encoding = Encoding.GetEncoding("GB2312");

                        byte[] postData = encoding.GetBytes(jsonstr);
                        link = ConfigurationManager.AppSettings["Link"];
                        string urlStr = link + "/Handlers/system/cloudSave.aspx";
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(urlStr));
                        // 300000 ms gives the remote save five minutes before the request times
                        // out.
                        request.Timeout = 300000;
                        request.Method = "post";
                        request.ContentType = "application/octet-stream";
                        request.ContentLength = postData.Length;
                        // The account travels in headers that reuse the bk form field names, txtOP
                        // set to 1, txtName and txtMM, plus cb, uid and the caller's IP.
                        request.Headers.Add("txtOP", "1");
                        request.Headers.Add("txtName", id2);
                        request.Headers.Add("txtMM", mmstr);
                        request.Headers.Add("cb",cb);
                        request.Headers.Add("uid", uid);
                        request.Headers.Add("FileSize", postData.Length.ToString());
                        ip = System.Web.HttpContext.Current.Request.UserHostAddress.ToString();
                        request.Headers.Add("ip", ip);

                        using (Stream writer = request.GetRequestStream())
                        {
                            writer.Write(postData, 0, postData.Length);
                        }
                        responses = (HttpWebResponse)request.GetResponse(); //返回从网络读取的数据流
                        Stream responseStream = responses.GetResponseStream(); //创建读取流
                        StreamReader reader = new StreamReader(responseStream); //读取流一行
                        // Only the first line of the remote reply is written back to the caller.
                        string retstr = reader.ReadLine();
                        reader.Close();
                        responses.Close();

                        Response.Write(retstr);

                    }
                    catch (Exception er)
                    {
                        // On any failure, the remote response is closed if one was obtained, and
                        // error,0, followed by the exception message is written.
                        if (responses != null)
                        {
                            responses.Close();
                        }
                        Response.Write("error,0," + er.Message);
                        Response.End();
                        throw;
                    }
                    Response.End();
                    break;
                case "loadCloundLog":
                    int page2 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int rows2 = Convert.ToInt32(Request["rows"].ToString());
                    BLL.system.RENDATIX_B_Clound bcG = new BLL.system.RENDATIX_B_Clound();
                    
                    string srvid1 = "";
                    string where2 = "";
               
                    // A filter is built only when no where parameter is sent and Edition is "0":
                    // bid is passed through Encrypt and matched against T.BID. Otherwise an empty
                    // where string is passed to GetListByCloundlog.
                    if (Request["where"] == null)
                    {
                       if(Edition == "0"){
                             srvid1 = Request["bid"].ToString();
                           srvid1 = DESEncrypt.Encrypt(srvid1);
                             where2 = " T.BID = '" + SqlEscape(srvid1) + "' ";
                      }
                    }
                    Response.Clear();
                    
                    Response.Write(bcG.GetListByCloundlog(where2, "", (page2 - 1) * rows2 + 1, page2 * rows2));
                    Response.End();
                    break;
                case "loadClound":
                    int page3 = Request["page"].ToString() == "0" ? 1 : Convert.ToInt32(Request["page"].ToString());
                    int rows3 = Convert.ToInt32(Request["rows"].ToString());
                    srvid2 = "";
                    string id5 = "";
                    where = "";
                    // With no where parameter, Edition "0" filters on LogID alone and other
                    // editions pass an empty filter. With a where parameter, LogID, the encrypted
                    // BID and a KeHuMingCheng substring are all required, in any edition.
                    if (Request["where"] == null)
                    {
                        if (Edition == "0")
                        {
                            id5 = Request["id"].ToString();
                            where = " T.LogID = '" + SqlEscape(id5) + "' ";
                        }
                    }
                    else
                    {
                        string name3 = Request["name"].ToString();
                        name3 = Server.UrlDecode(name3);
                        id5 = Request["id"].ToString();
                        srvid2 = Request["BID"].ToString();
                        srvid2 = DESEncrypt.Encrypt(srvid2);
                        where = " T.LogID = '" + SqlEscape(id5) + "' and BID = '" + SqlEscape(srvid2) + "' and T.KeHuMingCheng like '%" + SqlEscape(name3) + "%'";
                    }
                    BLL.system.RENDATIX_B_Clound bc = new BLL.system.RENDATIX_B_Clound();
                    Response.Clear();
                    Response.Write(bc.GetListByClound(where, "", (page3 - 1) * rows3 + 1, page3 * rows3));
                    Response.End();
                    break;
                case "loadDenglu":
                    string userID1 = Request["userID"].ToString();
                    string passWord1 = Request["name"].ToString();
                    string MM1 = Request["MM"].ToString();
                    // name goes through Encrypt once and MM twice before DengLu, the same shapes
                    // bfsj gives id and mm before its upload.
                    passWord1 = DESEncrypt.Encrypt(passWord1);
                    MM1 = DESEncrypt.Encrypt(DESEncrypt.Encrypt(MM1));
                    BLL.system.RENDATIX_B_Clound bcc = new BLL.system.RENDATIX_B_Clound();
                    Response.Clear();
                    Response.Write(bcc.DengLu(userID1, passWord1, MM1));
                    Response.End();
                    break;
                case "loadCloundID":
                    userID2 = Request["userID"].ToString();
                    bcc = new BLL.system.RENDATIX_B_Clound();
                    Response.Clear();
                    Response.Write(bcc.CloundID(userID2));
                    Response.End();
                    break;
                case "ShengCheng":
                    userID2 = Request["userID"].ToString();
                    MM1 = Request["MM"].ToString();
                    BLL.system.RENDATIX_B_Clound bcr = new BLL.system.RENDATIX_B_Clound();
                    Response.Clear();
                    // Makes the same createCInf call as the bk case's branch for txtOP other than
                    // 1, but takes userID and MM from the request.
                    Response.Write(bcr.createCInf(userID2, MM1, 8));
                    Response.End();
                    break;
                // Unknown methods, like setau, write nothing.
                default:
                    break;
            }

        }

    }
}
