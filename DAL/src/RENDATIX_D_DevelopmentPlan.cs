/*
 * Reads and writes development-plan rows in RENDATIX_ZDKaiFaJiHua through DBHelper, and maps them
 * to and from RENDATIX_M_DevelopmentPlan. The basic methods are thin wrappers over the specific
 * ones. Exists goes through GetModel, Add through AddJiHua, Update through SelectUpdate,
 * DeleteList through repeated Delete calls, and GetListByPage through GetRecordListByPage. A
 * single row comes back as a DataRow and DataRowToModel turns it into a model. Filter and order
 * arguments are SQL fragments spliced into the statement as given, and a blank one drops its
 * clause.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_DevelopmentPlan (开发计划 RENDATIX_ZDKaiFaJiHua)
    /// </summary>
    public class RENDATIX_D_DevelopmentPlan
    {
        /// <summary>
        /// Shared by GetModel and both GetList overloads, so rows from those queries carry every
        /// column DataRowToModel reads.
        /// </summary>
        private const string Columns = "ID,JiHuaNeiRong,JiHuaShiJian,JiHuaName,JiHuiBianHao,JiHuaZhuangTai,GongSiID,ServiceID,TimeStr";

        /// <summary>
        /// ADO.NET does not send a parameter whose Value is null, so a null model field is mapped
        /// to DBNull.Value and stored as SQL NULL.
        /// </summary>
        private static SqlParameter Param(string name, object value)
        {
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            // Answers existence by fetching and mapping the whole row, and gives false only when
            // GetModel returns null.
            return GetModel(ID) != null;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(RENDATIX_M_DevelopmentPlan model)
        {
            return AddJiHua(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(RENDATIX_M_DevelopmentPlan model)
        {
            return SelectUpdate(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            // True only when at least one row matched the ID.
            return DBHelper.ExecuteSql("delete from RENDATIX_ZDKaiFaJiHua where ID=@ID", Param("@ID", ID)) > 0;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            bool ok = false;
            // Each comma-separated item is trimmed of spaces and then of single quotes, so "'a',
            // 'b'" and "a,b" both delete a and b.
            foreach (string id in IDlist.Split(','))
            {
                // The non-short-circuit | makes every Delete run even after an earlier one
                // succeeded, and the result is true if any row was removed.
                ok = Delete(id.Trim().Trim('\'')) | ok;
            }
            return ok;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public RENDATIX_M_DevelopmentPlan GetModel(string ID)
        {
            DataSet ds = DBHelper.Query("select " + Columns + " from RENDATIX_ZDKaiFaJiHua where ID=@ID", Param("@ID", ID));
            // Only the first row is mapped, and no match gives null, which is what Exists tests.
            return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public RENDATIX_M_DevelopmentPlan DataRowToModel(DataRow row)
        {
            RENDATIX_M_DevelopmentPlan model = new RENDATIX_M_DevelopmentPlan();
            model.ID = row["ID"].ToString();
            model.JiHuaNeiRong = row["JiHuaNeiRong"].ToString();
            // A NULL column turns into "" through ToString, so the date is parsed only when text
            // is present, and otherwise the model field keeps its default. The same check guards
            // TimeStr below.
            if (row["JiHuaShiJian"].ToString() != "")
            {
                model.JiHuaShiJian = DateTime.Parse(row["JiHuaShiJian"].ToString());
            }
            model.JiHuaName = row["JiHuaName"].ToString();
            model.JiHuiBianHao = row["JiHuiBianHao"].ToString();
            model.JiHuaZhuangTai = row["JiHuaZhuangTai"].ToString();
            model.GongSiID = row["GongSiID"].ToString();
            model.ServiceID = row["ServiceID"].ToString();
            if (row["TimeStr"].ToString() != "")
            {
                model.TimeStr = DateTime.Parse(row["TimeStr"].ToString());
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // strWhere must be non-null because it is trimmed; a blank value returns the whole
            // table.
            return DBHelper.Query("select " + Columns + " from RENDATIX_ZDKaiFaJiHua" + (strWhere.Trim() != "" ? " where " + strWhere : ""));
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            // Top <= 0 leaves out TOP. For example, Top=10, strWhere="" and filedOrder="ID" give
            // "select top 10 ID,... from RENDATIX_ZDKaiFaJiHua order by ID".
            return DBHelper.Query("select" + (Top > 0 ? " top " + Top : "") + " " + Columns + " from RENDATIX_ZDKaiFaJiHua"
                + (strWhere.Trim() != "" ? " where " + strWhere : "") + (filedOrder.Trim() != "" ? " order by " + filedOrder : ""));
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            // Counts by loading every matching row and taking Rows.Count on the client.
            return GetList(strWhere).Tables[0].Rows.Count;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total;
            // The total that GetRecordListByPage reports is discarded here.
            return GetRecordListByPage(strWhere, orderby, startIndex, endIndex, out total);
        }

        #endregion  BasicMethod

        /// <summary>
        /// 添加开发计划
        /// </summary>
        public bool AddJiHua(RENDATIX_M_DevelopmentPlan kfjh)
        {
            // TimeStr comes from the server's getdate(), so the model's TimeStr is ignored on
            // insert. ID is not in the column list and is left to the table.
            string strSql = "insert into RENDATIX_ZDKaiFaJiHua(JiHuaNeiRong,JiHuaShiJian,JiHuaName,JiHuiBianHao,JiHuaZhuangTai,GongSiID,ServiceID,TimeStr) values (@JiHuaNeiRong,@JiHuaShiJian,@JiHuaName,@JiHuiBianHao,@JiHuaZhuangTai,@GongSiID,@ServiceID,getdate())";
            SqlParameter[] parameters = {
                Param("@JiHuaNeiRong", kfjh.JiHuaNeiRong),
                Param("@JiHuaShiJian", kfjh.JiHuaShiJian),
                Param("@JiHuaName", kfjh.JiHuaName),
                Param("@JiHuiBianHao", kfjh.JiHuiBianHao),
                Param("@JiHuaZhuangTai", kfjh.JiHuaZhuangTai),
                Param("@GongSiID", kfjh.GongSiID),
                Param("@ServiceID", kfjh.ServiceID)};
            return DBHelper.ExecuteSql(strSql, parameters) > 0;
        }

        /// <summary>
        /// 编辑开发计划
        /// </summary>
        public bool SelectUpdate(RENDATIX_M_DevelopmentPlan jixx)
        {
            // Changes only content, plan time and status; name, number, company, service and
            // TimeStr stay as stored. The result is false when no row has the ID.
            string strSql = "update RENDATIX_ZDKaiFaJiHua set JiHuaNeiRong=@JiHuaNeiRong,JiHuaShiJian=@JiHuaShiJian,JiHuaZhuangTai=@JiHuaZhuangTai where ID=@ID";
            return DBHelper.ExecuteSql(strSql, Param("@JiHuaNeiRong", jixx.JiHuaNeiRong), Param("@JiHuaShiJian", jixx.JiHuaShiJian),
                Param("@JiHuaZhuangTai", jixx.JiHuaZhuangTai), Param("@ID", jixx.ID)) > 0;
        }

        /// <summary>
        /// 分页查询开发计划
        /// </summary>
        public DataSet GetRecordListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            // ROW_NUMBER numbers rows from 1 in the chosen order inside derived table TT, and the
            // page is then picked by TT.Row with both bounds inclusive, so 11 and 20 give the
            // second page of ten.
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // The first column in orderby is qualified with alias T, so it must be a column of
                // this table, optionally with a direction such as "JiHuaName asc".
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            // JiHuaShiJian is returned as yyyy-mm-dd text (style 20 cut to 10 characters), not as
            // a datetime.
            strSql.Append(")AS Row, T.ID,T.JiHuaNeiRong,CONVERT(varchar(10),T.JiHuaShiJian,20) as JiHuaShiJian,T.JiHuaName,T.JiHuiBianHao,T.JiHuaZhuangTai,T.GongSiID,T.ServiceID,T.TimeStr from RENDATIX_ZDKaiFaJiHua T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // The total is taken by running the whole unpaged query before the row range is
            // appended to the same builder; moving this line after the AppendFormat would count
            // only the page.
            total = DBHelper.Query(strSql.ToString()).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 修改计划状态
        /// </summary>
        public bool UpdateJHZhuangTai(string ZhuangTai, string id)
        {
            // Changes only the status column of one row.
            return DBHelper.ExecuteSql("update RENDATIX_ZDKaiFaJiHua set JiHuaZhuangTai=@JiHuaZhuangTai where ID=@ID", Param("@JiHuaZhuangTai", ZhuangTai), Param("@ID", id)) > 0;
        }
    }
}
