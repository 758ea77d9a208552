/*
 * Reads and writes customer contact records in table RENDATIX_ZDKeHuJiLu through the static
 * DBHelper. Values go in as SQL parameters, while caller-supplied filters and orderings are
 * inserted as SQL text. Update routes to SelectUpdate, and GetListByPage routes to
 * GetPageListJosn. GetPageListJosn takes its total from GetRecordCount with the same filter, and
 * both see the table under alias T. DeleteList repeats Delete once per ID, and GetModel maps the
 * first matching row through DataRowToModel.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_CommunicationRecord（客户联系记录 RENDATIX_ZDKeHuJiLu）
    /// </summary>
    public class RENDATIX_D_CommunicationRecord
    {
        public RENDATIX_D_CommunicationRecord()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            return DBHelper.Exists("select count(1) from RENDATIX_ZDKeHuJiLu where ID=@ID", new SqlParameter("@ID", ID));
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_CommunicationRecord model)
        {
            // ID is not in the column list, so the model's ID is ignored here and is not filled in
            // after the insert. TimeStr comes from the server clock via getdate(), not from the
            // model.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_ZDKeHuJiLu(");
            strSql.Append("ShiJian,DiDian,GaiYao,XiangXiXinXi,BeiZhu,KeHuBianHao,GongSiID,ServiceID,TimeStr)");
            strSql.Append(" values (");
            strSql.Append("@ShiJian,@DiDian,@GaiYao,@XiangXiXinXi,@BeiZhu,@KeHuBianHao,@GongSiID,@ServiceID,getdate())");
            // Sizes bound the text sent for each value, and -1 marks XiangXiXinXi as
            // nvarchar(max). The array order must match the index assignments below.
            SqlParameter[] parameters = {
                    new SqlParameter("@ShiJian", SqlDbType.DateTime),
                    new SqlParameter("@DiDian", SqlDbType.NVarChar,200),
                    new SqlParameter("@GaiYao", SqlDbType.NVarChar,500),
                    new SqlParameter("@XiangXiXinXi", SqlDbType.NVarChar,-1),
                    new SqlParameter("@BeiZhu", SqlDbType.NVarChar,1000),
                    new SqlParameter("@KeHuBianHao", SqlDbType.NVarChar,50),
                    new SqlParameter("@GongSiID", SqlDbType.NVarChar,50),
                    new SqlParameter("@ServiceID", SqlDbType.NVarChar,50)};
            parameters[0].Value = model.ShiJian;
            parameters[1].Value = model.DiDian;
            parameters[2].Value = model.GaiYao;
            parameters[3].Value = model.XiangXiXinXi;
            parameters[4].Value = model.BeiZhu;
            parameters[5].Value = model.KeHuBianHao;
            parameters[6].Value = model.GongSiID;
            parameters[7].Value = model.ServiceID;
            // True when at least one row was inserted.
            return DBHelper.ExecuteSql(strSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.RENDATIX_M_CommunicationRecord model)
        {
            // Writes only the five columns SelectUpdate sets; KeHuBianHao, GongSiID, ServiceID and
            // TimeStr keep their stored values.
            return SelectUpdate(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            SqlParameter[] parameters = {
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = ID;
            // Returns false when no row has this ID.
            return DBHelper.ExecuteSql("delete from RENDATIX_ZDKeHuJiLu where ID=@ID", parameters) > 0;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            bool ok = false;
            // A null list becomes one empty ID. Each piece is trimmed of spaces and then of single
            // quotes, so the list 'a', 'b' deletes IDs a and b.
            foreach (string id in (IDlist ?? "").Split(','))
            {
                // The non-short-circuit | makes every Delete run even after one succeeds. The
                // result is true when any ID removed a row.
                ok = Delete(id.Trim().Trim('\'')) | ok;
            }
            return ok;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.RENDATIX_M_CommunicationRecord GetModel(string ID)
        {
            // A null ID is sent as an empty string; with no match the method returns null.
            DataSet ds = DBHelper.Query("select * from RENDATIX_ZDKeHuJiLu where ID=@ID", new SqlParameter("@ID", ID ?? ""));
            return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.RENDATIX_M_CommunicationRecord DataRowToModel(DataRow row)
        {
            Model.RENDATIX_M_CommunicationRecord model = new Model.RENDATIX_M_CommunicationRecord();
            // A null row yields a model with default values rather than null.
            if (row != null)
            {
                model.ID = row["ID"].ToString();
                // DBNull reads as an empty string, so a missing ShiJian leaves the model default.
                // Other values are parsed by DateTime.Parse under the current culture.
                if (row["ShiJian"].ToString() != "")
                {
                    model.ShiJian = DateTime.Parse(row["ShiJian"].ToString());
                }
                model.DiDian = row["DiDian"].ToString();
                model.GaiYao = row["GaiYao"].ToString();
                model.XiangXiXinXi = row["XiangXiXinXi"].ToString();
                model.BeiZhu = row["BeiZhu"].ToString();
                model.KeHuBianHao = row["KeHuBianHao"].ToString();
                model.GongSiID = row["GongSiID"].ToString();
                model.ServiceID = row["ServiceID"].ToString();
                if (row["TimeStr"].ToString() != "")
                {
                    model.TimeStr = DateTime.Parse(row["TimeStr"].ToString());
                }
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // Top 0 means no row limit, and an empty order means no ORDER BY.
            return GetList(0, strWhere, "");
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            // Top > 0 adds a TOP clause, e.g. Top 5 gives select top 5 * FROM. The table has no
            // alias here, so strWhere cannot use the T. prefix that the paged methods accept.
            strSql.Append("select " + (Top > 0 ? "top " + Top + " " : "") + "* FROM RENDATIX_ZDKeHuJiLu ");
            // strWhere must not be null because Trim runs on it unguarded; an all-blank filter is
            // treated as none.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            if (!string.IsNullOrEmpty(filedOrder))
            {
                strSql.Append(" order by " + filedOrder);
            }
            return DBHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            // The table is aliased T so the same strWhere used in GetPageListJosn works here. The
            // single scalar returned is converted to int.
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) FROM RENDATIX_ZDKeHuJiLu T" + (strWhere.Trim() != "" ? " where " + strWhere : "")));
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total;
            // The total is discarded; the result is the DataSet that owns the page table.
            return GetPageListJosn(strWhere, orderby, startIndex, endIndex, out total).DataSet;
        }
        #endregion  BasicMethod

        /// <summary>
        /// 客户管理 获取联系记录列表信息
        /// </summary>
        public DataTable GetPageListJosn(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            // orderby is inserted as given, without a T. prefix, and must not be null. A blank
            // value falls back to newest ShiJian first.
            strSql.Append(!string.IsNullOrEmpty(orderby.Trim()) ? "order by " + orderby : "order by T.ShiJian desc");
            // ShiJian comes back as style-120 text cut to 16 characters, i.e. date plus hours and
            // minutes without seconds. GongSiID is not selected.
            strSql.Append(")AS Row, T.ID,CONVERT(nvarchar(16),T.ShiJian,120) as ShiJian,T.DiDian,T.GaiYao,T.XiangXiXinXi,T.BeiZhu,T.KeHuBianHao,T.ServiceID,T.TimeStr from RENDATIX_ZDKeHuJiLu T ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // Counted before the page filter is appended, so total is the number of all matching
            // rows, not the page size.
            total = GetRecordCount(strWhere);
            // Row numbers start at 1 and BETWEEN includes both ends: startIndex 11 with endIndex
            // 20 returns the second page of ten.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1} order by TT.Row", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 客户管理编辑销售联系
        /// </summary>
        public bool SelectUpdate(Model.RENDATIX_M_CommunicationRecord kljl)
        {
            // Only ShiJian and the four descriptive columns change; the row is found by ID.
            string sql = "update RENDATIX_ZDKeHuJiLu set ShiJian=@ShiJian,DiDian=@DiDian,GaiYao=@GaiYao,XiangXiXinXi=@XiangXiXinXi,BeiZhu=@BeiZhu where ID=@ID";
            SqlParameter[] parameters = {
                    new SqlParameter("@ShiJian", SqlDbType.DateTime),
                    new SqlParameter("@DiDian", SqlDbType.NVarChar,200),
                    new SqlParameter("@GaiYao", SqlDbType.NVarChar,500),
                    new SqlParameter("@XiangXiXinXi", SqlDbType.NVarChar,-1),
                    new SqlParameter("@BeiZhu", SqlDbType.NVarChar,1000),
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = kljl.ShiJian;
            parameters[1].Value = kljl.DiDian;
            parameters[2].Value = kljl.GaiYao;
            parameters[3].Value = kljl.XiangXiXinXi;
            parameters[4].Value = kljl.BeiZhu;
            parameters[5].Value = kljl.ID;
            // False when no row has the model's ID.
            return DBHelper.ExecuteSql(sql, parameters) > 0;
        }
    }
}
