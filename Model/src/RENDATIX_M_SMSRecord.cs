/*
 * Holds one SMS record: ID, a UserLiset string, the message Content, Despatcher, State, ServiceID
 * and TimeStr, each a plain field-backed property. UserLiset is a single string, and this class
 * neither splits nor checks it.
 */
using System;
namespace Model
{
    /// <summary>
    /// RENDATIX_M_SMSRecord:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class RENDATIX_M_SMSRecord
    {
        public RENDATIX_M_SMSRecord()
        { }
        #region Model
        private string _id = "newid";
        private string _userliset;
        private string _content;
        private string _despatcher;
        /// <summary>
        /// Filled with DateTime.Now at construction, so the stamp marks when the object was built,
        /// not when a message was sent. Callers must set it if they need another time.
        /// </summary>
        private DateTime? _timestr = System.DateTime.Now;
        private string _state;
        private string _serviceid;
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string UserLiset
        {
            set { _userliset = value; }
            get { return _userliset; }
        }
        public string Content
        {
            set { _content = value; }
            get { return _content; }
        }
        public string Despatcher
        {
            set { _despatcher = value; }
            get { return _despatcher; }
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
        public DateTime? TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
        #endregion Model

    }
}
