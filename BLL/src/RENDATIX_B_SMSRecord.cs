/*
 * Business layer for SMS records. Adding a send record or an application goes straight to one
 * data-access object, and the three list methods wrap a page of rows with the total reported by
 * the data layer into {total, rows} JSON.
 */
using System.Data;
using Model;
using Common;//Please add references
namespace BLL
{
    /// <summary>
    /// RENDATIX_D_SMSRecord
    /// </summary>
    public class RENDATIX_B_SMSRecord
    {
        private readonly DAL.RENDATIX_D_SMSRecord dal = new DAL.RENDATIX_D_SMSRecord();
        public RENDATIX_B_SMSRecord()
        { }
        #region  BasicMethod
        /// <summary>
        /// 添加一条短信发送记录
        /// </summary>
        public string Add(string xm, string dh, string srvid, string userid, string Content, string count)
        {
            // All six values, count included, are passed as strings, and the data layer's string
            // result is returned unchanged.
            return dal.Add(xm, dh, srvid, userid, Content, count);
        }

        /// <summary>
        /// 获得数据列表分页
        /// </summary>
        public string GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, string where, string wh)
        {
            int total = 0;
            // where and wh are passed beside strWhere as extra condition strings;
            // dal.GetListByPage decides how they combine.
            DataTable dt = dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out total, where, wh);
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }


        //获取短信申请列表
        public string GetListShenQing(string strWhere, string orderby, int startIndex, int endIndex, string where)
        {
            int total = 0;
            // Same envelope as GetListByPage, with one extra condition string passed to the data
            // layer.
            DataTable dt = dal.GetListShenQing(strWhere, orderby, startIndex, endIndex, out total, where);
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }


        /// <summary>
        /// 根据用户搜索获取短信统计列表
        /// </summary>
        public string GetMoney(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total = 0;
            // Same {total, rows} envelope, filled from dal.GetMoney with no extra conditions.
            DataTable dt = dal.GetMoney(strWhere, orderby, startIndex, endIndex, out total);
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }

        /// <summary>
        /// 添加短信申请记录
        /// </summary>
        public string AddShenQing(Model.RENDATIX_M_SMSApplicationRecord model)
        {
            // The model goes to dal.AddShenQing as is, and its string result is returned
            // unchanged.
            return dal.AddShenQing(model);
        }
        #endregion  BasicMethod
    }
}
