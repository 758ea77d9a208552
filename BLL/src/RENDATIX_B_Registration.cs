/*
 * Business layer for registrations. The basic methods forward to one data-access object, while
 * AddZhuCe builds two INSERT statements as text and hands them, with contact details, to the data
 * layer. YanZhengYorN reads and decrypts a stored state value, and Upbringing wraps a table in
 * {total, rows} JSON. Every method works through the single dal field, and EscapeSql is the
 * class's only helper.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using Common;//Please add references
namespace BLL
{
    /// <summary>
    /// RENDATIX_D_Registration
    /// </summary>
    public class RENDATIX_B_Registration
    {
        private readonly DAL.RENDATIX_D_Registration dal = new DAL.RENDATIX_D_Registration();
        public RENDATIX_B_Registration()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            return dal.Exists(ID);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_Registration model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.RENDATIX_M_Registration model)
        {
            return dal.Update(model);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {

            return dal.Delete(ID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            return dal.DeleteList(IDlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.RENDATIX_M_Registration GetModel(string ID)
        {

            return dal.GetModel(ID);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.RENDATIX_M_Registration> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table is converted, and Tables[0] throws if the set has none.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.RENDATIX_M_Registration> DataTableToList(DataTable dt)
        {
            List<Model.RENDATIX_M_Registration> modelList = new List<Model.RENDATIX_M_Registration>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.RENDATIX_M_Registration model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Null models are skipped, so an empty table gives an empty list rather than
                    // null.
                    model = dal.DataRowToModel(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            // Forwards an empty condition string to GetList(string).
            return GetList("");
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }

        /// <summary>
        /// login 添加注册
        /// </summary>
        public string AddZhuCe(Model.RENDATIX_M_Registration model)
        {
            // Copies the model's fields into locals before the SQL text is built.
            string Name = model.Name; string Contacts = model.Contacts; string Email = model.Email; string Phone = model.Phone; string ServiceID = model.ServiceID;
            // Each value passes through EscapeSql and is placed between single quotes; the sort
            // column always gets the literal shown.
            string sql = "insert into RENDATIX_All_CompanyInformation(Name,Contacts,Email,phone,ServiceID,sort) values ('" + EscapeSql(Name) + "','" + EscapeSql(Contacts) + "','" + EscapeSql(Email) + "','" + EscapeSql(Phone) + "','" + EscapeSql(ServiceID) + "','注册' )";
            // The second statement adds a RENDATIX_Unit row named after the company, with parentID
            // '0' and the same service ID.
            string unitSql = "insert into RENDATIX_Unit(unitName,parentID,serviceID) values('"+EscapeSql(Name)+"','0','"+EscapeSql(ServiceID)+"')";
            // Both statements plus ServiceID, Contacts, Email and Phone go to dal.Addzhuce, which
            // decides how they run and what string comes back.
            return dal.Addzhuce(sql,ServiceID,unitSql,Contacts,Email,Phone);
        }
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so it stays inside the quoted literal, e.g. O'Neil becomes
            // O''Neil. A null value returns null, and C# concatenation treats null as empty text,
            // so that column receives ''.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// login 验证是否激活？
        /// </summary>
        public string YanZhengYorN()
        {
            DataTable dt = dal.YanZhengYorN();
            // Reads only the first row's State column and decrypts it with DESEncrypt.Decrypt. An
            // empty table makes Rows[0] throw, and a null dt throws as well.
            string yesorno = DESEncrypt.Decrypt(dt.Rows[0]["State"].ToString());
            return yesorno;
        }
        /// <summary>
        /// login 检查更新
        /// </summary>
        public string BCUpdate(Model.RENDATIX_M_Registration model)
        {
            // The data layer's result is returned as text via ToString.
            return dal.BCUpdate(model).ToString();
        }
        /// <summary>
        /// 更新提示-- 检查是否有更新------从这里读取服务器DLL最新版本--------2012/09/03
        /// login
        /// </summary>
        public string Upbringing()
        {
            // total stays 0 whatever the table holds, so the JSON always reports 0 next to the
            // rows.
            int total = 0;
            DataTable dt = dal.Upbringing();
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }
        #endregion  BasicMethod
    }
}
