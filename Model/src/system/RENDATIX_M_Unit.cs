/*
 * Holds one RENDATIX_M_Unit as five strings, using expression-bodied get/set accessors that only
 * read and write the backing fields. Unlike most model classes here, ID has no default and starts
 * null.
 */
namespace Model.system
{
    /// <summary>
    /// Organisational unit. parentID links to another unit's ID
    /// to form a hierarchy.
    /// </summary>
    public class RENDATIX_M_Unit
    {
        private string _id;
        private string _unitname;
        private string _unitmemon;
        private string _parentid;
        private string _serviceid;
        public string ID { get => this._id; set => this._id = value; }
        public string unitName { get => this._unitname; set => this._unitname = value; }
        public string unitMemon { get => this._unitmemon; set => this._unitmemon = value; }
        /// <summary>
        /// Stored as given; the setter does no lookup, so nothing checks that the parent unit
        /// exists.
        /// </summary>
        public string parentID { get => this._parentid; set => this._parentid = value; }
        public string serviceID { get => this._serviceid; set => this._serviceid = value; }
    }
}
