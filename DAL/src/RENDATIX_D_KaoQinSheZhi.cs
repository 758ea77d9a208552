/*
 * Stores the attendance settings of a service in RENDATIX_KaoQinSheZhi through DBHelper. Add and
 * Update share the eight value parameters built by Parameters, and Update adds @ID as a ninth.
 * GetModel reads through GetTb, which filters on ServiceID, so the key passed to GetModel is a
 * service ID, not the row ID. TimeStr is read back but is never written by Add or Update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;
using Model;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_KaoQinSheZhi (考勤设置，每个服务一条)
    /// </summary>
    public class RENDATIX_D_KaoQinSheZhi
    {
        /// <summary>
        /// GetList and GetTb both select these columns, and GetModel reads them by name, so a
        /// column added here must also be mapped in GetModel.
        /// </summary>
        private const string Columns = "ID,KaoQinCiShu,KaoQinShiJian1,KaoQinShiJian2,KaoQinShiJian3,KaoQinShiJian4,GongSiID,ServiceID,TimeStr,Setting";

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(RENDATIX_M_KaoQinSheZhi model)
        {
            // ID and TimeStr are not in the insert list, so this statement does not supply their
            // values.
            string sql = "insert into RENDATIX_KaoQinSheZhi(KaoQinCiShu,KaoQinShiJian1,KaoQinShiJian2,KaoQinShiJian3,KaoQinShiJian4,GongSiID,ServiceID,Setting) values (@KaoQinCiShu,@KaoQinShiJian1,@KaoQinShiJian2,@KaoQinShiJian3,@KaoQinShiJian4,@GongSiID,@ServiceID,@Setting)";
            // Returns true when DBHelper reports at least one affected row.
            return DBHelper.ExecuteSql(sql, Parameters(model)) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(RENDATIX_M_KaoQinSheZhi model)
        {
            string sql = "update RENDATIX_KaoQinSheZhi set KaoQinCiShu=@KaoQinCiShu,KaoQinShiJian1=@KaoQinShiJian1,KaoQinShiJian2=@KaoQinShiJian2,KaoQinShiJian3=@KaoQinShiJian3,KaoQinShiJian4=@KaoQinShiJian4,GongSiID=@GongSiID,ServiceID=@ServiceID,Setting=@Setting where ID=@ID";
            SqlParameter[] p = Parameters(model);
            // Array.Resize copies the eight parameters into a new array that has one free slot.
            // SQL Server binds parameters by name, so putting @ID last does not matter.
            Array.Resize(ref p, p.Length + 1);
            // A null ID is sent as "", so the update matches only rows with an empty ID, normally
            // none, and Update returns false.
            p[p.Length - 1] = new SqlParameter("@ID", model.ID ?? "");
            return DBHelper.ExecuteSql(sql, p) > 0;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            return DBHelper.ExecuteSql("delete from RENDATIX_KaoQinSheZhi where ID=@ID", new SqlParameter("@ID", ID ?? "")) > 0;
        }

        /// <summary>
        /// 得到一个对象实体 (考勤页面按服务ID取)
        /// </summary>
        public RENDATIX_M_KaoQinSheZhi GetModel(string ID)
        {
            // GetTb filters by ServiceID. If a service has several rows, the first row returned is
            // used, and with no order by that row is not fixed.
            DataTable dt = GetTb(ID);
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            RENDATIX_M_KaoQinSheZhi model = new RENDATIX_M_KaoQinSheZhi();
            model.ID = row["ID"].ToString();
            model.KaoQinCiShu = row["KaoQinCiShu"].ToString();
            model.KaoQinShiJian1 = row["KaoQinShiJian1"].ToString();
            model.KaoQinShiJian2 = row["KaoQinShiJian2"].ToString();
            model.KaoQinShiJian3 = row["KaoQinShiJian3"].ToString();
            model.KaoQinShiJian4 = row["KaoQinShiJian4"].ToString();
            model.GongSiID = row["GongSiID"].ToString();
            model.ServiceID = row["ServiceID"].ToString();
            // When TimeStr or Setting is NULL in the row, the model keeps its default value for
            // that property.
            if (row["TimeStr"] != DBNull.Value)
            {
                model.TimeStr = Convert.ToDateTime(row["TimeStr"]);
            }
            if (row["Setting"] != DBNull.Value)
            {
                model.Setting = Convert.ToInt32(row["Setting"]);
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select " + Columns + " FROM RENDATIX_KaoQinSheZhi ");
            // strWhere must not be null because Trim is called on it. An empty or blank string
            // selects every row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DBHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 按服务ID取考勤设置
        /// </summary>
        public DataTable GetTb(string ID)
        {
            string sql = "select " + Columns + " from RENDATIX_KaoQinSheZhi where ServiceID=@ServiceID";
            // Only the first result table is returned. It is empty when no row has this service
            // ID.
            return DBHelper.Query(sql, new SqlParameter("@ServiceID", ID ?? "")).Tables[0];
        }

        private static SqlParameter[] Parameters(RENDATIX_M_KaoQinSheZhi model)
        {
            // Null strings are sent as "", but Setting is typed Int and a null value goes in as
            // DBNull. For example, a model with no Setting and no KaoQinCiShu stores NULL and ""
            // respectively.
            return new SqlParameter[] {
                new SqlParameter("@KaoQinCiShu", model.KaoQinCiShu ?? ""),
                new SqlParameter("@KaoQinShiJian1", model.KaoQinShiJian1 ?? ""),
                new SqlParameter("@KaoQinShiJian2", model.KaoQinShiJian2 ?? ""),
                new SqlParameter("@KaoQinShiJian3", model.KaoQinShiJian3 ?? ""),
                new SqlParameter("@KaoQinShiJian4", model.KaoQinShiJian4 ?? ""),
                new SqlParameter("@GongSiID", model.GongSiID ?? ""),
                new SqlParameter("@ServiceID", model.ServiceID ?? ""),
                new SqlParameter("@Setting", SqlDbType.Int) { Value = (object)model.Setting ?? DBNull.Value }
            };
        }
    }
}
