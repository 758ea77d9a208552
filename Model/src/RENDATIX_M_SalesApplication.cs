/*
 * Holds one record as get/set properties over private fields, with no validation; only ID and
 * TimeStr get starting values.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    public class RENDATIX_M_SalesApplication
    {


        private string _id = "newid";
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// SalesID is a plain string; nothing here checks that it refers to an existing record.
        /// </summary>
        private string _salesid;
        public string SalesID
        {
            set { _salesid = value; }
            get { return _salesid; }
        }
        private string _applicant;
        public string Applicant
        {
            set { _applicant = value; }
            get { return _applicant; }
        }
        private string _applicationreason;
        public string ApplicationReason
        {
            set { _applicationreason = value; }
            get { return _applicationreason; }
        }
        /// <summary>
        /// Captures DateTime.Now when the instance is constructed.
        /// </summary>
        private Nullable<DateTime> _timestr=DateTime.Now;
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }

    }
}
