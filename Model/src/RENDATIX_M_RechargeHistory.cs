/*
 * Holds one record as get/set properties over private fields, with no validation or computed
 * values. money is a non-nullable decimal, unlike the nullable Money on sibling models. money and
 * approvalTime are spelled with a lowercase first letter, so anything binding by property name
 * sees that spelling. ID and TimeStr get starting values.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    public class RENDATIX_M_RechargeHistory
    {

        /// <summary>
        /// ID
        /// </summary>
        private string _id = "newid";
        /// <summary>
        /// Starts as the literal "newid" for every new instance.
        /// </summary>
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 申请时间
        /// </summary>
        private Nullable<DateTime> _applicationtime;
        public Nullable<DateTime> ApplicationTime
        {
            set { _applicationtime = value; }
            get { return _applicationtime; }
        }
        /// <summary>
        /// 金额
        /// </summary>
        private decimal _money;
        /// <summary>
        /// Because the type is decimal, not decimal?, a new instance reports 0 and cannot represent
        /// a missing amount.
        /// </summary>
        public decimal money
        {
            set { _money = value; }
            get { return _money; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        private string _beizhu;
        /// <summary>
        /// Beizhu and Remarks are separate fields; setting one leaves the other unchanged.
        /// </summary>
        public string Beizhu
        {
            set { _beizhu = value; }
            get { return _beizhu; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        private string _remarks;
        public string Remarks
        {
            set { _remarks = value; }
            get { return _remarks; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        private string _state;
        /// <summary>
        /// State, Payment and Invoice are free text with no defaults or allowed-value checks.
        /// </summary>
        public string State
        {
            set { _state = value; }
            get { return _state; }
        }
        /// <summary>
        /// 付款情况
        /// </summary>
        private string _payment;
        public string Payment
        {
            set { _payment = value; }
            get { return _payment; }
        }

        /// <summary>
        /// 发票情况
        /// </summary>
        private string _invoice;
        public string Invoice
        {
            set { _invoice = value; }
            get { return _invoice; }
        }
        /// <summary>
        /// 录入人
        /// </summary>
        private string _entry;
        public string Entry
        {
            set { _entry = value; }
            get { return _entry; }
        }
        /// <summary>
        /// 审批人
        /// </summary>
        private string _approval;
        public string Approval
        {
            set { _approval = value; }
            get { return _approval; }
        }
        /// <summary>
        /// 审批时间
        /// </summary>
        private Nullable<DateTime> _approvaltime;
        /// <summary>
        /// Lowercase-first name, unlike the ApprovalTime property on
        /// RENDATIX_M_FunctionApplication; the value stays null until set.
        /// </summary>
        public Nullable<DateTime> approvalTime
        {
            set { _approvaltime = value; }
            get { return _approvaltime; }
        }
        /// <summary>
        /// 服务器ID
        /// </summary>
        private string _serviceid;
        public string ServiceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }
        /// <summary>
        /// 创建记录时间
        /// </summary>
        private Nullable<DateTime> _timestr=DateTime.Now;
        /// <summary>
        /// Initialized from the local clock when the object is created.
        /// </summary>
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
    }
}
