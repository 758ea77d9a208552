/*
 * Holds one record as get/set properties over private fields and is marked [Serializable], so all
 * fields, including the defaults below, travel with the object. ID, TimeStr and State get starting
 * values; everything else starts null. The setters do no checking.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    [Serializable]
    public class RENDATIX_M_GongGaoGuanLi
    {

        /// <summary>
        /// ID
        /// </summary>
        private string _id = "newid";
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 类型
        /// </summary>
        private string _leixing;
        public string LeiXing
        {
            set { _leixing = value; }
            get { return _leixing; }
        }
        /// <summary>
        /// 服务器ID
        /// </summary>
        private string _serviceid;
        public string ServiceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }
        private string _Attachment;
        /// <summary>
        /// Attachment is a single string; nothing here parses it or limits its length.
        /// </summary>
        public string Attachment
        {
            set { _Attachment = value; }
            get { return _Attachment; }
        }

        /// <summary>
        /// 修改或创建时间
        /// </summary>
        private Nullable<DateTime> _timestr=DateTime.Now;
        /// <summary>
        /// Its backing field is initialized with DateTime.Now, so each instance starts with its
        /// local construction time.
        /// </summary>
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        private string _title;
        public string Title
        {
            set { _title = value; }
            get { return _title; }
        }
        /// <summary>
        /// 正文
        /// </summary>
        private string _contentstr;
        public string ContentStr
        {
            set { _contentstr = value; }
            get { return _contentstr; }
        }
        /// <summary>
        /// 状态
        /// </summary>
        private Nullable<int> _state=1;
        /// <summary>
        /// Its backing field starts at 1, so a newly constructed instance has State 1 until a
        /// caller changes it; null is also accepted.
        /// </summary>
        public Nullable<int> State
        {
            set { _state = value; }
            get { return _state; }
        }
        private string _adduser;
        /// <summary>
        /// AddUser has no default and is not filled in automatically.
        /// </summary>
        public string AddUser
        {
            set { _adduser = value; }
            get { return _adduser; }
        }

    }
}
