/*
 * Holds one record as get/set properties over private fields and is marked [Serializable]. Four
 * numbered slots each pair a nullable time with a place string. Nothing enforces order between the
 * slots or requires a place to accompany its time. ID and TimeStr get starting values.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    [Serializable]
    public class RENDATIX_M_KaoQinXiangXi
    {
        /// <summary>
        /// guid
        /// </summary>
        private string _id = "guid";
        /// <summary>
        /// Its backing field starts as the literal "guid", not "newid" as in the sibling models, so
        /// a caller telling a fresh instance apart by its ID must compare against this string.
        /// </summary>
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>
        /// Slot 1 of 4; a null time means that slot is empty, and DKDiDian1 is stored independently
        /// of it.
        /// </summary>
        private Nullable<DateTime> _dkshijian1;
        public Nullable<DateTime> DKShiJian1
        {
            set { _dkshijian1 = value; }
            get { return _dkshijian1; }
        }
        private string _dkdidian1;
        public string DKDiDian1
        {
            set { _dkdidian1 = value; }
            get { return _dkdidian1; }
        }
        private Nullable<DateTime> _dkshijian2;
        public Nullable<DateTime> DKShiJian2
        {
            set { _dkshijian2 = value; }
            get { return _dkshijian2; }
        }
        private string _dkdidian2;
        public string DKDiDian2
        {
            set { _dkdidian2 = value; }
            get { return _dkdidian2; }
        }
        private Nullable<DateTime> _dkshijian3;
        public Nullable<DateTime> DKShiJian3
        {
            set { _dkshijian3 = value; }
            get { return _dkshijian3; }
        }
        private string _dkdidian3;
        public string DKDiDian3
        {
            set { _dkdidian3 = value; }
            get { return _dkdidian3; }
        }
        /// <summary>
        /// Slot 4 follows the same pattern; setting a later slot does not require the earlier ones
        /// to be filled.
        /// </summary>
        private Nullable<DateTime> _dkshijian4;
        public Nullable<DateTime> DKShiJian4
        {
            set { _dkshijian4 = value; }
            get { return _dkshijian4; }
        }
        private string _dkdidian4;
        public string DKDiDian4
        {
            set { _dkdidian4 = value; }
            get { return _dkdidian4; }
        }
        /// <summary>
        /// YongHuID and GongSiID are plain strings; no lookup or existence check happens here.
        /// </summary>
        private string _yonghuid;
        public string YongHuID
        {
            set { _yonghuid = value; }
            get { return _yonghuid; }
        }
        private string _gongsiid;
        public string GongSiID
        {
            set { _gongsiid = value; }
            get { return _gongsiid; }
        }
        private string _serviceid;
        public string ServiceID
        {
            set { _serviceid = value; }
            get { return _serviceid; }
        }
        /// <summary>
        /// Initialized with DateTime.Now at construction, so TimeStr is never null on a new
        /// instance.
        /// </summary>
        private Nullable<DateTime> _timestr=DateTime.Now;
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
    }
}
