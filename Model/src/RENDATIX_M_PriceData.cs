/*
 * Holds one RENDATIX_M_PriceData header as a plain data object: a name, a type, an on/off state, a
 * note, a ServiceID and a timestamp. Only ID has a default ("newid"); Timestr starts null, and
 * state starts false because it is a plain bool.
 */
using System;
namespace Model
{
	/// <summary>
	/// 价格表
	/// </summary>
	public class RENDATIX_M_PriceData
	{
        private string _id = "newid";
        private string _pricename;
        private string _pricetype;
        /// <summary>
        /// A non-nullable bool, so it cannot be unknown: a new instance reads false until set,
        /// unlike the string state on RENDATIX_M_Product.
        /// </summary>
        private bool _state;
        private string _memon;
        private string _serviceid;
        /// <summary>
        /// No initializer, so Timestr is null on a new instance rather than the creation time.
        /// </summary>
        private DateTime? _timestr;
        public RENDATIX_M_PriceData()
		{}
		#region Model
        public DateTime? Timestr
        {
            get { return _timestr; }
            set { _timestr = value; }
        }
        public string Serviceid
        {
            get { return _serviceid; }
            set { _serviceid = value; }
        }
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 价格名称
        /// </summary>
        public string priceName
        {
            set { _pricename = value; }
            get { return _pricename; }
        }
        /// <summary>
        /// 价格类型
        /// </summary>
        public string priceType
        {
            set { _pricetype = value; }
            get { return _pricetype; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public bool state
        {
            set { _state = value; }
            get { return _state; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string memon
        {
            set { _memon = value; }
            get { return _memon; }
        }

		#endregion Model

	}
}
