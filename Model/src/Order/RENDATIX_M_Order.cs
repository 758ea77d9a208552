/*
 * Holds one order as a flat set of string properties, each backed by its own private field with no
 * checks, conversion or defaults, plus a list of RENDATIX_M_OrderProduct line items. Dates,
 * amounts and states go in and come out as text, so whatever fills the object decides their format
 * and whatever reads it must parse them. Nothing ties the fields together: the totals are not
 * computed from the line items, and no property updates another. A new instance has every property
 * null, including productList.
 */
using System.Collections.Generic;

namespace Model.Order
{
    public class RENDATIX_M_Order
    {
        /// <summary>
        /// Kept apart from orderID below, and the class never copies one into the other, so a
        /// caller that needs both must set each.
        /// </summary>
        private string _id;
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _orderid;
        public string orderID
        {
            get { return this._orderid; }
            set { this._orderid = value; }
        }

        private string _clientid;
        public string clientID
        {
            get { return this._clientid; }
            set { this._clientid = value; }
        }

        /// <summary>
        /// Stored independently of clientID: setting the ID does not look up or refresh this value,
        /// so the two can disagree.
        /// </summary>
        private string _kehumingcheng;
        public string KeHuMingCheng
        {
            get { return this._kehumingcheng; }
            set { this._kehumingcheng = value; }
        }

        private string _relationpersonid;
        public string relationPersonID
        {
            get { return this._relationpersonid; }
            set { this._relationpersonid = value; }
        }

        /// <summary>
        /// Like KeHuMingCheng, this is kept separately from relationPersonID, and nothing keeps the
        /// two in step.
        /// </summary>
        private string _lianxirenmingcheng;
        public string LianXiRenMingCheng
        {
            get { return this._lianxirenmingcheng; }
            set { this._lianxirenmingcheng = value; }
        }

        /// <summary>
        /// Held as a string rather than a DateTime, as are preOrderDate, inOperationDate and
        /// outGoodsDate, so no parsing happens here and an invalid or empty date is accepted as it
        /// is.
        /// </summary>
        private string _orderdate;
        public string orderDate
        {
            get { return this._orderdate; }
            set { this._orderdate = value; }
        }

        private string _preorderdate;
        public string preOrderDate
        {
            get { return this._preorderdate; }
            set { this._preorderdate = value; }
        }

        private string _state;
        public string state
        {
            get { return this._state; }
            set { this._state = value; }
        }

        private string _inoperationdate;
        public string inOperationDate
        {
            get { return this._inoperationdate; }
            set { this._inoperationdate = value; }
        }

        /// <summary>
        /// The property is priceReferenceID with a lower-case p, while the field uses an upper-case
        /// P. Only the property name matters to callers, and priceName beside it is not looked up
        /// from this ID.
        /// </summary>
        private string _PriceReferenceID;
        public string priceReferenceID
        {
            get { return this._PriceReferenceID; }
            set { this._PriceReferenceID = value; }
        }

        private string _pricename;
        public string priceName
        {
            get { return this._pricename; }
            set { this._pricename = value; }
        }

        private string _outgoodsdate;
        public string outGoodsDate
        {
            get { return this._outgoodsdate; }
            set { this._outgoodsdate = value; }
        }

        private string _outgoodsmethod;
        public string outGoodsMethod
        {
            get { return this._outgoodsmethod; }
            set { this._outgoodsmethod = value; }
        }

        private string _receiverphone;
        public string receiverPhone
        {
            get { return this._receiverphone; }
            set { this._receiverphone = value; }
        }

        /// <summary>
        /// This amount is a string, like commisionMoney, totalMoney and actualMoney, so no rounding
        /// or numeric range is enforced, and any arithmetic needs a parse first.
        /// </summary>
        private string _CarriageMoiney;
        public string carriageMoiney
        {
            get { return this._CarriageMoiney; }
            set { this._CarriageMoiney = value; }
        }

        private string _paymethod;
        public string payMethod
        {
            get { return this._paymethod; }
            set { this._paymethod = value; }
        }

        private string _paycondition;
        public string payCondition
        {
            get { return this._paycondition; }
            set { this._paycondition = value; }
        }

        private string _billtype;
        public string billType
        {
            get { return this._billtype; }
            set { this._billtype = value; }
        }

        private string _CommisionMoney;
        public string commisionMoney
        {
            get { return this._CommisionMoney; }
            set { this._CommisionMoney = value; }
        }

        /// <summary>
        /// Not derived from productList. For example, two items with AllMoney "100" and "50" leave
        /// totalMoney unchanged until a caller sets it to "150" itself.
        /// </summary>
        private string _totalmoney;
        public string totalMoney
        {
            get { return this._totalmoney; }
            set { this._totalmoney = value; }
        }

        private string _actualmoney;
        public string actualMoney
        {
            get { return this._actualmoney; }
            set { this._actualmoney = value; }
        }

        private string _saleman;
        public string saleMan
        {
            get { return this._saleman; }
            set { this._saleman = value; }
        }

        private string _generateperson;
        public string generatePerson
        {
            get { return this._generateperson; }
            set { this._generateperson = value; }
        }

        private string _serviceid;
        public string serviceID
        {
            get { return this._serviceid; }
            set { this._serviceid = value; }
        }

        private string _chanceid; // 机会编号
        public string chanceID
        {
            get { return this._chanceid; }
            set { this._chanceid = value; }
        }

        private string _contacttelephone;
        public string ontactTelephone
        {
            get { return this._contacttelephone; }
            set { this._contacttelephone = value; }
        }

        private string _ContractCategory;
        public string ContractCategory
        {
            get { return this._ContractCategory; }
            set { this._ContractCategory = value; }
        }


        private string _Invoice;
        public string Invoice
        {
            get { return this._Invoice; }
            set { this._Invoice = value; }
        }

        private string _Annex;
        public string Annex
        {
            get { return this._Annex; }
            set { this._Annex = value; }
        }

        private string _Remarks;
        public string Remarks
        {
            get { return this._Remarks; }
            set { this._Remarks = value; }
        }

        /// <summary>
        /// TimeStrHT reads and writes _TimeStr, which is a different field from _timeStr behind
        /// timeStr at the end of the class. C# names are case-sensitive, so setting one leaves the
        /// other untouched.
        /// </summary>
        private string _TimeStr;
        public string TimeStrHT
        {
            get { return this._TimeStr; }
            set { this._TimeStr = value; }
        }

        /// <summary>
        /// The properties ending in HT form a separate set beside ContractCategory, Invoice,
        /// payMethod and Remarks. Each has its own field, so writing one of a pair never changes
        /// the other.
        /// </summary>
        private string _ContractCategoryHT;
        public string ContractCategoryHT
        {
            get { return this._ContractCategoryHT; }
            set { this._ContractCategoryHT = value; }
        }

        private string _InvoiceHT;
        public string InvoiceHT
        {
            get { return this._InvoiceHT; }
            set { this._InvoiceHT = value; }
        }

        private string _payMethodHT;
        public string payMethodHT
        {
            get { return this._payMethodHT; }
            set { this._payMethodHT = value; }
        }

        private string _RemarksHT;
        public string RemarksHT
        {
            get { return this._RemarksHT; }
            set { this._RemarksHT = value; }
        }

        private string _ApplyHT;
        public string ApplyHT
        {
            get { return this._ApplyHT; }
            set { this._ApplyHT = value; }
        }

        private string _ApprovalHT;
        public string ApprovalHT
        {
            get { return this._ApprovalHT; }
            set { this._ApprovalHT = value; }
        }

        /// <summary>
        /// Applicant, Approval, Confirmation and ConfirmationUser are plain strings with no
        /// ordering rule, and the class does not require an approval to be set before a
        /// confirmation.
        /// </summary>
        private string _Applicant;
        public string Applicant
        {
            get { return this._Applicant; }
            set { this._Applicant = value; }
        }

        private string _Approval;
        public string Approval
        {
            get { return this._Approval; }
            set { this._Approval = value; }
        }

        private string _Confirmation;
        public string Confirmation
        {
            get { return this._Confirmation; }
            set { this._Confirmation = value; }
        }

        private string _ConfirmationUser;
        public string ConfirmationUser
        {
            get { return this._ConfirmationUser; }
            set { this._ConfirmationUser = value; }
        }

        /// <summary>
        /// Null until assigned. The getter returns the stored List itself, so adding items through
        /// productList changes this order's list and the list seen by any other holder of the same
        /// reference.
        /// </summary>
        private List<RENDATIX_M_OrderProduct> _productList;
        public List<RENDATIX_M_OrderProduct> productList
        {
            set { this._productList = value; }
            get { return this._productList; }
        }

        private string _timeStr;
        public string timeStr
        {
            set { this._timeStr = value; }
            get { return this._timeStr; }
        }

    }
}
