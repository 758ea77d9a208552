/*
 * Turns one page of log rows from the data layer into a {total, rows} JSON string, with total
 * taken from the data layer's out parameter.
 */
using System.Data;
using Model;
using Common;//Please add references
namespace BLL
{
    /// <summary>
    /// RENDATIX_B_Log
    /// </summary>
    public class RENDATIX_B_Loglog
    {
        /// <summary>
        /// 获得数据列表分页
        /// </summary>
        public string GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total = 0;
            DataTable dt = dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out total);
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }
        
        /// <summary>
        /// Declared after the method but still initialised before the constructor body runs, so dal
        /// is ready whenever GetListByPage is called.
        /// </summary>
        private readonly DAL.RENDATIX_D_Loglog dal = new DAL.RENDATIX_D_Loglog();
        public RENDATIX_B_Loglog()
        { }
    }
}
