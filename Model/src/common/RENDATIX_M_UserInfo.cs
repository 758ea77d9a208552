/*
 * Holds one record as expression-bodied get/set properties over private fields. All fields are
 * strings with no initializer, so every property, including ID, starts null. Property names mix
 * leading upper and lower case, and anything binding by name must use each as it stands.
 */
using System.ComponentModel.DataAnnotations;

namespace Model.common
{
    public class RENDATIX_M_UserInfo
    {
        private string email;
        private string _userName;
        private string _userMM;
        private string _serviceID;
        private string iD;
        private string _userXM;
        private string _belongDeparment;
        private string _belongRole;
        private string _phone;
        private string _address;
        private string _sex;
        private string _pos;
        private string _state;
        private string activation;
        private string iPAddress;
        private string mACAddress;

        /// <summary>
        /// Each accessor reads or writes its field directly, with no trimming, format check or null
        /// handling.
        /// </summary>
        public string Email { get => email; set => email = value; }
        public string userName { get => _userName; set => _userName = value; }
        public string userMM { get => _userMM; set => _userMM = value; }
        public string serviceID { get => _serviceID; set => _serviceID = value; }
        /// <summary>
        /// Unlike the other models, ID has no "newid" default here.
        /// </summary>
        public string ID { get => iD; set => iD = value; }
        public string userXM { get => _userXM; set => _userXM = value; }
        public string belongDeparment { get => _belongDeparment; set => _belongDeparment = value; }
        public string belongRole { get => _belongRole; set => _belongRole = value; }
        public string phone { get => _phone; set => _phone = value; }
        public string address { get => _address; set => _address = value; }
        public string sex { get => _sex; set => _sex = value; }
        public string pos { get => _pos; set => _pos = value; }
        public string state { get => _state; set => _state = value; }
        public string Activation { get => activation; set => activation = value; }
        /// <summary>
        /// IPAddress and MACAddress are plain strings; nothing here parses or checks their format.
        /// </summary>
        public string IPAddress { get => iPAddress; set => iPAddress = value; }
        public string MACAddress { get => mACAddress; set => mACAddress = value; }
    }
}
