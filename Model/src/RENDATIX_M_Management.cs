/*
 * Holds one RENDATIX_M_Management customer record as a plain data object: identifying and
 * classifying text, contact details, ownership and sharing fields, and the common GongSiID,
 * ServiceID and TimeStr fields, each behind a get/set pair with no checks. Bid, Sex and Beizhu are
 * declared before the constructor, outside the Model region, but they behave like the others. Only
 * ID has a default ("newid"), and TimeStr starts null. No property depends on another, so they can
 * be set in any order.
 */
using System;

namespace Model
{
    public class RENDATIX_M_Management
    {
        /// <summary>
        /// Shared by every new instance until a caller assigns a value, so unsaved records have
        /// identical IDs.
        /// </summary>
        private string _id = "newid";
        private string _kehubianhao;
        private string _kehudengji;
        private string _kehulaiyuan;
        private string _kehumingcheng;
        private string _kehudizhi;
        private string _kehuquyu;
        private string _kehujingli;
        private string _kehuyouxianji;
        private string _dianhualeixing;
        private string _dianhuahaoma;
        private string _chuanzhen;
        private string _youbian;
        private string _qq;
        private string _msn;
        private string _youxiang;
        private string _zhuangtai;
        private string _kehuxinyudu;
        /// <summary>
        /// A single string, not a collection; any list of people is kept in whatever text form
        /// callers write, with no splitting done here.
        /// </summary>
        private string _gongxiangrenyuan;
        private string _chuangjianren;
        private string _kehusuoshu;
        private string _gongsiid;
        private string _serviceid;
        /// <summary>
        /// No DateTime.Now initializer, so unlike RENDATIX_M_Services this timestamp is null on a
        /// new instance until set.
        /// </summary>
        private DateTime? _timestr;
        /// <summary>
        /// Plain text rather than a RENDATIX_M_Contact reference, so changing a RENDATIX_M_Contact
        /// object does not change this value.
        /// </summary>
        private string _contact;
        private string _Sex;
        private string _Beizhu;
        /// <summary>
        /// Like Sex and Beizhu, a bare string field with no initializer, so it starts null.
        /// </summary>
        private string _Bid;
        public string Bid
        {
            get { return _Bid; }
            set { _Bid = value; }
        }
        public string Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
        }
        public string Beizhu
        {
            get { return _Beizhu; }
            set { _Beizhu = value; }
        }
        /// <summary>
        /// Empty, so each field ends up with only its initializer: "newid" for ID and null for all
        /// the rest.
        /// </summary>
        public RENDATIX_M_Management()
        { }
        #region Model
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 客户编号
        /// </summary>
        public string KeHuBianHao
        {
            set { _kehubianhao = value; }
            get { return _kehubianhao; }
        }
        /// <summary>
        /// 客户等级
        /// </summary>
        public string KeHuDengJi
        {
            set { _kehudengji = value; }
            get { return _kehudengji; }
        }
        /// <summary>
        /// 客户来源
        /// </summary>
        public string KeHuLaiYuan
        {
            set { _kehulaiyuan = value; }
            get { return _kehulaiyuan; }
        }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string KeHuMingCheng
        {
            set { _kehumingcheng = value; }
            get { return _kehumingcheng; }
        }
        /// <summary>
        /// 客户地址
        /// </summary>
        public string KeHuDiZhi
        {
            set { _kehudizhi = value; }
            get { return _kehudizhi; }
        }
        /// <summary>
        /// 客户地区
        /// </summary>
        public string KeHuQuYu
        {
            set { _kehuquyu = value; }
            get { return _kehuquyu; }
        }
        /// <summary>
        /// 客户经理
        /// </summary>
        public string KeHuJingLi
        {
            set { _kehujingli = value; }
            get { return _kehujingli; }
        }
        /// <summary>
        /// 客户优先级
        /// </summary>
        public string KeHuYouXianJi
        {
            set { _kehuyouxianji = value; }
            get { return _kehuyouxianji; }
        }
        /// <summary>
        /// 电话类型
        /// </summary>
        public string DianHuaLeiXing
        {
            set { _dianhualeixing = value; }
            get { return _dianhualeixing; }
        }
        /// <summary>
        /// 电话号码
        /// </summary>
        public string DianHuaHaoMa
        {
            set { _dianhuahaoma = value; }
            get { return _dianhuahaoma; }
        }
        /// <summary>
        /// 传真
        /// </summary>
        public string ChuanZhen
        {
            set { _chuanzhen = value; }
            get { return _chuanzhen; }
        }
        /// <summary>
        /// 邮编
        /// </summary>
        public string YouBian
        {
            set { _youbian = value; }
            get { return _youbian; }
        }
        /// <summary>
        /// QQ
        /// </summary>
        public string QQ
        {
            set { _qq = value; }
            get { return _qq; }
        }
        /// <summary>
        /// MSN
        /// </summary>
        public string MSN
        {
            set { _msn = value; }
            get { return _msn; }
        }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string YouXiang
        {
            set { _youxiang = value; }
            get { return _youxiang; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public string ZhuangTai
        {
            set { _zhuangtai = value; }
            get { return _zhuangtai; }
        }
        /// <summary>
        /// 客户信誉度
        /// </summary>
        public string KeHuXinYuDu
        {
            set { _kehuxinyudu = value; }
            get { return _kehuxinyudu; }
        }
        /// <summary>
        /// 共享人员
        /// </summary>
        public string GongXiangRenYuan
        {
            // Stored and returned verbatim; reading it has no effect on KeHuSuoShu or
            // ChuangJianRen.
            set { _gongxiangrenyuan = value; }
            get { return _gongxiangrenyuan; }
        }
        /// <summary>
        /// 创建人
        /// </summary>
        public string ChuangJianRen
        {
            set { _chuangjianren = value; }
            get { return _chuangjianren; }
        }
        /// <summary>
        /// 客户所属
        /// </summary>
        public string KeHuSuoShu
        {
            set { _kehusuoshu = value; }
            get { return _kehusuoshu; }
        }
        public string GongSiID
        {
            set { _gongsiid = value; }
            get { return _gongsiid; }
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
        public string Contact
        {
            set { _contact = value; }
            get { return _contact; }
        }
        #endregion Model

    }
}
