/*
 * Holds one RENDATIX_M_Daily entry as a serializable data object: who added it, its text, a type,
 * a ServiceID and a response with its author. A new instance gets the ID "newid" and a TimeStr
 * from the clock at construction, and every other field starts null.
 */
using System;
namespace Model
{
	/// <summary>
	/// 工作日志表
	/// </summary>
	[Serializable]
    public class RENDATIX_M_Daily
    {
        private string _id = "newid";
        private string _adduser;
        private string _contentstr;
        /// <summary>
        /// Read from the local clock once when the instance is built; it is not refreshed when
        /// other fields change.
        /// </summary>
        private DateTime? _timestr = DateTime.Now;
        private string _type;
        private string _serviceid;
        /// <summary>
        /// Respond and Responder are independent strings, so a response can be set without an
        /// author, or the other way round.
        /// </summary>
        private string _Respond;
        private string _Responder;

        public RENDATIX_M_Daily()
		{}
		#region Model
        public string Respond
        {
            set { _Respond = value; }
            get { return _Respond; }
        }
        public string Responder
        {
            set { _Responder = value; }
            get { return _Responder; }
        }
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 添加人
        /// </summary>
        public string AddUser
        {
            set { _adduser = value; }
            get { return _adduser; }
        }
        /// <summary>
        /// 内容
        /// </summary>
        public string ContentStr
        {
            set { _contentstr = value; }
            get { return _contentstr; }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            set { _type = value; }
            get { return _type; }
        }
        public DateTime? TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
        public string serviceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }

		#endregion Model

	}
}
