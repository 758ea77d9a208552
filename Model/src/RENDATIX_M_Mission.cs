/*
 * Holds one RENDATIX_M_Mission task as a serializable data object: sender and receiver, content,
 * state, a response, a check field, a deadline and a record of who has received the task. The
 * class declares no constructor, so only the compiler's default one exists, and the field
 * initializers give ID "newid" and TimeStr the local time at construction. All string fields start
 * null.
 */
using System;
namespace Model
{
	/// <summary>
	/// 任务表
	/// </summary>
	[Serializable]
	public class RENDATIX_M_Mission
	{
        private string _id = "newid";
        private string _sender;
        private string _receiver;
        /// <summary>
        /// Nullable and stamped with the current time when the instance is built, while EndTime
        /// below is neither.
        /// </summary>
        private DateTime? _timestr = DateTime.Now;
        private string _contentstr;
        private string _state;
        private string _respond;
        private string _ServiceID;
        /// <summary>
        /// HasReceive and HasReceiveName are separate strings set independently; nothing keeps them
        /// in step.
        /// </summary>
        private string _HasReceive;
        private string _HasReceiveName;
        private string _receiverName;
        private string _check;
        /// <summary>
        /// A non-nullable DateTime with no initializer, so a new task has EndTime equal to
        /// DateTime.MinValue instead of null, and code that needs to tell "no deadline" apart must
        /// test for that value.
        /// </summary>
        private DateTime _EndTime;

        #region Model
        public DateTime EndTime
        {
            set { _EndTime = value; }
            get { return _EndTime; }
        }
        public string receiverName
        {
            set { _receiverName = value; }
            get { return _receiverName; }
        }

        /// <summary>
        /// 交办人姓名
        /// </summary>
        public string HasReceiveName
        {
            set { _HasReceiveName = value; }
            get { return _HasReceiveName; }
        }
        /// <summary>
        /// 已接收交办人（检验员查看）
        /// </summary>
        public string HasReceive
        {
            set { _HasReceive = value; }
            get { return _HasReceive; }
        }
        public string ServiceID
        {
            set { _ServiceID = value; }
            get { return _ServiceID; }
        }
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 派糊人
        /// </summary>
        public string Sender
        {
            set { _sender = value; }
            get { return _sender; }
        }
        /// <summary>
        /// 接收人
        /// </summary>
        public string Receiver
        {
            set { _receiver = value; }
            get { return _receiver; }
        }
        public DateTime? TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
        public string ContentStr
        {
            set { _contentstr = value; }
            get { return _contentstr; }
        }
        public string State
        {
            set { _state = value; }
            get { return _state; }
        }
        public string Respond
        {
            set { _respond = value; }
            get { return _respond; }
        }

        public string Check
        {
            set { _check = value; }
            get { return _check; }
        }

		#endregion Model

	}
}
