/*
 * Reads and writes contact rows in RENDATIX_KHLianXiRen through DBHelper. The Columns list drives
 * Add and Update. ModelParameters pairs it, plus ID, with model values by position, and both
 * statements are generated from the same names, so parameter names match placeholders.
 * SelectUpdate reuses those parameters for a narrower fixed statement. Paging goes through
 * GetPageListJosn, which takes its total from GetRecordCount using the same filter and alias T;
 * GetListByPage wraps it, and DeleteList wraps Delete.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_Contact（联系人表 RENDATIX_KHLianXiRen）
    /// </summary>
    public class RENDATIX_D_Contact
    {
        /// <summary>
        /// Order matters, because ModelParameters assigns model values to these names by index and
        /// the insert and update SQL are generated from this list. The write-time column is spelled
        /// TiemStr and is not in the list.
        /// </summary>
        private const string Columns = "LianXiRenBianHao,LianXiRenMingCheng,YingWenMingCheng,ZhuangTai,XingBie,ZhiWei,JueCeDengJi,HunFou,DianHuaLeiXing,DianHuaHaoMa,ChuShengRiQi,ChuanZhen,QQ,MSN,YouXiang,AiHao,BeiZhu,KeHuBianHao,GongSiID,ServiceID";

        public RENDATIX_D_Contact()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            return DBHelper.Exists("select count(1) from RENDATIX_KHLianXiRen where ID=@ID", new SqlParameter("@ID", ID));
        }

        /// <summary>
        /// Builds 21 parameters, one per name in Columns plus ID.
        /// </summary>
        private static SqlParameter[] ModelParameters(Model.RENDATIX_M_Contact model)
        {
            // Values must stay in exactly the order of Columns followed by ID; reordering either
            // list would store fields in the wrong columns.
            object[] values = { model.LianXiRenBianHao, model.LianXiRenMingCheng, model.YingWenMingCheng, model.ZhuangTai, model.XingBie,
                model.ZhiWei, model.JueCeDengJi, model.HunFou, model.DianHuaLeiXing, model.DianHuaHaoMa, model.ChuShengRiQi, model.ChuanZhen,
                model.QQ, model.MSN, model.YouXiang, model.AiHao, model.BeiZhu, model.KeHuBianHao, model.GongSiID, model.ServiceID, model.ID };
            string[] names = (Columns + ",ID").Split(',');
            SqlParameter[] parameters = new SqlParameter[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // ChuShengRiQi is a DateTime parameter; every other name is sent as nvarchar of up
                // to 1000 characters.
                parameters[i] = names[i] == "ChuShengRiQi" ? new SqlParameter("@ChuShengRiQi", SqlDbType.DateTime) : new SqlParameter("@" + names[i], SqlDbType.NVarChar, 1000);
                // Null model values become DBNull, so the column is written as NULL.
                parameters[i].Value = values[i] ?? DBNull.Value;
            }
            return parameters;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_Contact model)
        {
            // Expands Columns into placeholders, so a,b becomes @a,@b, and TiemStr gets the server
            // time. ID is not inserted, and the @ID parameter goes unreferenced here.
            string sql = "insert into RENDATIX_KHLianXiRen(" + Columns + ",TiemStr) values (@" + Columns.Replace(",", ",@") + ",getdate())";
            return DBHelper.ExecuteSql(sql, ModelParameters(model)) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.RENDATIX_M_Contact model)
        {
            StringBuilder strSql = new StringBuilder("update RENDATIX_KHLianXiRen set ");
            foreach (string c in Columns.Split(','))
            {
                // Each column yields c=@c followed by a comma, e.g. QQ=@QQ,.
                strSql.Append(c + "=@" + c + ",");
            }
            // Drops the trailing comma before the WHERE clause.
            strSql.Length--;
            strSql.Append(" where ID=@ID");
            // Rewrites every listed column, including LianXiRenBianHao, KeHuBianHao, GongSiID and
            // ServiceID, unlike SelectUpdate.
            return DBHelper.ExecuteSql(strSql.ToString(), ModelParameters(model)) > 0;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            SqlParameter[] parameters = {
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = ID;
            // False when no row has this ID.
            return DBHelper.ExecuteSql("delete from RENDATIX_KHLianXiRen where ID=@ID", parameters) > 0;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            bool ok = false;
            // A null list becomes one empty ID; pieces are trimmed of spaces and then of single
            // quotes.
            foreach (string id in (IDlist ?? "").Split(','))
            {
                // Using | rather than || keeps Delete running for every ID; the result is true if
                // any row was removed.
                ok = Delete(id.Trim().Trim('\'')) | ok;
            }
            return ok;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.RENDATIX_M_Contact GetModel(string ID)
        {
            // A null ID is queried as an empty string; no match returns null.
            DataSet ds = DBHelper.Query("select * from RENDATIX_KHLianXiRen where ID=@ID", new SqlParameter("@ID", ID ?? ""));
            return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.RENDATIX_M_Contact DataRowToModel(DataRow row)
        {
            Model.RENDATIX_M_Contact model = new Model.RENDATIX_M_Contact();
            // A null row yields an empty model, not null.
            if (row != null)
            {
                model.ID = row["ID"].ToString();
                model.LianXiRenBianHao = row["LianXiRenBianHao"].ToString();
                model.LianXiRenMingCheng = row["LianXiRenMingCheng"].ToString();
                model.YingWenMingCheng = row["YingWenMingCheng"].ToString();
                model.ZhuangTai = row["ZhuangTai"].ToString();
                model.XingBie = row["XingBie"].ToString();
                model.ZhiWei = row["ZhiWei"].ToString();
                model.JueCeDengJi = row["JueCeDengJi"].ToString();
                model.HunFou = row["HunFou"].ToString();
                model.DianHuaLeiXing = row["DianHuaLeiXing"].ToString();
                model.DianHuaHaoMa = row["DianHuaHaoMa"].ToString();
                // DBNull reads as an empty string and is skipped; other dates parse with the
                // current culture.
                if (row["ChuShengRiQi"].ToString() != "")
                {
                    model.ChuShengRiQi = DateTime.Parse(row["ChuShengRiQi"].ToString());
                }
                model.ChuanZhen = row["ChuanZhen"].ToString();
                model.QQ = row["QQ"].ToString();
                model.MSN = row["MSN"].ToString();
                model.YouXiang = row["YouXiang"].ToString();
                model.AiHao = row["AiHao"].ToString();
                model.BeiZhu = row["BeiZhu"].ToString();
                model.KeHuBianHao = row["KeHuBianHao"].ToString();
                model.GongSiID = row["GongSiID"].ToString();
                model.ServiceID = row["ServiceID"].ToString();
                if (row["TiemStr"].ToString() != "")
                {
                    model.TiemStr = DateTime.Parse(row["TiemStr"].ToString());
                }
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return GetList(0, strWhere, "");
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            // No table alias here, so a strWhere using T. works in the paged methods but not in
            // this one. strWhere must not be null.
            strSql.Append("select " + (Top > 0 ? "top " + Top + " " : "") + "* FROM RENDATIX_KHLianXiRen ");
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
            // Aliased T to match the filter used by GetPageListJosn.
            return Convert.ToInt32(DBHelper.GetSingle("select count(1) FROM RENDATIX_KHLianXiRen T" + (strWhere.Trim() != "" ? " where " + strWhere : "")));
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total;
            // The total is discarded; returns the DataSet that owns the page table.
            return GetPageListJosn(strWhere, orderby, startIndex, endIndex, out total).DataSet;
        }
        #endregion  BasicMethod

        /// <summary>
        /// 查询记录（分页）
        /// </summary>
        public DataTable GetPageListJosn(string strWhere, string orderby, int startIndex, int endIndex, out int recordCount)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            // orderby is used verbatim; a blank value falls back to newest TiemStr first.
            strSql.Append(!string.IsNullOrEmpty(orderby.Trim()) ? "order by " + orderby : "order by T.TiemStr desc");
            // ChuShengRiQi comes back as yyyy-mm-dd text (style 120 cut to 10 characters).
            // GongSiID and TiemStr are not selected.
            strSql.Append(")AS Row, T.ID,T.LianXiRenBianHao,T.LianXiRenMingCheng,T.YingWenMingCheng,T.ZhuangTai,T.XingBie,T.ZhiWei,T.JueCeDengJi,T.HunFou,T.DianHuaLeiXing,T.DianHuaHaoMa,CONVERT(nvarchar(10),T.ChuShengRiQi,120) as ChuShengRiQi,T.ChuanZhen,T.QQ,T.MSN,T.YouXiang,T.AiHao,T.BeiZhu,T.KeHuBianHao,T.ServiceID from RENDATIX_KHLianXiRen T ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // Computed before the row range is appended, so it counts all matching rows.
            recordCount = GetRecordCount(strWhere);
            // 1-based inclusive range: startIndex 1 with endIndex 20 gives the first twenty rows,
            // in Row order.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1} order by TT.Row", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 修改联系人（编号、客户编号、服务ID不变）
        /// </summary>
        public bool SelectUpdate(Model.RENDATIX_M_Contact model)
        {
            // Leaves LianXiRenBianHao, KeHuBianHao, GongSiID and ServiceID alone. The full
            // ModelParameters set is passed even though only some of its names appear in this
            // statement.
            string sql = "update RENDATIX_KHLianXiRen set LianXiRenMingCheng=@LianXiRenMingCheng,YingWenMingCheng=@YingWenMingCheng,ZhuangTai=@ZhuangTai,XingBie=@XingBie,ZhiWei=@ZhiWei,JueCeDengJi=@JueCeDengJi,HunFou=@HunFou,DianHuaLeiXing=@DianHuaLeiXing,DianHuaHaoMa=@DianHuaHaoMa,ChuShengRiQi=@ChuShengRiQi,ChuanZhen=@ChuanZhen,QQ=@QQ,MSN=@MSN,YouXiang=@YouXiang,AiHao=@AiHao,BeiZhu=@BeiZhu where ID=@ID";
            return DBHelper.ExecuteSql(sql, ModelParameters(model)) > 0;
        }
    }
}
