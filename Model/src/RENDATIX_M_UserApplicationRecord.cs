/*
 * Holds one application record as a serializable entity: a number, a money amount and a unit
 * price, an integer Long, Entry and Beizhu strings, application and approval times, the approver,
 * remarks, state, a service ID and a creation stamp. Every property reads and writes its own field
 * with no checks.
 */
using System;
namespace Model
{
    /// <summary>
    /// RENDATIX_M_UserApplicationRecord:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class RENDATIX_M_UserApplicationRecord
    {
        public RENDATIX_M_UserApplicationRecord()
        { }
        #region Model
        private string _id = "newid";
        private string _number;
        /// <summary>
        /// Money, Unitprice and Long are stored separately, and nothing derives one from the
        /// others. Setting Unitprice 5 and Long 12 leaves Money null until a caller assigns it.
        /// </summary>
        private decimal? _money;
        private decimal? _unitprice;
        /// <summary>
        /// Declared int?, so it holds values up to int.MaxValue and starts null.
        /// </summary>
        private int? _long;
        private string _entry;
        private string _beizhu;
        /// <summary>
        /// ApplicationTime and ApprovalTime start null, unlike TimeStr, which is set to
        /// DateTime.Now at construction. Nothing requires the approval time to come after the
        /// application time.
        /// </summary>
        private DateTime? _applicationtime;
        private string _approval;
        private string _remarks;
        private DateTime? _approvaltime;
        private string _state;
        private string _serviceid;
        private DateTime? _timestr = System.DateTime.Now;
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Number
        {
            set { _number = value; }
            get { return _number; }
        }
        public decimal? Money
        {
            set { _money = value; }
            get { return _money; }
        }
        public decimal? Unitprice
        {
            set { _unitprice = value; }
            get { return _unitprice; }
        }
        public int? Long
        {
            set { _long = value; }
            get { return _long; }
        }
        public string Entry
        {
            set { _entry = value; }
            get { return _entry; }
        }
        public string Beizhu
        {
            set { _beizhu = value; }
            get { return _beizhu; }
        }
        public DateTime? ApplicationTime
        {
            set { _applicationtime = value; }
            get { return _applicationtime; }
        }
        public string Approval
        {
            set { _approval = value; }
            get { return _approval; }
        }
        public string Remarks
        {
            set { _remarks = value; }
            get { return _remarks; }
        }
        public DateTime? ApprovalTime
        {
            set { _approvaltime = value; }
            get { return _approvaltime; }
        }
        public string State
        {
            set { _state = value; }
            get { return _state; }
        }
        public string ServiceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }
        public DateTime? TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
        #endregion Model

    }
}
