/*
 * Holds a GhApply record of ID, CustomID, Applicant, ApplicationReason and TimeStr, each a plain
 * field-backed property with no checks.
 */
using System;
namespace Model
{
    /// <summary>
    /// RENDATIX_M_GhApply:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class RENDATIX_M_GhApply
    {
        public RENDATIX_M_GhApply()
        { }
        #region Model
        private string _id = "newid";
        private string _customid;
        private string _applicant;
        private string _applicationreason;
        /// <summary>
        /// Set to DateTime.Now when the instance is built. ID starts as "newid" and the three other
        /// strings start null, and any value a caller assigns replaces these.
        /// </summary>
        private DateTime? _timestr = System.DateTime.Now;
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string CustomID
        {
            set { _customid = value; }
            get { return _customid; }
        }
        public string Applicant
        {
            set { _applicant = value; }
            get { return _applicant; }
        }
        public string ApplicationReason
        {
            set { _applicationreason = value; }
            get { return _applicationreason; }
        }
        public DateTime? TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
        #endregion Model

    }
}
