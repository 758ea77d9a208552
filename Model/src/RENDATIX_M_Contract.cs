/*
 * Holds one contract as a serializable entity: number, name, customer and staff names, signing
 * date, state and check state, agreed and received amounts, contact details, attachments, a FaPiao
 * flag and a DdId string. Every property directly reads and writes its own field. The amounts and
 * the signing date are nullable and start null, while ID, FaPiao and TimeStr get initial values.
 * Nothing relates AmountMoney to ReceMoney or computes either one.
 */
using System;
namespace Model
{
    /// <summary>
    /// RENDATIX_M_Contract:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class RENDATIX_M_Contract
    {
        public RENDATIX_M_Contract()
        { }
        #region Model
        private string _id = "newid";
        private string _contractno;
        private string _contractname;
        private string _customername;
        private string _salesman;
        /// <summary>
        /// signingDate is separate from TimeStr: TimeStr is stamped at construction, while this
        /// field stays null until it is set.
        /// </summary>
        private DateTime? _signingdate;
        private string _signingstaff;
        /// <summary>
        /// State and CheckState are independent strings with no allowed values listed here, and
        /// changing one never updates the other.
        /// </summary>
        private string _state;
        /// <summary>
        /// Both amounts are decimal? with no initializer, so a new contract has null rather than 0.
        /// Code that combines them must handle null first: with AmountMoney 500 and ReceMoney null,
        /// AmountMoney - ReceMoney gives null under C# lifted arithmetic.
        /// </summary>
        private decimal? _amountmoney;
        private decimal? _ReceMoney;
        private string _contacts;
        private string _contacttelephone;
        private string _contactemail;
        private string _contactaddress;
        private string _remarks;
        private string _serviceid;
        /// <summary>
        /// Stamped with DateTime.Now once, when the instance is built. Later property changes leave
        /// it as it is.
        /// </summary>
        private DateTime? _timestr = System.DateTime.Now;
        private string _PayType;
        private string _CheckState;
        private string _Attachments;
        /// <summary>
        /// Starts false, so a contract counts as not having FaPiao until a caller sets it to true.
        /// </summary>
        private bool _FaPiao = false;
        private string _DdId;
        public string DdId
        {
            get { return _DdId; }
            set { _DdId = value; }
        }

        public bool FaPiao
        {
            get { return _FaPiao; }
            set { _FaPiao = value; }
        }       

        public string Attachments
        {
            get { return _Attachments; }
            set { _Attachments = value; }
        }

        public string CheckState
        {
            get { return _CheckState; }
            set { _CheckState = value; }
        }        

        public string PayType
        {
            get { return _PayType; }
            set { _PayType = value; }
        }
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string contractNO
        {
            set { _contractno = value; }
            get { return _contractno; }
        }
        public string contractName
        {
            set { _contractname = value; }
            get { return _contractname; }
        }
        public string customerName
        {
            set { _customername = value; }
            get { return _customername; }
        }
        public string salesMan
        {
            set { _salesman = value; }
            get { return _salesman; }
        }
        public DateTime? signingDate
        {
            set { _signingdate = value; }
            get { return _signingdate; }
        }
        public string signingStaff
        {
            set { _signingstaff = value; }
            get { return _signingstaff; }
        }
        public string State
        {
            set { _state = value; }
            get { return _state; }
        }
        public decimal? AmountMoney
        {
            set { _amountmoney = value; }
            get { return _amountmoney; }
        }
        /// <summary>
        /// 实收
        /// </summary>
        public decimal? ReceMoney
        {
            set { _ReceMoney = value; }
            get { return _ReceMoney; }
        }
        public string Contacts
        {
            set { _contacts = value; }
            get { return _contacts; }
        }
        public string ContactTelephone
        {
            set { _contacttelephone = value; }
            get { return _contacttelephone; }
        }
        public string ContactEmail
        {
            set { _contactemail = value; }
            get { return _contactemail; }
        }
        public string ContactAddress
        {
            set { _contactaddress = value; }
            get { return _contactaddress; }
        }
        public string Remarks
        {
            set { _remarks = value; }
            get { return _remarks; }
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
