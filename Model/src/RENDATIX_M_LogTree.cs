/*
 * Holds one RENDATIX_M_LogTree row as six plain strings with get/set pairs. It imports no
 * namespaces because no type other than string is used, and unlike most classes here it sets no
 * defaults, so even ID starts null.
 */
namespace Model
{
    public class RENDATIX_M_LogTree
    {
        private string _id;
        private string _userid;
        private string _dosomething;
        private string _serviceid;
        private string _companyname;
        /// <summary>
        /// The time is kept as text rather than DateTime, so it is neither parsed nor validated,
        /// and sorting on it follows string order, not time order.
        /// </summary>
        private string _timestr;

        public RENDATIX_M_LogTree()
        {
        }

        #region Model
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string userID
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public string doSomething
        {
            set { _dosomething = value; }
            get { return _dosomething; }
        }
        public string serviceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }
        public string CompanyName
        {
            set { _companyname = value; }
            get { return _companyname; }
        }
        public string TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
        #endregion Model

    }
}
