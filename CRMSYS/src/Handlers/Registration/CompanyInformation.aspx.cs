/*
 * Handles the registration flow, chosen by Method. gshy relays a value fetched from the URL in the
 * Link setting; tj updates a registration's sort, address and domain; lj validates an emailed link
 * and creates the registration. The lj link carries nine encrypted fields separated by '|'. Its
 * age is checked against an hour limit decrypted from the VerificationTime setting. A missing or
 * unknown Method gets "error".
 */
namespace CRMSYS.Handlers.Registration {
    
    
    public class CompanyInformation : System.Web.UI.Page {
        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// appSettings["Edition"]为0时，为客户端版；为1时，为企业版；为2时，为B2C版。
        /// </summary>
        private static string Edition = Common.DESEncrypt.Decrypt(System.Configuration.ConfigurationManager.AppSettings["Edition"]);
        
        /// <summary>
        /// 邮箱验证时间
        /// </summary>
        private static string YZTime = System.Configuration.ConfigurationManager.AppSettings["VerificationTime"];
        
        protected void Page_Load(object sender, System.EventArgs e) {
            string method = Request["Method"];
            if ((method != null)) {
                switch (method) {
                    case "gshy":
                        // The request goes to this handler's own path on the host named by Link,
                        // and only the first line of the body is relayed to the caller.
                        string link = System.Configuration.ConfigurationManager.AppSettings["Link"];
                        string url = (link + "/Handlers/Registration/CompanyInformation.aspx?Method=gshy");
                        System.Net.HttpWebRequest request = ((System.Net.HttpWebRequest)(System.Net.WebRequest.Create(new System.Uri(url))));
                        System.Net.WebResponse response = request.GetResponse();
                        System.IO.Stream isvalue = response.GetResponseStream();
                        System.IO.StreamReader srvalue = new System.IO.StreamReader(isvalue);
                        string con = srvalue.ReadLine();
                        // Closing the WebResponse also closes the stream the reader wraps.
                        response.Close();
                        Response.Clear();
                        Response.Write(con);
                        Response.End();
                        return;
                    case "tj":
                        // Unlike lj, the ID here is used as the ServiceID without decryption. The
                        // three text fields are URL-decoded.
                        string serviceid = Request["ID"].ToString();
                        string sort = Request["gshy"].ToString();
                        string addrss = Request["gsdz"].ToString();
                        string website = Request["gsym"].ToString();
                        sort = Server.UrlDecode(sort);
                        addrss = Server.UrlDecode(addrss);
                        website = Server.UrlDecode(website);
                        BLL.RENDATIX_B_Registration bll = new BLL.RENDATIX_B_Registration();
                        Model.RENDATIX_M_Registration model = new Model.RENDATIX_M_Registration();
                        model.ServiceID = serviceid;
                        model.DomainName = website;
                        model.Address = addrss;
                        model.Sort = sort;
                        string str1 = bll.BCUpdate(model);
                        // BCUpdate reports success as the string "True", and the reply on success
                        // is spelled "sucess".
                        if ((str1 == "True")) {
                            Response.Write("sucess");
                        }
                        else {
                            Response.Write("failed");
                        }
                        Response.End();
                        return;
                    case "lj":
                        string lj = Request["lj"].ToString();
                        char[] separator = new char[] {
                                '|'};
                        // The fields come in this order: time, name, contacts, email, phone,
                        // recommender, service ID, browser and version. A link with fewer than
                        // nine parts makes the indexing below throw.
                        string[] ary = lj.Split(separator);
                        string time = Common.DESEncrypt.Decrypt(ary[0].ToString());
                        string name = Common.DESEncrypt.Decrypt(ary[1].ToString());
                        string contacts = Common.DESEncrypt.Decrypt(ary[2].ToString());
                        string email = Common.DESEncrypt.Decrypt(ary[3].ToString());
                        string tel = Common.DESEncrypt.Decrypt(ary[4].ToString());
                        string tj = Common.DESEncrypt.Decrypt(ary[5].ToString());
                        serviceid = Common.DESEncrypt.Decrypt(ary[6].ToString());
                        string liulanqi = Common.DESEncrypt.Decrypt(ary[7].ToString());
                        string banben = Common.DESEncrypt.Decrypt(ary[8].ToString());
                        // Convert.ToDateTime parses the decrypted time with the server's current
                        // culture, so the link's time must be written in a format that culture
                        // accepts.
                        System.DateTime ftime = System.Convert.ToDateTime(time);
                        System.DateTime ntime = System.DateTime.Now;
                        // Formatting and reparsing drops fractional seconds. dblFen is the link's
                        // age.
                        System.DateTime dftime = System.DateTime.Parse(ftime.ToString());
                        System.TimeSpan dblFen = (ntime - dftime);
                        // VerificationTime is itself encrypted and must decrypt to a whole number
                        // of hours. With 24, a link made at 10:00 and opened at 13:30 the next day
                        // is 27.5 hours old and is refused.
                        int zhi = System.Convert.ToInt32(Common.DESEncrypt.Decrypt(YZTime));
                        Response.Clear();
                        if ((dblFen.TotalHours < zhi)) {
                            // If any user row already has this service ID, the reply is "False,"
                            // plus the service ID, and nothing is added.
                            System.Data.DataTable loginName = Common.DBHelper.GetDataTable("select ID,userName,userMM from RENDATIX_User where serviceID = \'" 
                                            + (serviceid.Replace("'", "''") + "\'"));
                            if ((loginName.Rows.Count > 0)) {
                                Response.Write(("False," + (serviceid + "")));
                                Response.End();
                            }
                            else {
                                bll = new BLL.RENDATIX_B_Registration();
                                model = new Model.RENDATIX_M_Registration();
                                model.Name = name;
                                model.Contacts = contacts;
                                model.Email = email;
                                model.Phone = tel;
                                model.ServiceID = serviceid;
                                model.Recommended = tj;
                                model.Webbrow = liulanqi;
                                model.WebVersion = banben;
                                str1 = bll.AddZhuCe(model);
                                if ((str1 
                                            == "True")) {
                                    // Replies are comma-separated. Success sends "True", the
                                    // service ID, name and contact; each failure sends "False" and
                                    // the service ID.
                                    Response.Write(("True," 
                                                    + (serviceid + ("," 
                                                    + (name + ("," + contacts))))));
                                    Response.End();
                                }
                                else {
                                    Response.Write(("False," + (serviceid + "")));
                                    Response.End();
                                }
                            }
                        }
                        else {
                            // An expired link gets the same "False," reply as the other failures,
                            // so the reply does not tell the reasons apart.
                            Response.Write(("False," + (serviceid + "")));
                            Response.End();
                        }
                        return;
                }
            }
            Response.Clear();
            Response.Write("error");
            Response.End();
        }
    }
}
