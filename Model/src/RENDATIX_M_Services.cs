/*
 * Holds one RENDATIX_M_Services request as a plain data object: identifying text, classification
 * fields, a request date, customer and contact details, who handles it, its status, description,
 * lists, solution, result and a satisfaction value. Both QingQiuRiQi and TimeStr are filled from
 * the clock at construction, ID starts as "newid", and every other field starts null. The
 * properties only store and return values, and no property affects another.
 */
using System;

namespace Model
{
    public class RENDATIX_M_Services
    {
        /// <summary>
        /// Holds the literal "newid" until a caller assigns a real key.
        /// </summary>
        private string _id = "newid";
        private string _fuwubianhao;
        private string _gaiyao;
        private string _fuwuqingqiu;
        private string _fuwuleixing;
        private string _wentileixing;
        private string _jinjichengdu;
        /// <summary>
        /// This initializer and the one on _timestr each read the clock on their own, in
        /// declaration order, so the two values can differ slightly on the same instance.
        /// </summary>
        private DateTime? _qingqiuriqi = DateTime.Now;
        private string _wentilaiyuan;
        /// <summary>
        /// Customer and contact details are copied in as text, not linked to RENDATIX_M_Management
        /// or RENDATIX_M_Contact objects, so later changes to those objects do not show up here.
        /// </summary>
        private string _kehumingcheng;
        private string _lianxiren;
        private string _lianxidianhua;
        private string _lianxiyouxiang;
        private string _lianxidizhi;
        private string _shouliren;
        /// <summary>
        /// Free text with no allowed set of values; any string is accepted and returned unchanged.
        /// </summary>
        private string _chulizhuangtai;
        private string _wentimiaoshu;
        /// <summary>
        /// Each list is a single string, not a collection; no splitting or joining happens in this
        /// class.
        /// </summary>
        private string _chanpinliebiao;
        private string _yuangongliebiao;
        private string _jiejuefanan;
        private string _chulijieguo;
        private string _gongsiid;
        private string _serviceid;
        /// <summary>
        /// Stamped at construction like _qingqiuriqi; setting either one to null later leaves it
        /// null.
        /// </summary>
        private DateTime? _timestr = DateTime.Now;
        private string _manyidu;//客户满意度

        /// <summary>
        /// Empty, so only the field initializers run: "newid" for ID, the current time for the two
        /// dates, and null for the rest.
        /// </summary>
        public RENDATIX_M_Services()
        { }
        #region Model
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 服务编号
        /// </summary>
        public string FuWuBianHao
        {
            set { _fuwubianhao = value; }
            get { return _fuwubianhao; }
        }
        /// <summary>
        /// 概要
        /// </summary>
        public string GaiYao
        {
            set { _gaiyao = value; }
            get { return _gaiyao; }
        }
        /// <summary>
        /// 服务请求
        /// </summary>
        public string FuWuQingQiu
        {
            set { _fuwuqingqiu = value; }
            get { return _fuwuqingqiu; }
        }
        /// <summary>
        /// 服务类型
        /// </summary>
        public string FuWuLeiXing
        {
            set { _fuwuleixing = value; }
            get { return _fuwuleixing; }
        }
        /// <summary>
        /// 问题类型
        /// </summary>
        public string WenTiLeiXing
        {
            set { _wentileixing = value; }
            get { return _wentileixing; }
        }
        /// <summary>
        /// 紧急程度
        /// </summary>
        public string JinJiChengDu
        {
            set { _jinjichengdu = value; }
            get { return _jinjichengdu; }
        }
        /// <summary>
        /// 请求日期
        /// </summary>
        public DateTime? QingQiuRiQi
        {
            set { _qingqiuriqi = value; }
            get { return _qingqiuriqi; }
        }
        /// <summary>
        /// 问题来源
        /// </summary>
        public string WenTiLaiYuan
        {
            set { _wentilaiyuan = value; }
            get { return _wentilaiyuan; }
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
        /// 联系人
        /// </summary>
        public string LianXiRen
        {
            set { _lianxiren = value; }
            get { return _lianxiren; }
        }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string LianXiDianHua
        {
            set { _lianxidianhua = value; }
            get { return _lianxidianhua; }
        }
        /// <summary>
        /// 联系邮箱
        /// </summary>
        public string LianXiYouXiang
        {
            set { _lianxiyouxiang = value; }
            get { return _lianxiyouxiang; }
        }
        /// <summary>
        /// 联系地址
        /// </summary>
        public string LianXiDiZhi
        {
            set { _lianxidizhi = value; }
            get { return _lianxidizhi; }
        }
        /// <summary>
        /// 受理人
        /// </summary>
        public string ShouLiRen
        {
            set { _shouliren = value; }
            get { return _shouliren; }
        }
        /// <summary>
        /// 处理状态
        /// </summary>
        public string ChuLiZhuangTai
        {
            set { _chulizhuangtai = value; }
            get { return _chulizhuangtai; }
        }
        /// <summary>
        /// 问题描述
        /// </summary>
        public string WenTiMiaoShu
        {
            set { _wentimiaoshu = value; }
            get { return _wentimiaoshu; }
        }
        /// <summary>
        /// 产品列表
        /// </summary>
        public string ChanPinLieBiao
        {
            set { _chanpinliebiao = value; }
            get { return _chanpinliebiao; }
        }
        /// <summary>
        /// 员工列表
        /// </summary>
        public string YuanGongLieBiao
        {
            set { _yuangongliebiao = value; }
            get { return _yuangongliebiao; }
        }
        /// <summary>
        /// 解决方案
        /// </summary>
        public string JieJueFanAn
        {
            set { _jiejuefanan = value; }
            get { return _jiejuefanan; }
        }
        /// <summary>
        /// 处理结果
        /// </summary>
        public string ChuLiJieGuo
        {
            set { _chulijieguo = value; }
            get { return _chulijieguo; }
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
        /// <summary>
        /// 客户满意度
        /// </summary>
        public string Manyidu
        {
            get { return _manyidu; }
            set { _manyidu = value; }
        }

        #endregion Model

    }
}
