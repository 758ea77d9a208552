/*
 * Stores one record as plain get/set properties over private fields, with no validation, defaults
 * beyond ID, or links between fields.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Model
{
    public class RENDATIX_M_CommunicationRecord
    {

        /// <summary>
        /// Every new instance starts with the same literal "newid" until a caller replaces it.
        /// </summary>
        private string _id = "newid";
        public string ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// Null means no time was given; the setter accepts any DateTime or null.
        /// </summary>
        private Nullable<DateTime> _shijian;
        public Nullable<DateTime> ShiJian
        {
            set { _shijian = value; }
            get { return _shijian; }
        }
        private string _didian;
        public string DiDian
        {
            set { _didian = value; }
            get { return _didian; }
        }
        private string _gaiyao;
        public string GaiYao
        {
            set { _gaiyao = value; }
            get { return _gaiyao; }
        }
        private string _xiangxixinxi;
        public string XiangXiXinXi
        {
            set { _xiangxixinxi = value; }
            get { return _xiangxixinxi; }
        }
        private string _beizhu;
        public string BeiZhu
        {
            set { _beizhu = value; }
            get { return _beizhu; }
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
        /// TimeStr has no initializer, so a fresh instance reports null rather than its creation
        /// time.
        /// </summary>
        private Nullable<DateTime> _timestr;
        public Nullable<DateTime> TimeStr
        {
            set { _timestr = value; }
            get { return _timestr; }
        }
        /// <summary>
        /// KeHuBianHao is free text; nothing here checks that it matches any other record.
        /// </summary>
        private string _kehubianhao;
        public string KeHuBianHao
        {
            set { _kehubianhao = value; }
            get { return _kehubianhao; }
        }

    }
}
