/*
 * Holds one RENDATIX_M_Product record as a plain data object: name, specification, category, type
 * and units, two prices, a state, a note and the common GongSiID, ServiceID and TimeStr fields. ID
 * starts as "newid", both prices start at 0, and every other field starts null. The getters and
 * setters only store and return values.
 */
using System;
namespace Model
{
	/// <summary>
	/// 产品
	/// </summary>
	public class RENDATIX_M_Product
	{
        private string _id = "newid";
        private string _productname;
        private string _standard;
        private string _belongto;
        private string _producttype;
        private string _unit;
        /// <summary>
        /// Both prices start at 0 rather than null, so reading price or lprice on a fresh instance
        /// gives 0; only an explicit null assignment makes them null.
        /// </summary>
        private decimal? _price = 0;
        /// <summary>
        /// Independent of price; nothing here derives one from the other or keeps them in any
        /// order.
        /// </summary>
        private decimal? _lprice = 0;
        /// <summary>
        /// A string here, whereas RENDATIX_M_PriceData.state is a bool, so the two cannot be
        /// compared or copied directly.
        /// </summary>
        private string _state;
        private string _priceunit;
        private string _Demon;
        private string _gongsiid;
        private string _serviceid;
        /// <summary>
        /// No DateTime.Now initializer, so TimeStr is null until a caller sets it.
        /// </summary>
        private DateTime? _timestr;
        public RENDATIX_M_Product()
		{}
		#region Model
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string productName
        {
            set { _productname = value; }
            get { return _productname; }
        }
        /// <summary>
        /// 规格型号
        /// </summary>
        public string standard
        {
            set { _standard = value; }
            get { return _standard; }
        }
        /// <summary>
        /// 所属分类
        /// </summary>
        public string belongto
        {
            set { _belongto = value; }
            get { return _belongto; }
        }
        /// <summary>
        /// 产品类型
        /// </summary>
        public string productType
        {
            set { _producttype = value; }
            get { return _producttype; }
        }
        /// <summary>
        /// 产品单位
        /// </summary>
        public string unit
        {
            set { _unit = value; }
            get { return _unit; }
        }
        /// <summary>
        /// 标准价格
        /// </summary>
        public decimal? price
        {
            set { _price = value; }
            get { return _price; }
        }
        /// <summary>
        /// 地区标准价格
        /// </summary>
        public decimal? lprice
        {
            set { _lprice = value; }
            get { return _lprice; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public string state
        {
            set { _state = value; }
            get { return _state; }
        }
        /// <summary>
        /// 计价单位
        /// </summary>
        public string priceUnit
        {
            set { _priceunit = value; }
            get { return _priceunit; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Demon
        {
            set { _Demon = value; }
            get { return _Demon; }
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
		#endregion Model

	}
}
