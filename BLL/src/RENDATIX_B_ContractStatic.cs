/*
 * Turns a period type into one of three data-layer queries that share the same filter, and returns
 * the resulting table as JSON under a rows key.
 */
using System.Data;
using Common;
using Model;
using DAL;
namespace BLL
{
    public class RENDATIX_B_ContractStatic
    {
        private readonly DAL.RENDATIX_D_ContractStatic dal = new DAL.RENDATIX_D_ContractStatic();
        public RENDATIX_B_ContractStatic()
        { }
        #region
        /// <summary>
        /// 根据时间查询
        /// </summary>
        public string selectHTTime(string strWhere, string type)
        {
            DataTable dt = new DataTable();
            // The type is compared exactly and case-sensitively ("Quarter" is capitalised, the
            // others are not); any other value leaves dt as the empty table created above, so an
            // empty rows result comes back.
            if (type == "month")
            {
                dt = dal.SelectHTAllTime(strWhere);
            }
            if (type == "year")
            {
                dt = dal.SelectHTAllYears(strWhere);
            }
            if (type == "Quarter")
            {
                dt = dal.SelectHTAllQuarter(strWhere);
            }

            return "{\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
          
        }

        #endregion  ExtensionMethod
    }
}
