/*
 * Business layer for user accounts. Most methods pass to RENDATIX_D_User and return its string or
 * boolean reply unchanged. The paged queries wrap a DataTable and the data layer's out count as
 * {"total":n,"rows":[...]} JSON. getUser returns rows with no total, and GetBinding returns the
 * JSON helper's output on its own. reset creates the new password in this layer by encrypting a
 * fixed default value with Common.DESEncrypt before passing it on.
 */
using System.Data;
using System.Dynamic;
using Model.common;
using Common;

namespace BLL.system
{
    public class RENDATIX_B_User
    {
        private readonly DAL.system.RENDATIX_D_User dal = new DAL.system.RENDATIX_D_User();
        public string getUser2Json(string strWhere, string orderby, int startIndex, int endIndex,string sqlwhere)
        {
            int recordCount = 0;
            // sqlwhere is a second filter passed after the out count, separate from strWhere.
            DataTable dt = dal.loadUser(strWhere, orderby, startIndex, endIndex, out recordCount,sqlwhere);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }

        public string editUser(RENDATIX_M_UserInfo u)
        {
            return dal.editUser(u);
        }

        public string addUser(RENDATIX_M_UserInfo u)
        {
            return dal.addUser(u);
        }
        public bool  CheckUser(string name)
        {
            return dal.CheckUser(name);
        }
        public string reset(string id)
        {
            // The password is encrypted here, so the data layer receives only the encrypted form.
            // Every reset sets the same value.
            string newPwd =Common.DESEncrypt.Encrypt("123456");
            return dal.reset(id,newPwd);
        }
        public bool CheckEmail(string name, string email)
        {
            return dal.CheckEmail(name, email);
        }
        public bool CheckPhone(string name, string Phone)
        {
            return dal.CheckPhone(name, Phone);
        }
        public bool ResetPwd(string name, string pwd)
        {
            // pwd is passed on as given. Unlike reset, this method does not encrypt it first.
            return dal.ResetPwd(name, pwd);
        }
        public string GetAddUserMoneyLog(string strWhere, string orderby, int startIndex, int endIndex, string @where)
        {
            int recordCount = 0;
            // @where is the verbatim form of a parameter named where, passed to the data layer
            // after the out count.
            DataTable dt = dal.GetAddUserMoneyLog(strWhere, orderby, startIndex, endIndex, out recordCount,@where);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }
        public string User_Money(string strWhere,string orderby,int startIndex,int endIndex)
        {

            int recordCount = 0;
            DataTable dt = dal.User_Money(strWhere, orderby, startIndex, endIndex,out recordCount);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        
        }
        public string User_Money(string strWhere, string orderby, int startIndex, int endIndex,string key)
        {

            int recordCount = 0;
            // Same as the four-argument overload, but key is passed to the data layer after the
            // out count.
            DataTable dt = dal.User_Money(strWhere, orderby, startIndex, endIndex, out recordCount,key);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";

        }
        public string getUser(string name)
        {
            DataTable newDt = dal.loadUser(name);
            // Only a rows array is returned, with no total.
            return "{\"rows\":" + Common.JsonHelper.DataTableToJson(newDt) + "}";
        }
        public bool ImportAll(string serverID, string v, string ids, string userID)
        {
            return dal.ImportAll(serverID, v, ids, userID);
        }
        public string DelUser(string id)
        {
            return dal.DelUser(id);
        }
        public string DelsUser(string ids)
        {
            // ids arrives as one string for a batch delete, and the data layer does the splitting.
            return dal.DelsUser(ids);
        }
        public string bindPhone(string bindUserId, string phone, string bindflag, string serviceid)
        {
            return dal.bindPhone(bindUserId, phone, bindflag, serviceid);
        }
        public string unbindPhone(string oldUserId, string oldPwd, string oldPhone, string bindflag)
        {
            return dal.unbindPhone(oldUserId, oldPwd, oldPhone, bindflag);
        }
        public string GetBinding(string user)
        {
            DataTable dt = dal.GetBinding(user);
            // Returns the helper's output directly, with no total/rows wrapper, unlike the other
            // queries in this class.
            return Common.JsonHelper.DataTableToJson(dt);
        }
    }
}
