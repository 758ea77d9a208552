/*
 * Holds one phone-book entry as a serializable entity: name, sex, department, phone, email,
 * remarks, state, the creating user and a service ID, with a creation stamp. Each property reads
 * and writes its own field, and nothing validates formats such as Phone or Email. ID starts as
 * "newid" and TimeStr as the construction time; the rest start null.
 */
using System;
namespace Model
{
    /// <summary>
    /// RENDATIX_M_PhoneBook:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class RENDATIX_M_PhoneBook
    {
        public RENDATIX_M_PhoneBook()
        { }
        #region Model
        private string _id = "newid";
        private string _name;
        private string _sex;
        private string _department;
        private string _phone;
        private string _email;
        private string _remarks;
        private string _state;
        private string _founderuser;
        private string _serviceid;
        private DateTime? _timestr = System.DateTime.Now;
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
        public string Sex
        {
            set { _sex = value; }
            get { return _sex; }
        }
        public string Department
        {
            set { _department = value; }
            get { return _department; }
        }
        public string Phone
        {
            set { _phone = value; }
            get { return _phone; }
        }
        public string Email
        {
            set { _email = value; }
            get { return _email; }
        }
        public string Remarks
        {
            set { _remarks = value; }
            get { return _remarks; }
        }
        public string State
        {
            set { _state = value; }
            get { return _state; }
        }
        public string FounderUser
        {
            set { _founderuser = value; }
            get { return _founderuser; }
        }
        /// <summary>
        /// This property is serviceID with a lower-case s, unlike ServiceID on the other entities.
        /// C# is case-sensitive, so reflection or binding by name must match this exact spelling.
        /// </summary>
        public string serviceID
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
