/*
 * Holds one record as mutable properties over private backing fields; the setters do no validation
 * and nothing is computed, so every value comes back exactly as it was set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    public class RENDATIX_M_AssignSalesOpportunities
    {


        /// <summary>
        /// ID starts as the literal text "newid", not a generated identifier, so every new instance
        /// carries that same string until a caller assigns one.
        /// </summary>
        private string _id = "newid";
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        private string _zhipainame;
        public string ZhiPaiName
        {
            set { _zhipainame = value; }
            get { return _zhipainame; }
        }
        private Nullable<DateTime> _zhipaishijian;
        public Nullable<DateTime> ZhiPaiShiJian
        {
            set { _zhipaishijian = value; }
            get { return _zhipaishijian; }
        }
        private string _zhipairenyuan;
        public string ZhiPaiRenYuan
        {
            set { _zhipairenyuan = value; }
            get { return _zhipairenyuan; }
        }
        private string _gongsiid;
        public string GongSiID
        {
            set { _gongsiid = value; }
            get { return _gongsiid; }
        }
        private string _serviceid;
        public string ServiceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }
        /// <summary>
        /// TimeStr has no initializer here, unlike several sibling models, so it stays null until a
        /// caller sets it.
        /// </summary>
        private Nullable<DateTime> _timestr;
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }

    }
}
