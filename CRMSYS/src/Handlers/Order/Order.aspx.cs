/*
 * Answers the AJAX calls for the order screens from a single page. Page_Load reads the Method
 * parameter and runs one case. Each case reads request parameters and either builds a SQL WHERE
 * fragment or fills a model object. It then calls RENDATIX_B_Order (or the sales-opportunity BLL
 * for dictionary files), writes the text result and ends the response. List cases turn page/rows
 * into a 1-based row range. When the decrypted Edition setting equals "0", most cases also scope
 * by a ServiceID decrypted from the request. Values spliced into WHERE text pass through SqlValue,
 * and client-chosen column names pass through SqlColumn.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.IO;
using System.Web.Script.Serialization;
using BLL.Order;
using System.Configuration;
using System.Web.UI.HtmlControls;
namespace CRMSYS.Handlers.Order
{
    /// <summary>
    /// The page has no logic outside Page_Load. Each case that calls Response.End stops the request
    /// before normal page rendering, so only the fall-through paths reach the markup.
    /// </summary>
    public class Order : Page
    {
        protected HtmlForm form1;
        /// <summary>
        /// Read from the Edition app setting and decrypted once, when the class is first used, then
        /// shared by every request. The branches that check it compare it with "0" to decide
        /// whether to read srvid and add a ServiceID condition or value; any other value takes the
        /// unscoped path.
        /// </summary>
        private static string Edition = DESEncrypt.Decrypt(ConfigurationManager.AppSettings["Edition"]);   //版本

        /// <summary>
        /// Makes text fit between single quotes in the WHERE strings below by doubling each quote,
        /// e.g. it's becomes it''s. Null is returned as null, and C# concatenation treats null as
        /// empty, so the fragment becomes ''. Percent and underscore are left as they are, so
        /// inside the LIKE patterns below they still act as wildcards.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Bracket-quotes a possibly dotted column name taken from the request. Each dot-separated
        /// part is trimmed, every ] is doubled and the part is wrapped in [ ], e.g. "T.name" gives
        /// "[T].[name]" and "a]b" gives "[a]]b]". A null name throws in Split, so callers use it
        /// only after checking Request["name"] for null. An empty part yields "[]".
        /// </summary>
        private static string SqlColumn(string name)
        {
            string[] parts = name.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = "[" + parts[i].Trim().Replace("]", "]]") + "]";
            }
            return string.Join(".", parts);
        }

        /// <summary>
        /// Request[] searches query string, form, cookies and server variables with
        /// case-insensitive keys, so "srvID", "srvid", "Userid" and "userID" read the same values.
        /// Locals declared in one case (page, rows, where, sever, userID, ddbh, user, ID, flag, fp,
        /// bz and others) share the switch's single scope and are reused by later cases. Moving or
        /// deleting an early case can therefore break the cases below it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Method must be present, because Request returns null for a missing key and ToString
            // on null throws. A value that matches no case writes nothing, and the page renders
            // normally.
            switch (Request["Method"].ToString())
            {
                //联系人
                #region
                case "lxr":
                    int page;
                    int rows;
                    // A requested page of "0" is treated as page 1. Any other value goes through
                    // Convert.ToInt32, which throws on non-numeric text, and a missing page or
                    // rows key throws on ToString. Every list case below repeats this rule.
                    if (Request["page"].ToString() != "0")
                        page = Convert.ToInt32(Request["page"].ToString());
                    else
                        page = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());

                    string clientID;
                    string where;
                    // The fragment names the alias T, so the query built inside the BLL method
                    // must expose its table under that alias.
                    clientID = Request["clientID"].ToString();
                    where = " T.KeHuBianHao = '" + SqlValue(clientID) + "' ";

                    RENDATIX_B_Order bllLxr = new RENDATIX_B_Order();

                    // Clearing the buffer first makes the JSON the whole response body.
                    Response.Clear();
                    // The BLL receives an inclusive 1-based row range from (page - 1) * rows + 1
                    // to page * rows. For example, page 3 with rows 20 asks for rows 41 to 60, and
                    // page 1 with rows 10 asks for rows 1 to 10.
                    Response.Write(bllLxr.getClientContractByClient2json(where, "", ((page - 1) * rows + 1), (page * rows)));
                    // Response.End ends the request by aborting the thread, so the break after it
                    // is normally not reached.
                    Response.End();
                    break;
                #endregion
                //客户订单数
                #region
                case "count":
                    Response.Clear();
                    RENDATIX_B_Order bllKhddc = new RENDATIX_B_Order();
                    string userID;
                    userID = Request["userid"].ToString();
                    string where2;
                    string sever;
                    sever = "";
                    // DATEDIFF counts month boundaries, so the result is 0 only when TimeStr falls
                    // in the database server's current calendar month. Any day of this month
                    // matches, but the last day of the previous month gives 1.
                    where2 = " datediff(month,TimeStr,getdate())=0 ";
                    if (Edition == "0")
                    {
                        // srvid arrives encrypted and is decrypted with the same helper used for
                        // Edition. It is read only when Edition is "0", so other editions do not
                        // need to send it.
                        sever = DESEncrypt.Decrypt(Request["srvid"].ToString());
                        where2 = where2 + "  and ServiceID = '" + SqlValue(sever) + "' ";
                    }
                    Response.Write(bllKhddc.GetRecordCount(where2));
                    Response.End();
                    break;
                #endregion
                //工作计划编号
                #region
                case "jhbh":
                    // This case keeps its own page variable but reuses the shared rows, with the
                    // same page-0 rule and row range.
                    int pageJH;
                    if (Request["page"].ToString() != "0")
                        pageJH = Convert.ToInt32(Request["page"].ToString());
                    else
                        pageJH = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());
                    string sever2;
                    sever2 = "";
                    if (Edition == "0")
                    {
                        sever2 = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }
                    string zpr;
                    zpr = Request["Userid"].ToString();

                    RENDATIX_B_Order bllJHBH = new RENDATIX_B_Order();
                    Response.Clear();
                    string where3;
                    where3 = "";
                    // Both forms require ZhiPaiRen to equal the Userid parameter and
                    // JiHuiZhuangTai to equal a fixed status literal. Edition "0" puts the
                    // ServiceID test in front.
                    if (Edition == "0")
                    {
                        where3 = " T.ServiceID='" + SqlValue(sever2) + "' and ZhiPaiRen = '" + SqlValue(zpr) + "' and JiHuiZhuangTai='已指派' ";
                    }
                    else
                    {
                        where3 = " ZhiPaiRen = '" + SqlValue(zpr) + "' and JiHuiZhuangTai='已指派' ";
                    }
                    Response.Write(bllJHBH.getChanceByUser2json(where3, "", ((pageJH - 1) * rows + 1), (pageJH * rows)));
                    Response.End();
                    break;
                #endregion
                //价目表
                #region
                case "pricereference":
                    Response.Clear();
                    string sever3;
                    sever3 = "";
                    if (Edition == "0")
                    {
                        sever3 = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }
                    RENDATIX_B_Order blljmb = new RENDATIX_B_Order();
                    Response.Write(blljmb.getPrice2json(sever3));
                    Response.End();
                    break;
                #endregion
                //产品
                #region
                case "product":
                    string priceID;
                    priceID = Request["priceID"].ToString();
                    RENDATIX_B_Order bllcp2 = new RENDATIX_B_Order();
                    Response.Clear();
                    Response.Write(bllcp2.getProductByPriceRefe2json(priceID));
                    Response.End();
                    break;
                #endregion
                //反馈方式
                #region
                case "fkfs":
                    Response.Clear();
                    BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities BLLfkfs = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    // A path with a leading slash is mapped from the site root, so the file read
                    // is Json/fkfs.json under that root. The fktj and fplx cases below differ only
                    // in the file they pass.
                    Response.Write(BLLfkfs.getDictionary(Server.MapPath("/Json/fkfs.json")));
                    Response.End();
                    break;
                #endregion
                //反馈条件
                #region
                case "fktj":
                    Response.Clear();
                    BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities BLLfktj = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    Response.Write(BLLfktj.getDictionary(Server.MapPath("/Json/fktj.json")));
                    Response.End();
                    break;
                #endregion
                //发票类型
                #region
                case "fplx":
                    Response.Clear();
                    BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities BLLfplx = new BLL.KaiFaJiHua.RENDATIX_B_SalesOpportunities();
                    Response.Write(BLLfplx.getDictionary(Server.MapPath("/Json/fplx.json")));
                    Response.End();
                    break;
                #endregion
                //销售员
                #region
                case "saleman":
                    if (Request["page"].ToString() != "0")
                        page = Convert.ToInt32(Request["page"].ToString());
                    else
                        page = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());
                    string sever4;
                    sever4 = "";
                    if (Edition == "0")
                    {
                        sever4 = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }
                    RENDATIX_B_Order bllcp10 = new RENDATIX_B_Order();
                    Response.Clear();
                    // Without a name parameter, the list is scoped only by ServiceID under edition
                    // "0" and is otherwise unfiltered with an empty where. With one, name picks a
                    // column through SqlColumn and value is matched as a substring, without a
                    // second decode. For example, name=T.col&value=ab gives [T].[col] like '%ab%'.
                    if (Request["name"] == null)
                    {
                        if (Edition == "0")
                        {
                            where = "  T.ServiceID='" + SqlValue(sever4) + "' ";
                        }
                        else
                        {
                            where = "";
                        }
                        Response.Write(bllcp10.getSaleMan2json(where, "", ((page - 1) * rows + 1), (page * rows)));
                    }
                    else
                    {
                        if (Edition == "0")
                        {
                            where = "  T.ServiceID='" + SqlValue(sever4) + "' and " + SqlColumn(Request["name"].ToString()) + "  like '%" + SqlValue(Request["value"].ToString()) + "%'";
                        }
                        else
                        {
                            where = "  " + SqlColumn(Request["name"].ToString()) + "  like '%" + SqlValue(Request["value"].ToString()) + "%'";
                        }
                        Response.Write(bllcp10.getSaleMan2json(where, "", ((page - 1) * rows + 1), (page * rows)));
                    }
                    Response.End();
                    break;
                #endregion
                //选择客户产品
                #region
                case "loadproduct":
                    if (Request["page"].ToString() != "0")
                        page = Convert.ToInt32(Request["page"].ToString());
                    else
                        page = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());
                    string sever5;
                    sever5 = "";
                    if (Edition == "0")
                    {
                        sever5 = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }
                    RENDATIX_B_Order bllcp3 = new RENDATIX_B_Order();
                    Response.Clear();
                    // Only rows with T.state '0' are listed. When a name parameter is present, it
                    // acts purely as a switch: its text is never read, and value is always
                    // compared with T.productName.
                    if (Request["name"] == null)
                    {
                        if (Edition == "0")
                        {
                            where = "  T.ServiceID='" + SqlValue(sever5) + "' and T.state = '0' ";
                        }
                        else
                        {
                            where = "  T.state = '0' ";
                        }
                        Response.Write(bllcp3.getProduct2json(where, "", ((page - 1) * rows + 1), (page * rows)));
                    }
                    else
                    {
                        string whereval;
                        whereval = Request["value"].ToString();
                        // ASP.NET has already decoded the parameter once, so this decodes it a
                        // second time. A client sending %2525 delivers %25 here, which becomes %,
                        // and a literal + becomes a space. The write cases below apply the same
                        // second decode to their fields.
                        whereval = Server.UrlDecode(whereval);
                        if (Edition == "0")
                        {
                            where = "  T.ServiceID='" + SqlValue(sever5) + "' and T.state = '0' and T.productName like '%" + SqlValue(whereval) + "%'";
                        }
                        else
                        {
                            where = "  T.state = '0' and T.productName like '%" + SqlValue(whereval) + "%'";
                        }

                        Response.Write(bllcp3.getProduct2json(where, "", ((page - 1) * rows + 1), (page * rows)));
                    }
                    Response.End();
                    break;
                #endregion
                //合同产品
                #region
                case "loadCP":
                    if (Request["page"].ToString() != "0")
                        page = Convert.ToInt32(Request["page"].ToString());
                    else
                        page = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());

                    string ddbh;
                    ddbh = Request["order"].ToString();

                    RENDATIX_B_Order bllcp5 = new RENDATIX_B_Order();

                    Response.Clear();

                    where = "  T.orderID='" + SqlValue(ddbh) + "' ";

                    Response.Write(bllcp5.getProduct2jsonCP(where, "", ((page - 1) * rows + 1), (page * rows)));
                    Response.End();
                    break;
                #endregion
                //合同子产品
                #region
                case "loadJL":
                    if (Request["page"].ToString() != "0")
                        page = Convert.ToInt32(Request["page"].ToString());
                    else
                        page = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());

                    string ddbh2;
                    // The same order parameter is matched against T.parentID here, whereas loadCP
                    // matches it against T.orderID.
                    ddbh2 = Request["order"].ToString();

                    RENDATIX_B_Order bllcp6 = new RENDATIX_B_Order();

                    Response.Clear();

                    where = "  T.parentID='" + SqlValue(ddbh2) + "' ";

                    Response.Write(bllcp6.getProduct2jsonJL(where, "", ((page - 1) * rows + 1), (page * rows)));
                    Response.End();
                    break;
                #endregion
                //合同
                #region
                case "loadOrder":
                    if (Request["page"].ToString() != "0")
                        page = Convert.ToInt32(Request["page"].ToString());
                    else
                        page = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());

                    sever = "";
                    where = "";
                    string name;
                    string value;
                    name = "";
                    value = "";
                    string user;
                    user = "";

                    RENDATIX_B_Order bllcp4 = new RENDATIX_B_Order();

                    Response.Clear();
                    // There are two modes. Without a where parameter, the filter comes from the
                    // optional one/user and check parameters. With one, name is matched against
                    // orderID or KeHuMingCheng, xs against userXM, and generatePerson must equal
                    // user. Only the presence of where matters; its value is never read.
                    if (Request["where"] == null)
                    {
                        if (Edition == "0")
                        {
                            sever = DESEncrypt.Decrypt(Request["srvid"].ToString());
                            where = "  ServiceID='" + SqlValue(sever) + "' ";
                            // The presence of one, not its value, switches on the generatePerson
                            // test, which then requires user.
                            if (Request["one"] != null)
                            {
                                user = Request["user"].ToString();
                                where = where + " and generatePerson='" + SqlValue(user) + "' ";
                            }
                            if (Request["check"] != null)
                            {
                                where = where + " and orderID='" + SqlValue(Request["check"].ToString()) + "'";
                            }
                        }
                        else
                        {
                            if (Request["one"] != null)
                            {
                                user = Request["user"].ToString();
                                where = where + "  generatePerson='" + SqlValue(user) + "' ";
                            }
                            // The leading and is added only when a generatePerson clause came
                            // first. So one plus check gives "generatePerson='u' and orderID='c'",
                            // and check alone gives " orderID='c'". With neither, where stays
                            // empty.
                            if (Request["check"] != null)
                            {
                                where = where + (where.Length > 0 ? " and" : "") + " orderID='" + SqlValue(Request["check"].ToString()) + "'";
                            }
                        }
                    }
                    else
                    {
                        name = Request["name"].ToString();
                        value = Request["xs"].ToString();
                        name = Server.UrlDecode(name);
                        value = Server.UrlDecode(value);
                        // In search mode, user is read without a null check, so callers must
                        // always send it here.
                        user = Request["user"].ToString();
                        if (Edition == "0")
                        {
                            sever = DESEncrypt.Decrypt(Request["srvid"].ToString());
                            where = " ServiceID='" + SqlValue(sever) + "' and ((orderID like '%" + SqlValue(name) + "%' or KeHuMingCheng like '%" + SqlValue(name) + "%') and userXM like '%" + SqlValue(value) + "%') and generatePerson='" + SqlValue(user) + "' ";
                        }
                        else
                        {
                            where = "((orderID like '%" + SqlValue(name) + "%' or KeHuMingCheng like '%" + SqlValue(name) + "%') and userXM like '%" + SqlValue(value) + "%') and generatePerson='" + SqlValue(user) + "' ";
                        }
                    }

                    Response.Write(bllcp4.getOrder2json(where, "", ((page - 1) * rows + 1), (page * rows)));
                    Response.End();
                    break;
                #endregion
                //客户订单复准提交
                #region
                case "Add":
                    string khbh;
                    string lxrbh;
                    string lxdh;
                    string htlb;
                    string yszje;
                    string sszje;
                    string fp;
                    string fj;
                    string bz;
                    string khmc;
                    string xs;
                    string qdrq;
                    sever = "";
                    string zpr2;

                    // All fields are read, then decoded a second time as in loadproduct. bz has
                    // its CRLF pairs removed before that decode, so a line break that is still
                    // percent-encoded at this point is restored by the decode and kept in Remarks.
                    ddbh = Request["ddbh"].ToString();
                    khbh = Request["khbh"].ToString();
                    lxrbh = Request["lxrbh"].ToString();
                    lxdh = Request["lxdh"].ToString();
                    htlb = Request["htlb"].ToString();
                    yszje = Request["yszje"].ToString();
                    sszje = Request["sszje"].ToString();
                    fp = Request["fp"].ToString();
                    fj = Request["fj"].ToString();
                    bz = Request["bz"].ToString().Replace("\r\n", "");
                    xs = Request["xs"].ToString();
                    qdrq = Request["qdrq"].ToString();
                    if (Edition == "0")
                    {
                        sever = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }
                    zpr2 = Request["userID"].ToString();
                    string cp;
                    string jl;
                    cp = Request["cp"].ToString();
                    jl = Request["jl"].ToString();
                    ddbh = Server.UrlDecode(ddbh);
                    khbh = Server.UrlDecode(khbh);
                    lxrbh = Server.UrlDecode(lxrbh);
                    lxdh = Server.UrlDecode(lxdh);
                    htlb = Server.UrlDecode(htlb);
                    yszje = Server.UrlDecode(yszje);
                    sszje = Server.UrlDecode(sszje);
                    fp = Server.UrlDecode(fp);
                    fj = Server.UrlDecode(fj);
                    bz = Server.UrlDecode(bz);
                    sever = Server.UrlDecode(sever);
                    zpr2 = Server.UrlDecode(zpr2);
                    cp = Server.UrlDecode(cp);
                    xs = Server.UrlDecode(xs);
                    jl = Server.UrlDecode(jl);
                    qdrq = Server.UrlDecode(qdrq);
                    Model.Order.RENDATIX_M_Order modelAddDD = new Model.Order.RENDATIX_M_Order();
                    modelAddDD.orderID = ddbh;
                    modelAddDD.clientID = khbh;
                    modelAddDD.relationPersonID = lxrbh;
                    modelAddDD.ontactTelephone = lxdh;
                    modelAddDD.ContractCategory = htlb;
                    modelAddDD.Invoice = "无";
                    modelAddDD.Annex = fj;
                    modelAddDD.Remarks = bz;
                    // orderDate is stamped from the web server's clock in the current culture's
                    // text format, while timeStr carries the client's qdrq text unchanged.
                    modelAddDD.orderDate = DateTime.Now.ToString();
                    modelAddDD.totalMoney = yszje;
                    modelAddDD.actualMoney = sszje;
                    modelAddDD.generatePerson = zpr2;
                    modelAddDD.serviceID = sever;
                    modelAddDD.saleMan = xs;
                    modelAddDD.timeStr = qdrq;
                    RENDATIX_B_Order cpDD = new RENDATIX_B_Order();
                    // cp and jl are handed to Add as decoded text beside the model; how they are
                    // split or parsed is decided inside RENDATIX_B_Order.Add.
                    bool flag = cpDD.Add(modelAddDD, cp, jl);
                    Response.Clear();
                    // The reply is the literal sucess or failed, spelled exactly as here. Every
                    // write case except Del uses the same pair, so a change to one should be made
                    // to all.
                    if (flag)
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
                    #region
                // Unlike Add, this case takes the row ID and uses fp as the Invoice, whereas Add
                // sets Invoice to a fixed literal. It takes generatePerson from user rather than
                // userID and sets no serviceID. orderDate is restamped with the current time on
                // each update.
                case "Update":
                    ddbh = Request["ddbh"].ToString();
                    khbh = Request["khbh"].ToString();
                    lxrbh = Request["lxrbh"].ToString();
                    lxdh = Request["lxdh"].ToString();
                    htlb = Request["htlb"].ToString();
                    yszje = Request["yszje"].ToString();
                    sszje = Request["sszje"].ToString();
                    fp = Request["fp"].ToString();
                    fj = Request["fj"].ToString();
                    bz = Request["bz"].ToString().Replace("\r\n", "");
                    string ID;
                    ID = Request["ID"].ToString();
                    cp = Request["cp"].ToString();
                    xs = Request["xs"].ToString();
                    jl = Request["jl"].ToString();
                    user = Request["user"].ToString();
                    qdrq = Request["qdrq"].ToString();
                    ddbh = Server.UrlDecode(ddbh);
                    khbh = Server.UrlDecode(khbh);
                    lxrbh = Server.UrlDecode(lxrbh);
                    lxdh = Server.UrlDecode(lxdh);
                    htlb = Server.UrlDecode(htlb);
                    yszje = Server.UrlDecode(yszje);
                    sszje = Server.UrlDecode(sszje);
                    fp = Server.UrlDecode(fp);
                    fj = Server.UrlDecode(fj);
                    bz = Server.UrlDecode(bz);
                    ID = Server.UrlDecode(ID);
                    cp = Server.UrlDecode(cp);
                    xs = Server.UrlDecode(xs);
                    jl = Server.UrlDecode(jl);
                    user = Server.UrlDecode(user);
                    qdrq = Server.UrlDecode(qdrq);
                    Model.Order.RENDATIX_M_Order modelUpdateDD = new Model.Order.RENDATIX_M_Order();
                    modelUpdateDD.orderID = ddbh;
                    modelUpdateDD.clientID = khbh;
                    modelUpdateDD.relationPersonID = lxrbh;
                    modelUpdateDD.ontactTelephone = lxdh;
                    modelUpdateDD.ContractCategory = htlb;
                    modelUpdateDD.Invoice = fp;
                    modelUpdateDD.Annex = fj;
                    modelUpdateDD.Remarks = bz;
                    modelUpdateDD.orderDate = DateTime.Now.ToString();
                    modelUpdateDD.totalMoney = yszje;
                    modelUpdateDD.actualMoney = sszje;
                    modelUpdateDD.ID = ID;
                    modelUpdateDD.saleMan = xs;
                    modelUpdateDD.generatePerson = user;
                    modelUpdateDD.timeStr = qdrq;
                    RENDATIX_B_Order cpUpdateDD = new RENDATIX_B_Order();
                    bool flagUpdateDD = cpUpdateDD.Update(modelUpdateDD, cp, jl);
                    Response.Clear();
                    if (flagUpdateDD)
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
                //合同、子产品删除
                #region
                case "Del":
                    RENDATIX_B_Order clientDel = new RENDATIX_B_Order();

                    // The reply is Delete's own result converted to text rather than the
                    // sucess/failed pair, and no Response.Clear comes first.
                    ID = Request["ID"].ToString();

                    Response.Write(clientDel.Delete(ID));
                    Response.End();
                    break;
                #endregion
                //客户信息2
                #region
                case "khxx":
                    if (Request["page"].ToString() != "0")
                        page = Convert.ToInt32(Request["page"].ToString());
                    else
                        page = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());
                    sever = "";
                    if (Edition == "0")
                    {
                        sever = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }
                    userID = Request["userID"].ToString();
                    RENDATIX_B_Order bllcp7 = new RENDATIX_B_Order();
                    Response.Clear();
                    // All three filters keep KeHuSuoShu='0' and TrueorFalse='0'. They also limit
                    // rows to those created by userID or whose GongXiangRenYuan contains it. That
                    // containment is a substring test, so userID 12 also matches a list holding
                    // 123.
                    if (Request["name"] == null)
                    {
                        if (Edition == "0")
                        {
                            where = " T.KeHuSuoShu='0' and T.TrueorFalse='0' and T.ServiceID='" + SqlValue(sever) + "' and (T.ChuangJianRen='" + SqlValue(userID) + "' or T.GongXiangRenYuan like '%" + SqlValue(userID) + "%') ";
                        }
                        else
                        {
                            where = " T.KeHuSuoShu='0' and T.TrueorFalse='0' and (T.ChuangJianRen='" + SqlValue(userID) + "' or T.GongXiangRenYuan like '%" + SqlValue(userID) + "%') ";
                        }
                        Response.Write(bllcp7.getClientByUser2json(where, "", ((page - 1) * rows + 1), (page * rows)));
                    }
                    else
                    {
                        where = "";
                        // Once name is present, the presence of where picks the mode. Without
                        // where, the SqlColumn of name is compared with value. With where,
                        // KeHuMingCheng is compared with khmc after a second decode.
                        if (Request["where"] == null)
                        {
                            if (Edition == "0")
                            {
                                where = " T.KeHuSuoShu='0' and T.TrueorFalse='0' and T.ServiceID='" + SqlValue(sever) + "' and (T.ChuangJianRen='" + SqlValue(userID) + "' or T.GongXiangRenYuan like '%" + SqlValue(userID) + "%')  and " + SqlColumn(Request["name"].ToString()) + "  like '%" + SqlValue(Request["value"].ToString()) + "%'";
                            }
                            else
                            {
                                where = " T.KeHuSuoShu='0' and T.TrueorFalse='0' and (T.ChuangJianRen='" + SqlValue(userID) + "' or T.GongXiangRenYuan like '%" + SqlValue(userID) + "%')  and " + SqlColumn(Request["name"].ToString()) + "  like '%" + SqlValue(Request["value"].ToString()) + "%'";
                            }
                        }
                        else
                        {
                            khmc = Request["khmc"].ToString();
                            khmc = Server.UrlDecode(khmc);
                            if (Edition == "0")
                            {
                                where = " T.KeHuSuoShu='0' and T.TrueorFalse='0' and T.ServiceID='" + SqlValue(sever) + "' and (T.ChuangJianRen='" + SqlValue(userID) + "' or T.GongXiangRenYuan like '%" + SqlValue(userID) + "%') and KeHuMingCheng like '%" + SqlValue(khmc) + "%' ";
                            }
                            else
                            {
                                where = " T.KeHuSuoShu='0' and T.TrueorFalse='0' and (T.ChuangJianRen='" + SqlValue(userID) + "' or T.GongXiangRenYuan like '%" + SqlValue(userID) + "%') and KeHuMingCheng like '%" + SqlValue(khmc) + "%' ";
                            }
                        }
                        Response.Write(bllcp7.getClientByUser2json(where, "", ((page - 1) * rows + 1), (page * rows)));
                    }
                    Response.End();
                    break;
                #endregion
                //订单信息1
                #region
                case "loadOrder_K":
                    if (Request["page"].ToString() != "0")
                        page = Convert.ToInt32(Request["page"].ToString());
                    else
                        page = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());

                    // dd is the clientID whose orders are listed. An optional value narrows the
                    // list to orderIDs containing it, without a second decode.
                    string dd;
                    dd = Request["dd"].ToString();
                    where = "  clientID='" + SqlValue(dd) + "' ";
                    if (Request["value"] != null)
                    {
                        string regvalue;
                        regvalue = Request["value"].ToString();
                        where = "  clientID='" + SqlValue(dd) + "' and orderID like '%" + SqlValue(regvalue) + "%'";
                    }
                    RENDATIX_B_Order cpOrderK = new RENDATIX_B_Order();

                    Response.Clear();
                    Response.Write(cpOrderK.getOrder2json(where, "", ((page - 1) * rows + 1), (page * rows)));
                    Response.End();

                    break;
                #endregion
                //新建计划
                #region
                case "AddJL":
                    string sj;
                    string fs;
                    string je;
                    bz = "";
                    string jhid;
                    userID = "";
                    sever = "";

                    sj = Request["sj"].ToString();
                    fs = Request["fs"].ToString();
                    fp = Request["fp"].ToString();
                    je = Request["je"].ToString();
                    bz = Request["bz"].ToString();
                    jhid = Request["id"].ToString();
                    userID = Request["userID"].ToString();
                    if (Edition == "0")
                    {
                        // The key is written srvID here, but lookup ignores case, so it reads the
                        // same parameter as srvid.
                        sever = DESEncrypt.Decrypt(Request["srvID"].ToString());
                    }
                    sj = Server.UrlDecode(sj);
                    fs = Server.UrlDecode(fs);
                    fp = Server.UrlDecode(fp);
                    je = Server.UrlDecode(je);
                    jhid = Server.UrlDecode(jhid);
                    userID = Server.UrlDecode(userID);
                    // Here CRLF pairs are removed after the decode, so line breaks that arrived
                    // percent-encoded are stripped as well.
                    bz = Server.UrlDecode(bz).ToString().Replace("\r\n", "");
                    sever = Server.UrlDecode(sever);
                    Model.RENDATIX_M_CollectionPlan modelAddJH = new Model.RENDATIX_M_CollectionPlan();
                    modelAddJH.parentID = jhid;
                    // Convert.ToDateTime and Convert.ToDecimal parse with the server's current
                    // culture. They throw FormatException on empty or unparsable text, which
                    // escapes as an error instead of a failed reply.
                    modelAddJH.dueDates = Convert.ToDateTime(sj);
                    modelAddJH.Payment = fs;
                    modelAddJH.Invoice = fp;
                    modelAddJH.receivedAmount = Convert.ToDecimal(je);
                    modelAddJH.beizhu = bz;
                    modelAddJH.Entry = userID;
                    modelAddJH.ServiceID = sever;
                    RENDATIX_B_Order cpJH = new RENDATIX_B_Order();
                    flag = cpJH.AddJL(modelAddJH);
                    Response.Clear();
                    if (flag)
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
                //确认回款额
                #region
                case "UpdateHT":
                    string bh;
                    string sj2;
                    string lb2;
                    string fs2;
                    string user2;
                    string id2;
                    bh = Request["bh"].ToString();
                    sj2 = Request["sj"].ToString();
                    lb2 = Request["lb"].ToString();
                    fp = Request["fp"].ToString();
                    fs2 = Request["fs"].ToString();
                    bz = Request["bz"].ToString();
                    user2 = Request["user"].ToString();
                    id2 = Request["id"].ToString();
                    bh = Server.UrlDecode(bh);
                    sj2 = Server.UrlDecode(sj2);
                    lb2 = Server.UrlDecode(lb2);
                    fp = Server.UrlDecode(fp);
                    fs2 = Server.UrlDecode(fs2);
                    bz = Server.UrlDecode(bz);
                    user2 = Server.UrlDecode(user2);
                    id2 = Server.UrlDecode(id2);
                    Model.Order.RENDATIX_M_Order modelUpdateJH = new Model.Order.RENDATIX_M_Order();
                    modelUpdateJH.TimeStrHT = sj2;
                    modelUpdateJH.ContractCategoryHT = lb2;
                    modelUpdateJH.InvoiceHT = fp;
                    modelUpdateJH.payMethodHT = fs2;
                    modelUpdateJH.RemarksHT = bz;
                    // ApplyHT is always reset to "0" and Applicant is taken from user. The row is
                    // selected by id, and the remaining HT fields come from sj, lb, fp, fs and bz.
                    modelUpdateJH.ApplyHT = "0";
                    modelUpdateJH.Applicant = user2;
                    modelUpdateJH.ID = id2;
                    RENDATIX_B_Order cpUpdateJH = new RENDATIX_B_Order();
                    flag = cpUpdateJH.UpdateHT(modelUpdateJH);
                    Response.Clear();
                    if (flag)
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
                //订单信息2
                #region
                case "loadOrderS":
                    if (Request["page"].ToString() != "0")
                        page = Convert.ToInt32(Request["page"].ToString());
                    else
                        page = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());
                    sever = "";
                    if (Edition == "0")
                    {
                        sever = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }
                    where = "";
                    name = "";
                    value = "";
                    // Only rows with Confirmation '0' and State equal to a fixed status literal
                    // are listed. Search mode requires orderID to contain name and either
                    // KeHuMingCheng or userXM to contain xs. That is the reverse grouping from
                    // loadOrder, which ORs orderID with KeHuMingCheng.
                    if (Request["where"] == null)
                    {
                        if (Edition == "0")
                        {
                            where = "  ServiceID='" + SqlValue(sever) + "' and Confirmation = '0' and State = '待审' ";
                        }
                        else
                        {
                            where = "  Confirmation = '0' and State = '待审' ";
                        }
                    }
                    else
                    {
                        name = Request["name"].ToString();
                        value = Request["xs"].ToString();
                        name = Server.UrlDecode(name);
                        value = Server.UrlDecode(value);
                        if (Edition == "0")
                        {
                            where = " ServiceID='" + SqlValue(sever) + "' and Confirmation = '0' and State = '待审' and (orderID like '%" + SqlValue(name) + "%' and (KeHuMingCheng like '%" + SqlValue(value) + "%' or userXM like '%" + SqlValue(value) + "%')) ";
                        }
                        else
                        {
                            where = " Confirmation = '0' and State = '待审' and (orderID like '%" + SqlValue(name) + "%' and (KeHuMingCheng like '%" + SqlValue(value) + "%' or userXM like '%" + SqlValue(value) + "%')) ";
                        }

                    }
                    RENDATIX_B_Order orderDDC = new RENDATIX_B_Order();
                    Response.Clear();
                    Response.Write(orderDDC.getOrder2json(where, "", ((page - 1) * rows + 1), (page * rows)));
                    Response.End();
                    break;
                #endregion
                //确认
                #region
                case "UpdateQR":
                    id2 = Request["ID"].ToString();
                    user2 = Request["user"].ToString();
                    jl = Request["jl"].ToString();
                    user2 = Server.UrlDecode(user2);
                    id2 = Server.UrlDecode(id2);
                    jl = Server.UrlDecode(jl);
                    Model.Order.RENDATIX_M_Order modelUpdateQR = new Model.Order.RENDATIX_M_Order();
                    modelUpdateQR.ConfirmationUser = user2;
                    // Confirmation and state are both set to "1" and ConfirmationUser to user. jl
                    // goes to UpdateQR beside the model.
                    modelUpdateQR.Confirmation = "1";
                    modelUpdateQR.state = "1";
                    modelUpdateQR.ID = id2;
                    RENDATIX_B_Order cpUpdateQR = new RENDATIX_B_Order();
                    flag = cpUpdateQR.UpdateQR(modelUpdateQR, jl);
                    Response.Clear();
                    if (flag)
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
                //订单信息3
                #region
                case "loadOrderJ":
                    if (Request["page"].ToString() != "0")
                        page = Convert.ToInt32(Request["page"].ToString());
                    else
                        page = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());
                    sever = "";
                    if (Edition == "0")
                    {
                        sever = DESEncrypt.Decrypt(Request["srvid"].ToString());
                    }
                    where = "";
                    name = "";
                    value = "";
                    // This has the same shape as loadOrderS but filters on ostate='1' instead of
                    // Confirmation, and reads through getOrderJjson.
                    if (Request["where"] == null)
                    {
                        if (Edition == "0")
                        {
                            where = "  ServiceID='" + SqlValue(sever) + "' and State = '待审' and ostate='1' ";
                        }
                        else
                        {
                            where = "  State = '待审' and ostate='1' ";
                        }
                    }
                    else
                    {
                        name = Request["name"].ToString();
                        value = Request["xs"].ToString();
                        name = Server.UrlDecode(name);
                        value = Server.UrlDecode(value);
                        // Search matches bianhao against name and KeHuMingCheng or lururen against
                        // xs, in place of orderID and userXM.
                        if (Edition == "0")
                        {
                            where = " ServiceID = '" + SqlValue(sever) + "' and State = '待审' and ostate='1' and (bianhao like '%" + SqlValue(name) + "%' and (KeHuMingCheng like '%" + SqlValue(value) + "%' or lururen like '%" + SqlValue(value) + "%')) ";
                        }
                        else
                        {
                            where = " State = '待审' and ostate='1' and (bianhao like '%" + SqlValue(name) + "%' and (KeHuMingCheng like '%" + SqlValue(value) + "%' or lururen like '%" + SqlValue(value) + "%')) ";
                        }

                    }
                    RENDATIX_B_Order orderDDCJ = new RENDATIX_B_Order();
                    Response.Clear();
                    Response.Write(orderDDCJ.getOrderJjson(where, "", ((page - 1) * rows + 1), (page * rows)));
                    Response.End();
                    break;
                #endregion
                //审批
                #region
                case "UpdateJ":
                    ID = Request["ID"].ToString();
                    string je2;
                    string bh2;
                    string user3;
                    je2 = Request["money"].ToString();
                    bh2 = Request["bh"].ToString();
                    user3 = Request["user"].ToString();
                    fp = Request["fp"].ToString();
                    ID = Server.UrlDecode(ID);
                    je2 = Server.UrlDecode(je2);
                    bh2 = Server.UrlDecode(bh2);
                    user3 = Server.UrlDecode(user3);
                    fp = Server.UrlDecode(fp);
                    RENDATIX_B_Order cpUpdateJ = new RENDATIX_B_Order();
                    // The values go to UpdateJ positionally as ID, money, bh, user, fp. money
                    // stays text, and no numeric parsing happens in this page.
                    flag = cpUpdateJ.UpdateJ(ID, je2, bh2, user3, fp);
                    Response.Clear();
                    if (flag)
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "UpdateJN":
                    RENDATIX_B_Order cpUpdateJN = new RENDATIX_B_Order();
                    ID = Request["ID"].ToString();
                    string U = Request["User"].ToString();
                    ID = Server.UrlDecode(ID);
                    U = Server.UrlDecode(U);
                    // Only the row ID and the User parameter are passed, both decoded twice like
                    // the other write cases.
                    flag = cpUpdateJN.UpdateJN(ID, U);
                    Response.Clear();
                    if (flag)
                    {
                        Response.Write("sucess");
                    }
                    else
                    {
                        Response.Write("failed");
                    }
                    Response.End();
                    break;
                case "UpdateS_N":
                    RENDATIX_B_Order cpUpdateS_N = new RENDATIX_B_Order();
                    ID = Request["ID"].ToString();
                    string S = Request["bz"].ToString();
                    ID = Server.UrlDecode(ID);
                    S = Server.UrlDecode(S);
                    // The row ID is paired with the decoded bz text.
                    flag = cpUpdateS_N.UpdateS_N(ID, S);
                    Response.Clear();
                    if (flag)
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
                //上传附件
                #region
                case "upload":
                    // Content type and charset are set before the file check, so they stay set on
                    // the fall-through path as well.
                    Response.ContentType = "text/plain";   //返回的类型
                    Response.Charset = "utf-8";
                    HttpPostedFile file = Request.Files["Filedata"];   //文件对象
                    sever = DESEncrypt.Decrypt(Request["srv"].ToString());
                    khmc = Request["kh"].ToString();
                    // MapPath("../../") resolves two levels above the current request's folder.
                    // The target folder is created on first use.
                    string FilePath = HttpContext.Current.Server.MapPath("../../") + "BELRETECUploadFile\\FileUpload\\ContractInformation\\Images//";
                    Response.Clear();
                    // A file is saved only when Filedata is present and PublicMethod.IsServerFile
                    // returns false for its name. Otherwise the case breaks without Response.End
                    // and the page renders normally after the cleared output.
                    if (file != null && !PublicMethod.IsServerFile(file.FileName))
                    {
                        if (!Directory.Exists(FilePath))
                        {
                            Directory.CreateDirectory(FilePath);
                        }

                        // The stored name is PublicMethod.NewNumber() plus everything from the
                        // first dot of the client's file name. So report.v2.pdf keeps .v2.pdf, and
                        // a name without a dot gets no extension.
                        string FileName = PublicMethod.NewNumber() + (file.FileName.IndexOf(".") >= 0 ? file.FileName.Substring(file.FileName.IndexOf(".")) : "");
                        file.SaveAs(FilePath + FileName);

                        // The reply is a path relative to the caller's folder, one level up, using
                        // forward slashes to the saved file.
                        Response.Write("../BELRETECUploadFile/FileUpload/ContractInformation/Images/" + FileName);

                        Response.End();
                    }
                    break;
                #endregion
                //订单信息4
                #region
                case "loadOrder_week":
                    if (Request["page"].ToString() != "0")
                        page = Convert.ToInt32(Request["page"].ToString());
                    else
                        page = 1;

                    rows = Convert.ToInt32(Request["rows"].ToString());

                    sever = "";
                    where = "";
                    user = "";

                    where = where + " state='完成' and datediff(month,TimeStr,getdate())=0 ";
                    // The base condition always comes first, so every appended part can start with
                    // and. That base is a fixed state literal plus TimeStr in the current calendar
                    // month, tested as in count.
                    if (Edition == "0")
                    {
                        sever = DESEncrypt.Decrypt(Request["srvid"].ToString());
                        where = where + " and ServiceID='" + SqlValue(sever) + "' ";
                        if (Request["one"] != null)
                        {
                            user = Request["user"].ToString();
                            where = where + " and generatePerson='" + SqlValue(user) + "' ";
                        }
                        if (Request["check"] != null)
                        {
                            where = where + " and orderID='" + SqlValue(Request["check"].ToString()) + "'";
                        }

                    }
                    else
                    {
                        // Outside edition "0", the one flag is not consulted; only check narrows
                        // the list.
                        if (Request["check"] != null)
                        {
                            where = where + " and orderID='" + SqlValue(Request["check"].ToString()) + "'";
                        }
                    }

                    RENDATIX_B_Order bllcp8 = new RENDATIX_B_Order();

                    Response.Clear();
                    
                    Response.Write(bllcp8.getOrder2json(where, "", ((page - 1) * rows + 1), (page * rows)));
                    Response.End();
                    break;
                #endregion
            }
            
        }

    }
}
