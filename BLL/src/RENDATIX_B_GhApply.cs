/*
 * Business layer for change applications. The basic methods pass straight to RENDATIX_D_GhApply.
 * Add_SQ and Apply_check first build a partial model from loose strings, and distributeGh turns a
 * boolean result into a status word. The paged list methods wrap a DataTable, or the first table
 * of a DataSet, together with the data layer's out count as {"total":n,"rows":[...]} JSON. Callers
 * can run Apply_check with the same customer ID and user before Add_SQ to see whether an
 * application exists; the class does not enforce that order.
 */
using System.Data;
using Common;
using Model;
using DAL;
namespace BLL
{
	/// <summary>
	/// RENDATIX_B_GhApply
	/// </summary>
	public class RENDATIX_B_GhApply
	{
		private readonly RENDATIX_D_GhApply dal=new RENDATIX_D_GhApply();
		public RENDATIX_B_GhApply()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(Model.RENDATIX_M_GhApply model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.RENDATIX_M_GhApply model)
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
		public bool DeleteList(string IDlist )
		{
			return dal.DeleteList(IDlist );
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		#endregion  BasicMethod
        public bool Add_SQ(string ID,string SQ,string user)
        {
 
            // Only CustomID, ApplicationReason and Applicant are set. Every other model field
            // keeps its default value when it reaches the data layer.
            Model.RENDATIX_M_GhApply gh = new RENDATIX_M_GhApply();
            gh.CustomID = ID;
            gh.ApplicationReason = SQ;
            gh.Applicant = user;
            return dal.Add_SQ(gh);
        }
        /// <summary>
        /// 查询更换申请列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string GetGhListByPageJson(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int recordCount = 0;
            DataTable dt = dal.GetGhListByPage(strWhere, orderby, startIndex, endIndex, out recordCount);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }
        /// <summary>
        /// Same as the four-argument overload, but it also passes a key value to the data layer's
        /// GetGhListByPage after the out count.
        /// </summary>
        public string GetGhListByPageJson(string strWhere, string orderby, int startIndex, int endIndex,string key)
        {
            int recordCount = 0;
            DataTable dt = dal.GetGhListByPage(strWhere, orderby, startIndex, endIndex, out recordCount,key);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }
        public string GetListApplyUser(string SalesID, string orderby, int startIndex, int endIndex)
        {
            int recordCount = 0;
            // This query returns a DataSet rather than a DataTable, and only its first table is
            // serialised.
            DataSet ds = dal.GetApplyListByPage(SalesID, orderby, startIndex, endIndex, out recordCount);
            DataTable dt = ds.Tables[0];
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }
        public string distributeGh(string userid,string id)
        {
            // Maps the data layer's boolean onto the literal replies success and error.
            bool distributed = dal.distributeGh(userid, id);
            if (distributed)
            {
                return "success";
            }
            else
            {
                return "error";
            }
        }
        /// <summary>
        /// 核对是否已经申请
        /// </summary>
        public bool Apply_check(string ID,string user)
        {
            // Only the customer ID and the applicant are filled in, because these two values are
            // what the check receives.
            RENDATIX_M_GhApply gh = new RENDATIX_M_GhApply();
            gh.CustomID = ID;
            gh.Applicant = user;
            return dal.Apply_check(gh);
        }

	}
}
