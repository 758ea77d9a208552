/*
 * Holds one Services_Z record as a serializable entity: theme, description, result, state, contact
 * information, a classification ID, the adding user and a service ID, with start and end times.
 * Each property directly reads and writes its field with no validation.
 */
using System;
namespace Model
{
    /// <summary>
    /// RENDATIX_M_Services_Z:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class RENDATIX_M_Services_Z
    {
        public RENDATIX_M_Services_Z()
        { }
        #region Model
        private string _id = "newid";
        /// <summary>
        /// Set to DateTime.Now once, when the object is constructed, so a new record already has a
        /// start time.
        /// </summary>
        private DateTime? _timestr = System.DateTime.Now;
        private string _theme;
        private string _description;
        /// <summary>
        /// Result and State are separate strings, so filling Result does not change State.
        /// </summary>
        private string _result;
        /// <summary>
        /// TimeEnd has no initializer and stays null until assigned. Nothing checks that it falls
        /// after TimeStr, so an end earlier than the start is stored as given.
        /// </summary>
        private DateTime? _timeend;
        private string _state;
        private string _serviceid;
        private string _contactinformation;
        private string _classificationid;
        private string _adduser;
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Theme
        {
            set { _theme = value; }
            get { return _theme; }
        }
        public string Description
        {
            set { _description = value; }
            get { return _description; }
        }
        public DateTime? TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
        public string Result
        {
            set { _result = value; }
            get { return _result; }
        }
        public DateTime? TimeEnd
        {
            set { _timeend = value; }
            get { return _timeend; }
        }
        public string State
        {
            set { _state = value; }
            get { return _state; }
        }
        public string ServiceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }
        public string ContactInformation
        {
            set { _contactinformation = value; }
            get { return _contactinformation; }
        }
        public string Classificationid
        {
            set { _classificationid = value; }
            get { return _classificationid; }
        }
        public string Adduser
        {
            set { _adduser = value; }
            get { return _adduser; }
        }
        #endregion Model

    }
}
