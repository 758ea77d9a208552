/*
 * Holds one record as get/set properties over private backing fields, with no validation and no
 * field derived from another.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    public class RENDATIX_M_DevelopmentPlan
    {


        /// <summary>
        /// The literal "newid" is the starting value for every instance, not a unique key.
        /// </summary>
        private string _id = "newid";
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        private string _jihuaneirong;
        public string JiHuaNeiRong
        {
            set { _jihuaneirong = value; }
            get { return _jihuaneirong; }
        }
        private Nullable<DateTime> _jihuashijian;
        public Nullable<DateTime> JiHuaShiJian
        {
            set { _jihuashijian = value; }
            get { return _jihuashijian; }
        }
        private string _jihuaname;
        public string JiHuaName
        {
            set { _jihuaname = value; }
            get { return _jihuaname; }
        }
        /// <summary>
        /// JiHuiBianHao also appears on RENDATIX_M_SalesOpportunities, but nothing here ties the
        /// two together or checks the value.
        /// </summary>
        private string _jihuibianhao;
        public string JiHuiBianHao
        {
            set { _jihuibianhao = value; }
            get { return _jihuibianhao; }
        }
        private string _jihuazhuangtai;
        public string JiHuaZhuangTai
        {
            set { _jihuazhuangtai = value; }
            get { return _jihuazhuangtai; }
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
        /// DateTime? is the same type as Nullable&lt;DateTime&gt; used elsewhere; with no
        /// initializer it stays null until set.
        /// </summary>
        private DateTime? _timestr;
        public DateTime? TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
    }
}
