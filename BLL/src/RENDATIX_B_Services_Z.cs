/*
 * Passes add, update, delete and list requests for one model straight to a data-layer object
 * created with each instance, returning that object's bool results unchanged. The two list methods
 * serialise DataTables to JSON, and the paged one also carries a total count.
 */
using System.Data;
using System.Text;
using System.Data.SqlClient;
namespace BLL
{
    public class RENDATIX_B_Services_Z
    {
        private readonly DAL.RENDATIX_D_Services_Z dal = new DAL.RENDATIX_D_Services_Z();
        public RENDATIX_B_Services_Z()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_Services_Z model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.RENDATIX_M_Services_Z model)
        {
            return dal.Update(model);
        }

        #endregion  BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
           return dal.Delete(ID);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public string GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {

            int count = 0;
            // The data layer reports the overall matching row count through count, which does not
            // depend on how many rows the startIndex to endIndex page holds.
            DataTable dt = dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out count);
            StringBuilder strJson = new StringBuilder();
            // Produces {"total":n,"rows":[...]}, with count concatenated as an unquoted number.
            strJson.Append("{\"total\":" + count + ",\"rows\":");
            strJson.Append(Common.JsonHelper.DataTableToJson(dt));
            strJson.Append("}");
            return strJson.ToString();
        }
        /// <summary>
        /// 根据网点类型查询网点
        /// </summary>
        public string GetListByType()
        {
            DataTable dt = dal.GetListByType();
            // Unlike the paged list, this table comes back as bare JSON with no rows or total
            // wrapper.
            return Common.JsonHelper.DataTableToJson(dt);
        }
        #endregion  ExtensionMethod
    }
}
