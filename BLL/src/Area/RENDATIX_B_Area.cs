/*
 * Business layer for areas that forwards each call to one shared data-access object. Results come
 * back as JSON strings: the paging method wraps the rows and a total in a {"total":n,"rows":[...]}
 * envelope, while the name and ID lookups return the data layer's strings unchanged.
 */
using System.Data;
using Common;
using DAL.Area;
namespace BLL.Area
{
    public class  RENDATIX_B_Area
    {
        private readonly RENDATIX_D_Area dal = new RENDATIX_D_Area();
    
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <returns></returns>
        public string GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // The data layer's out parameter sets this value, and the envelope reports it as
            // total, so it can differ from the number of rows serialized.
            int totalCout=0;
           
              DataTable dt= dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out totalCout);
              return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt)+ "}";
        }

       
        /// <summary>
        /// 下拉单列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public string GetList(string strWhere, string id)
        {
            DataTable dt= dal.GetList(strWhere, id);
            return JsonHelper.DataTableToJson(dt);
        }
        /// <summary>
        /// 得到地区名字
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
       public string GetAreaName(string id)
       {
           return dal.GetAreaName(id);

       }

       /// <summary>
       /// 根据地名得到地区编码
       /// </summary>
       /// <param name="name"></param>
       /// <returns></returns>
       public string GetAreaID(string name)
       {
           return dal.GetAreaID(name);
       
       }
    }
}
