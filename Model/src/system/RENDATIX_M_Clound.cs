/*
 * Holds one record as expression-bodied get/set properties over private fields. BCount is an int
 * and starts at 0; the other fields are strings that start null. No validation is done.
 */
using System.ComponentModel.DataAnnotations;

namespace Model.system
{
    public class RENDATIX_M_Clound
    {
        private string id;
        private string bId;
        private string bMM;
        private string last;
        /// <summary>
        /// As a non-nullable int, bCount cannot represent "not set"; a fresh instance reports 0.
        /// </summary>
        private int bCount;
        private string uId;
        private string _flag;
        private string _check;
        private string _ip;

        /// <summary>
        /// ID has no default here, so it starts null rather than "newid".
        /// </summary>
        public string ID { get => id; set => id = value; }
        public string BID { get => bId; set => bId = value; }
        public string BMM { get => bMM; set => bMM = value; }
        public string Last { get => last; set => last = value; }
        public int BCount { get => bCount; set => bCount = value; }
        public string UID { get => uId; set => uId = value; }
        public string flag { get => _flag; set => _flag = value; }
        public string check { get => _check; set => _check = value; }
        public string ip { get => _ip; set => _ip = value; }
    }
}
