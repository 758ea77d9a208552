/*
 * Holds one record as get/set properties over private fields and is marked [Serializable]. ID,
 * TimeStr and IfLogin get starting values; the others start null and are stored exactly as set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    [Serializable]
    public class RENDATIX_M_Position
    {
        private string _id = "newid";
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        private string _userid;
        public string UserID
        {
            set { _userid = value; }
            get { return _userid; }
        }
        private string _position;
        public string Position
        {
            set { _position = value; }
            get { return _position; }
        }
        /// <summary>
        /// Captures the local time at construction.
        /// </summary>
        private Nullable<DateTime> _timestr=DateTime.Now;
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
        /// <summary>
        /// IfLogin starts as the text "off"; any string is accepted, so callers comparing it must
        /// match the exact text.
        /// </summary>
        private string _iflogin="off";
        public string IfLogin
        {
            set { _iflogin = value; }
            get { return _iflogin; }
        }
        /// <summary>
        /// Pic is a plain string; nothing here loads or checks it.
        /// </summary>
        private string _pic;
        public string Pic
        {
            set { _pic = value; }
            get { return _pic; }
        }
        private string _serviceid;
        public string ServiceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }
    }
}
