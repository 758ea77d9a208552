/*
 * Holds one company profile as a serializable entity: name, address, contact data, two logo
 * strings with a logoState flag, a balance, sort and position strings, an area and a signature.
 * Each property reads and writes its own private field with no validation. Four fields get values
 * at construction (ID, logoState, Balance and TimeStr), so a new instance is not all nulls; every
 * other field starts null.
 */
using System;
namespace Model
{
    /// <summary>
    /// RENDATIX_M_CompanyInformation:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class RENDATIX_M_CompanyInformation
    {
        /// <summary>
        /// The field initializers run before this empty body, so each new instance already carries
        /// the defaults set below.
        /// </summary>
        public RENDATIX_M_CompanyInformation()
        { }
        #region Model
        /// <summary>
        /// ID starts as the literal text "newid" rather than null and keeps it until a caller
        /// assigns another value.
        /// </summary>
        private string _id = "newid";
        private string _name;
        private string _address;
        private string _contacts;
        private string _domainname;
        private string _email;
        private string _phone;
        private string _logo;
        private string _newlogo;
        /// <summary>
        /// Starts false, and nothing in this class changes it when Logo or newLogo is set.
        /// </summary>
        private bool _logostate = false;
        /// <summary>
        /// Balance is nullable but starts at 0, so a new profile shows a zero balance; it becomes
        /// null only through an explicit assignment.
        /// </summary>
        private decimal? _balance = 0;
        private string _serviceid;
        /// <summary>
        /// DateTime.Now is read once per instance as the object is built, in the machine's local
        /// time, so two objects made a second apart carry different stamps. Later edits do not
        /// refresh it.
        /// </summary>
        private DateTime? _timestr = System.DateTime.Now;
        private string _sort;
        private string _position;
        private string _Area;
        private string _Signature;

        public string Signature
        {
            get { return _Signature; }
            set { _Signature = value; }
        }

        public string Area
        {
            get { return _Area; }
            set { _Area = value; }
        }
        public string Position
        {
            get { return _position; }
            set { _position = value; }
        }
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string Address
        {
            set { _address = value; }
            get { return _address; }
        }
        public string Contacts
        {
            set { _contacts = value; }
            get { return _contacts; }
        }
        public string DomainName
        {
            set { _domainname = value; }
            get { return _domainname; }
        }
        public string Email
        {
            set { _email = value; }
            get { return _email; }
        }
        public string phone
        {
            set { _phone = value; }
            get { return _phone; }
        }
        public string Logo
        {
            set { _logo = value; }
            get { return _logo; }
        }

        public string newLogo
        {
            set { _newlogo = value; }
            get { return _newlogo; }
        }

        public bool logoState
        {
            set { _logostate = value; }
            get { return _logostate; }
        }
        public decimal? Balance
        {
            set { _balance = value; }
            get { return _balance; }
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
        public string sort
        {
            set { _sort = value; }
            get { return _sort; }
        }
        #endregion Model

    }
}
