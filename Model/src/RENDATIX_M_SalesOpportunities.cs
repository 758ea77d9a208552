/*
 * Holds one record as get/set properties over private fields, more of them than any sibling model,
 * with no validation and no links between fields. Status, stage, grade and similar fields are free
 * text, so the allowed values live in calling code. Only ID and Expectedamount get starting
 * values, so TimeStr, ChuangJianRiQi and Updatetime all start null and are never refreshed
 * automatically.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    public class RENDATIX_M_SalesOpportunities
    {
        /// <summary>
        /// Every new instance starts with the literal "newid".
        /// </summary>
        private string _id = "newid";
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        private string _jihuibianhao;
        public string JiHuiBianHao
        {
            set { _jihuibianhao = value; }
            get { return _jihuibianhao; }
        }
        private string _jihuileixing;
        public string JiHuiLeiXing
        {
            set { _jihuileixing = value; }
            get { return _jihuileixing; }
        }
        private string _xiaoshourenyuan;
        public string XiaoShouRenYuan
        {
            set { _xiaoshourenyuan = value; }
            get { return _xiaoshourenyuan; }
        }
        private string _kehumingcheng;
        public string KeHuMingCheng
        {
            set { _kehumingcheng = value; }
            get { return _kehumingcheng; }
        }

        private string _kehuid;
        /// <summary>
        /// KeHuID and KeHuMingCheng are stored separately; changing one does not update the other.
        /// </summary>
        public string KeHuID
        {
            set { _kehuid = value; }
            get { return _kehuid; }
        }
        private string _jihuidengji;
        public string JiHuiDengJi
        {
            set { _jihuidengji = value; }
            get { return _jihuidengji; }
        }
        private string _jihuijieduan;
        public string JiHuiJieDuan
        {
            set { _jihuijieduan = value; }
            get { return _jihuijieduan; }
        }
        private string _jihuizhuangtai;
        public string JiHuiZhuangTai
        {
            set { _jihuizhuangtai = value; }
            get { return _jihuizhuangtai; }
        }
        private string _jihuilaiyuan;
        public string JiHuiLaiYuan
        {
            set { _jihuilaiyuan = value; }
            get { return _jihuilaiyuan; }
        }
        private string _lianxiren;
        public string LianXiRen
        {
            set { _lianxiren = value; }
            get { return _lianxiren; }
        }
        private string _lianxidianhua;
        public string LianXiDianHua
        {
            set { _lianxidianhua = value; }
            get { return _lianxidianhua; }
        }
        private string _chuangjianren;
        public string ChuangJianRen
        {
            set { _chuangjianren = value; }
            get { return _chuangjianren; }
        }
        private Nullable<DateTime> _chuangjianriqi;
        /// <summary>
        /// ChuangJianRiQi and TimeStr are independent; neither is filled in when the object is
        /// created.
        /// </summary>
        public Nullable<DateTime> ChuangJianRiQi
        {
            set { _chuangjianriqi = value; }
            get { return _chuangjianriqi; }
        }
        private string _jihuimiaoshu;
        public string JiHuiMiaoShu
        {
            set { _jihuimiaoshu = value; }
            get { return _jihuimiaoshu; }
        }
        private Nullable<int> _chenggonglv;
        /// <summary>
        /// ChengGongLv is int? with no range check, so values outside any expected scale are stored
        /// unchanged.
        /// </summary>
        public Nullable<int> ChengGongLv
        {
            set { _chenggonglv = value; }
            get { return _chenggonglv; }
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
        private Nullable<DateTime> _timestr;
        /// <summary>
        /// Unlike most sibling models, TimeStr has no DateTime.Now initializer, so it stays null
        /// until set.
        /// </summary>
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }

        private string _zhipairen;
        public string ZhiPaiRen
        {
            set { _zhipairen = value; }
            get { return _zhipairen; }
        }
        /// <summary>
        /// 半成功，成功，失败
        /// </summary>
        private string _zhuangtai;
        /// <summary>
        /// The setter accepts any string, including null and values outside the set listed above.
        /// </summary>
        public string ZhuangTai
        {
            set { _zhuangtai = value; }
            get { return _zhuangtai; }
        }
        /// <summary>
        /// 跟踪情况
        /// </summary>
        private string _zhuangtaijihua;
        public string ZhuangTaiJiHua
        {
            set { _zhuangtaijihua = value; }
            get { return _zhuangtaijihua; }
        }
        private string _remarks;
        public string Remarks
        {
            set { _remarks = value; }
            get { return _remarks; }
        }
        private Nullable<DateTime> _updatetime;
        /// <summary>
        /// Updatetime is not updated when other properties change; callers must set it themselves.
        /// </summary>
        public Nullable<DateTime> Updatetime
        {
            set { _updatetime = value; }
            get { return _updatetime; }
        }
        private Nullable<decimal> _expectedamount=0;
        /// <summary>
        /// Starts at 0 rather than null, so an untouched instance reports zero; null can still be
        /// assigned.
        /// </summary>
        public Nullable<decimal> Expectedamount
        {
            set { _expectedamount = value; }
            get { return _expectedamount; }
        }
    }
}
