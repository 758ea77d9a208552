/*
 * Holds one record as get/set properties over private fields, several of them nullable so that
 * "not set" differs from zero. Nothing is derived or validated: each value is stored exactly as
 * passed in. Only ID and TimeStr receive starting values.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    public class RENDATIX_M_FunctionApplication
    {
        /// <summary>
        /// A new instance carries the literal "newid" until a caller assigns a real ID.
        /// </summary>
        private string _id = "newid";
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        private string _modularid;
        public string ModularID
        {
            set { _modularid = value; }
            get { return _modularid; }
        }
        /// <summary>
        /// Money is stored as given; nothing here computes it from UnitPrice or Long, so callers
        /// must keep those consistent themselves.
        /// </summary>
        private Nullable<decimal> _money;
        public Nullable<decimal> Money
        {
            set { _money = value; }
            get { return _money; }
        }
        private Nullable<decimal> _unitprice;
        public Nullable<decimal> UnitPrice
        {
            set { _unitprice = value; }
            get { return _unitprice; }
        }
        /// <summary>
        /// Despite its name, Long is an int? (System.Int32), not System.Int64; null means no value
        /// was given.
        /// </summary>
        private Nullable<int> _long;
        public Nullable<int> Long
        {
            set { _long = value; }
            get { return _long; }
        }

        private string _entry;
        public string Entry
        {
            set { _entry = value; }
            get { return _entry; }
        }
        private string _beizhu;
        public string Beizhu
        {
            set { _beizhu = value; }
            get { return _beizhu; }
        }
        private Nullable<DateTime> _applicationtime;
        public Nullable<DateTime> ApplicationTime
        {
            set { _applicationtime = value; }
            get { return _applicationtime; }
        }
        private string _approval;
        public string Approval
        {
            set { _approval = value; }
            get { return _approval; }
        }
        private string _remarks;
        public string Remarks
        {
            set { _remarks = value; }
            get { return _remarks; }
        }
        /// <summary>
        /// ApprovalTime stays null until a caller sets it; it is not filled in when State or
        /// Approval change.
        /// </summary>
        private Nullable<DateTime> _approvaltime;
        public Nullable<DateTime> ApprovalTime
        {
            set { _approvaltime = value; }
            get { return _approvaltime; }
        }
        /// <summary>
        /// State is free text with no default; the setter accepts any string, including null.
        /// </summary>
        private string _state;
        public string State
        {
            set { _state = value; }
            get { return _state; }
        }
        private string _serviceid;
        public string ServiceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }
        /// <summary>
        /// The initializer reads the local clock when the instance is constructed, so TimeStr holds
        /// creation time unless overwritten.
        /// </summary>
        private Nullable<DateTime> _timestr = DateTime.Now;
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
    }
}
