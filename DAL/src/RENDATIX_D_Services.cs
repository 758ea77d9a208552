/*
 * Stores and reads service requests in RENDATIX_Services. The Columns constant supplies the insert
 * column list, the update set clause, the select list of GetModel and GetList, and the parameter
 * names in ModelParameters, whose value array must keep the same order. Reads come back as
 * DataSets or DataTables and can be turned into models by DataRowToModel, whose Text and Date
 * helpers tolerate missing or NULL columns. The paged query returns the requested Row window and
 * reports the full match count through an out parameter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Model;
using Common;
using System.Data;


namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_Services（服务请求）
    /// </summary>
    public class RENDATIX_D_Services
    {
        /// <summary>
        /// Twenty-four column names, comma-separated with no spaces, because Split and Replace use
        /// the text as is. ID is left out and handled separately in each statement. Adding a column
        /// here also needs a value at the same position in ModelParameters and a mapping in
        /// DataRowToModel.
        /// </summary>
        private const string Columns = "FuWuBianHao,GaiYao,FuWuQingQiu,FuWuLeiXing,WenTiLeiXing,JinJiChengDu,QingQiuRiQi,WenTiLaiYuan,KeHuMingCheng,LianXiRen,LianXiDianHua,LianXiYouXiang,LianXiDiZhi,ShouLiRen,ChuLiZhuangTai,WenTiMiaoShu,ChanPinLieBiao,YuanGongLieBiao,JieJueFanAn,ChuLiJieGuo,GongSiID,ServiceID,TimeStr,Manyidu";

        public RENDATIX_D_Services()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            return DBHelper.Exists("select count(1) from RENDATIX_Services where ID=@ID", new SqlParameter("@ID", (object)ID ?? DBNull.Value));
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_Services model)
        {
            // Prefixing @ and replacing each comma with ,@ turns the list into parameter names,
            // e.g. FuWuBianHao,GaiYao becomes @FuWuBianHao,@GaiYao.
            string strSql = "insert into RENDATIX_Services(" + Columns + ") values (@" + Columns.Replace(",", ",@") + ")";
            int rows = DBHelper.ExecuteSql(strSql, ModelParameters(model));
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
        public bool Update(Model.RENDATIX_M_Services model)
        {
            List<string> sets = new List<string>();
            // Builds one name=@name pair per column, so every field, including TimeStr and
            // QingQiuRiQi, is overwritten from the model, with NULL where the model value is null.
            foreach (string c in Columns.Split(','))
            {
                sets.Add(c + "=@" + c);
            }
            string strSql = "update RENDATIX_Services set " + string.Join(",", sets) + " where ID=@ID ";
            List<SqlParameter> parameters = new List<SqlParameter>(ModelParameters(model));
            // The ID parameter is appended after the column parameters and typed as NVarChar of
            // length 36, as in Delete.
            parameters.Add(new SqlParameter("@ID", SqlDbType.NVarChar, 36) { Value = (object)model.ID ?? DBNull.Value });
            int rows = DBHelper.ExecuteSql(strSql, parameters.ToArray());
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
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from RENDATIX_Services ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            // A null ID becomes DBNull.Value; ID=@ID then compares with NULL, matches nothing, and
            // the result is false.
            parameters[0].Value = (object)ID ?? DBNull.Value;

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
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from RENDATIX_Services ");
            List<SqlParameter> parameters = new List<SqlParameter>();
            string list = DBHelper.InList(IDlist, parameters);
            // An empty in-list means no usable ID, so no statement is sent and false is returned.
            if (list.Length == 0) return false;
            strSql.Append(" where ID in (" + list + ")  ");
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters.ToArray());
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
        /// 得到一个对象实体
        /// </summary>
        public Model.RENDATIX_M_Services GetModel(string ID)
        {
            DataSet ds = DBHelper.Query("select top 1 ID," + Columns + " from RENDATIX_Services where ID=@ID", new SqlParameter("@ID", (object)ID ?? DBNull.Value));
            // Only the first matching row is mapped; no match gives null rather than an empty
            // model.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataRowToModel(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.RENDATIX_M_Services DataRowToModel(DataRow row)
        {
            Model.RENDATIX_M_Services model = new Model.RENDATIX_M_Services();
            // A null row yields a model with every property left at its default instead of
            // throwing.
            if (row != null)
            {
                model.ID = Text(row, "ID");
                model.FuWuBianHao = Text(row, "FuWuBianHao");
                model.GaiYao = Text(row, "GaiYao");
                model.FuWuQingQiu = Text(row, "FuWuQingQiu");
                model.FuWuLeiXing = Text(row, "FuWuLeiXing");
                model.WenTiLeiXing = Text(row, "WenTiLeiXing");
                model.JinJiChengDu = Text(row, "JinJiChengDu");
                model.QingQiuRiQi = Date(row, "QingQiuRiQi");
                model.WenTiLaiYuan = Text(row, "WenTiLaiYuan");
                model.KeHuMingCheng = Text(row, "KeHuMingCheng");
                model.LianXiRen = Text(row, "LianXiRen");
                model.LianXiDianHua = Text(row, "LianXiDianHua");
                model.LianXiYouXiang = Text(row, "LianXiYouXiang");
                model.LianXiDiZhi = Text(row, "LianXiDiZhi");
                model.ShouLiRen = Text(row, "ShouLiRen");
                model.ChuLiZhuangTai = Text(row, "ChuLiZhuangTai");
                model.WenTiMiaoShu = Text(row, "WenTiMiaoShu");
                model.ChanPinLieBiao = Text(row, "ChanPinLieBiao");
                model.YuanGongLieBiao = Text(row, "YuanGongLieBiao");
                model.JieJueFanAn = Text(row, "JieJueFanAn");
                model.ChuLiJieGuo = Text(row, "ChuLiJieGuo");
                model.GongSiID = Text(row, "GongSiID");
                model.ServiceID = Text(row, "ServiceID");
                model.TimeStr = Date(row, "TimeStr");
                model.Manyidu = Text(row, "Manyidu");
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // Top 0 means no top clause and an empty order string means no order by, so this
            // returns every row matching strWhere.
            return GetList(0, strWhere, "");
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            // A positive Top, e.g. 5, produces select top 5; zero or a negative value leaves the
            // row count unlimited.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" ID," + Columns + " FROM RENDATIX_Services ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            if (filedOrder.Trim() != "")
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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) FROM RENDATIX_Services ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // The single count(1) value is converted to int. strWhere must not be null, because
            // Trim is called on it.
            return Convert.ToInt32(DBHelper.GetSingle(strSql.ToString()));
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int recordCount;
            // Returns the DataSet that owns the paged DataTable; the record count is computed but
            // discarded here.
            return GetFuWuListJosn(strWhere, orderby, startIndex, endIndex, out recordCount).DataSet;
        }

        #endregion  BasicMethod
        #region  ExtensionMethod

        /// <summary>
        /// 查询服务列表
        /// </summary>
        public DataTable GetFuWuListJosn(string strWhere, string orderby, int startIndex, int endIndex, out int recordCount)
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
            // Both date columns are converted with style 20 into varchar(16), giving yyyy-mm-dd
            // hh:mi text without seconds, which Date can parse back if these rows go through
            // DataRowToModel.
            strSql.Append(")AS Row, T.ID,T.FuWuBianHao,T.GaiYao,T.FuWuQingQiu,T.FuWuLeiXing,T.WenTiLeiXing,T.JinJiChengDu,CONVERT(varchar(16), T.QingQiuRiQi, 20) as QingQiuRiQi,T.WenTiLaiYuan,T.KeHuMingCheng,T.LianXiRen,T.LianXiDianHua,T.LianXiYouXiang,T.LianXiDiZhi,T.ShouLiRen,T.ChuLiZhuangTai,T.WenTiMiaoShu,T.ChanPinLieBiao,T.YuanGongLieBiao,T.JieJueFanAn,T.ChuLiJieGuo,T.GongSiID,T.ServiceID,CONVERT(varchar(16), T.TimeStr, 20) as TimeStr,T.Manyidu from RENDATIX_Services T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // The full result is fetched once only to count its rows into recordCount. Appending
            // the Row range afterwards keeps the count independent of paging; startIndex 21 and
            // endIndex 30 give rows 21 through 30.
            DataSet dsTotal = DBHelper.Query(strSql.ToString());
            recordCount = dsTotal.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 实体的各列参数（顺序同 Columns）
        /// </summary>
        private static SqlParameter[] ModelParameters(Model.RENDATIX_M_Services model)
        {
            // Values are listed in exactly the order of Columns; swapping two here would bind each
            // value to the other's column name.
            object[] values = {
                model.FuWuBianHao, model.GaiYao, model.FuWuQingQiu, model.FuWuLeiXing, model.WenTiLeiXing,
                model.JinJiChengDu, model.QingQiuRiQi, model.WenTiLaiYuan, model.KeHuMingCheng, model.LianXiRen,
                model.LianXiDianHua, model.LianXiYouXiang, model.LianXiDiZhi, model.ShouLiRen, model.ChuLiZhuangTai,
                model.WenTiMiaoShu, model.ChanPinLieBiao, model.YuanGongLieBiao, model.JieJueFanAn, model.ChuLiJieGuo,
                model.GongSiID, model.ServiceID, model.TimeStr, model.Manyidu };
            string[] names = Columns.Split(',');
            SqlParameter[] parameters = new SqlParameter[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // Only QingQiuRiQi and TimeStr are sent as DateTime, with a size argument of 0
                // that has no effect for dates. All other columns go as NVarChar with size 4000.
                bool isDate = names[i] == "QingQiuRiQi" || names[i] == "TimeStr";
                parameters[i] = new SqlParameter("@" + names[i], isDate ? SqlDbType.DateTime : SqlDbType.NVarChar, isDate ? 0 : 4000);
                // Null model values become DBNull.Value, so the column is written as NULL.
                parameters[i].Value = values[i] ?? DBNull.Value;
            }
            return parameters;
        }

        private static string Text(DataRow row, string name)
        {
            // Returns null both when the row's table lacks the column and when the value is
            // DBNull, so models can be built from queries that select only some columns.
            return row.Table.Columns.Contains(name) && row[name] != DBNull.Value ? row[name].ToString() : null;
        }

        private static DateTime? Date(DataRow row, string name)
        {
            string s = Text(row, name);
            // Empty or missing text gives null. Otherwise the text is parsed with DateTime.Parse
            // under the current culture, which also reads what ToString produced from a DateTime
            // column; text that is not a date throws FormatException.
            return string.IsNullOrEmpty(s) ? (DateTime?)null : DateTime.Parse(s);
        }
        #endregion  ExtensionMethod
    }
}
