/*
 * Copies records from RENDATIX_KeHuXinXi into RENDATIX_B_KeHuXinXi under an account identified by
 * BID, and reads those copies back. RENDATIX_B_Lg holds the account rows with UID, BID, BMM, flag,
 * Last and BCount. RENDATIX_B_Log holds log rows whose ID equals the LogID stamped on the records
 * written alongside them. createCInf, existSame, DengLu and IDorPWD create and check accounts. The
 * four insert methods write records, update the account and add the log row inside one
 * SqlTransaction. The load and GetList methods read rows back, several of them paged with
 * ROW_NUMBER. String arguments placed inside quoted SQL literals go through SqlEsc.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using System.Transactions;
using Common;
namespace DAL.system
{
    public class RENDATIX_D_CloundB
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlEsc(string value)
        {
            // Each single quote is doubled, so a'b becomes a''b and stays inside its '...'
            // literal. Null stays null, which String.Format and concatenation render as empty
            // text, so it ends up as ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取指定用户创建的客户信息
        /// </summary>
        /// <param name="uid">用户ID</param>
        /// <returns></returns>
        public DataTable loadClient(string uid)
        {
            try
            {
                // Selects the uid's rows with TrueorFalse='0' and adds a constant ApplyNum of '0'
                // and an empty BID, so the result carries the same ApplyNum and BID columns as
                // RENDATIX_B_KeHuXinXi rows.
                string strSql = string.Format(@"SELECT [ID],[KeHuBianHao],[KeHuDengJi],[KeHuLaiYuan],[KeHuMingCheng],[KeHuDiZhi],[KeHuQuYu],[KeHuJingLi],[KeHuYouXianJi],[DianHuaLeiXing],[DianHuaHaoMa],[ChuanZhen],[YouBian],[QQ],[MSN],[YouXiang],[ZhuangTai],[KeHuXinYuDu],[GongXiangRenYuan],[ChuangJianRen],[KeHuSuoShu],[GongSiID],[ServiceID],[TimeStr],[Contact],[TrueorFalse],'0' as ApplyNum,[Sex],[Beizhu],'' as BID from RENDATIX_KeHuXinXi where ChuangJianRen='{0}' and TrueorFalse='0' ", SqlEsc(uid));
                return DBHelper.GetDataTable(strSql);
            }
            catch (Exception ex)
            {
                // Any failure comes back as null rather than an exception, so callers must test
                // for null before reading Rows; the other load methods and getCldByBID do the
                // same.
                return null;
            }
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable loadClound(string cloundID, int startIndex, int endIndex, out int total)
        {
            // Assigned before the try because an out parameter must be set on every path,
            // including the catch that returns null; a failed query therefore reports total 0.
            total = 0;
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("SELECT * FROM ( ");
                strSql.Append(" SELECT ROW_NUMBER() OVER (");
                strSql.Append("order by T.TimeStr desc");
                strSql.Append(")AS Row, T.ID,T.KeHuDengJi,T.KeHuLaiYuan,T.KeHuMingCheng,T.KeHuDiZhi ,T.KeHuYouXianJi ,T.DianHuaHaoMa,T.KeHuXinYuDu,T.TrueorFalse,T.Contact  ");
                strSql.Append(" from RENDATIX_B_KeHuXinXi T ");
                strSql.Append("where T.BID='" + SqlEsc(cloundID) + "'  ) TT ");
                DataSet ds = DBHelper.Query(strSql.ToString());
                // total is the size of the full numbered set for this BID, taken before the Row
                // filter is appended. The second query keeps only Row startIndex to endIndex, so 1
                // and 20 give the 20 newest rows by TimeStr.
                total = ds.Tables[0].Rows.Count;
                strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
                return DBHelper.Query(strSql.ToString()).Tables[0];
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable loadClound(string cloundID)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("SELECT * FROM ( ");
                strSql.Append(" SELECT ROW_NUMBER() OVER (");
                strSql.Append("order by T.TimeStr desc");
                strSql.Append(")AS Row, T.ID,T.KeHuDengJi,T.KeHuLaiYuan,T.KeHuMingCheng,T.KeHuDiZhi ,T.KeHuYouXianJi ,T.DianHuaHaoMa,T.KeHuXinYuDu,T.TrueorFalse,T.Contact  ");
                strSql.Append(" from RENDATIX_B_KeHuXinXi T ");
                strSql.Append("where T.BID='" + SqlEsc(cloundID) + "'  ) TT ");
                // Same query as the paged overload but without the Row filter, so every row for
                // the BID comes back, still numbered newest first in Row.
                return DBHelper.Query(strSql.ToString()).Tables[0];
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable loadCloundInf(string bid)
        {
            try
            {
                // Returns all account rows for this BID; getCldByBID runs the identical query.
                string strSql = string.Format("select * from RENDATIX_B_Lg where BID='{0}'", SqlEsc(bid));
                return DBHelper.GetDataTable(strSql);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// 通过bid,查找云服务
        /// </summary>
        /// <param name="bid"></param>
        /// <returns></returns>
        public DataTable getCldByBID(string bid)
        {
            try
            {
                string strSql = string.Format("select * from RENDATIX_B_Lg where BID='{0}'", SqlEsc(bid));
                return DBHelper.GetDataTable(strSql);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns "exist" when any account row already has this UID. Otherwise it inserts UID, BID
        /// and mm as BMM and returns "success", or "error" if the insert throws. The UID lookup
        /// sits outside the try, so its failure propagates as an exception. BID is not checked
        /// here; existSame is the lookup that reports whether a BID is taken.
        /// </summary>
        public string createCInf(string uid, string mm, string bid)
        {
            //创建云服务时先判断用户下是否已经有云服务了
            DataTable dt = DBHelper.GetDataTable(" select * from RENDATIX_B_Lg where UID = '" + SqlEsc(uid) + "'");
            if (dt.Rows.Count > 0)
            {
                return "exist";
            }
            else
            {
                try
                {
                    string strSql = string.Format(@"insert into RENDATIX_B_Lg (UID,BID,BMM) values ('{0}','{1}','{2}')", SqlEsc(uid), SqlEsc(bid), SqlEsc(mm));
                    DBHelper.ExecuteSQL(strSql);
                    return "success";
                }
                catch (Exception ex)
                {
                    return "error";
                }
            }
        }

        public bool existSame(string numStr)
        {
            // top 1 is enough because only the presence of a row matters: true means the BID is
            // already used, false means it is free.
            string strSql = string.Format("select top 1 * from RENDATIX_B_Lg where BID='{0}'", SqlEsc(numStr));
            DataTable dt = DBHelper.GetDataTable(strSql);
            if (dt.Rows.Count > 0)
            {//存在了
                return true;
            }
            else
            {//不存在可用
                return false;
            }
        }
        /// <summary>
        /// Copies the uid's rows with TrueorFalse='0' into RENDATIX_B_KeHuXinXi under bid, then
        /// updates the account and logs the upload. It returns "success" after commit or "error"
        /// after rollback.
        /// </summary>
        public string insertOverid(string uid, string bid, string ip)
        {
            using (SqlConnection conn = new SqlConnection(DBHelper.ConnectionString))
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // This one Guid becomes the LogID stamped on each copied row and the ID of the
                    // log row, which ties those rows to their upload.
                    Guid id = Guid.NewGuid();
                    cmd.Connection = conn;
                    SqlTransaction trans = null;
                    trans = conn.BeginTransaction();
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = trans;
                    try
                    {
                        // INSERT ... SELECT names no target columns, so the selected columns must
                        // follow RENDATIX_B_KeHuXinXi's column order exactly. GongXiangRenYuan,
                        // ChuangJianRen, KeHuSuoShu, GongSiID and ServiceID are set to ''.
                        // TrueorFalse and ApplyNum are set to '0', and BID and LogID come from the
                        // arguments.
                        string sql1 = string.Format("insert into RENDATIX_B_KeHuXinXi SELECT [ID],[KeHuBianHao],[KeHuDengJi],[KeHuLaiYuan],[KeHuMingCheng],[KeHuDiZhi],[KeHuQuYu],[KeHuJingLi],[KeHuYouXianJi],[DianHuaLeiXing],[DianHuaHaoMa],[ChuanZhen],[YouBian],[QQ],[MSN],[YouXiang],[ZhuangTai],[KeHuXinYuDu],'' as [GongXiangRenYuan],'' as [ChuangJianRen],'' as [KeHuSuoShu],'' as [GongSiID],'' as [ServiceID],[TimeStr],[Contact],'0' as [TrueorFalse],'0' as ApplyNum,[Sex],[Beizhu],'{0}' as BID,'{2}' as LogID from RENDATIX_KeHuXinXi where ChuangJianRen='{1}' and TrueorFalse='0'", SqlEsc(bid), SqlEsc(uid), id);
                        cmd.CommandText = sql1;
                        cmd.ExecuteNonQuery();

                        //如果个人移动端有数据则修改
                        DataTable dtx = DBHelper.GetDataTable(string.Format("SELECT [ID],[KeHuBianHao],[KeHuDengJi],[KeHuLaiYuan],[KeHuMingCheng],[KeHuDiZhi],[KeHuQuYu],[KeHuJingLi],[KeHuYouXianJi],[DianHuaLeiXing],[DianHuaHaoMa],[ChuanZhen],[YouBian],[QQ],[MSN],[YouXiang],[ZhuangTai],[KeHuXinYuDu],[GongXiangRenYuan],[ChuangJianRen],[KeHuSuoShu],[GongSiID],[ServiceID],[TimeStr],[Contact],[TrueorFalse],'0' as ApplyNum,[Sex],[Beizhu],'0' as BID from RENDATIX_KeHuXinXi where ChuangJianRen='{0}' and TrueorFalse='0'", SqlEsc(uid)));
                        // dtx uses the copy's filter on the unchanged source table, read through
                        // DBHelper rather than cmd, so its count equals the number of rows just
                        // copied. With no source rows, nothing is copied, the account and log are
                        // untouched, and the method still commits and returns "success".
                        if (dtx.Rows.Count > 0)
                        {
                            // BCount is replaced by this upload's count and UID is rewritten,
                            // unlike the _D methods, which add to the stored BCount.
                            string sql2 = string.Format("update RENDATIX_B_Lg set flag='1',UID='{0}',Last=getdate(),BCount={1} where BID='{2}'", SqlEsc(uid), dtx.Rows.Count, SqlEsc(bid));
                            cmd.CommandText = sql2;
                            cmd.ExecuteNonQuery();

                            string sql3 = string.Format(@"insert into RENDATIX_B_Log (ID,BID,Number,InternetAddress) values ('" + id + "','" + SqlEsc(bid) + "','" + dtx.Rows.Count + "','" + SqlEsc(ip) + "')");
                            cmd.CommandText = sql3;
                            cmd.ExecuteNonQuery();
                        }

                        trans.Commit();
                        conn.Close();
                        return "success";
                    }
                    catch (Exception ex)
                    {
                        trans.Rollback();
                        conn.Close();
                        return "error";
                    }

                }
            }
        }
        /// <summary>
        /// Deletes the idlist IDs from RENDATIX_B_KeHuXinXi, sets the account's BCount to this
        /// batch's count, rewrites its UID, logs the upload and bulk-copies insertdt, all in one
        /// transaction. It returns "success" or "error".
        /// </summary>
        public string insertCheckName(string idlist, DataTable insertdt, string bid, string uid, string ip)
        {
            using (SqlConnection conn = new SqlConnection(DBHelper.ConnectionString))
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                using (SqlCommand cmd = new SqlCommand())
                {
                    Guid id = Guid.NewGuid();

                    DataTable dt = insertdt;
                    // insertdt itself gains the LogID column. Passing the same table again throws
                    // at this Add, outside the try, because the column name already exists.
                    dt.Columns.Add("LogID");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dt.Rows[i]["LogID"] = id;
                    }

                    cmd.Connection = conn;
                    SqlTransaction trans = null;
                    trans = conn.BeginTransaction();
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = trans;
                    // Built on the same connection and transaction, so the bulk-copied rows commit
                    // or roll back together with the delete, update and log insert.
                    SqlBulkCopy bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, trans);
                    try
                    {
                        // idlist goes into IN (...) verbatim, so it must already be a non-empty
                        // SQL list, with quotes around text IDs.
                        string sql1 = string.Format("delete from RENDATIX_B_KeHuXinXi where ID in ({0})", idlist);
                        string sql3 = string.Format("update RENDATIX_B_Lg set flag='1',UID='{0}',Last=getdate(),BCount={1} where BID='{2}'", SqlEsc(uid), dt.Rows.Count, SqlEsc(bid));
                        string sql4 = string.Format(@"insert into RENDATIX_B_Log (ID,BID,Number,InternetAddress) values ('" + id + "','" + SqlEsc(bid) + "','" + dt.Rows.Count + "','" + SqlEsc(ip) + "')");

                        cmd.CommandText = sql1;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = sql3;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = sql4;
                        cmd.ExecuteNonQuery();

                        bulkCopy.DestinationTableName = "RENDATIX_B_KeHuXinXi";
                        // With no ColumnMappings, SqlBulkCopy matches columns by position, so
                        // insertdt's columns must follow the destination's order, with LogID last,
                        // where the Add above places it.
                        bulkCopy.WriteToServer(dt);

                        trans.Commit();
                        bulkCopy.Close();
                        conn.Close();
                        return "success";
                    }
                    catch (Exception ex)
                    {
                        trans.Rollback();
                        bulkCopy.Close();
                        conn.Close();
                        return "error";
                    }
                }
            }
        }
        public DataTable IDorPWD(string id, string mm)
        {
            // Returns the account rows whose BID and BMM both match; an empty table means the pair
            // was not found.
            return DBHelper.GetDataTable("select * from RENDATIX_B_Lg where BID = '" + SqlEsc(id) + "' and BMM = '" + SqlEsc(mm) + "'");

        }
        /// <summary>
        /// Appends insertdt's rows to the BID's stored copies, adds their count to BCount and logs
        /// the upload. It returns "sucess" or "error", then the row count and DateTime.Now,
        /// separated by commas.
        /// </summary>
        public string insertOverid_D(DataTable insertdt, string uid, string bid, string ip)
        {
            using (SqlConnection conn = new SqlConnection(DBHelper.ConnectionString))
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    SqlTransaction trans = null;
                    trans = conn.BeginTransaction();
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = trans;

                    Guid id = Guid.NewGuid();
                    // The stored BCount is read through DBHelper before any statement runs; a
                    // missing account row or a NULL BCount counts as 0.
                    DataTable dt = DBHelper.GetDataTable("select * from RENDATIX_B_Lg where BID = '" + SqlEsc(bid) + "'");
                    int bcount = 0;
                    if (dt.Rows.Count > 0 && dt.Rows[0]["BCount"] != DBNull.Value)
                    {
                        bcount = Convert.ToInt32(dt.Rows[0]["BCount"]);
                    }
                    try
                    {
                        string sql2 = "";
                        for (int i = 0; i < insertdt.Rows.Count; i++)
                        {
                            // Builds one INSERT per row, each ending in ';', so the whole batch
                            // runs as one command. Columns not listed, such as TimeStr,
                            // TrueorFalse, ApplyNum, Sex and Beizhu, get whatever the table
                            // supplies for omitted columns. A column missing from insertdt throws
                            // inside the try and ends in "error".
                            sql2 += "insert into RENDATIX_B_KeHuXinXi (ID,KeHuBianHao,KeHuDengJi,KeHuLaiYuan,KeHuMingCheng,KeHuDiZhi,KeHuQuYu,KeHuJingLi,KeHuYouXianJi,DianHuaLeiXing,DianHuaHaoMa,ChuanZhen,YouBian,QQ,MSN,YouXiang,ZhuangTai,KeHuXinYuDu,GongXiangRenYuan,ChuangJianRen,KeHuSuoShu,Contact,BID,LogID) values ('" + SqlEsc(insertdt.Rows[i]["ID"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["KeHuBianHao"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["KeHuDengJi"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["KeHuLaiYuan"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["KeHuMingCheng"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["KeHuDiZhi"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["KeHuQuYu"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["KeHuJingLi"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["KeHuYouXianJi"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["DianHuaLeiXing"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["DianHuaHaoMa"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["ChuanZhen"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["YouBian"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["QQ"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["MSN"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["YouXiang"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["ZhuangTai"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["KeHuXinYuDu"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["GongXiangRenYuan"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["ChuangJianRen"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["KeHuSuoShu"].ToString()) + "','" + SqlEsc(insertdt.Rows[i]["Contact"].ToString()) + "','" + SqlEsc(bid) + "','" + id + "');";
                        }


                        // Example: a stored BCount of 5 and 3 new rows give BCount 8; UID is left
                        // unchanged here.
                        string sql3 = string.Format("update RENDATIX_B_Lg set flag='1',Last=getdate(),BCount={0} where BID='{1}'", insertdt.Rows.Count + bcount, SqlEsc(bid));
                        string sql4 = string.Format(@"insert into RENDATIX_B_Log (ID,BID,Number,InternetAddress) values ('" + id + "','" + SqlEsc(bid) + "','" + insertdt.Rows.Count + "','" + SqlEsc(ip) + "')");

                        // With zero rows sql2 is empty, and ExecuteNonQuery throws on an empty
                        // CommandText, so an empty insertdt ends in rollback and "error,0,...".
                        cmd.CommandText = sql2;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = sql3;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = sql4;
                        cmd.ExecuteNonQuery();

                        trans.Commit();
                        conn.Close();
                        // The success word is spelled "sucess", unlike insertOverid's "success",
                        // so callers must compare against this exact text.
                        return "sucess," + insertdt.Rows.Count + "," + DateTime.Now;
                    }
                    catch (Exception ex)
                    {
                        trans.Rollback();
                        conn.Close();
                        return "error," + insertdt.Rows.Count + "," + DateTime.Now;
                    }
                }
            }
        }
        /// <summary>
        /// Works like insertOverid_D but first deletes the idlist IDs inside the transaction.
        /// Because the delete runs before the inserts, an ID present in both idlist and dt ends up
        /// holding dt's values.
        /// </summary>
        public string insertCheckName_D(string idlist, DataTable dt, string bid, string uid, string ip)
        {
            using (SqlConnection conn = new SqlConnection(DBHelper.ConnectionString))
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    SqlTransaction trans = null;
                    trans = conn.BeginTransaction();
                    cmd.CommandType = CommandType.Text;
                    cmd.Transaction = trans;
                    SqlBulkCopy bulkCopy = new SqlBulkCopy(DBHelper.ConnectionString, SqlBulkCopyOptions.UseInternalTransaction);

                    Guid id = Guid.NewGuid();
                    DataTable dt1 = DBHelper.GetDataTable("select * from RENDATIX_B_Lg where BID = '" + SqlEsc(bid) + "'");
                    int bcount = 0;
                    if (dt1.Rows.Count > 0 && dt1.Rows[0]["BCount"] != DBNull.Value)
                    {
                        bcount = Convert.ToInt32(dt1.Rows[0]["BCount"]);
                    }

                    try
                    {
                        string sql1 = string.Format("delete from RENDATIX_B_KeHuXinXi where ID in ({0})", idlist);
                        // BCount becomes the stored value plus dt's row count, so 10 stored and 4
                        // new rows give 14.
                        string sql3 = string.Format("update RENDATIX_B_Lg set flag='1',Last=getdate(),BCount={0} where BID='{1}'", dt.Rows.Count + bcount, SqlEsc(bid));
                        string sql4 = string.Format(@"insert into RENDATIX_B_Log (ID,BID,Number,InternetAddress) values ('" + id + "','" + SqlEsc(bid) + "','" + dt.Rows.Count + "','" + SqlEsc(ip) + "')");

                        string sql2 = "";
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            sql2 += "insert into RENDATIX_B_KeHuXinXi (ID,KeHuBianHao,KeHuDengJi,KeHuLaiYuan,KeHuMingCheng,KeHuDiZhi,KeHuQuYu,KeHuJingLi,KeHuYouXianJi,DianHuaLeiXing,DianHuaHaoMa,ChuanZhen,YouBian,QQ,MSN,YouXiang,ZhuangTai,KeHuXinYuDu,GongXiangRenYuan,ChuangJianRen,KeHuSuoShu,Contact,BID,LogID) values ('" + SqlEsc(dt.Rows[i]["ID"].ToString()) + "','" + SqlEsc(dt.Rows[i]["KeHuBianHao"].ToString()) + "','" + SqlEsc(dt.Rows[i]["KeHuDengJi"].ToString()) + "','" + SqlEsc(dt.Rows[i]["KeHuLaiYuan"].ToString()) + "','" + SqlEsc(dt.Rows[i]["KeHuMingCheng"].ToString()) + "','" + SqlEsc(dt.Rows[i]["KeHuDiZhi"].ToString()) + "','" + SqlEsc(dt.Rows[i]["KeHuQuYu"].ToString()) + "','" + SqlEsc(dt.Rows[i]["KeHuJingLi"].ToString()) + "','" + SqlEsc(dt.Rows[i]["KeHuYouXianJi"].ToString()) + "','" + SqlEsc(dt.Rows[i]["DianHuaLeiXing"].ToString()) + "','" + SqlEsc(dt.Rows[i]["DianHuaHaoMa"].ToString()) + "','" + SqlEsc(dt.Rows[i]["ChuanZhen"].ToString()) + "','" + SqlEsc(dt.Rows[i]["YouBian"].ToString()) + "','" + SqlEsc(dt.Rows[i]["QQ"].ToString()) + "','" + SqlEsc(dt.Rows[i]["MSN"].ToString()) + "','" + SqlEsc(dt.Rows[i]["YouXiang"].ToString()) + "','" + SqlEsc(dt.Rows[i]["ZhuangTai"].ToString()) + "','" + SqlEsc(dt.Rows[i]["KeHuXinYuDu"].ToString()) + "','" + SqlEsc(dt.Rows[i]["GongXiangRenYuan"].ToString()) + "','" + SqlEsc(dt.Rows[i]["ChuangJianRen"].ToString()) + "','" + SqlEsc(dt.Rows[i]["KeHuSuoShu"].ToString()) + "','" + SqlEsc(dt.Rows[i]["Contact"].ToString()) + "','" + SqlEsc(bid) + "','" + id + "');";
                        }

                        string sql5 = string.Format(sql2);

                        // The order is delete, account update, log insert, then the row inserts.
                        // All share trans, so a failure at any step rolls back the earlier ones.
                        cmd.CommandText = sql1;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = sql3;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = sql4;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = sql5;
                        cmd.ExecuteNonQuery();

                        trans.Commit();
                        conn.Close();
                        return "sucess," + dt.Rows.Count + "," + DateTime.Now;
                    }
                    catch (Exception ex)
                    {
                        trans.Rollback();
                        conn.Close();
                        return "error," + dt.Rows.Count + "," + DateTime.Now;
                    }
                }
            }


        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetListByCloundlog(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            // Pages RENDATIX_B_Log. orderby gets a T. prefix, and a blank value sorts newest
            // TimeStr first. strWhere is appended verbatim after WHERE, and total is counted
            // before the Row filter is appended.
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
            strSql.Append(")AS Row,T.ID,T.BID,T.Number,T.InternetAddress,T.TimeStr from RENDATIX_B_Log T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet ds = DBHelper.Query(strSql.ToString());
            total = ds.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetListByClound(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            // Same paging scheme as GetListByCloundlog, over the rows in RENDATIX_B_KeHuXinXi,
            // returning every column including BID and LogID.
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
            strSql.Append(")AS Row,T.ID,T.KeHuBianHao,T.KeHuDengJi,T.KeHuLaiYuan,T.KeHuMingCheng,T.KeHuDiZhi,T.KeHuQuYu,T.KeHuJingLi,T.KeHuYouXianJi,T.DianHuaLeiXing,T.DianHuaHaoMa,T.ChuanZhen,T.YouBian,T.QQ,T.MSN,T.YouXiang,T.ZhuangTai,T.KeHuXinYuDu,T.GongXiangRenYuan,T.ChuangJianRen,T.KeHuSuoShu,T.TimeStr,T.Contact,T.ApplyNum,T.Sex,T.Beizhu,T.BID,T.LogID ");
            strSql.Append(" from RENDATIX_B_KeHuXinXi T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet ds = DBHelper.Query(strSql.ToString());
            total = ds.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
        /// <summary>
        /// 登录
        /// </summary>
        /// <returns></returns>
        public string DengLu(string userID, string name, string MM)
        {
            // Matches when any account row has BID equal to name and BMM equal to MM; the word
            // returned on a match is "sucess".
            DataTable dt = DBHelper.GetDataTable("select * from RENDATIX_B_Lg where BID= '" + SqlEsc(name) + "' and BMM = '" + SqlEsc(MM) + "' ");
            if (dt.Rows.Count > 0)
            {
                return "sucess";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// 根据用户ID获取云服务
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns></returns>
        public DataTable CloundID(string userID)
        {
            // Returns every account row whose UID matches; this is the same lookup createCInf uses
            // to refuse a second account for one UID.
            return DBHelper.GetDataTable("select * from RENDATIX_B_Lg where UID= '" + SqlEsc(userID) + "'");
        }
    }

}
