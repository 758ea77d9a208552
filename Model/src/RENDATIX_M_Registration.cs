/*
 * Holds one registration as a serializable entity with company-style fields: name, address,
 * contacts, domain name, email, logo, phone, balance, sort, a service ID and a creation stamp,
 * plus three more strings (Recommended, Webbrow and WebVersion). Each property reads and writes
 * its own field with no checks or conversion.
 */
using System;
namespace Model
{
    /// <summary>
    /// RENDATIX_M_Registration:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class RENDATIX_M_Registration
    {
        public RENDATIX_M_Registration()
        { }
        #region Model
        private string _id = "newid";
        private string _name;
        private string _address;
        private string _contacts;
        private string _domainname;
        private string _email;
        private string _logo;
        /// <summary>
        /// Balance is a string here, not the decimal? used by RENDATIX_M_CompanyInformation, so no
        /// default of 0 applies and a new registration has a null balance. A caller moving it into
        /// a numeric field must parse it.
        /// </summary>
        private string _balance;
        private string _phone;
        private string _serviceid;
        /// <summary>
        /// Stamped with DateTime.Now once per instance at construction. Later property changes
        /// leave it as it is.
        /// </summary>
        private DateTime? _timestr = System.DateTime.Now;

        /// <summary>
        /// Sort is a string, so ordering by it compares text: "10" sorts before "9" because '1'
        /// comes before '9'.
        /// </summary>
        private string _sort;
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
        public string Logo
        {
            set { _logo = value; }
            get { return _logo; }
        }
        public string Balance
        {
            set { _balance = value; }
            get { return _balance; }
        }
        public string Phone
        {
            set { _phone = value; }
            get { return _phone; }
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
        public string Sort
        {
            set { _sort = value; }
            get { return _sort; }
        }

        /// <summary>
        /// 分公司推荐
        /// </summary>
        private string _recommended;
        public string Recommended
        {
            set { _recommended = value; }
            get { return _recommended; }
        }
        /// <summary>
        /// webbrow 
        /// </summary>
        private string _webbrow;
        /// <summary>
        /// Webbrow and WebVersion start null and change only when a caller sets them.
        /// </summary>
        public string Webbrow
        {
            set { _webbrow = value; }
            get { return _webbrow; }
        }
        /// <summary>
        /// web版本
        /// </summary>
        private string _webVersion;
        public string WebVersion
        {
            set { _webVersion = value; }
            get { return _webVersion; }
        }
        #endregion Model

    }
}
