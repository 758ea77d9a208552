/*
 * Holds one region record: string ID, Name, ParentID, GongSiID and ServiceID plus a nullable
 * timestamp, each a plain property over a private field with no defaults or checks.
 */
using System;

namespace Model
{
    //说明：地区

    public class RENDATIX_M_Area
    {
        /// <summary>
        /// This timestamp has no initializer, so a new region starts with Timestr null rather than
        /// with its creation time.
        /// </summary>
        private System.Nullable<DateTime> _timestr;
        private string _id;
        private string _name;
        /// <summary>
        /// ParentID links to another region's ID to form a tree; ParentID '0' marks a
        /// top-level region.
        /// </summary>
        private string _parentid;
        private string _gongsiid;
        private string _seriviceid;

        public string ID { get { return this._id; } set { this._id = value; } }

        public string Name { get { return this._name; } set { this._name = value; } }

        public string ParentID { get { return this._parentid; } set { this._parentid = value; } }

        public string GongSiID { get { return this._gongsiid; } set { this._gongsiid = value; } }

        public string ServiceID { get { return this._seriviceid; } set { this._seriviceid = value; } }

        public DateTime? Timestr { get { return this._timestr; } set { this._timestr = value; } }
    }
}
