/*
 * Business layer for company information, notices, help topics and user passwords. Most methods
 * delegate to one shared data-access object and wrap the DataTable in a {"total":n,"rows":[...]}
 * JSON envelope. The two password methods instead build parameterized SQL against RENDATIX_User
 * here and run it through DBHelper. Both apply Common.DESEncrypt.Encrypt to the password, so a
 * password that ModifyPwd stores will match later in GetPwd. A version flag V of "0" adds a
 * serviceID condition to either query.
 */
using System.Data;
using DAL;
using Model;


using Common;
using System.Data.SqlClient;


namespace BLL
{
    public class RENDATIX_B_CompanyInformation
    {
        private readonly DAL.RENDATIX_D_CompanyInformation dal = new DAL.RENDATIX_D_CompanyInformation();
        public RENDATIX_B_CompanyInformation()
        { }

        //全查
        public string SelectAll(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCount = 0;
            DataTable dt = dal.GetAllJosn(strWhere, orderby, startIndex, endIndex, out  totalCount);
            return "{\"total\":" + totalCount + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }



        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <returns></returns>
        public string getTypeCommpanyByPage2Json(string strWhere, string orderby, int startIndex, int endIndex, string type)
        {
            int totalCout = 0;

            DataTable dt = dal.loadTypeCommpany(strWhere, orderby, startIndex, endIndex, type, out totalCout);
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }




        /// <summary>
        /// 查看单条信息
        /// </summary>
        /// <param name="id">公司ID</param>
        /// <returns></returns>
        public string GetByID(string id, string Edition)
        {
            // Nothing assigns this afterwards, so the envelope reports total 0 whatever number of
            // rows GetTb returns.
            int totalCout = 0;//方法参数
            DataTable dt = dal.GetTb(id, Edition);

            // A null table yields an envelope with an empty rows array.
            if (dt != null)
            {



                return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
            }

            else
            {
                return "{\"total\":" + totalCout + ",\"rows\":[]}";
            }


        }

        public Model.RENDATIX_M_CompanyInformation GetModel(string ID, string v)
        {
            return dal.GetModel(ID, v);
        }


        /// <summary>
        /// 得到本公司信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetGongSiXX()
        {
            return dal.GetGongSiXX();
        }

        /// <summary>
        /// 修改公司等级
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool Update(Model.RENDATIX_M_CompanyInformation model)
        {
            return dal.Update(model);
        }


        /// <summary>
        /// 确认旧密码是否正确
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="txtpwd"></param>
        /// <returns></returns>
        public bool GetPwd(string srverId, string userid, string txtpwd, string V)
        {
            // The default query matches on user name and encrypted password alone, across all
            // services.
            string sql = "select ID from RENDATIX_User where userName=@userName  and userMM=@userMM";
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@userName", userid ?? ""),
                new SqlParameter("@userMM", Common.DESEncrypt.Encrypt(txtpwd) ?? "")
            };

            // Only the exact string "0" switches to the serviceID-scoped query, and any other
            // value, including null, keeps the unscoped one. The ?? fallbacks send null arguments
            // as empty strings.
            if (V == "0")
            {
                //线上修改
                sql = "select ID from RENDATIX_User where userName=@userName  and userMM=@userMM and serviceID=@serviceID";
                parameters = new SqlParameter[] {
                    new SqlParameter("@userName", userid ?? ""),
                    new SqlParameter("@userMM", Common.DESEncrypt.Encrypt(txtpwd) ?? ""),
                    new SqlParameter("@serviceID", srverId ?? "")
                };

            }
            // Any matching row counts as a correct password; the returned IDs themselves are not
            // read.
            DataTable dt = DBHelper.Query(sql, parameters).Tables[0];
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 修改新密码
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="pwdnew"></param>
        /// <returns></returns>
        public bool ModifyPwd(string srverId, string userid, string V,string pwdnew)
        {
            // Without the serviceID condition, this update applies to every row whose userName
            // matches.
            string sql = "update RENDATIX_User set userMM=@userMM  where userName=@userName";
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter("@userMM", DESEncrypt.Encrypt(pwdnew) ?? ""),
                new SqlParameter("@userName", userid ?? "")
            };
            if (V == "0")
            {
                //线上修改
                sql = "update RENDATIX_User set userMM=@userMM  where userName=@userName and serviceID=@serviceID";
                parameters = new SqlParameter[] {
                    new SqlParameter("@userMM", DESEncrypt.Encrypt(pwdnew) ?? ""),
                    new SqlParameter("@userName", userid ?? ""),
                    new SqlParameter("@serviceID", srverId ?? "")
                };

            }
            // Any positive value from ExecuteSql means success; zero or less returns false.
            int a = DBHelper.ExecuteSql(sql, parameters);
            if (a > 0)
            {
                return true;
            }
            return false;
        }
        //全局搜索专用 公告 通知
        public string GetNotice(string id, string Edition, int startIndex, int endIndex)
        {
            int totalCout = 0;//方法参数
            // GetNotice fills totalCout through its out parameter, so this total does come from
            // the data layer, unlike in GetByID.
            DataTable dt = dal.GetNotice(id, Edition,startIndex,endIndex, out totalCout);
          return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
     
        }

        /// <summary>
        /// 平台通知 (page: 页码, rows: 每页条数, sort: 公司行业)
        /// </summary>
        public string GetNotice_D(int page, int rows, string sort)
        {
            int totalCout = 0;
            // Turns a 1-based page number and a page size into start and end row numbers: page 3
            // with 10 rows gives 21 and 30.
            DataTable dt = dal.GetNotice_D(sort, (page - 1) * rows + 1, page * rows, out totalCout);
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }

        /// <summary>
        /// 常见问题
        /// </summary>
        public string Commonproblem(string where)
        {
            DataTable dt = dal.Commonproblem(where);
            // Total is just the count of rows returned, since this data call takes no paging
            // arguments.
            return "{\"total\":" + dt.Rows.Count + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }

        /// <summary>
        /// 常见问题内容
        /// </summary>
        public string Commonproblem_Con(string ID, string Link_Help)
        {
            DataTable dt = dal.Commonproblem_Con(ID, Link_Help);
            // This envelope has no total field, only rows.
            return "{\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }
    }
}
