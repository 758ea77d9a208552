/*
 * Business layer for phone book entries. The write methods forward to one data-access object,
 * GetListByPage returns a page as {total, rows} JSON, and ImportCous hands a whole table to the
 * data layer.
 */
using System.Data;
using Model;
using Common;//Please add references
namespace BLL
{
    /// <summary>
    /// RENDATIX_D_PhoneBook
    /// </summary>
    public class RENDATIX_B_PhoneBook
    {
        private readonly DAL.RENDATIX_D_PhoneBook dal = new DAL.RENDATIX_D_PhoneBook();
        public RENDATIX_B_PhoneBook()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_PhoneBook model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.RENDATIX_M_PhoneBook model)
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
        /// 获得数据列表分页
        /// </summary>
        public string GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total = 0;
            // total comes back through the out parameter; a reported total of 12 gives a string
            // starting {"total":12,"rows":.
            DataTable dt = dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out total);
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }
        #endregion  BasicMethod
        /// <summary>
        /// Excel导入通讯录
        /// </summary>
        public bool ImportCous(DataTable dt, string serviceID, string selectVal, string userID)
        {
            // dt, serviceID, selectVal and userID are passed through unchanged; dal.ImportCous
            // decides how rows are mapped and saved.
            return dal.ImportCous(dt, serviceID, selectVal, userID);
        }
    }
}
