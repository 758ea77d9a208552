/*
 * Holds one record as get/set properties over private fields. Count, amount and price are
 * nullable, so unset differs from zero, and none is derived from another. ID and TimeStr get
 * starting values.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    public class RENDATIX_M_SMSApplicationRecord
    {
        private string _id = "newid";
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        private string _serviceid;
        public string ServiceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }
        private Nullable<DateTime> _applicationtime;
        public Nullable<DateTime> ApplicationTime
        {
            set { _applicationtime = value; }
            get { return _applicationtime; }
        }
        private string _remarks;
        public string Remarks
        {
            set { _remarks = value; }
            get { return _remarks; }
        }
        private string _state;
        public string State
        {
            set { _state = value; }
            get { return _state; }
        }
        private string _entry;
        public string Entry
        {
            set { _entry = value; }
            get { return _entry; }
        }
        /// <summary>
        /// Number is int?; no range check, so zero or negative values are stored as given.
        /// </summary>
        private Nullable<int> _number;
        public Nullable<int> Number
        {
            set { _number = value; }
            get { return _number; }
        }
        /// <summary>
        /// Money is not computed from Number and Unitprice; callers must keep them consistent
        /// themselves.
        /// </summary>
        private Nullable<decimal> _money;
        public Nullable<decimal> Money
        {
            set { _money = value; }
            get { return _money; }
        }
        /// <summary>
        /// Spelled Unitprice here, whereas RENDATIX_M_FunctionApplication uses UnitPrice, so
        /// name-based mapping must use each spelling as it stands.
        /// </summary>
        private Nullable<decimal> _unitprice;
        public Nullable<decimal> Unitprice
        {
            set { _unitprice = value; }
            get { return _unitprice; }
        }
        /// <summary>
        /// Set to the local construction time.
        /// </summary>
        private Nullable<DateTime> _timestr=DateTime.Now;
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
    }
}
