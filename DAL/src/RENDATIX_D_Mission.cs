/*
 * Reads and writes rows of the RENDATIX_Mission table and returns them as string or bool status
 * results, DataSets, DataTables or RENDATIX_M_Mission models. Writes bind every value through
 * SqlParameter objects and pass them to DBHelper.ExecuteSql, while reads go through
 * DBHelper.Query. GetModel hands its single row to DataRowToModel, which turns DB columns into
 * model properties. The paged GetList and GetReList overloads build a ROW_NUMBER query, run it
 * once in full to count the rows, then append a Row range and run it again. Caller-supplied where
 * and order-by text is spliced straight into the SQL, so callers must hand in valid SQL fragments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using Model;
using Common;
using System.Data;


namespace DAL
{
	/// <summary>
	/// 数据访问类:RENDATIX_D_Mission
	/// </summary>
	public class RENDATIX_D_Mission
	{
		public RENDATIX_D_Mission()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
        public string Add(Model.RENDATIX_M_Mission model, string phone, string Number)
		{

			// Values are assigned to the parameter array by index, so the order of the array must
			// match the order of the assignments below; ID is not inserted and is left to the
			// table.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into RENDATIX_Mission(");
            strSql.Append("Sender,Receiver,TimeStr,ContentStr,State,ServiceID,ReceiverName,EndTime)");
            strSql.Append(" values (");
            strSql.Append("@Sender,@Receiver,@TimeStr,@ContentStr,@State,@ServiceID,@ReceiverName,@EndTime)");
			SqlParameter[] parameters = {
					new SqlParameter("@Sender", SqlDbType.NVarChar,50),
					new SqlParameter("@Receiver", SqlDbType.NVarChar,4000),
					new SqlParameter("@TimeStr", SqlDbType.DateTime),
					new SqlParameter("@ContentStr", SqlDbType.NVarChar,500),
					new SqlParameter("@State", SqlDbType.NVarChar,4000),
                    new SqlParameter("@ServiceID", SqlDbType.NVarChar,50),
                    new SqlParameter("@ReceiverName", SqlDbType.NVarChar,4000),
                    new SqlParameter("@EndTime", SqlDbType.DateTime)
            };
            parameters[0].Value = model.Sender;
			parameters[1].Value = model.Receiver;
			parameters[2].Value = model.TimeStr;
			parameters[3].Value = model.ContentStr;
			parameters[4].Value = model.State;
            parameters[5].Value = model.ServiceID;
            parameters[6].Value = model.receiverName;
            parameters[7].Value = model.EndTime;


            // A row count above zero means the insert took, and the method reports it as the
            // string "success", otherwise "failed"; exceptions from DBHelper are not caught here
            // and reach the caller.
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
			{
                return "success";
			}
			else
			{
                return "failed";
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.RENDATIX_M_Mission model)
		{
			// Rewrites Receiver, ContentStr, State, HasReceive, Respond, HasReceiveName and
			// EndTime of the row whose ID matches, while Sender, TimeStr, ServiceID and
			// ReceiverName stay as stored, so callers should load the model first and change only
			// what they need.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("update RENDATIX_Mission set ");
            strSql.Append("Receiver=@Receiver,");
            strSql.Append("ContentStr=@ContentStr,");
            strSql.Append("State=@State,");
            strSql.Append("HasReceive=@HasReceive,");
            strSql.Append("Respond=@Respond,");
            strSql.Append("HasReceiveName=@HasReceiveName,");
            strSql.Append("EndTime=@EndTime");

			strSql.Append(" where ID=@ID ");
			// @ID is the last entry, so parameters[7] must carry the key; Respond is bound as
			// Text, which does not take a length.
			SqlParameter[] parameters = {
					new SqlParameter("@Receiver", SqlDbType.NVarChar,4000),
					new SqlParameter("@ContentStr", SqlDbType.NVarChar,500),
					new SqlParameter("@State", SqlDbType.NVarChar,4000),
                    new SqlParameter("@HasReceive", SqlDbType.NVarChar,4000),
                    new SqlParameter("@Respond", SqlDbType.Text),
                    new SqlParameter("@HasReceiveName", SqlDbType.NVarChar,4000),
                    new SqlParameter("@EndTime", SqlDbType.DateTime),
					new SqlParameter("@ID", SqlDbType.NVarChar,36)};
			parameters[0].Value = model.Receiver;
			parameters[1].Value = model.ContentStr;
			parameters[2].Value = model.State;
            parameters[3].Value = model.HasReceive;
            parameters[4].Value = model.Respond;
            parameters[5].Value = model.HasReceiveName;
            parameters[6].Value = model.EndTime;
			parameters[7].Value = model.ID;

			// Returns false when no row has the given ID.
			int rows=DBHelper.ExecuteSql(strSql.ToString(),parameters);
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
        /// 更新一条数据
        /// </summary>
        public string Update_alert(Model.RENDATIX_M_Mission model, string phone, string Number)
        {
            // Runs the same update as Update, but reports the outcome as "success" or "failed"
            // rather than a bool.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_Mission set ");
            strSql.Append("Receiver=@Receiver,");
            strSql.Append("ContentStr=@ContentStr,");
            strSql.Append("State=@State,");

            strSql.Append("HasReceive=@HasReceive,");
            strSql.Append("Respond=@Respond,");
            strSql.Append("HasReceiveName=@HasReceiveName,");
            strSql.Append("EndTime=@EndTime");


            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Receiver", SqlDbType.NVarChar,4000),
					new SqlParameter("@ContentStr", SqlDbType.NVarChar,500),
					new SqlParameter("@State", SqlDbType.NVarChar,4000),
                                      new SqlParameter("@HasReceive", SqlDbType.NVarChar,4000),
                    new SqlParameter("@Respond", SqlDbType.Text),
                    new SqlParameter("@HasReceiveName", SqlDbType.NVarChar,4000),
                    new SqlParameter("@EndTime", SqlDbType.DateTime),
					new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = model.Receiver;
            parameters[1].Value = model.ContentStr;
            parameters[2].Value = model.State;

            parameters[3].Value = model.HasReceive;
            parameters[4].Value = model.Respond;
            parameters[5].Value = model.HasReceiveName;
            parameters[6].Value = model.EndTime;

            parameters[7].Value = model.ID;

            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return "success";
            }
            else
            {
                return "failed";
            }
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string ID)
		{
			
			// Removes at most the rows whose ID equals the given value and returns whether any
			// were removed.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from RENDATIX_Mission ");
			strSql.Append(" where ID=@ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.NVarChar,36)			};
			parameters[0].Value = ID;

			int rows=DBHelper.ExecuteSql(strSql.ToString(),parameters);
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
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string IDlist )
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from RENDATIX_Mission ");
			// A null list is treated as an empty string, and each comma-separated entry becomes
			// its own parameter.
			string[] ids = (IDlist ?? "").Split(',');
			List<SqlParameter> parameters = new List<SqlParameter>();
			List<string> names = new List<string>();
			for (int i = 0; i < ids.Length; i++)
			{
				names.Add("@ID" + i);
				// Spaces and wrapping single quotes are stripped, so "'a', 'b'" yields the values
				// a and b.
				parameters.Add(new SqlParameter("@ID" + i, ids[i].Trim().Trim('\'')));
			}
			// With two ids the clause reads "where ID in (@ID0,@ID1)", so the SQL text carries
			// only parameter names.
			strSql.Append(" where ID in (" + string.Join(",", names) + ")  ");
			int rows=DBHelper.ExecuteSql(strSql.ToString(), parameters.ToArray());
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
		/// 得到一个对象实体，
		/// </summary>
		public Model.RENDATIX_M_Mission GetModel(string ID)
		{
			
			// The select lists every column that DataRowToModel reads, which is needed because the
			// DataRow indexer throws when a named column is absent.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select  top 1 ID,Sender,Receiver,TimeStr,ContentStr,State,Respond,ServiceID,HasReceive,HasReceiveName,ReceiverName,Endtime from RENDATIX_Mission ");
			strSql.Append(" where ID=@ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.NVarChar,36)			};
			parameters[0].Value = ID;
			Model.RENDATIX_M_Mission model=new Model.RENDATIX_M_Mission();
            DataSet ds = DBHelper.Query(strSql.ToString(), parameters);
			// Returns null when no row has the ID; otherwise only the first row is mapped.
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataRowToModel(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}
        /// <summary>
        /// 得到一个对象实体，
        /// </summary>
        public DataSet GetTbById(string ID)
        {

            StringBuilder strSql = new StringBuilder();
            // Joins RENDATIX_User twice to add the sender and receiver display names; Respond is
            // cast to varchar(8000), so longer text is cut, and each '|' becomes '<br>'; EndTime
            // is formatted with style 23 as yyyy-mm-dd text.
            strSql.Append("select  top 1 G.ID,Sender,Receiver,G.TimeStr,ContentStr,G.State,replace(Cast(Respond as varchar(8000)),'|','<br>') as Respond,G.ServiceID,U.UserXm as sendername,U2.UserXM as recename,Convert(varchar(100),EndTime,23) as EndTime,G.HasReceiveName,G.ReceiverName from RENDATIX_Mission G left join  RENDATIX_User U on U.userName=G.Sender left join RENDATIX_User U2 on U2.userName=G.Receiver");
            strSql.Append(" where G.ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.NVarChar,36)			};
            parameters[0].Value = ID;
            return DBHelper.Query(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 得到一个对象实体，
		/// </summary>
		public Model.RENDATIX_M_Mission DataRowToModel(DataRow row)
		{
			// The row must hold every column read here; a null row gives back an empty model
			// rather than null.
			Model.RENDATIX_M_Mission model=new Model.RENDATIX_M_Mission();
			if (row != null)
			{
                // A DB NULL arrives as DBNull.Value rather than null, so these checks pass and
                // ToString stores an empty string.
                if (row["ID"] != null)
				{
                    model.ID = row["ID"].ToString();
				}
				if(row["Sender"]!=null)
				{
					model.Sender=row["Sender"].ToString();
				}
				if(row["Receiver"]!=null)
				{
					model.Receiver=row["Receiver"].ToString();
				}
				// Dates are parsed only from non-empty text, so a DB NULL leaves the model's
				// default value in place; DateTime.Parse uses the current culture.
				if(row["TimeStr"]!=null && row["TimeStr"].ToString()!="")
				{
					model.TimeStr=DateTime.Parse(row["TimeStr"].ToString());
				}
				if(row["ContentStr"]!=null)
				{
					model.ContentStr=row["ContentStr"].ToString();
				}
				if(row["State"]!=null)
				{
					model.State=row["State"].ToString();
				}
				if(row["Respond"]!=null)
				{
					model.Respond=row["Respond"].ToString();
				}
				if(row["ServiceID"]!=null)
				{
					model.ServiceID=row["ServiceID"].ToString();
				}
                if (row["HasReceive"] != null)
                {
                    model.HasReceive = row["HasReceive"].ToString();
                }
                if (row["HasReceiveName"] != null)
                {
                    model.HasReceiveName = row["HasReceiveName"].ToString();
                }
                if (row["ReceiverName"] != null)
                {
                    model.receiverName = row["ReceiverName"].ToString();
                }
                if (row["EndTime"] != null && row["EndTime"].ToString() != "")
                {
                    model.EndTime = DateTime.Parse(row["EndTime"].ToString());
                }
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// strWhere must be non-null because Trim is called on it; blank text selects the whole
			// table.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ID,Sender,Receiver,TimeStr,ContentStr,State,Respond,ServiceID ");
			strSql.Append(" FROM RENDATIX_Mission ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DBHelper.Query(strSql.ToString());
		}
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataTable GetList(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            // orderby and strWhere must be non-null because Trim is called on both; a blank
            // orderby falls back to TimeStr descending.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ID,Sender,Receiver,CONVERT(nvarchar(100),TimeStr,23) as TimeStr, ContentStr,State,Respond,ServiceID,sendername,recename,Row,HasReceive,ReceiverName,HasReceiveName,Convert(varchar(100),EndTime,23) as EndTime FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // The text is prefixed with "G.", so it must start with a column of
                // RENDATIX_Mission, such as "TimeStr desc".
                strSql.Append("order by G." + orderby);
            }
            else
            {
                strSql.Append("order by G.TimeStr desc");
            }
            strSql.Append(")AS Row,G.ID,G.ServiceID,G.Sender,G.EndTime,G.Receiver,G.TimeStr,G.ContentStr,G.State,G.Respond,U.userXM as sendername,U2.userXM as recename,G.HasReceive,G.ReceiverName,G.HasReceiveName from RENDATIX_Mission G left join RENDATIX_User U on U.userName=G.Sender left join RENDATIX_User U2 on U2.userName=G.Receiver ");

            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet ds = DBHelper.Query(strSql.ToString());
            // The first run fetches every matching row just to count them, so total is the full
            // match count, not the page size.
            total = ds.Tables[0].Rows.Count;
            // ROW_NUMBER starts at 1 and BETWEEN is inclusive, so startIndex 11 and endIndex 20
            // return the second page of ten.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
        /// <summary>
        /// 获得前几行数据(模糊查询）
        /// </summary>
        public DataTable GetList(string strWhere, string orderby, int startIndex, int endIndex, out int total, string key)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ID,Sender,Receiver,CONVERT(nvarchar(100),TimeStr,23) as TimeStr, ContentStr,State,Respond,ServiceID,sendername,recename,Row,HasReceive,ReceiverName,HasReceiveName,Convert(varchar(100),EndTime,23) as EndTime FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by G." + orderby);
            }
            else
            {
                strSql.Append("order by G.TimeStr desc");
            }
            strSql.Append(")AS Row,G.ID,G.ServiceID,G.Sender,G.EndTime,G.Receiver,G.TimeStr,G.ContentStr,G.State,G.Respond,U.userXM as sendername,U2.userXM as recename,G.HasReceive,G.ReceiverName,G.HasReceiveName from RENDATIX_Mission G left join RENDATIX_User U on U.userName=G.Sender left join RENDATIX_User U2 on U2.userName=G.Receiver ");

            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // strWhere may refer to @title, which both runs bind to key.
            DataSet ds = DBHelper.Query(strSql.ToString(), new SqlParameter("@title", key));
            total = ds.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString(), new SqlParameter("@title", key)).Tables[0];
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataTable GetReList(string strWhere, string orderby, int startIndex, int endIndex, out int total,string userid)
        {
            StringBuilder strSql = new StringBuilder();
            // Turns the raw State into a label: '0' gives the not-viewed label, and so does a
            // State that does not contain the user id; otherwise the character 13 positions before
            // the first match of the user id is read, so a match at position 20 reads position 7,
            // where '1', '2' and '3' give the three progress labels and any other character gives
            // NULL.
            strSql.Append("SELECT ID,Sender,Receiver,CONVERT(nvarchar(100),TimeStr,23) as TimeStr,ContentStr,(case state when '0' then '未查看' else (case  when PATINDEX('%'+@userid+'%', state)>0 then (case substring(state,PATINDEX('%'+@userid+'%', state)-13,1) when '1' then '已查看'  when '2' then '处理中' when '3' then '已处理' end) else '未查看' end) end ) as State,Respond,ServiceID,sendername,recename,Row,HasReceive,ReceiverName,HasReceiveName,Convert(varchar(100),EndTime,23) as EndTime FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by G." + orderby);
            }
            else
            {
                strSql.Append("order by G.TimeStr desc");
            }
            strSql.Append(")AS Row,G.ID,G.ServiceID,G.Sender,G.EndTime,G.Receiver,G.TimeStr,G.ContentStr,G.State,G.Respond,U.userXM as sendername,U2.userXM as recename,G.HasReceive,G.ReceiverName,G.HasReceiveName from RENDATIX_Mission G left join RENDATIX_User U on U.userName=G.Sender left join RENDATIX_User U2 on U2.userName=G.Receiver ");

            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // A null userid is bound as an empty string; @userid is needed by the State expression
            // in the outer select.
            DataSet ds = DBHelper.Query(strSql.ToString(), new SqlParameter("@userid", userid ?? ""));
            total = ds.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString(), new SqlParameter("@userid", userid ?? "")).Tables[0];
        }

        /// <summary>
        /// 获得前几行数据(模糊查询）
        /// </summary>
        public DataTable GetReList(string strWhere, string orderby, int startIndex, int endIndex, out int total, string userid, string key)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT ID,Sender,Receiver,CONVERT(nvarchar(100),TimeStr,23) as TimeStr,ContentStr,(case state when '0' then '未查看' else (case  when PATINDEX('%'+@userid+'%', state)>0 then (case substring(state,PATINDEX('%'+@userid+'%', state)-13,1) when '1' then '已查看'  when '2' then '处理中' when '3' then '已处理' end) else '未查看' end) end ) as State,Respond,ServiceID,sendername,recename,Row,HasReceive,ReceiverName,HasReceiveName,Convert(varchar(100),EndTime,23) as EndTime FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by G." + orderby);
            }
            else
            {
                strSql.Append("order by G.TimeStr desc");
            }
            strSql.Append(")AS Row,G.ID,G.ServiceID,G.Sender,G.EndTime,G.Receiver,G.TimeStr,G.ContentStr,G.State,G.Respond,U.userXM as sendername,U2.userXM as recename,G.HasReceive,G.ReceiverName,G.HasReceiveName from RENDATIX_Mission G left join RENDATIX_User U on U.userName=G.Sender left join RENDATIX_User U2 on U2.userName=G.Receiver ");

            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // Both runs must bind @title and @userid, since the same SQL text is executed twice.
            DataSet ds = DBHelper.Query(strSql.ToString(), new SqlParameter("@title", key), new SqlParameter("@userid", userid ?? ""));
            total = ds.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString(), new SqlParameter("@title", key), new SqlParameter("@userid", userid ?? "")).Tables[0];
        }
		/// <summary>
        /// 根据用户名查询并返回用户姓名
		/// </summary>
		/// <param name="username"></param>
		/// <returns></returns>
        public string GetUserName(string username)
        {

            // Returns the userXM of the first matching user, or an empty string when no user has
            // that name.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  userXM from RENDATIX_User");
            strSql.Append(" where userName=@userName ");
            SqlParameter[] parameters = {
					new SqlParameter("@userName", SqlDbType.NVarChar,36)			};
            parameters[0].Value = username;
            DataTable dt = DBHelper.Query(strSql.ToString(), parameters).Tables[0];
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0][0].ToString();
            }
            else
            {
                return "";
            }
        }
        #endregion

    }
}
