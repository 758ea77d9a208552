/*
 * Holds one RENDATIX_M_PriceDataProductList row that pairs a ProductID with a price under a
 * parentID. Both keys are plain strings with no lookup or check, and the class imports no
 * namespaces because only string and decimal are used.
 */
namespace Model
{
	/// <summary>
	/// 价格表对应的产品列表
	/// </summary>
	public class RENDATIX_M_PriceDataProductList
	{
        private string _id = "newid";
        private string _parentid;
        /// <summary>
        /// Starts at 0, not null, so a row whose price was never set reads 0; assigning null is
        /// still allowed.
        /// </summary>
        private decimal? _price = 0;
        private string _productid;
        public RENDATIX_M_PriceDataProductList()
		{}
		#region Model
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string parentID
        {
            set { _parentid = value; }
            get { return _parentid; }
        }
        /// <summary>
        /// 价格
        /// </summary>
        public decimal? price
        {
            set { _price = value; }
            get { return _price; }
        }
        public string ProductID
        {
            set { _productid = value; }
            get { return _productid; }
        }

		#endregion Model

	}
}
