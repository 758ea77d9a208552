/*
 * Reads and writes customer rows in RENDATIX_KeHuXinXi, where KeHuSuoShu marks a customer as
 * private or public pool and TrueorFalse marks deletion. Add, Update and the edit methods take
 * their values from ModelParameters, which pairs the Columns list with model properties in the
 * same order. The batch changes to owner, sharing, pool and deletion flag all go through SetByIds,
 * which binds the ID list through DBHelper.InList and the new value as @v. Paged lists all go
 * through Page, which binds an optional @name keyword for the caller's where text. Excel imports
 * insert row by row inside one transaction, so a failing row leaves nothing inserted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_Management（客户信息 RENDATIX_KeHuXinXi）
    /// KeHuSuoShu '0' 私有客户，'1' 公海客户；TrueorFalse '0' 有效，'1' 已删除
    /// </summary>
    public class RENDATIX_D_Management
    {
        /// <summary>
        /// These 25 names must stay in the same order as the values array in ModelParameters,
        /// because the parameters are paired by index. Insert and Update also derive their SQL
        /// column and parameter names from this list.
        /// </summary>
        private const string Columns = "KeHuBianHao,KeHuDengJi,KeHuLaiYuan,KeHuMingCheng,KeHuDiZhi,KeHuQuYu,KeHuJingLi,KeHuYouXianJi,DianHuaLeiXing,DianHuaHaoMa,ChuanZhen,YouBian,QQ,MSN,YouXiang,ZhuangTai,KeHuXinYuDu,GongXiangRenYuan,ChuangJianRen,KeHuSuoShu,GongSiID,ServiceID,Contact,Sex,Beizhu";

        public RENDATIX_D_Management()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            // Hands a count query on ID to DBHelper.Exists.
            return DBHelper.Exists("select count(1) from RENDATIX_KeHuXinXi where ID=@ID", new SqlParameter("@ID", ID));
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_Management model)
        {
            // With a null ID the ID column is left out of the insert.
            return Insert(model, null);
        }

        /// <summary>
        /// 增加一条数据（ID 为空时由数据库生成）
        /// </summary>
        private bool Insert(Model.RENDATIX_M_Management model, string ID)
        {
            StringBuilder strSql = new StringBuilder();
            // With ID null this gives "insert into
            // RENDATIX_KeHuXinXi(KeHuBianHao,...,Beizhu,TimeStr,TrueorFalse)". With an ID it
            // starts "(ID,KeHuBianHao,...". TimeStr is set to getdate() and TrueorFalse to '0', so
            // a new row is never marked deleted.
            strSql.Append("insert into RENDATIX_KeHuXinXi(" + (ID == null ? "" : "ID,") + Columns + ",TimeStr,TrueorFalse)");
            // Prefixing "@" and replacing each comma with ",@" turns Columns into
            // "@KeHuBianHao,@KeHuDengJi,...,@Beizhu", in the same order as the column list.
            strSql.Append(" values (" + (ID == null ? "" : "@ID,") + "@" + Columns.Replace(",", ",@") + ",getdate(),'0')");
            List<SqlParameter> parameters = ModelParameters(model);
            if (ID != null)
            {
                parameters.Add(new SqlParameter("@ID", ID));
            }
            return DBHelper.ExecuteSql(strSql.ToString(), parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.RENDATIX_M_Management model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_KeHuXinXi set ");
            // Builds "KeHuBianHao=@KeHuBianHao,...,Beizhu=@Beizhu,". The Length-- below drops the
            // trailing comma.
            foreach (string c in Columns.Split(','))
            {
                strSql.Append(c + "=@" + c + ",");
            }
            strSql.Length--;
            strSql.Append(" where ID=@ID ");
            // All 25 columns are overwritten, including ownership, creator and service ID. TimeStr
            // and TrueorFalse are not touched.
            List<SqlParameter> parameters = ModelParameters(model);
            parameters.Add(new SqlParameter("@ID", model.ID));
            return DBHelper.ExecuteSql(strSql.ToString(), parameters.ToArray()) > 0;
        }

        private static List<SqlParameter> ModelParameters(Model.RENDATIX_M_Management model)
        {
            // Null GongXiangRenYuan becomes "" and null KeHuSuoShu becomes "0", so a customer
            // without an owner flag is saved as private. Other null values become DBNull below.
            string[] values = { model.KeHuBianHao, model.KeHuDengJi, model.KeHuLaiYuan, model.KeHuMingCheng, model.KeHuDiZhi, model.KeHuQuYu,
                model.KeHuJingLi, model.KeHuYouXianJi, model.DianHuaLeiXing, model.DianHuaHaoMa, model.ChuanZhen, model.YouBian, model.QQ,
                model.MSN, model.YouXiang, model.ZhuangTai, model.KeHuXinYuDu, model.GongXiangRenYuan ?? "", model.ChuangJianRen,
                model.KeHuSuoShu ?? "0", model.GongSiID, model.ServiceID, model.Contact, model.Sex, model.Beizhu };
            string[] names = Columns.Split(',');
            List<SqlParameter> parameters = new List<SqlParameter>();
            for (int i = 0; i < names.Length; i++)
            {
                // Every value is sent as NVarChar(1000).
                parameters.Add(new SqlParameter("@" + names[i], SqlDbType.NVarChar, 1000) { Value = (object)values[i] ?? DBNull.Value });
            }
            return parameters;
        }

        /// <summary>
        /// 删除一条数据：ToF 为版本（Edition），"0" 时只置删除标记 TrueorFalse='1'，否则物理删除
        /// </summary>
        public bool Delete(string ID, string ToF)
        {
            // ToF "0" only sets TrueorFalse to '1'. Any other value, null included, deletes the
            // row.
            string sql = ToF == "0" ? "update RENDATIX_KeHuXinXi set TrueorFalse='1' where ID=@ID" : "delete from RENDATIX_KeHuXinXi where ID=@ID";
            SqlParameter[] parameters = {
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = ID;
            return DBHelper.ExecuteSql(sql, parameters) > 0;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // When DBHelper.InList yields an empty string, nothing is run and false is returned.
            string list = DBHelper.InList(IDlist, parameters);
            if (list.Length == 0) return false;
            return DBHelper.ExecuteSql("delete from RENDATIX_KeHuXinXi where ID in (" + list + ")", parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.RENDATIX_M_Management GetModel(string ID)
        {
            // Returns null when no row has this ID.
            DataTable dt = GetByID(ID);
            if (dt.Rows.Count > 0)
            {
                return DataRowToModel(dt.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.RENDATIX_M_Management DataRowToModel(DataRow row)
        {
            Model.RENDATIX_M_Management model = new Model.RENDATIX_M_Management();
            // A null row gives an empty model, not null.
            if (row != null)
            {
                // A property is filled only when the row has a column of the same name that is not
                // DBNull. Strings are copied with ToString. Every other type is filled from
                // DateTime.Parse, so a non-string property that matches a column must accept a
                // DateTime. An empty text skips it.
                foreach (System.Reflection.PropertyInfo p in typeof(Model.RENDATIX_M_Management).GetProperties())
                {
                    if (row.Table.Columns.Contains(p.Name) && row[p.Name] != DBNull.Value)
                    {
                        if (p.PropertyType == typeof(string))
                        {
                            p.SetValue(model, row[p.Name].ToString(), null);
                        }
                        else if (row[p.Name].ToString() != "")
                        {
                            p.SetValue(model, DateTime.Parse(row[p.Name].ToString()), null);
                        }
                    }
                }
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // Top 0 means no top clause, and an empty order string means no order by.
            return GetList(0, strWhere, "");
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            // For example, Top 10 gives "select top 10 * FROM RENDATIX_KeHuXinXi".
            strSql.Append("select " + (Top > 0 ? "top " + Top + " " : "") + "* FROM RENDATIX_KeHuXinXi ");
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
            // strWhere must not be null. A blank string counts every row, deleted ones included.
            string sql = "select count(1) FROM RENDATIX_KeHuXinXi" + (strWhere.Trim() != "" ? " where " + strWhere : "");
            return Convert.ToInt32(DBHelper.GetSingle(sql));
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total;
            // DataTable.DataSet hands back the set the page table belongs to. The total is
            // discarded.
            return GetPageListJosn(strWhere, orderby, startIndex, endIndex, out total).DataSet;
        }
        #endregion  BasicMethod

        #region  ExtensionMethod
        /// <summary>
        /// 分页查询：select 为 T(RENDATIX_KeHuXinXi) 上的列，where 由页面拼好，@name 为查询关键字
        /// </summary>
        private DataTable Page(string select, string strWhere, string orderby, int startIndex, int endIndex, out int total, string key)
        {
            // strWhere may refer to @name, which is bound to key in both queries below. A null key
            // is sent as "".
            string where = strWhere.Trim() != "" ? " WHERE " + strWhere : "";
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            // Unlike the log and phone book pages, orderby is not prefixed with "T." here.
            strSql.Append(!string.IsNullOrEmpty(orderby.Trim()) ? "order by " + orderby : "order by T.TimeStr desc");
            strSql.Append(")AS Row, " + select + " from RENDATIX_KeHuXinXi T " + where + " ) TT");
            // startIndex and endIndex are 1-based and inclusive. For example, page 3 with 10 rows
            // per page passes 21 and 30.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1} order by TT.Row", startIndex, endIndex);
            // The count uses the same where text without paging. Each query gets its own @name
            // parameter, because one SqlParameter cannot be attached to two commands.
            total = Convert.ToInt32(DBHelper.GetSingle("select count(1) from RENDATIX_KeHuXinXi T " + where, new SqlParameter("@name", key ?? "")));
            return DBHelper.Query(strSql.ToString(), new SqlParameter("@name", key ?? "")).Tables[0];
        }

        /// <summary>
        /// 客户管理 获取列表客户信息
        /// </summary>
        public DataTable GetPageListJosn(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            return Page("T.*", strWhere, orderby, startIndex, endIndex, out total, null);
        }
        public DataTable GetPageListJosn(string strWhere, string orderby, int startIndex, int endIndex, out int total, string key)
        {
            return Page("T.*", strWhere, orderby, startIndex, endIndex, out total, key);
        }

        /// <summary>
        /// 客户管理编辑客户信息
        /// </summary>
        public bool SelectUpdate(Model.RENDATIX_M_Management kh)
        {
            // Sets 17 columns. KeHuBianHao, KeHuMingCheng, Contact, GongXiangRenYuan,
            // ChuangJianRen, KeHuSuoShu, GongSiID and ServiceID are left unchanged.
            // ModelParameters still supplies all 25 values.
            string sql = "update RENDATIX_KeHuXinXi set KeHuDengJi=@KeHuDengJi,KeHuLaiYuan=@KeHuLaiYuan,KeHuQuYu=@KeHuQuYu,KeHuYouXianJi=@KeHuYouXianJi,DianHuaLeiXing=@DianHuaLeiXing,ZhuangTai=@ZhuangTai,KeHuXinYuDu=@KeHuXinYuDu,KeHuJingLi=@KeHuJingLi,KeHuDiZhi=@KeHuDiZhi,YouBian=@YouBian,DianHuaHaoMa=@DianHuaHaoMa,ChuanZhen=@ChuanZhen,QQ=@QQ,MSN=@MSN,YouXiang=@YouXiang,Sex=@Sex,Beizhu=@Beizhu where ID=@ID";
            List<SqlParameter> parameters = ModelParameters(kh);
            parameters.Add(new SqlParameter("@ID", kh.ID));
            return DBHelper.ExecuteSql(sql, parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 按ID列表更新一列（set 语句用 @v）
        /// </summary>
        private bool SetByIds(string set, string ids, string v)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            string list = DBHelper.InList(ids, parameters);
            if (list.Length == 0) return false;
            string sql = "update RENDATIX_KeHuXinXi set " + set + " where ID in (" + list + ")";
            // @v is always bound, as "" when v is null, even when set does not use it, as in
            // ToGonghai.
            parameters.Add(new SqlParameter("@v", v ?? ""));
            return DBHelper.ExecuteSql(sql, parameters.ToArray()) > 0;
        }

        //客户转移
        public bool UpdateCJR(string id, string cjr)
        {
            // Same behaviour as UpdateCJR_P. One ID or several both go through DBHelper.InList.
            return SetByIds("ChuangJianRen=@v", id, cjr);
        }
        //客户转移（多个ID，逗号分隔）
        public bool UpdateCJR_P(string id, string cjr)
        {
            return SetByIds("ChuangJianRen=@v", id, cjr);
        }
        //客户共享
        public bool UpdateGXRY(string id, string gxry)
        {
            return SetByIds("GongXiangRenYuan=@v", id, gxry);
        }
        //客户共享（多个ID，逗号分隔）；gxry 为空时撤销共享
        public bool UpdateGXRY_P(string id, string gxry)
        {
            // A null or empty gxry writes "", which clears the sharing.
            return SetByIds("GongXiangRenYuan=@v", id, gxry);
        }
        //公海客户指派：归指派人所有，转为私有客户
        public bool UpdateZP(string id, string cjr)
        {
            // Sets the new owner and KeHuSuoShu '0' in one statement, so the customer leaves the
            // public pool.
            return SetByIds("ChuangJianRen=@v,KeHuSuoShu='0'", id, cjr);
        }

        /// <summary>
        /// 客户转移导出
        /// </summary>
        public DataTable GetListByPageer(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total;
            // Returns the same page as GetPageListJosn with no keyword. The total is discarded.
            return GetPageListJosn(strWhere, orderby, startIndex, endIndex, out total);
        }

        /// <summary>
        /// 导出EXCEL：列与导出表头一致（序号,客户名称,联系人,电话号码,客户地址,邮箱,传真,QQ,MSN）
        /// </summary>
        public DataTable DaoChuList(string strWhere, string orderby)
        {
            StringBuilder strSql = new StringBuilder();
            // ROW_NUMBER numbers the rows 1..n in the requested order, and that number becomes
            // column 0, XuHao. orderby must not be null.
            strSql.Append("select ROW_NUMBER() OVER (order by " + (string.IsNullOrEmpty(orderby.Trim()) ? "TimeStr desc" : orderby) + ") as XuHao,");
            strSql.Append("KeHuMingCheng,Contact,DianHuaHaoMa,KeHuDiZhi,YouXiang,ChuanZhen,QQ,MSN from RENDATIX_KeHuXinXi");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by XuHao");
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 导入公海客户：第0行为标题或表头，列同导出（序号,客户名称,联系人,电话号码,客户地址,邮箱,传真,QQ,MSN），表头行跳过
        /// </summary>
        public bool AddDaoRu(DataTable dt, string ServiceID)
        {
            // first = 1 skips row 0. Rows are stored as public pool ('1') with an empty creator.
            return Import(dt, 1, ServiceID, "1", "");
        }

        /// <summary>
        /// 导入私有客户（创建人 userid），列同导出
        /// </summary>
        public bool ImportCous(DataTable dt, string ServiceID, string userid)
        {
            // first = 0 starts at row 0. A header row is still skipped by the "客户名称" test in
            // Import.
            return Import(dt, 0, ServiceID, "0", userid);
        }

        private bool Import(DataTable dt, int first, string ServiceID, string suoshu, string user)
        {
            // Column 0 of the sheet is the serial number, so sheet column j + 1 fills cols[j]. For
            // example, column 1 is KeHuMingCheng and column 8 is MSN.
            string[] cols = { "KeHuMingCheng", "Contact", "DianHuaHaoMa", "KeHuDiZhi", "YouXiang", "ChuanZhen", "QQ", "MSN" };
            string sql = "insert into RENDATIX_KeHuXinXi(KeHuBianHao,KeHuSuoShu,ChuangJianRen,ServiceID,GongXiangRenYuan,TrueorFalse,TimeStr," + string.Join(",", cols)
                + ") values (@KeHuBianHao,@KeHuSuoShu,@ChuangJianRen,@ServiceID,'','0',getdate(),@" + string.Join(",@", cols) + ")";
            using (SqlConnection Conn = new SqlConnection(DBHelper.ConnectionString))
            {
                Conn.Open();
                // All rows are inserted in one transaction, so they are committed together or not
                // at all.
                SqlTransaction tx = Conn.BeginTransaction();
                try
                {
                    for (int i = first; i < dt.Rows.Count; i++)
                    {
                        // Skips any row whose second column reads "客户名称". A sheet with fewer than
                        // two columns inserts nothing and still returns true.
                        if (dt.Columns.Count < 2 || dt.Rows[i][1].ToString().Trim() == "客户名称")
                        {
                            continue;
                        }
                        SqlCommand cmd = new SqlCommand(sql, Conn, tx);
                        // Each row gets its own number from PublicMethod.NewNumber.
                        cmd.Parameters.AddWithValue("@KeHuBianHao", PublicMethod.NewNumber());
                        cmd.Parameters.AddWithValue("@KeHuSuoShu", suoshu);
                        cmd.Parameters.AddWithValue("@ChuangJianRen", user ?? "");
                        cmd.Parameters.AddWithValue("@ServiceID", ServiceID ?? "");
                        for (int j = 0; j < cols.Length; j++)
                        {
                            // Columns the sheet lacks are stored as "".
                            cmd.Parameters.AddWithValue("@" + cols[j], dt.Columns.Count > j + 1 ? dt.Rows[i][j + 1].ToString().Trim() : "");
                        }
                        cmd.ExecuteNonQuery();
                    }
                    tx.Commit();
                    return true;
                }
                catch (SqlException)
                {
                    // A SqlException on any row rolls back every insert and returns false. Other
                    // exception types are not caught here.
                    tx.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// 由销售机会生成客户，并把客户ID记到机会(RENDATIX_XiaoShouJiHui.KeHuID)上
        /// </summary>
        public string GenerateACustomer(Model.RENDATIX_M_Management model, string id)
        {
            // The GUID is made here so that the same ID can be written onto the sales opportunity
            // after the insert.
            string kid = Guid.NewGuid().ToString();
            if (!Insert(model, kid))
            {
                return "failed";
            }
            // This update runs outside any transaction and its result is not checked, so "success"
            // only means the customer row was inserted.
            DBHelper.ExecuteSql("update RENDATIX_XiaoShouJiHui set KeHuID=@KeHuID where ID=@ID", new SqlParameter("@KeHuID", kid), new SqlParameter("@ID", id));
            return "success";
        }

        /// <summary>
        /// 按客户名称取客户编号（无此客户时为空）
        /// </summary>
        public string GenerateKH(string Name)
        {
            // Only rows not marked deleted are searched. With several matches, which one comes
            // back is not fixed. Returns "" when GetSingle gives null.
            object obj = DBHelper.GetSingle("select top 1 KeHuBianHao from RENDATIX_KeHuXinXi where KeHuMingCheng=@Name and TrueorFalse='0'", new SqlParameter("@Name", Name));
            return obj == null ? "" : obj.ToString();
        }

        /// <summary>
        /// 转为公海客户
        /// </summary>
        public bool ToGonghai(string ID)
        {
            // ID may hold one ID or several. No value is needed for @v.
            return SetByIds("KeHuSuoShu='1'", ID, null);
        }

        /// <summary>
        /// 编辑客户资料（不改所属、创建人、服务ID）
        /// </summary>
        public bool UpdateGh(Model.RENDATIX_M_Management model)
        {
            // Sets 18 columns, including name and contact, which SelectUpdate leaves alone.
            // KeHuBianHao, KeHuJingLi, GongXiangRenYuan, ChuangJianRen, KeHuSuoShu, GongSiID and
            // ServiceID are left unchanged.
            string sql = "update RENDATIX_KeHuXinXi set KeHuMingCheng=@KeHuMingCheng,Contact=@Contact,DianHuaHaoMa=@DianHuaHaoMa,KeHuDiZhi=@KeHuDiZhi,KeHuQuYu=@KeHuQuYu,KeHuDengJi=@KeHuDengJi,KeHuLaiYuan=@KeHuLaiYuan,YouBian=@YouBian,DianHuaLeiXing=@DianHuaLeiXing,ChuanZhen=@ChuanZhen,QQ=@QQ,MSN=@MSN,YouXiang=@YouXiang,ZhuangTai=@ZhuangTai,KeHuYouXianJi=@KeHuYouXianJi,KeHuXinYuDu=@KeHuXinYuDu,Sex=@Sex,Beizhu=@Beizhu where ID=@ID";
            List<SqlParameter> parameters = ModelParameters(model);
            parameters.Add(new SqlParameter("@ID", model.ID));
            return DBHelper.ExecuteSql(sql, parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 公海客户管理 获取客户列表
        /// </summary>
        public DataTable GetGhList(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            // Same paging as GetPageListJosn. The caller's where text is what selects public pool
            // customers.
            return Page("T.*", strWhere, orderby, startIndex, endIndex, out total, null);
        }
        public DataTable GetGhList(string strWhere, string orderby, int startIndex, int endIndex, out int total, string name)
        {
            return Page("T.*", strWhere, orderby, startIndex, endIndex, out total, name);
        }

        /// <summary>
        /// 云备份：客户列（与 RENDATIX_M_Management 属性同名）加 BID
        /// </summary>
        public DataTable GetBFList(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            // The column names match the model's property names, so DataRowToModel can map them.
            // BID is added as an empty string column.
            DataTable dt = Page("T.ID,T.KeHuBianHao,T.KeHuDengJi,T.KeHuLaiYuan,T.KeHuMingCheng,T.KeHuDiZhi,T.KeHuQuYu,T.KeHuJingLi,T.KeHuYouXianJi,T.DianHuaLeiXing,T.DianHuaHaoMa,T.ChuanZhen,T.YouBian,T.QQ,T.MSN,T.YouXiang,T.ZhuangTai,T.KeHuXinYuDu,T.GongXiangRenYuan,T.ChuangJianRen,T.KeHuSuoShu,T.GongSiID,T.ServiceID,T.Contact,T.Sex,T.Beizhu,'' as BID",
                strWhere, orderby, startIndex, endIndex, out total, null);
            // Removing the paging column leaves only the customer fields and BID.
            dt.Columns.Remove("Row");
            return dt;
        }

        public DataTable GetByID(string id)
        {
            // A null id is sent as "". Deleted rows are included.
            return DBHelper.Query("select * from RENDATIX_KeHuXinXi where ID=@ID", new SqlParameter("@ID", id ?? "")).Tables[0];
        }

        public DataTable GetByName(string Name)
        {
            return DBHelper.Query("select * from RENDATIX_KeHuXinXi where KeHuMingCheng=@Name and TrueorFalse='0'", new SqlParameter("@Name", Name ?? "")).Tables[0];
        }

        /// <summary>
        /// 客户名称是否已存在（v 为版本，"0" 时只查本服务ID）
        /// </summary>
        public bool CheckName(string name, string v, string srvid)
        {
            // When v is "0" the check is limited to srvid. @ServiceID is always bound, even when
            // the text does not use it.
            string sql = "select count(1) from RENDATIX_KeHuXinXi where KeHuMingCheng=@name and TrueorFalse='0'" + (v == "0" ? " and ServiceID=@ServiceID" : "");
            return DBHelper.Exists(sql, new SqlParameter("@name", name ?? ""), new SqlParameter("@ServiceID", srvid ?? ""));
        }

        /// <summary>
        /// 手机或电话是否已有客户使用（v 为版本，"0" 时只查本服务ID）
        /// </summary>
        public bool CheckPhone(string mobilePhone, string telephone, string v, string srvid)
        {
            // Both numbers are compared against DianHuaHaoMa. Mobile "138..." with an empty
            // telephone gives "(DianHuaHaoMa=@mb)", and both given gives "(DianHuaHaoMa=@mb or
            // DianHuaHaoMa=@tel)".
            List<string> or = new List<string>();
            if (!string.IsNullOrEmpty(mobilePhone)) or.Add("DianHuaHaoMa=@mb");
            if (!string.IsNullOrEmpty(telephone)) or.Add("DianHuaHaoMa=@tel");
            if (or.Count == 0)
            {
                // With neither number given, no query runs and the answer is false.
                return false;
            }
            string sql = "select count(1) from RENDATIX_KeHuXinXi where TrueorFalse='0' and (" + string.Join(" or ", or) + ")" + (v == "0" ? " and ServiceID=@ServiceID" : "");
            return DBHelper.Exists(sql, new SqlParameter("@mb", mobilePhone ?? ""), new SqlParameter("@tel", telephone ?? ""), new SqlParameter("@ServiceID", srvid ?? ""));
        }

        //公海客户转换成私有客户
        public bool ToKehu(string ID, string User)
        {
            // Same statement as UpdateZP and MoreToKehu.
            return SetByIds("ChuangJianRen=@v,KeHuSuoShu='0'", ID, User);
        }

        //批量转换成私有客户
        public bool MoreToKehu(string ID, string User)
        {
            return SetByIds("ChuangJianRen=@v,KeHuSuoShu='0'", ID, User);
        }

        //批量删除：置删除标记 TrueorFalse
        public bool DelList(string IDlist, int trueorFalse)
        {
            // The integer is stored as text. For example, 1 gives "1", which marks the rows
            // deleted, and 0 gives "0", which marks them valid.
            return SetByIds("TrueorFalse=@v", IDlist, trueorFalse.ToString());
        }

        //批量转换公海客户
        public bool MoreToGh(string ID, string User)
        {
            // User is not used. Only the pool flag changes.
            return SetByIds("KeHuSuoShu='1'", ID, null);
        }
        #endregion  ExtensionMethod
    }
}
