/*
 * Holds one line of an order: price name and type, product ID and name, a price reference ID, the
 * owning orderID, the actual price, AllMoney and saleCount. Every value, including the amounts and
 * the count, is a string, so none is parsed or checked. AllMoney is not computed from actualPrice
 * and saleCount: for example, actualPrice "20" and saleCount "3" leave AllMoney null until a
 * caller sets it to "60".
 */
namespace Model
{
    public class RENDATIX_M_OrderProduct
    {
        private string _priceName;
        public string priceName
        {
            set { this._priceName = value; }
            get { return this._priceName; }
        }

        private string _priceType;
        public string priceType
        {
            set { this._priceType = value; }
            get { return this._priceType; }
        }

        private string _productID;
        public string productID
        {
            set { this._productID = value; }
            get { return this._productID; }
        }

        private string _priceReferenceID;
        public string priceREferenceID
        {
            set { this._priceReferenceID = value; }
            get { return this._priceReferenceID; }
        }

        private string _orderID;
        public string orderID
        {
            set { this._orderID = value; }
            get { return this._orderID; }
        }

        private string _productName;
        public string productName
        {
            set { this._productName = value; }
            get { return this._productName; }
        }

        private string _actualPrice;
        public string actualPrice
        {
            set { this._actualPrice = value; }
            get { return this._actualPrice; }
        }

        private string _AllMoney;
        public string AllMoney
        {
            set { this._AllMoney = value; }
            get { return this._AllMoney; }
        }

        private string _saleCount;
        public string saleCount
        {
            set { this._saleCount = value; }
            get { return this._saleCount; }
        }
    }
}
