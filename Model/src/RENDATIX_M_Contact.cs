/*
 * Holds one RENDATIX_M_Contact record as a plain data object: a set of descriptive text fields, a
 * birth date, a customer key, a GongSiID and a ServiceID, all behind get/set pairs with no checks
 * or conversion. Apart from ID, which starts as "newid", every field begins null, including both
 * dates, because the empty constructor adds nothing to the initializers. No property reads or
 * changes any other property, so values can be set in any order.
 */
using System;
namespace Model
{
	/// <summary>
	/// 联系人表
	/// </summary>
	public class RENDATIX_M_Contact
	{
        /// <summary>
        /// Each new contact gets this same string, so instances whose ID was never set share one ID
        /// value.
        /// </summary>
        private string _id = "newid";
        private string _lianxirenbianhao;
        private string _lianxirenmingcheng;
        private string _yingwenmingcheng;
        private string _zhuangtai;
        private string _xingbie;
        private string _zhiwei;
        private string _juecedengji;
        private string _hunfou;
        /// <summary>
        /// Type and number are two separate strings, so a contact holds exactly one number together
        /// with its type; nothing checks that the type matches the number.
        /// </summary>
        private string _dianhualeixing;
        private string _dianhuahaoma;
        /// <summary>
        /// Nullable with no default, so an unknown birth date stays null rather than becoming
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _chushengriqi;
        private string _chuanzhen;
        private string _qq;
        private string _msn;
        /// <summary>
        /// Stored as given; no format check is made on the address text.
        /// </summary>
        private string _youxiang;
        private string _aihao;
        private string _beizhu;
        /// <summary>
        /// Must match RENDATIX_M_Management.KeHuBianHao for the contact to be tied to its customer.
        /// No check is made here.
        /// </summary>
        private string _kehubianhao;
        /// <summary>
        /// A plain string with no initializer; it starts null and is not checked against any other
        /// object.
        /// </summary>
        private string _gongsiid;
        /// <summary>
        /// The same key appears on most model classes in this namespace, but the property's casing
        /// varies between them (ServiceID here, serviceID on RENDATIX_M_Daily, Serviceid on
        /// RENDATIX_M_PriceData), so code that looks it up by name has to use each class's own
        /// spelling.
        /// </summary>
        private string _serviceid;
        /// <summary>
        /// Unlike RENDATIX_M_CollectionPlan and RENDATIX_M_Daily, this timestamp has no
        /// DateTime.Now initializer, so a new contact has a null TiemStr until a caller sets one.
        /// </summary>
        private DateTime? _tiemstr;
        public RENDATIX_M_Contact()
		{}
		#region Model
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 联系人编号
        /// </summary>
        public string LianXiRenBianHao
        {
            set { _lianxirenbianhao = value; }
            get { return _lianxirenbianhao; }
        }
        /// <summary>
        /// 联系人名称
        /// </summary>
        public string LianXiRenMingCheng
        {
            set { _lianxirenmingcheng = value; }
            get { return _lianxirenmingcheng; }
        }
        /// <summary>
        /// 英文名称
        /// </summary>
        public string YingWenMingCheng
        {
            set { _yingwenmingcheng = value; }
            get { return _yingwenmingcheng; }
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
        /// 性别
        /// </summary>
        public string XingBie
        {
            set { _xingbie = value; }
            get { return _xingbie; }
        }
        /// <summary>
        /// 职位
        /// </summary>
        public string ZhiWei
        {
            set { _zhiwei = value; }
            get { return _zhiwei; }
        }
        /// <summary>
        /// 决策等级
        /// </summary>
        public string JueCeDengJi
        {
            set { _juecedengji = value; }
            get { return _juecedengji; }
        }
        /// <summary>
        /// 婚否
        /// </summary>
        public string HunFou
        {
            set { _hunfou = value; }
            get { return _hunfou; }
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
        /// 出生日期
        /// </summary>
        public DateTime? ChuShengRiQi
        {
            set { _chushengriqi = value; }
            get { return _chushengriqi; }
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
        /// 爱好
        /// </summary>
        public string AiHao
        {
            set { _aihao = value; }
            get { return _aihao; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string BeiZhu
        {
            set { _beizhu = value; }
            get { return _beizhu; }
        }
        /// <summary>
        /// 客户编号
        /// </summary>
        public string KeHuBianHao
        {
            set { _kehubianhao = value; }
            get { return _kehubianhao; }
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
        /// <summary>
        /// The property is spelled TiemStr, not TimeStr, so code that reads the timestamp of
        /// several classes by one shared name will not find it here.
        /// </summary>
        public DateTime? TiemStr
        {
            set { _tiemstr = value; }
            get { return _tiemstr; }
        }

		#endregion Model

	}
}
