/*
 * Business layer for balance application records. Adds go to one shared data-access object, and
 * its string result is returned as is. Three paged DataTable queries become
 * {"total":n,"rows":[...]} JSON envelopes using the data layer's out-parameter total.
 */
using System.Data;
using Common;
using DAL;
using Model;
namespace BLL
{
    /// <summary>
    /// 余额申请记录
    /// </summary>
    public class RENDATIX_B_UserApplicationRecord
    {
        private readonly RENDATIX_D_UserApplicationRecord dal = new RENDATIX_D_UserApplicationRecord();
        public RENDATIX_B_UserApplicationRecord()
        { }


        public string Add(RENDATIX_M_UserApplicationRecord model)
        {
           return dal.Add(model);
        
        }

        public string Add_Money(RENDATIX_M_UserApplicationRecord model,string user_id)
        {
           // user_id travels alongside the model rather than inside it, and the data layer's
           // string reply is returned untouched.
           return dal.Add_Money(model,user_id);

        }



        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <returns></returns>
        public string GetListByPage(string strWhere, string orderby, int startIndex, int endIndex,string where)
        {
            // Left unassigned here; C# requires the out argument in GetListByPage to be set before
            // that call returns, so the envelope always has a value.
            int totalCout;

            DataTable dt = dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out totalCout,where);
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }


        /// <summary>
        /// 余额记录
        /// </summary>
        /// <returns></returns>
        public string GetMoney(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCout=0;//方法参数
            DataTable dt = dal.GetMoney(strWhere, orderby, startIndex, endIndex, out totalCout);
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }

        /// <summary>
        /// 余额记录
        /// </summary>
        /// <returns></returns>
        public string GetYeMoney(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCout = 0;//方法参数
            // Same envelope as GetMoney, backed by the data layer's GetYeMoney query.
            DataTable dt = dal.GetYeMoney(strWhere, orderby, startIndex, endIndex, out totalCout);
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }

     


    }
}
