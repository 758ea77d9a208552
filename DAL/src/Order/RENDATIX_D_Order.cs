/*
 * Reads and writes the order records of a sales system in SQL Server, along with their product
 * lines and collection-plan entries, and returns query results as DataTables. The list methods
 * build a ROW_NUMBER query from a caller-supplied ORDER BY fragment and WHERE fragment. Most of
 * them run it once unpaged to count rows into `total`, then run it again with a `Row between
 * startIndex and endIndex` filter. The write methods that touch several tables open their own
 * connection and run every statement in one SqlTransaction. On failure they roll back and report
 * false or "Faile" instead of throwing. Single-table writes go through DBHelper.ExecuteSql and
 * succeed when at least one row changes.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
using System.Collections.Generic;
using Model.Order;
namespace DAL.Order
{
    /// <summary>
    /// Stateless data-access class: it holds no fields, so each call builds its own SQL and, for
    /// multi-statement writes, its own connection and transaction.
    /// </summary>
    public class RENDATIX_D_Order
    {
        /// <summary>
        /// Wraps a value in a SqlParameter, turning null into an empty string so that every
        /// parameter built here has a value. A null model field is therefore stored as '' rather
        /// than as NULL.
        /// </summary>
        private static SqlParameter Param(string name, object value)
        {
            return new SqlParameter(name, value ?? "");
        }

        /// <summary>
        /// Returns one page of orders joined to client, contact person, price reference and
        /// salesperson. It runs only the paged query and reports no total. Both strWhere and
        /// orderby must be non-null because Trim is called on them; an empty or blank value means
        /// no filter or the default sort.
        /// </summary>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            // orderby is appended after "T.", so it must name a column of the order table,
            // optionally followed by a direction, e.g. "orderDate asc"; a blank value falls back
            // to newest timeStr first.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.timeStr desc");
            }
            // Dates are cut to their first ten characters with style 120, giving yyyy-mm-dd, and
            // the numeric state 0 to 4 is turned into a text label; any other state value yields
            // NULL.
            strSql.Append(")AS Row, T.orderID, T.ID,kh.KeHuMingCheng,lxr.LianXiRenMingCheng,convert(nvarchar(10),T.orderDate,120) as orderDate, convert(nvarchar(10),T.preOrderDate,120) as preOrderDate,(case T.state when 0 then '新建' when 1 then '生效' when 2 then '执行中' when 3 then '完成'  when 4 then '关闭' end ) as state,convert(nvarchar(10),T.inOperationDate,120) as inOperationDate,pr.priceName,convert(nvarchar(10),T.outGoodsDate,120) as outGoodsDate,T.outGoodsMethod,T.receiverPhone,T.carriageMoiney,T.payMethod,T.payCondition,T.billType,T.commisionMoney,T.totalMoney,T.actualMoney,u.userXM as saleMan,T.serviceID,T.chanceID from RENDATIX_Order T left join RENDATIX_KeHuXinXi kh on T.clientID=kh.ID left join RENDATIX_KHLianXiRen lxr on T.relationPersonID=lxr.ID left join RENDATIX_PriceReference pr on T.priceReferenceID =pr.ID left join RENDATIX_User u on u.userName=T.saleMan ");
            // strWhere is placed inside the numbered subquery, so filtering happens before
            // numbering and Row counts only the matching orders.
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // Row is 1-based and BETWEEN is inclusive, so startIndex 11 and endIndex 20 return the
            // eleventh to twentieth rows, ten in all.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            // Only the first table of the returned DataSet is used.
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// Lists product lines with their product names using the shared two-pass paging: the
        /// unpaged query gives total, and the paged one gives the rows. Default order is T.TiemStr
        /// desc.
        /// </summary>
        public DataTable LoadProductListByOrder(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TiemStr desc");
            }
            strSql.Append(")AS Row,T.ID,T.orderID,T.productID,T.saleCount,T.actualPrice,T.AllMoney,c.productName,T.ProductsName from RENDATIX_Order_ProductList T left join RENDATIX_Product c on c.ID=t.productID ");

            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // The first query runs before the BETWEEN clause is appended, so total is the full
            // match count. For example, 37 matches with startIndex 1 and endIndex 10 give total 37
            // and a 10-row table.
            DataSet dd = DBHelper.Query(strSql.ToString());
            total = dd.Tables[0].Rows.Count;
            // Appending to the same builder reuses the exact SQL just counted, so the page and the
            // total always come from the same filter and order.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// Lists collection-plan entries (receivables), paged in two passes like the other list
        /// methods; strWhere usually restricts parentID to one order.
        /// </summary>
        public DataTable LoadMoneyRecordsByOrder(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            // The outer SELECT names its columns instead of using *, converting dueDates to
            // varchar(10) with style 20 so callers receive yyyy-mm-dd text.
            strSql.Append("SELECT ROW,ID,parentID,CONVERT(varchar(10) , dueDates, 20) as dueDates,receivedAmount,Beizhu,State,Payment,Invoice,Entry,Approval FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            // State 0 and 1 map to text labels and the third branch compares with the string '2';
            // states not matched come back as NULL.
            strSql.Append(")AS Row,T.ID,T.parentID,T.dueDates,T.receivedAmount,T.Beizhu,(case T.State when 0 then '审核中' when 1 then '已确认' when '2' then '未收到' end) as State,T.Payment,T.Invoice,T.Entry,T.Approval from RENDATIX_Contract_Receivables T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet dd = DBHelper.Query(strSql.ToString());
            total = dd.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
        /// <summary>
        /// Lists a client's contact people (name, phone number, ID), paged in two passes; the
        /// client restriction comes entirely from strWhere.
        /// </summary>
        public DataTable LoadContractByClient(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TiemStr desc");
            }
            // Only three contact columns are returned besides Row, so the default sort column
            // T.TiemStr is used for ordering but not returned.
            strSql.Append(")AS Row, T.LianXiRenMingCheng,T.DianHuaHaoMa,T.ID  from RENDATIX_KHLianXiRen T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet dd = DBHelper.Query(strSql.ToString());
            total = dd.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
        /// <summary>
        /// Lists sales-opportunity records joined to the creating user and the assigned user, paged
        /// in two passes.
        /// </summary>
        public DataTable loadChanceByUser(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            // The inner join on ChuangJianRen drops opportunities whose creator has no matching
            // user row. The left join on ZhiPaiRen keeps them even without an assignee, and that
            // join is only available to strWhere as u1.
            strSql.Append(")AS Row, T.ID, T.ServiceID,  T.JiHuiMiaoShu,T.KeHuMingCheng,T.JiHuiBianHao,T.JiHuiLeiXing  from RENDATIX_XiaoShouJiHui T inner join RENDATIX_User u on T.ChuangJianRen=u.username left join RENDATIX_User u1 on T.ZhiPaiRen=u1.username ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet dd = DBHelper.Query(strSql.ToString());
            total = dd.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
        /// <summary>
        /// Returns ID and priceName of the price references that belong to serviceID and have state
        /// 1, for use as a selection list.
        /// </summary>
        public DataTable loadPriceReference(string serviceID)
        {
            string strSql = "select ID,priceName from RENDATIX_PriceReference " +
                                            "where serviceID=@serviceID and state=1";
            SqlParameter[] parameters = { Param("@serviceID", serviceID) };
            return DBHelper.Query(strSql, parameters).Tables[0];
        }
        /// <summary>
        /// Returns the products of one price reference, giving both the reference's price
        /// (priceReference) and the product's own list price (productPrice).
        /// </summary>
        public DataTable loadProductByPrice(string priceID)
        {
            // The inner join keeps only price-list rows whose ProductID still exists in the
            // product table.
            string strSql = "select pl.price as priceReference,p.price as productPrice," +
                                            "p.productName,p.ID from RENDATIX_PriceReference_ProductList pl " +
                                            "inner join RENDATIX_Product p on p.id=pl.ProductID " +
                                            "where pl.parentID=@priceID ";
            SqlParameter[] parameters = { Param("@priceID", priceID) };
            return DBHelper.Query(strSql, parameters).Tables[0];
        }

        /// <summary>
        /// Lists users as salesperson candidates, paged in two passes; the default order is by
        /// userMM descending.
        /// </summary>
        public DataTable loadSaleMan(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.userMM desc");
            }
            strSql.Append(")AS Row, T.ID, T.ServiceID,  T.userName,T.userMM,T.userXM,T.belongDeparment  from RENDATIX_User T  ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet dd = DBHelper.Query(strSql.ToString());
            total = dd.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// Lists products for selection, paged in two passes, with unit and category looked up in
        /// dictionary tables.
        /// </summary>
        public DataTable loadProduct(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            // pcount and totalmoney are constant 0 columns for the caller to fill in. When
            // belongto or unit has no dictionary match it falls back to '无', and standard falls
            // back to '无' when it is NULL or empty.
            strSql.Append(")AS Row, T.ID,T.productName,T.price,T.ServiceID,T.productType,0 as pcount,0 as totalmoney,cp.Familiar,isnull((select top 1 Familiar from RENDATIX_All_Dic_ProductCategories s where s.ID=T.belongto),'无') as belongto,(case isnull(T.standard,'无') when '' then '无' else isnull(T.standard,'无') end) as standard,isnull((select top 1 Familiar from RENDATIX_All_Dic_UnitOfProduct f where f.id=T.unit),'无') as unit  from RENDATIX_Product T left join RENDATIX_All_Dic_UnitOfProduct cp on cp.id=T.unit");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet dd = DBHelper.Query(strSql.ToString());
            total = dd.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// Lists clients, paged in two passes; the client ID comes back under the column name FID.
        /// </summary>
        public DataTable getClient(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            // Because ID is aliased to FID, callers must read FID; an orderby fragment may still
            // name T.ID, since sorting happens inside the subquery.
            strSql.Append(")AS Row, T.ID as FID, T.KeHuMingCheng,T.GongXiangRenYuan, T.KeHuDiZhi,T. KeHuLaiYuan, T. KeHuQuYu,T.ServiceID,T.ChuangJianRen,T.DianHuaHaoMa from RENDATIX_KeHuXinXi T  ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet dd = DBHelper.Query(strSql.ToString());
            total = dd.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// Lists orders with derived money figures. Unlike the other lists, it filters after
        /// numbering and then renumbers the survivors, so strWhere can use computed columns such as
        /// state text, Uncollected or count.
        /// </summary>
        public DataTable getOrder(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            // Row1 renumbers the filtered rows in their original Row order. Paging therefore stays
            // contiguous: if the filter keeps Rows 2, 5 and 9, they become Row1 1, 2 and 3.
            strSql.Append("select * from (SELECT ROW_NUMBER() OVER (order by Row asc) AS Row1,* FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by o." + orderby);
            }
            else
            {
                strSql.Append("order by o.TimeStr desc");
            }
            // Uncollected is totalMoney minus actualMoney. JUncollected is totalMoney minus the
            // sum of receivedAmount over the order's receivables whose State is not '2', taken as
            // 0 when there are none; count is the number of its receivables still in State '0'.
            strSql.Append(")AS Row, o.ID,o.orderID,kh.KeHuMingCheng,lxr.LianXiRenMingCheng,o.orderDate,o.preOrderDate,(case o.state when 0 then '待审' when 1 then '已生效' when '2' then '未生效' when 3 then '执行中' when 4 then '完成' when 5 then '关闭' end) as state,o.inOperationDate,o.outGoodsDate,o.outGoodsMethod,o.receiverPhone,o.carriageMoiney,o.payMethod,o.payCondition,o.billType,o.commisionMoney,o.totalMoney,o.actualMoney,ISNULL(u.userXM,'') as userXM,o.saleMan,o.serviceID,o.chanceID,o.relationPersonID,o.ContractCategory,o.Invoice,o.Remarks,o.Annex,o.ContactTelephone,o.clientID,(o.totalMoney-o.actualMoney) as Uncollected,o.Confirmation,(o.totalMoney-isnull((select sum(receivedAmount) from RENDATIX_Contract_Receivables where parentID=o.id and State != '2'),'0')) as JUncollected,(select COUNT(0) from RENDATIX_Contract_Receivables where parentID=o.id and State = '0') as count,CONVERT(varchar(10) , o.timeStr, 20) as timeStr,o.Noremarks,o.generatePerson from RENDATIX_Order o left join RENDATIX_KeHuXinXi kh on kh.id=o.clientID left join RENDATIX_KHLianXiRen lxr on lxr.id=o.relationPersonID left join RENDATIX_User u on u.userName = o.saleMan ");
            strSql.Append(" ) TT");
            // strWhere is applied to TT, the outer alias, so it must refer to output column names
            // (e.g. state, userXM) rather than to o, kh or lxr.
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere + " ");
            }
            strSql.Append(") dd ");
            DataSet dd = DBHelper.Query(strSql.ToString());
            total = dd.Tables[0].Rows.Count;
            // Paging uses Row1, so a page always holds the requested count of filtered rows when
            // that many exist.
            strSql.AppendFormat(" WHERE Row1 between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
        /// <summary>
        /// Inserts a new order plus its product lines and collection-plan entries in one
        /// transaction, returning true on commit and false after rollback. All list parsing happens
        /// before the connection opens, so a malformed list throws out of the method instead of
        /// returning false.
        /// </summary>
        public bool Add(RENDATIX_M_Order odr, string cplist, string jllist)
        {
            // cplist holds product items separated by ';', each with fields separated by ','. Each
            // item needs at least six fields: field 0 is productID, 1 actualPrice, 2 saleCount, 3
            // AllMoney and 5 ProductsName, while field 4 is not read here.
            string[] cpja = cplist.Split(';');
            string cnd = "";
            List<SqlParameter> cpParams = new List<SqlParameter>();
            // A fresh GUID becomes the order's primary key and the link value for every product
            // line (orderID) and receivable (parentID) inserted below.
            Guid oid = Guid.NewGuid();
            // Splitting "" yields one empty item, so this check is what keeps an empty list from
            // producing an insert with missing fields.
            if (cplist != "")
            {
                for (int i = 0; i < cpja.Length; i++)
                {
                    string s = cpja[i];
                    string[] s2 = s.Split(',');
                    string p = "@cp" + i + "_";
                    // Each item gets its own parameter prefix, e.g. item 2 uses @cp2_0 to @cp2_5,
                    // so all the inserts can share one batch and one parameter collection. For the
                    // item "p1,9.5,2,19,x,Pen", productID is p1, actualPrice 9.5, saleCount 2,
                    // AllMoney 19 and ProductsName Pen.
                    cnd += "insert into RENDATIX_Order_ProductList (productID,actualPrice,saleCount,AllMoney,orderID,ProductsName) values (" + p + "0," + p + "1," + p + "2," + p + "3,@orderID," + p + "5);";
                    cpParams.Add(Param(p + "0", s2[0]));
                    cpParams.Add(Param(p + "1", s2[1]));
                    cpParams.Add(Param(p + "2", s2[2]));
                    cpParams.Add(Param(p + "3", s2[3]));
                    cpParams.Add(Param(p + "5", s2[5]));
                }
                // @orderID is added once, after the loop, and is shared by every insert in the
                // batch.
                cpParams.Add(Param("@orderID", oid.ToString()));
            }
            // jllist separates entries with '︶' and fields with '︿'. Each entry needs five fields
            // (dueDates, Payment, Invoice, receivedAmount, Beizhu) and is inserted with State '0'.
            string[] jlja = jllist.Split('︶');
            string jnd = "";
            List<SqlParameter> jlParams = new List<SqlParameter>();
            if (jllist != "")
            {
                for (int i = 0; i < jlja.Length; i++)
                {
                    string s = jlja[i];
                    string[] s2 = s.Split('︿');
                    string p = "@jl" + i + "_";
                    // Every plan entry is recorded with the order's generatePerson as Entry and
                    // the new order's GUID as parentID, both shared parameters added after the
                    // loop.
                    jnd += "insert into RENDATIX_Contract_Receivables (parentID,dueDates,Payment,Invoice,receivedAmount,Beizhu,State,Entry) values (@parentID," + p + "0," + p + "1," + p + "2," + p + "3," + p + "4,'0',@Entry);";
                    jlParams.Add(Param(p + "0", s2[0]));
                    jlParams.Add(Param(p + "1", s2[1]));
                    jlParams.Add(Param(p + "2", s2[2]));
                    jlParams.Add(Param(p + "3", s2[3]));
                    jlParams.Add(Param(p + "4", s2[4]));
                }
                jlParams.Add(Param("@parentID", oid.ToString()));
                jlParams.Add(Param("@Entry", odr.generatePerson));
            }
            // A new order starts with actualMoney '0' and Confirmation '0'; its state column is
            // not set here.
            string strSql = "insert into RENDATIX_Order (ID,orderID,clientID,relationPersonID,ContactTelephone,ContractCategory,Invoice,Annex,Remarks,orderDate,totalMoney,actualMoney,generatePerson,serviceID,saleMan,Confirmation,timeStr) values (@ID"
                + ",@orderID,@clientID,@relationPersonID,@ContactTelephone,@ContractCategory,@Invoice,@Annex,@Remarks"
                + ",@orderDate,@totalMoney,'0',@generatePerson,@serviceID,@saleMan,'0',@timeStr)";
            List<SqlParameter> orderParams = new List<SqlParameter>();
            orderParams.Add(Param("@ID", oid.ToString()));
            orderParams.Add(Param("@orderID", odr.orderID));
            orderParams.Add(Param("@clientID", odr.clientID));
            orderParams.Add(Param("@relationPersonID", odr.relationPersonID));
            orderParams.Add(Param("@ContactTelephone", odr.ontactTelephone));
            orderParams.Add(Param("@ContractCategory", odr.ContractCategory));
            orderParams.Add(Param("@Invoice", odr.Invoice));
            orderParams.Add(Param("@Annex", odr.Annex));
            orderParams.Add(Param("@Remarks", odr.Remarks));
            orderParams.Add(Param("@orderDate", odr.orderDate));
            orderParams.Add(Param("@totalMoney", odr.totalMoney));
            orderParams.Add(Param("@generatePerson", odr.generatePerson));
            orderParams.Add(Param("@serviceID", odr.serviceID));
            orderParams.Add(Param("@saleMan", odr.saleMan));
            orderParams.Add(Param("@timeStr", odr.timeStr));
            // string.Format with no arguments returns the batch text as built. The text holds only
            // fixed SQL and parameter names; values travel as parameters.
            string strSql1 = string.Format(cnd);
            string strSql2 = string.Format(jnd);
            using (SqlConnection Conn = new SqlConnection(DBHelper.ConnectionString))
            {
                if (Conn.State != ConnectionState.Open)
                    Conn.Open();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = Conn;
                    SqlTransaction tx = null;
                    // The order insert, product batch and plan batch run in this transaction, so a
                    // failure in any of them leaves none of the rows behind.
                    tx = Conn.BeginTransaction();
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = tx;
                    try
                    {
                        cmd.CommandText = strSql;
                        cmd.Parameters.AddRange(orderParams.ToArray());
                        cmd.ExecuteNonQuery();
                        // Parameters are cleared before each batch because each batch declares its
                        // own set and @orderID differs from @ID in meaning.
                        if (cplist != "")
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = strSql1;
                            cmd.Parameters.AddRange(cpParams.ToArray());
                            cmd.ExecuteNonQuery();
                        }
                        if (jllist != "")
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = strSql2;
                            cmd.Parameters.AddRange(jlParams.ToArray());
                            cmd.ExecuteNonQuery();
                        }
                        tx.Commit();
                        Conn.Close();
                        return true;
                    }
                    catch (Exception e)
                    {
                        // Any exception during execution rolls back everything and is reported
                        // only as false; the exception itself is discarded.
                        tx.Rollback();
                        Conn.Close();
                        return false;
                    }

                }
            }

        }
        /// <summary>
        /// Rewrites an existing order identified by odr.ID. It updates the header, deletes all of
        /// its product lines and plan entries, and inserts the supplied lists again, all in one
        /// transaction. An empty cplist or jllist therefore leaves the order with no lines of that
        /// kind.
        /// </summary>
        public bool Update(RENDATIX_M_Order odr, string cplist, string jllist)
        {
            string[] cpja = cplist.Split(';');
            string cnd = "";
            List<SqlParameter> cpParams = new List<SqlParameter>();
            if (cplist != "")
            {
                for (int i = 0; i < cpja.Length; i++)
                {
                    string s = cpja[i];
                    string[] s2 = s.Split(',');
                    string p = "@cp" + i + "_";
                    // Product items have the same ';' and ',' layout as in Add, but here productID
                    // is read from field 4 and field 0 is not read, so each item still needs six
                    // fields.
                    cnd += "insert into RENDATIX_Order_ProductList (productID,actualPrice,saleCount,AllMoney,orderID,ProductsName) values (" + p + "4," + p + "1," + p + "2," + p + "3,@orderID," + p + "5);";
                    cpParams.Add(Param(p + "4", s2[4]));
                    cpParams.Add(Param(p + "1", s2[1]));
                    cpParams.Add(Param(p + "2", s2[2]));
                    cpParams.Add(Param(p + "3", s2[3]));
                    cpParams.Add(Param(p + "5", s2[5]));
                }
                // New lines and plan entries link to the existing odr.ID instead of a new GUID.
                cpParams.Add(Param("@orderID", odr.ID));
            }
            string[] jlja = jllist.Split('︶');
            string jnd = "";
            List<SqlParameter> jlParams = new List<SqlParameter>();
            if (jllist != "")
            {
                for (int i = 0; i < jlja.Length; i++)
                {
                    string s = jlja[i];
                    string[] s2 = s.Split('︿');
                    string p = "@jl" + i + "_";
                    jnd += "insert into RENDATIX_Contract_Receivables (parentID,dueDates,Payment,Invoice,receivedAmount,Beizhu,State,Entry) values (@parentID," + p + "0," + p + "1," + p + "2," + p + "3," + p + "4,'0',@Entry);";
                    jlParams.Add(Param(p + "0", s2[0]));
                    jlParams.Add(Param(p + "1", s2[1]));
                    jlParams.Add(Param(p + "2", s2[2]));
                    jlParams.Add(Param(p + "3", s2[3]));
                    jlParams.Add(Param(p + "4", s2[4]));
                }
                jlParams.Add(Param("@parentID", odr.ID));
                jlParams.Add(Param("@Entry", odr.generatePerson));
            }
            string strSql = "update RENDATIX_Order set orderID = @orderID,clientID = @clientID,relationPersonID = @relationPersonID"
                + ",ContactTelephone = @ContactTelephone,ContractCategory = @ContractCategory,Invoice = @Invoice,Annex = @Annex"
                + ",Remarks = @Remarks,orderDate = @orderDate,totalMoney = @totalMoney,actualMoney = '0',saleMan = @saleMan"
                + ",timeStr=@timeStr where ID = @ID";
            List<SqlParameter> orderParams = new List<SqlParameter>();
            orderParams.Add(Param("@orderID", odr.orderID));
            orderParams.Add(Param("@clientID", odr.clientID));
            orderParams.Add(Param("@relationPersonID", odr.relationPersonID));
            orderParams.Add(Param("@ContactTelephone", odr.ontactTelephone));
            orderParams.Add(Param("@ContractCategory", odr.ContractCategory));
            orderParams.Add(Param("@Invoice", odr.Invoice));
            orderParams.Add(Param("@Annex", odr.Annex));
            orderParams.Add(Param("@Remarks", odr.Remarks));
            orderParams.Add(Param("@orderDate", odr.orderDate));
            orderParams.Add(Param("@totalMoney", odr.totalMoney));
            orderParams.Add(Param("@saleMan", odr.saleMan));
            orderParams.Add(Param("@timeStr", odr.timeStr));
            orderParams.Add(Param("@ID", odr.ID));
            // Both delete statements use the same @ID parameter, which is added once before the
            // first delete and stays on the command for the second.
            string strSql0 = "delete from RENDATIX_Order_ProductList where orderID = @ID";
            string strSql1 = string.Format(cnd);
            string strSql2 = "delete from RENDATIX_Contract_Receivables where parentID = @ID";
            string strSql3 = string.Format(jnd);
            using (SqlConnection Conn = new SqlConnection(DBHelper.ConnectionString))
            {
                if (Conn.State != ConnectionState.Open)
                    Conn.Open();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = Conn;
                    SqlTransaction tx = null;
                    tx = Conn.BeginTransaction();
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = tx;
                    try
                    {
                        // Deleting the old lines before updating the header and inserting the new
                        // lists keeps the rewrite from duplicating rows. All of it shares one
                        // transaction, so a failed insert restores the old lines as well.
                        cmd.CommandText = strSql0;
                        cmd.Parameters.Add(Param("@ID", odr.ID));
                        cmd.ExecuteNonQuery();
                        // Plan entries are deleted whatever their State, so entries already
                        // confirmed (State '1') are replaced by the new list with State '0'.
                        // actualMoney is reset to '0' by the header update.
                        cmd.CommandText = strSql2;
                        cmd.ExecuteNonQuery();
                        // Cleared here because the header update declares a second @ID, and a
                        // duplicate parameter name on one command would fail.
                        cmd.Parameters.Clear();
                        cmd.CommandText = strSql;
                        cmd.Parameters.AddRange(orderParams.ToArray());
                        cmd.ExecuteNonQuery();
                        if (cplist != "")
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = strSql1;
                            cmd.Parameters.AddRange(cpParams.ToArray());
                            cmd.ExecuteNonQuery();
                        }
                        if (jllist != "")
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = strSql3;
                            cmd.Parameters.AddRange(jlParams.ToArray());
                            cmd.ExecuteNonQuery();
                        }
                        tx.Commit();
                        Conn.Close();
                        return true;
                    }
                    catch (Exception e)
                    {
                        tx.Rollback();
                        Conn.Close();
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// Deletes an order together with its product lines and plan entries in one transaction. It
        /// returns the text "sucess" on commit and "Faile" after rollback; callers compare against
        /// these exact strings.
        /// </summary>
        public string Delete(string ID)
        {
            string strSql = "delete from RENDATIX_Order where ID = @ID ";
            string strSql2 = "delete from RENDATIX_Order_ProductList where orderID = @ID";
            string strSql3 = "delete from RENDATIX_Contract_Receivables where parentID = @ID";
            using (SqlConnection con = new SqlConnection(DBHelper.ConnectionString))
            {
                if (con.State != ConnectionState.Open)
                    con.Open();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = con;
                    SqlTransaction tx = null;
                    tx = con.BeginTransaction();
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = tx;
                    try
                    {
                        // The order row is removed first, and the child rows follow in the same
                        // transaction with the same @ID parameter, so a failure on any delete
                        // restores all three tables.
                        cmd.CommandText = strSql;
                        cmd.Parameters.Add(Param("@ID", ID));
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = strSql2;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = strSql3;
                        cmd.ExecuteNonQuery();
                        tx.Commit();
                        con.Close();
                        return "sucess";
                    }
                    catch (Exception e)
                    {
                        tx.Rollback();
                        con.Close();
                        return "Faile";
                    }

                }

            }
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool AddJL(RENDATIX_M_CollectionPlan model)
        {
            // Inserts one collection-plan entry for an existing order through DBHelper.ExecuteSql,
            // outside any transaction, and returns true when a row was inserted. All nine
            // parameters are typed NVarChar(50).
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_Contract_Receivables(");
            strSql.Append("parentID,dueDates,Payment,Invoice,receivedAmount,Beizhu,Entry,State,ServiceID)");
            strSql.Append(" values (");
            strSql.Append("@parentID,@dueDates,@Payment,@Invoice,@receivedAmount,@Beizhu,@Entry,@State,@ServiceID)");
            SqlParameter[] parameters = {
					new SqlParameter("@parentID", SqlDbType.NVarChar,50),
					new SqlParameter("@dueDates", SqlDbType.NVarChar,50),
					new SqlParameter("@Payment", SqlDbType.NVarChar,50),
					new SqlParameter("@Invoice", SqlDbType.NVarChar,50),
                    new SqlParameter("@receivedAmount", SqlDbType.NVarChar,50),
                    new SqlParameter("@Beizhu", SqlDbType.NVarChar,50),
                    new SqlParameter("@Entry", SqlDbType.NVarChar,50),
                    new SqlParameter("@State", SqlDbType.NVarChar,50),
                    new SqlParameter("@ServiceID", SqlDbType.NVarChar,50)};
            parameters[0].Value = model.parentID;
            parameters[1].Value = model.dueDates;
            parameters[2].Value = model.Payment;
            parameters[3].Value = model.Invoice;
            parameters[4].Value = model.receivedAmount;
            parameters[5].Value = model.beizhu;
            parameters[6].Value = model.Entry;
            // A new plan entry always starts in State "0", whatever the model holds; it moves to
            // "1" through UpdateQR or UpdateJ and to "2" through UpdateJN or UpdateS_N.
            parameters[7].Value = "0";
            parameters[8].Value = model.ServiceID;
            // Unlike the transactional methods, a database exception from ExecuteSql is not caught
            // here, so it reaches the caller.
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Writes the contract-side fields of an order (the HT columns and the applicant) by ID,
        /// returning true when a row was updated.
        /// </summary>
        public bool UpdateHT(RENDATIX_M_Order model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_Order set ");
            strSql.Append("TimeStrHT=@TimeStrHT,");
            strSql.Append("ContractCategoryHT=@ContractCategoryHT,");
            strSql.Append("InvoiceHT=@InvoiceHT,");
            strSql.Append("payMethodHT=@payMethodHT,");
            strSql.Append("RemarksHT=@RemarksHT,");
            strSql.Append("ApplyHT=@ApplyHT,");
            strSql.Append("Applicant=@Applicant");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@TimeStrHT", SqlDbType.DateTime),
					new SqlParameter("@ContractCategoryHT", SqlDbType.NChar,50),
					new SqlParameter("@InvoiceHT", SqlDbType.NVarChar,50),
					new SqlParameter("@payMethodHT", SqlDbType.NVarChar,50),
                    new SqlParameter("@RemarksHT", SqlDbType.NVarChar,50),
                    new SqlParameter("@ApplyHT", SqlDbType.NVarChar,50),
                    new SqlParameter("@Applicant", SqlDbType.NVarChar,50),
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            // Convert.ToDateTime runs before any database call, so an unparseable TimeStrHT throws
            // a FormatException to the caller and a null gives DateTime.MinValue.
            parameters[0].Value = Convert.ToDateTime(model.TimeStrHT);
            parameters[1].Value = model.ContractCategoryHT;
            parameters[2].Value = model.InvoiceHT;
            parameters[3].Value = model.payMethodHT;
            parameters[4].Value = model.RemarksHT;
            parameters[5].Value = model.ApplyHT;
            parameters[6].Value = model.Applicant;
            parameters[7].Value = model.ID;
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Confirms an order and, optionally, a set of its plan entries in one transaction. It
        /// records the confirmer, marks each listed entry State '1', adds their amounts to the
        /// order's collected money, caps that at totalMoney and flags the order's Invoice column
        /// when any entry says so.
        /// </summary>
        public bool UpdateQR(RENDATIX_M_Order model, string jllist)
        {
            // The current actualMoney and totalMoney are read before the transaction and outside
            // it. A missing order makes Rows[0] throw, and a NULL or non-numeric value makes
            // Convert.ToDecimal throw, before anything is written.
            DataTable dt = DBHelper.Query("select ID,actualMoney,totalMoney from RENDATIX_Order where ID = @ID ", new SqlParameter[] { Param("@ID", model.ID) }).Tables[0];
            decimal actualMoney = Convert.ToDecimal(dt.Rows[0]["actualMoney"].ToString());
            decimal totalMoney = Convert.ToDecimal(dt.Rows[0]["totalMoney"].ToString());
            decimal newActual = 0;
            string zt = "";
            string fp = "";
            String fpa = "False";
            // jllist here uses ';' between entries and ',' between fields: field 0 is the entry
            // ID, 1 the approver, 2 the amount and 3 the invoice marker. A different format is
            // used by Add and Update.
            string[] jlja = jllist.Split(';');
            string jnd = "";
            List<SqlParameter> jlParams = new List<SqlParameter>();
            if (jllist != "")
            {
                for (int i = 0; i < jlja.Length; i++)
                {
                    string s = jlja[i];
                    string[] s2 = s.Split(',');
                    // Once any entry's field 3 equals "是", fpa stays "True" for the rest of the
                    // loop, so one such entry is enough to set the Invoice update.
                    if (fpa != "True")
                    {
                        if (s2[3] == "是")
                        {
                            fpa = "True";
                        }
                    }
                    string p = "@jl" + i + "_";
                    // Each entry is updated by its own ID with its own approver, using the
                    // per-entry prefix, e.g. @jl0_0 and @jl0_1 for the first entry.
                    jnd += "update RENDATIX_Contract_Receivables set State='1',Approval=" + p + "1 where ID = " + p + "0;";
                    jlParams.Add(Param(p + "1", s2[1]));
                    jlParams.Add(Param(p + "0", s2[0]));
                    // The first entry starts from the stored actualMoney and later ones add to the
                    // running sum. With actualMoney 100 and amounts 150 and 300, newActual is 550.
                    if (i == 0)
                    {
                        newActual = actualMoney + Convert.ToDecimal(s2[2]);
                    }
                    else
                    {
                        newActual = newActual + Convert.ToDecimal(s2[2]);
                    }
                }
            }
            List<SqlParameter> ztParams = new List<SqlParameter>();
            // Reaching or passing totalMoney sets actualMoney to totalMoney itself and state to
            // '4'. With totalMoney 500 and newActual 550, 500 is stored; with newActual 250, 250
            // is stored and state is left as it is.
            if (totalMoney == newActual || totalMoney < newActual)
            {
                zt = "Update RENDATIX_Order set actualMoney = @actualMoney,state='4' where ID = @ID";
                ztParams.Add(Param("@actualMoney", totalMoney));
            }
            else
            {
                zt = "Update RENDATIX_Order set actualMoney = @actualMoney where ID = @ID";
                ztParams.Add(Param("@actualMoney", newActual));
            }
            ztParams.Add(Param("@ID", model.ID));
            // The confirmation update, which also sets state from the model, runs first in the
            // transaction. A later state '4' from the money update therefore overrides the model's
            // state.
            string strSql = " update RENDATIX_Order set ConfirmationUser=@ConfirmationUser,Confirmation=@Confirmation,state=@state where ID = @ID";
            List<SqlParameter> qrParams = new List<SqlParameter>();
            qrParams.Add(Param("@ConfirmationUser", model.ConfirmationUser));
            qrParams.Add(Param("@Confirmation", model.Confirmation));
            qrParams.Add(Param("@state", model.state));
            qrParams.Add(Param("@ID", model.ID));

            string strSql3 = string.Format(jnd);
            // The Invoice value '有' is written only when some entry was marked; the order's
            // Invoice is never cleared here.
            if (fpa == "True")
            {
                fp = "Update RENDATIX_Order set Invoice = '有' where ID = @ID";
            }
            using (SqlConnection Conn = new SqlConnection(DBHelper.ConnectionString))
            {
                if (Conn.State != ConnectionState.Open)
                    Conn.Open();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = Conn;
                    SqlTransaction tx = null;
                    tx = Conn.BeginTransaction();
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = tx;
                    try
                    {
                        // The confirmation update is always executed. The entry, money and invoice
                        // updates below run only when jllist is non-empty, so an empty list never
                        // applies the newActual of 0.
                        cmd.CommandText = strSql;
                        cmd.Parameters.AddRange(qrParams.ToArray());
                        // ExecuteNonQuery and the jllist check share this line; everything in the
                        // braces that follow belongs to the jllist branch.
                        cmd.ExecuteNonQuery(); if (jllist != "")
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = strSql3;
                            cmd.Parameters.AddRange(jlParams.ToArray());
                            cmd.ExecuteNonQuery();
                            cmd.Parameters.Clear();
                            // The money update runs after the entry updates but uses the amount
                            // computed before the transaction began, from the values read at the
                            // start.
                            cmd.CommandText = zt;
                            cmd.Parameters.AddRange(ztParams.ToArray());
                            cmd.ExecuteNonQuery();
                            if (fpa == "True")
                            {
                                cmd.Parameters.Clear();
                                cmd.CommandText = fp;
                                cmd.Parameters.Add(Param("@ID", model.ID));
                                cmd.ExecuteNonQuery();
                            }
                        }
                        tx.Commit();
                        Conn.Close();
                        return true;
                    }
                    catch (Exception e)
                    {
                        tx.Rollback();
                        Conn.Close();
                        return false;
                    }

                }
            }
        }
        /// <summary>
        /// Lists collection-plan entries across orders with entry and approver names, order number,
        /// client name and the order's raw state (ostate). It filters after numbering and renumbers
        /// into Row1, like getOrder.
        /// </summary>
        public DataTable getOrderJ(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            // The outer Row1 numbering follows Row, so pages stay contiguous after strWhere
            // removes rows.
            strSql.Append("select * from (SELECT ROW_NUMBER() OVER (order by Row asc) AS Row1, * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by o." + orderby);
            }
            else
            {
                // A supplied orderby is prefixed with "o.", so it must name an order column even
                // though the default sorts by the entry's TimeStr.
                strSql.Append("order by j.TimeStr desc");
            }
            strSql.Append(")AS Row,CONVERT(varchar(10) , j.dueDates, 20) as dueDates,j.ID,j.parentID,j.receivedAmount,j.Beizhu,(case j.State when 0 then '待审' when 1 then '已审' end) as state,j.Payment,j.Invoice,j.Entry,j.Approval,u.userXM as lururen,s.userXM as shenpiren,o.orderID as bianhao,k.KeHuMingCheng,j.ServiceID,o.state as ostate from RENDATIX_Contract_Receivables j left join RENDATIX_User u on u.userName = j.Entry left join RENDATIX_User s on s.userName = j.Approval left join RENDATIX_Order o on o.ID = j.parentID left join RENDATIX_KeHuXinXi k on k.ID = o.clientID ");
            strSql.Append(" ) TT");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" )dd");
            DataSet dd = DBHelper.Query(strSql.ToString());
            total = dd.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE Row1 between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
        /// <summary>
        /// Approves one plan entry (ID) of order bh and adds money to the order's collected amount
        /// in one transaction, capping it at totalMoney. When fp is "是" it also sets the order's
        /// Invoice column.
        /// </summary>
        public bool UpdateJ(string ID, string money, string bh, string user, string fp)
        {
            // The order is read before the transaction, as in UpdateQR; a missing order or an
            // amount that is not numeric throws before anything is written.
            DataTable dt = DBHelper.Query("select ID,actualMoney,totalMoney from RENDATIX_Order where ID = @ID ", new SqlParameter[] { Param("@ID", bh) }).Tables[0];
            decimal actualMoney = Convert.ToDecimal(dt.Rows[0]["actualMoney"].ToString());
            decimal totalMoney = Convert.ToDecimal(dt.Rows[0]["totalMoney"].ToString());
            // For example, actualMoney 300 plus money 200 with totalMoney 450 gives newActual 500,
            // which the check below replaces with 450 and state '4'.
            decimal newActual = actualMoney + Convert.ToDecimal(money);
            string zt = "";
            string fpa = "";
            List<SqlParameter> ztParams = new List<SqlParameter>();
            // Equal or greater counts as fully collected, so the stored actualMoney never exceeds
            // totalMoney through this method.
            if (totalMoney == newActual || totalMoney < newActual)
            {
                zt = "Update RENDATIX_Order set actualMoney = @actualMoney,state='4' where ID = @ID";
                ztParams.Add(Param("@actualMoney", totalMoney));
            }
            else
            {
                zt = "Update RENDATIX_Order set actualMoney = @actualMoney where ID = @ID";
                ztParams.Add(Param("@actualMoney", newActual));
            }
            ztParams.Add(Param("@ID", bh));
            // Only the exact string "是" triggers the Invoice update; any other value leaves
            // Invoice unchanged.
            if (fp == "是")
            {
                fpa = "Update RENDATIX_Order set Invoice = '有' where ID = @ID";
            }
            string strSql = "Update RENDATIX_Contract_Receivables set State='1',Approval=@Approval where ID = @ID";
            using (SqlConnection Conn = new SqlConnection(DBHelper.ConnectionString))
            {
                if (Conn.State != ConnectionState.Open)
                    Conn.Open();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = Conn;
                    SqlTransaction tx = null;
                    tx = Conn.BeginTransaction();
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = tx;
                    try
                    {
                        // The money update runs before the entry approval, and both are committed
                        // together, so the entry is never marked State '1' without its amount
                        // being counted.
                        cmd.CommandText = zt;
                        cmd.Parameters.AddRange(ztParams.ToArray());
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        cmd.CommandText = strSql;
                        cmd.Parameters.Add(Param("@Approval", user));
                        cmd.Parameters.Add(Param("@ID", ID));
                        cmd.ExecuteNonQuery();
                        if (fp == "是")
                        {
                            cmd.Parameters.Clear();
                            cmd.CommandText = fpa;
                            cmd.Parameters.Add(Param("@ID", bh));
                            cmd.ExecuteNonQuery();
                        }
                        tx.Commit();
                        Conn.Close();
                        return true;
                    }
                    catch (Exception e)
                    {
                        tx.Rollback();
                        Conn.Close();
                        return false;
                    }

                }
            }
        }
        /// <summary>
        /// Marks one plan entry as State "2" and records who made that decision, outside a
        /// transaction, returning true when a row changed.
        /// </summary>
        public bool UpdateJN(string ID, string User)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Update RENDATIX_Contract_Receivables set ");
            strSql.Append(" State=@State,");
            strSql.Append("Approval=@Approval ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@State", SqlDbType.NVarChar,50),
					new SqlParameter("@Approval", SqlDbType.NVarChar,50),
					new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            // State "2" entries are left out of getOrder's JUncollected sum, which counts only
            // entries whose State is not '2'.
            parameters[0].Value = "2";
            parameters[1].Value = User;
            parameters[2].Value = ID;
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Sets an order to state '2' with remarks bz, and sets every one of its plan entries to
        /// State '2', in one transaction; it returns true on commit and false after rollback.
        /// </summary>
        public bool UpdateS_N(string ID, string bz)
        {
            // The order's state '2' and Noremarks are written first; the same @ID parameter then
            // serves the receivables update.
            string strSql = "Update RENDATIX_Order set  state='2',Noremarks=@Noremarks  where ID=@ID ";
            string strSql3 = "update RENDATIX_Contract_Receivables set State='2' where parentID = @ID";
            using (SqlConnection Conn = new SqlConnection(DBHelper.ConnectionString))
            {
                if (Conn.State != ConnectionState.Open)
                    Conn.Open();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = Conn;
                    SqlTransaction tx = null;
                    tx = Conn.BeginTransaction();
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = tx;
                    try
                    {
                        cmd.CommandText = strSql;
                        cmd.Parameters.Add(Param("@Noremarks", bz));
                        cmd.Parameters.Add(Param("@ID", ID));
                        cmd.ExecuteNonQuery();
                        // The second statement reuses @Noremarks and @ID still on the command, and
                        // SQL Server ignores the unused @Noremarks. All the order's entries are
                        // marked, including those already confirmed.
                        cmd.CommandText = strSql3;
                        cmd.ExecuteNonQuery();
                        tx.Commit();
                        Conn.Close();
                        return true;
                    }
                    catch (Exception e)
                    {
                        tx.Rollback();
                        Conn.Close();
                        return false;
                    }

                }
            }
        }
    }
}
