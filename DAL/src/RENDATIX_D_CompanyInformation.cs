/*
 * Reads and updates company rows in RENDATIX_All_CompanyInformation and lists notices from
 * RENDATIX_All_Notice and RENDATIX_GongGaoGuanLi through DBHelper. When the Edition argument is
 * "0", queries are limited to one ServiceID. Otherwise GetTb takes the earliest company row, and
 * GetNotice skips the ServiceID filter. Paged methods first run a ROW_NUMBER subquery in full to
 * count its rows, then append a row-range filter to the same builder and run it again; GetPage
 * does this for company lists. The private Param helper turns null values into empty strings, so
 * parameters here never carry NULL.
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
    /// 数据访问类:RENDATIX_D_CompanyInformation (公司信息)
    /// </summary>
    public class RENDATIX_D_CompanyInformation
    {
        /// <summary>
        /// Column list shared by both queries in GetTb; GetModel maps every one except
        /// MessageNumber.
        /// </summary>
        private const string Columns = "ID,Name,Address,Contacts,DomainName,Email,phone,Logo,newLogo,logoState,Balance,MessageNumber,ServiceID,TimeStr,sort,Position,Area,Signature";

        /// <summary>
        /// 分页获取全部公司
        /// </summary>
        public DataTable GetAllJosn(string strWhere, string orderby, int startIndex, int endIndex, out int totalCount)
        {
            // Same as GetPage with no extra parameters, so strWhere can only use literal SQL, not
            // @ names.
            return GetPage(strWhere, orderby, startIndex, endIndex, out totalCount);
        }

        /// <summary>
        /// 按行业分页获取公司
        /// </summary>
        public DataTable loadTypeCommpany(string strWhere, string orderby, int startIndex, int endIndex, string type, out int totalCout)
        {
            // An empty or null type adds no filter, but the @type parameter is still passed,
            // carrying an empty string.
            if (!string.IsNullOrEmpty(type))
            {
                // Joins the sort filter onto any existing condition: strWhere T.Area='x' with type
                // 05 becomes T.Area='x' and T.sort=@type. strWhere must not be null.
                strWhere = (strWhere.Trim().Length > 0 ? strWhere + " and " : "") + "T.sort=@type";
            }
            return GetPage(strWhere, orderby, startIndex, endIndex, out totalCout, Param("@type", type));
        }

        /// <summary>
        /// 查看本公司信息
        /// </summary>
        /// <param name="id">服务ID</param>
        /// <param name="Edition">版本</param>
        public DataTable GetTb(string id, string Edition)
        {
            // Default query: the single row with the lowest TimeStr, whatever id is.
            string sql = "select top 1 " + Columns + " from RENDATIX_All_CompanyInformation order by TimeStr";
            // Edition "0" instead returns every row with the given ServiceID, which may be more
            // than one.
            if (Edition == "0")
            {
                sql = "select " + Columns + " from RENDATIX_All_CompanyInformation where ServiceID=@ServiceID";
            }
            // @ServiceID is passed in both cases even though the default query does not reference
            // it.
            return DBHelper.Query(sql, Param("@ServiceID", id)).Tables[0];
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        /// <param name="ID">服务ID</param>
        /// <param name="v">版本</param>
        public RENDATIX_M_CompanyInformation GetModel(string ID, string v)
        {
            DataTable dt = GetTb(ID, v);
            // No row gives null; with several rows only the first is mapped.
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            RENDATIX_M_CompanyInformation model = new RENDATIX_M_CompanyInformation();
            model.ID = row["ID"].ToString();
            model.Name = row["Name"].ToString();
            model.Address = row["Address"].ToString();
            model.Contacts = row["Contacts"].ToString();
            model.DomainName = row["DomainName"].ToString();
            model.Email = row["Email"].ToString();
            model.phone = row["phone"].ToString();
            model.Logo = row["Logo"].ToString();
            model.newLogo = row["newLogo"].ToString();
            // Nullable columns are checked against DBNull before conversion, so a NULL keeps the
            // model default instead of throwing.
            if (row["logoState"] != DBNull.Value)
            {
                model.logoState = Convert.ToBoolean(row["logoState"]);
            }
            if (row["Balance"] != DBNull.Value)
            {
                model.Balance = Convert.ToDecimal(row["Balance"]);
            }
            model.ServiceID = row["ServiceID"].ToString();
            if (row["TimeStr"] != DBNull.Value)
            {
                model.TimeStr = Convert.ToDateTime(row["TimeStr"]);
            }
            model.sort = row["sort"].ToString();
            model.Position = row["Position"].ToString();
            model.Area = row["Area"].ToString();
            model.Signature = row["Signature"].ToString();
            return model;
        }

        /// <summary>
        /// 得到本公司信息
        /// </summary>
        public DataTable GetGongSiXX()
        {
            // An empty Edition selects the earliest company row; the null id becomes an
            // empty-string parameter.
            return GetTb(null, "");
        }

        /// <summary>
        /// 更新公司信息
        /// </summary>
        public bool Update(RENDATIX_M_CompanyInformation model)
        {
            // newLogo, Balance, MessageNumber, ServiceID, TimeStr and Position are left unchanged.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_All_CompanyInformation set ");
            strSql.Append("Name=@Name,Address=@Address,Contacts=@Contacts,DomainName=@DomainName,Email=@Email,phone=@phone,");
            strSql.Append("Logo=@Logo,logoState=@logoState,sort=@sort,Area=@Area,Signature=@Signature");
            strSql.Append(" where ID=@ID");
            // logoState is typed Bit explicitly. Other values go through Param, so null strings
            // are stored as empty strings.
            SqlParameter[] parameters = {
                Param("@Name", model.Name),
                Param("@Address", model.Address),
                Param("@Contacts", model.Contacts),
                Param("@DomainName", model.DomainName),
                Param("@Email", model.Email),
                Param("@phone", model.phone),
                Param("@Logo", model.Logo),
                new SqlParameter("@logoState", SqlDbType.Bit) { Value = model.logoState },
                Param("@sort", model.sort),
                Param("@Area", model.Area),
                Param("@Signature", model.Signature),
                Param("@ID", model.ID)
            };
            // True when a row with the model's ID was updated.
            return DBHelper.ExecuteSql(strSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// 全局搜索专用 公告 通知
        /// </summary>
        public DataTable GetNotice(string id, string Edition, int startIndex, int endIndex, out int totalCout)
        {
            StringBuilder strSql = new StringBuilder();
            // Only notices with State 1, newest first.
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (order by G.TimeStr desc)AS Row, G.ID,G.Title,G.LeiXing,G.AddUser,CONVERT(varchar(19),G.TimeStr,120) as TimeStr from RENDATIX_GongGaoGuanLi G where G.State=1");
            if (Edition == "0")
            {
                strSql.Append(" and G.ServiceID=@ServiceID");
            }
            strSql.Append(" ) TT");
            // Counts by loading the whole unpaged result and taking its row count. This must run
            // before the page filter is appended to the same builder.
            totalCout = DBHelper.Query(strSql.ToString(), Param("@ServiceID", id)).Tables[0].Rows.Count;
            // Inclusive 1-based range, e.g. 1 to 10 for the first page.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString(), Param("@ServiceID", id)).Tables[0];
        }

        /// <summary>
        /// 平台通知分页 (按公司行业, '00000' 或空为全部行业)
        /// </summary>
        public DataTable GetNotice_D(string sort, int startIndex, int endIndex, out int totalCout)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (order by T.TimeStr desc)AS Row, T.ID,T.notice,T.noticeContent,T.sort,CONVERT(varchar(19),T.TimeStr,120) as TimeStr from RENDATIX_All_Notice T");
            // A notice matches the given sort, or applies to every sort when its own sort is NULL,
            // empty or 00000.
            strSql.Append(" where T.Type='0' and (T.sort=@sort or isnull(T.sort,'')='' or T.sort='00000') ) TT");
            totalCout = DBHelper.Query(strSql.ToString(), Param("@sort", sort)).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString(), Param("@sort", sort)).Tables[0];
        }

        /// <summary>
        /// 常见问题列表
        /// </summary>
        public DataTable Commonproblem(string strWhere)
        {
            // Lists Type 1 entries newest first; strWhere is ANDed on and must not be null.
            string sql = "select T.ID,T.notice,CONVERT(varchar(19),T.TimeStr,120) as TimeStr from RENDATIX_All_Notice T where T.Type='1'";
            if (strWhere.Trim() != "")
            {
                sql += " and " + strWhere;
            }
            return DBHelper.Query(sql + " order by T.TimeStr desc").Tables[0];
        }

        /// <summary>
        /// 常见问题内容
        /// </summary>
        public DataTable Commonproblem_Con(string ID, string Link_Help)
        {
            // @Link_Help is echoed back as a column, so each returned row carries the caller's
            // value.
            string sql = "select T.ID,T.notice,T.noticeContent,@Link_Help as Link_Help,CONVERT(varchar(19),T.TimeStr,120) as TimeStr from RENDATIX_All_Notice T where T.Type='1' and T.ID=@ID";
            return DBHelper.Query(sql, Param("@ID", ID), Param("@Link_Help", Link_Help)).Tables[0];
        }

        /// <summary>
        /// Shared paging for company lists; p is handed to both the count query and the page query.
        /// </summary>
        private static DataTable GetPage(string strWhere, string orderby, int startIndex, int endIndex, out int total, params SqlParameter[] p)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            // orderby gets the T. prefix, so it must be a bare column name with an optional
            // direction: Name asc becomes order by T.Name asc. It must not be null.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            strSql.Append(")AS Row, T.* from RENDATIX_All_CompanyInformation T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // total is every row matching strWhere, found by fetching them all.
            total = DBHelper.Query(strSql.ToString(), p).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString(), p).Tables[0];
        }

        /// <summary>
        /// Null becomes an empty string, not DBNull, so a missing value is compared and stored as
        /// empty text.
        /// </summary>
        private static SqlParameter Param(string name, object value)
        {
            return new SqlParameter(name, value ?? "");
        }
    }
}
