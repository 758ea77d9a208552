/*
 * Charges and records outgoing SMS sends against a company's message quota, records quota
 * purchases against its balance, and lists paged SMS, purchase and free-number records. Add and
 * AddShenQing first read the company row from RENDATIX_All_CompanyInformation through
 * DBHelper.Query, work out the new counts in C#, then open their own connection and run the update
 * and the record insert inside one SqlTransaction, which is rolled back on any exception. Both
 * report their result as a status string. The paged list methods share one pattern: a ROW_NUMBER
 * subquery over caller-supplied where and order-by fragments is run in full to count the rows,
 * then run again with a Row range.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using Model;
using Common;
using System.Data;


namespace DAL
{
    public class RENDATIX_D_SMSRecord
	{
        public RENDATIX_D_SMSRecord()
		{}
		#region  BasicMethod

        /// <summary>
        /// dhlist is the comma-separated phone list and sets the recipient count; Number is the
        /// number of characters billed as one message and must parse as a positive integer.
        /// </summary>
        public string Add(string xmlist, string dhlist, string srvid, string userid, string Content, string Number)
        {
            string[] xmlist1 = dhlist.Split(',');
            string sql = "";
            string sql1 = "";
            string sql2 = "";
            int len = xmlist1.Length;
            // Messages per recipient are the content length divided by Number, rounded up: 150
            // characters with Number "70" give 2.14, so 3, and four phones cost 12; a Number of
            // "0" makes the ratio infinite or NaN and the Int32 conversion throws before any
            // database work.
            int SMSNumber = Content.Length;
            int NumberSMS = System.Convert.ToInt32(Number);
            float j = Convert.ToSingle(SMSNumber) / Convert.ToSingle(NumberSMS);
            int zNumber = System.Convert.ToInt32(Math.Ceiling(j));
            DataTable dt = new DataTable();
            string Ispd = "";
            using (SqlConnection conn = new SqlConnection(DBHelper.ConnectionString))
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                using (SqlCommand command = new SqlCommand())
                {
                    try
                    {
                        //读取企业可用短信条数
                        dt = DBHelper.Query("select MessageNumber from RENDATIX_All_CompanyInformation where ServiceID = @ServiceID", new SqlParameter("@ServiceID", srvid ?? "")).Tables[0];
                        // A missing company row or non-numeric MessageNumber throws here; the try
                        // has only a finally, so the exception leaves the method.
                        int xfm = System.Convert.ToInt32(dt.Rows[0]["MessageNumber"].ToString());
                        int totalnumber = len * zNumber;
                        int num = xfm - totalnumber;
                        // When the quota cannot cover the send, "slbg" is returned before any
                        // write happens.
                        if (num >= 0)
                        {
                            Ispd = "True";
                        }
                        else
                        {
                            Ispd = "False";
                            return "slbg";
                        }

                        // sql deducts the cost, and sql1 logs the send with State '0'; both run
                        // under one transaction.
                        sql = "update RENDATIX_All_CompanyInformation set MessageNumber = @MessageNumber where ServiceID = @ServiceID";
                        sql1 = "insert into RENDATIX_SMSRecord (UserLiset,PhoneList,Content,Despatcher,State,ServiceID,Number) values (@UserLiset,@PhoneList,@Content,@Despatcher,'0',@ServiceID,@Number)";
                        sql2 = "insert into RENDATIX_SMSRecord (UserLiset,PhoneList,Content,Despatcher,State,ServiceID,Number) values (@UserLiset,@PhoneList,@Content,@Despatcher,'1',@ServiceID,@Number)";


                        command.Connection = conn;
                        // The command is shared by every statement, so it carries every parameter
                        // up front; @MessageNumber is the quota left after this send and @Number
                        // the messages charged.
                        command.Parameters.AddWithValue("@MessageNumber", num);
                        command.Parameters.AddWithValue("@ServiceID", srvid ?? "");
                        command.Parameters.AddWithValue("@UserLiset", xmlist ?? "");
                        command.Parameters.AddWithValue("@PhoneList", dhlist);
                        command.Parameters.AddWithValue("@Content", Content);
                        command.Parameters.AddWithValue("@Despatcher", userid ?? "");
                        command.Parameters.AddWithValue("@Number", totalnumber);
                        SqlTransaction tran = null;
                        //获得事务，开始执行
                        tran = conn.BeginTransaction();
                        command.CommandType = CommandType.Text;
                        command.Transaction = tran;

                        // On any failure both statements are rolled back and "false" is returned;
                        // on success the quota update and log row are committed together and
                        // "sucess" is returned.
                        try
                        {
                            if (Ispd == "True")
                            {
                                command.CommandText = sql;
                                command.ExecuteNonQuery();
                                command.CommandText = sql1;
                                command.ExecuteNonQuery();

                            }
                            else
                            {
                                command.CommandText = sql2;
                                command.ExecuteNonQuery();

                            }
                            tran.Commit();

                            conn.Close();
                            return "sucess";
                        }
                        catch (Exception ex)
                        {
                            //回滚事务
                            tran.Rollback();


                            conn.Close();
                            return "false";
                        }

                    }
                    finally
                    {
                        if (command != null) command.Dispose();
                    }

                }
            }


        }

		#endregion

		#region  BasicMethod

        #region  ExtensionMethod

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int total, string where, string wh)
        {
            // orderby, where and strWhere must be non-null because Trim is called on them, and wh
            // must be non-null because its Length is read.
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
            // State 0 is shown with the success label and 1 with the failure label; sl is a count
            // of SMS records computed by the inner subquery.
            strSql.Append(")AS Row,T.ID,T.UserLiset,T.PhoneList,T.Content,u.userXM,T.Despatcher,(case T.State when 0 then '成功' when 1 then '失败' end) as State,T.ServiceID,CONVERT(varchar(16) , T.TimeStr, 20) as TimeStr,(select count(1) from RENDATIX_SMSRecord j left join RENDATIX_User y on y.userXM = j.Despatcher ");
            // wh is appended raw right after the subquery's join, so it must be SQL that fits
            // there, such as an extra join.
            if (wh.Length > 0)
            {
                strSql.Append(wh);
            }
            // where filters only the sl count, while strWhere below filters the listed rows.
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" where " + where);
            }
            // A null Number is shown as '0', and Allnumber is the sum of Number over every SMS
            // record, not just the listed ones.
            strSql.Append(") as sl,isnull(T.Number,'0') as Number,(select SUM(Number) from RENDATIX_SMSRecord ) as Allnumber from RENDATIX_SMSRecord T left join RENDATIX_User u on u.userName =T.Despatcher ");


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
        /// 获得前几行数据
        /// </summary>
        public DataTable GetListShenQing(string strWhere, string orderby, int startIndex, int endIndex, out int total, string where)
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
            // States 0 and 1 are both shown with the success label and 2 with the failure label;
            // Allmoney sums Money over records whose State is not '2'.
            strSql.Append(")AS Row, T.ID,T.Number,T.Entry,T.Money,T.UnitPrice,CONVERT(varchar(10) , T.ApplicationTime, 20) as ApplicationTime,T.Remarks,(case T.State when 0 then '成功' when 1 then '成功' when 2 then '失败' end) as State,T.ServiceID,u.userXM as shengqingren,(select isnull(sum(Money),0) as total from RENDATIX_All_SMSApplicationRecord where State <> '2' ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                // where is joined with "and" because the Allmoney subquery already has a where
                // clause.
                strSql.Append(" and " + where);
            }
            strSql.Append(" ) as Allmoney from RENDATIX_All_SMSApplicationRecord T left join RENDATIX_User u on u.userName = T.Entry ");

            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet ds = DBHelper.Query(strSql.ToString());
            total = ds.Tables[0].Rows.Count;
            // Row is not qualified with TT here; it still resolves because the outer query reads
            // only from TT.
            strSql.AppendFormat(" WHERE Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 获得免费短信数量
        /// </summary>
        public DataTable GetMoney(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            // Pages all columns of RENDATIX_All_FreeUserNumber, newest ID first by default, with
            // the same count-then-range pattern.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.ID desc");
            }
            strSql.Append(")AS Row, T.* from RENDATIX_All_FreeUserNumber T ");


            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet ds = DBHelper.Query(strSql.ToString());
            total = ds.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
		/// 增加一条数据
		/// </summary>
        public string AddShenQing(Model.RENDATIX_M_SMSApplicationRecord model)
        {
            string sql = "";
            string sql1 = "";
            using (SqlConnection conn = new SqlConnection(DBHelper.ConnectionString))
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                using (SqlCommand command = new SqlCommand())
                {
                    DataTable dt = new DataTable();
                    dt = DBHelper.Query("select * from RENDATIX_All_CompanyInformation where ServiceID = @ServiceID", new SqlParameter("@ServiceID", (object)model.ServiceID ?? "")).Tables[0];
                    // With a Balance of 100, Money of 30, MessageNumber of 500 and Number of 300,
                    // the new Balance is 70 and the new MessageNumber is 800.
                    decimal Balance = Convert.ToDecimal(dt.Rows[0]["Balance"].ToString());
                    decimal money = Convert.ToDecimal(model.Money);
                    decimal dyMoney = Balance - money;

                    int fzNumber = Convert.ToInt32(dt.Rows[0]["MessageNumber"].ToString());
                    int shNumber = Convert.ToInt32(model.Number);
                    int dynumber = fzNumber + shNumber;
                    // A purchase the balance cannot cover still gets logged, but with State '2'
                    // and no change to the company row.
                    if (dyMoney >= 0)
                    {
                        sql = "update RENDATIX_All_CompanyInformation set Balance = @Balance,MessageNumber = @MessageNumber where ServiceID = @ServiceID";
                        sql1 = "insert into RENDATIX_All_SMSApplicationRecord (ServiceID,ApplicationTime,Remarks,State,Entry,Number,Money,UnitPrice) values (@ServiceID,@ApplicationTime,@Remarks,'0',@Entry,@Number,@Money,@UnitPrice)";
                    }
                    else
                    {
                        sql1 = "insert into RENDATIX_All_SMSApplicationRecord (ServiceID,ApplicationTime,Remarks,State,Entry,Number,Money,UnitPrice) values (@ServiceID,@ApplicationTime,@Remarks,'2',@Entry,@Number,@Money,@UnitPrice)";
                    }
                    command.Connection = conn;
                    // @Balance and @MessageNumber are bound even when sql is not run, which is
                    // harmless because sql1 does not refer to them.
                    command.Parameters.AddWithValue("@Balance", dyMoney);
                    command.Parameters.AddWithValue("@MessageNumber", dynumber);
                    command.Parameters.AddWithValue("@ServiceID", (object)model.ServiceID ?? "");
                    command.Parameters.AddWithValue("@ApplicationTime", (object)model.ApplicationTime ?? DBNull.Value);
                    command.Parameters.AddWithValue("@Remarks", (object)model.Remarks ?? "");
                    command.Parameters.AddWithValue("@Entry", (object)model.Entry ?? "");
                    command.Parameters.AddWithValue("@Number", (object)model.Number ?? DBNull.Value);
                    command.Parameters.AddWithValue("@Money", (object)model.Money ?? DBNull.Value);
                    command.Parameters.AddWithValue("@UnitPrice", (object)model.Unitprice ?? DBNull.Value);
                    SqlTransaction tran = null;
                    //获得事务，开始执行
                    tran = conn.BeginTransaction();
                    command.CommandType = CommandType.Text;
                    command.Transaction = tran;

                    try
                    {
                        if (dyMoney >= 0)
                        {
                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }

                        command.CommandText = sql1;
                        command.ExecuteNonQuery();




                        tran.Commit();

                        conn.Close();
                        // After a commit, "sucess" means the balance was charged and "nosucess"
                        // means only a State '2' record was written.
                        if (dyMoney >= 0)
                        {
                            return "sucess";
                        }
                        else
                        {
                            return "nosucess";
                        }
                    }
                    catch (Exception ex)
                    {
                        //回滚事务
                        tran.Rollback();


                        // Any failure rolls back both the company update and the record insert and
                        // returns "failed".
                        conn.Close();
                        return "failed";
                    }

                }
            }
        }
        #endregion
		#endregion
	}           
}
