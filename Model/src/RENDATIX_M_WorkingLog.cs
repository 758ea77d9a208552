/*
 * Holds one record as get/set properties, with most backing fields declared together at the top.
 * The constructor is empty, so the field initializers for ID and TimeStr supply the only starting
 * values. No property is checked or derived.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    public class RENDATIX_M_WorkingLog
    {
        private string _title;
        private Nullable<DateTime> _starttime;
        private Nullable<DateTime> _endtime;
        private string _content;
        private string _founderuser;
        private string _id = "newid";
        /// <summary>
        /// Field initializers run before the constructor body, so each new instance gets its local
        /// construction time here.
        /// </summary>
        private Nullable<DateTime> _timestr = DateTime.Now;
        /// <summary>
        /// Does nothing beyond the field initializers above.
        /// </summary>
        public RENDATIX_M_WorkingLog()
        {

        }

        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }


        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            set { _title = value; }
            get { return _title; }
        }
        /// <summary>
        /// 计划时间
        /// </summary>
        public Nullable<DateTime> StartTime
        {
            // StartTime and EndTime are independent; nothing checks that EndTime falls after
            // StartTime or that either is set.
            set { _starttime = value; }
            get { return _starttime; }
        }
        /// <summary>
        /// 结束时间
        /// </summary>
        public Nullable<DateTime> EndTime
        {
            set { _endtime = value; }
            get { return _endtime; }
        }
        /// <summary>
        /// 执行内容
        /// </summary>
        public string Content
        {
            set { _content = value; }
            get { return _content; }
        }
        /// <summary>
        /// 创建人
        /// </summary>
        public string FounderUser
        {
            set { _founderuser = value; }
            get { return _founderuser; }
        }
        /// <summary>
        /// 所属服务
        /// </summary>
        private string _serviceid;
        /// <summary>
        /// The name starts with a lowercase s here, unlike ServiceID on the sibling models, and its
        /// backing field sits beside it rather than with the others.
        /// </summary>
        public string serviceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
    }
}
