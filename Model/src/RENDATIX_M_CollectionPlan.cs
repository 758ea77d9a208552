/*
 * Holds one RENDATIX_M_CollectionPlan row as a plain data object: a parent key, a due date, an
 * amount, a percentage and several text fields, each behind a get/set pair that stores and returns
 * the value unchanged. There is no logic beyond the field defaults, which give every new instance
 * the ID "newid" and a TimeStr taken from the clock when it is built.
 */
using System;
namespace Model
{
	/// <summary>
	/// 收款计划表
	/// </summary>
	public class RENDATIX_M_CollectionPlan
	{
        /// <summary>
        /// Every new instance starts with this same string, so any two instances whose ID was never
        /// set carry identical ID values.
        /// </summary>
        private string _id = "newid";
        private string _parentid;
        private DateTime? _duedates;
        /// <summary>
        /// Nullable with no initializer, so an instance whose amount was never set reads null, not
        /// 0.
        /// </summary>
        private decimal? _receivedamount;
        /// <summary>
        /// Kept as text with no parsing or range check, and not derived from receivedAmount;
        /// whatever string is set is returned as is.
        /// </summary>
        private string _percentage;
        private string _serviceid;
        /// <summary>
        /// The initializer reads the local clock once per construction, so TimeStr holds the
        /// creation moment until overwritten; assigning null later leaves it null and does not
        /// restore a time.
        /// </summary>
        private DateTime? _timestr = DateTime.Now;
        private string _state;
        private string _neirong;
        private string _beizhu;
        /// <summary>
        /// These last four text fields have no initializer and start as null.
        /// </summary>
        private string _payment;
        private string _invoice;
        private string _entry;
        private string _approval;
        public RENDATIX_M_CollectionPlan()
		{}
		#region Model
        public string beizhu
        {
            get
            {
                return _beizhu;
            }
            set
            {
                _beizhu = value;
            }
        }
        public string neirong
        {
            get
            {
                return _neirong;
            }
            set
            {
                _neirong = value;
            }
        }
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 父级ID
        /// </summary>
        public string parentID
        {
            set { _parentid = value; }
            get { return _parentid; }
        }
        /// <summary>
        /// 到期日
        /// </summary>
        public DateTime? dueDates
        {
            set { _duedates = value; }
            get { return _duedates; }
        }
        /// <summary>
        /// 回款额
        /// </summary>
        public decimal? receivedAmount
        {
            set { _receivedamount = value; }
            get { return _receivedamount; }
        }
        /// <summary>
        /// 百分比
        /// </summary>
        public string Percentage
        {
            set { _percentage = value; }
            get { return _percentage; }
        }
        /// <summary>
        /// 状态
        /// </summary>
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
        public string Approval
        {
            get
            {
                return _approval;
            }
            set
            {
                _approval = value;
            }
        }
        public string Entry
        {
            get
            {
                return _entry;
            }
            set
            {
                _entry = value;
            }
        }
        public string Invoice
        {
            get
            {
                return _invoice;
            }
            set
            {
                _invoice = value;
            }
        }
        public string Payment
        {
            get
            {
                return _payment;
            }
            set
            {
                _payment = value;
            }
        }

		#endregion Model

	}
}
