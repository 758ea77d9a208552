/*
 * Business layer for pre-sales applications. Create, update and delete calls go straight to one
 * shared data-access object and return its bool. Three paged queries each take the first table of
 * the returned DataSet and wrap it, with the out-parameter total, in a {"total":n,"rows":[...]}
 * JSON envelope.
 */
using System.Data;
using System.Data.SqlClient;

using Common;
using DAL;
using Model;
namespace BLL.RENDATIX_B_SalesApplication
{
    /// <summary>
    /// 售前申请表
    /// </summary>
    public  class RENDATIX_B_SalesApplication
	{
		private readonly DAL.RENDATIX_D_SalesApplication dal = new DAL.RENDATIX_D_SalesApplication();
        public RENDATIX_B_SalesApplication()
		{}

        /// <summary>
        /// 售前申请
        /// </summary>
        /// <returns></returns>
        public bool Add(RENDATIX_M_SalesApplication model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(RENDATIX_M_SalesApplication model)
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

        public bool DeleteList(string IDlist)
        {
            // IDlist is passed on unchanged, in whatever format the data layer's DeleteList
            // expects.
            return dal.DeleteList(IDlist);
        }    

        /// <summary>
        /// 分页获取数据列表(微服地址变更)
        /// </summary>
        /// <returns></returns>
        public string GetListByPage2Json(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCout=0;
         DataSet ds= dal.GetChangesListByPage(strWhere, orderby, startIndex, endIndex, out totalCout);
         // Tables[0] is read without a count check, so the data call must return at least one
         // table.
         DataTable dt = ds.Tables[0];
         return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        } 

        public  string GetListApplyUser(string SalesID,string orderby, int startIndex, int endIndex)
        {
            int totalCout = 0;
            // Filters by SalesID in place of a free-form where clause; the envelope format matches
            // the other list methods.
            DataSet ds = dal.GetApplyListByPage(SalesID, orderby, startIndex, endIndex, out totalCout);
            DataTable dt = ds.Tables[0];
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        
        
        }
        /// <summary>
        /// 分页获取数据列表(微服地址变更)
        /// </summary>
        /// <returns></returns>
        public string GetListByPage2JsonSQ(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCout=0;
         // Same envelope as GetListByPage2Json, backed by the data layer's GetRecordListByPageSQ
         // query.
         DataSet ds= dal.GetRecordListByPageSQ(strWhere, orderby, startIndex, endIndex, out totalCout);
         DataTable dt = ds.Tables[0];
         return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        } 

 

	}
}
