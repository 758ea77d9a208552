/*
 * Holds one record as get/set properties over private fields and is marked [Serializable]. Counts
 * and times are stored as strings, so any parsing or format checks happen outside this class. ID,
 * TimeStr and Setting get starting values; the rest start null.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    [Serializable]
    public class RENDATIX_M_KaoQinSheZhi
    {

        private string _id = "newid";
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// KaoQinCiShu is held as text, not a number; any string is accepted.
        /// </summary>
        private string _kaoqincishu;
        public string KaoQinCiShu
        {
            set { _kaoqincishu = value; }
            get { return _kaoqincishu; }
        }
        /// <summary>
        /// The four KaoQinShiJian values are independent strings with no format, order or count
        /// check against KaoQinCiShu.
        /// </summary>
        private string _kaoqinshijian1;
        public string KaoQinShiJian1
        {
            set { _kaoqinshijian1 = value; }
            get { return _kaoqinshijian1; }
        }
        private string _kaoqinshijian2;
        public string KaoQinShiJian2
        {
            set { _kaoqinshijian2 = value; }
            get { return _kaoqinshijian2; }
        }
        private string _kaoqinshijian3;
        public string KaoQinShiJian3
        {
            set { _kaoqinshijian3 = value; }
            get { return _kaoqinshijian3; }
        }
        private string _kaoqinshijian4;
        public string KaoQinShiJian4
        {
            set { _kaoqinshijian4 = value; }
            get { return _kaoqinshijian4; }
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
        /// Initialized from the local clock when the object is constructed.
        /// </summary>
        private Nullable<DateTime> _timestr = DateTime.Now;
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
        /// <summary>
        /// Setting starts at 2 for every new instance; any int or null may be assigned.
        /// </summary>
        private Nullable<int> _setting = 2;
        public Nullable<int> Setting
        {
            set { _setting = value; }
            get { return _setting; }
        }
    }
}
