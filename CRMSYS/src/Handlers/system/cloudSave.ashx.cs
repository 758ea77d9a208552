/*
 * Takes a backup of customer records posted as a raw body. Request headers supply the account
 * name, cb, uid, ip and the body length. The body is decoded as GB2312 JSON into a list of
 * RENDATIX_M_Management, and each item is copied into a DataTable whose column order matches the
 * row indexes used below. The address and phone fields are encrypted with CusEncrypt before the
 * table goes to RENDATIX_B_Clound.AddBF, and its result is written as the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Model;

namespace CRMSYS.Handlers.system
{
    public class cloudSave : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Each header is required: a missing one makes ToString throw, and a FileSize that is
            // not an integer makes int.Parse throw.
            string OP = Request.Headers["txtOP"].ToString();
            string name = Request.Headers["txtName"].ToString();
            string MM = Request.Headers["txtMM"].ToString();
            string cb = Request.Headers["cb"].ToString();
            string uid = Request.Headers["uid"].ToString();
            string ip = Request.Headers["ip"].ToString();
            int FileSize = int.Parse(Request.Headers["FileSize"].ToString());
            // BinaryRead returns at most FileSize bytes, so FileSize must equal the posted body
            // length for the JSON text to be complete.
            Byte[] bytes = Request.BinaryRead(FileSize);                          //读取文件所占的字节，也就是长度，然后放入字节里
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GB2312");
            string CusData = encoding.GetString(bytes);                            //转化成字符串
            List<RENDATIX_M_Management> ListCus = new List<RENDATIX_M_Management>();
            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
            // An empty JSON array gives zero rows. A body of JSON null leaves ListCus null, and
            // the loop below throws.
            ListCus = js.Deserialize(CusData, typeof(List<RENDATIX_M_Management>)) as List<RENDATIX_M_Management>;
            DataTable dt = new DataTable();                                       //定义一个Table用于向存储过程插入备份的数据
            //客户经理表
            dt.Columns.Add("ID");//0
            // Columns are filled by position, not by name. Adding, removing or reordering a column
            // here shifts every StrRow index in the loop.
            dt.Columns.Add("KeHuBianHao");
            dt.Columns.Add("KeHuDengJi");
            dt.Columns.Add("KeHuLaiYuan");
            dt.Columns.Add("KeHuMingCheng");
            dt.Columns.Add("KeHuDiZhi");
            dt.Columns.Add("KeHuQuYu");
            dt.Columns.Add("KeHuJingLi");    //7
            dt.Columns.Add("KeHuYouXianJi");
            dt.Columns.Add("DianHuaLeiXing");
            dt.Columns.Add("DianHuaHaoMa");
            dt.Columns.Add("ChuanZhen");
            dt.Columns.Add("YouBian");
            dt.Columns.Add("QQ");
            dt.Columns.Add("MSN");
            dt.Columns.Add("YouXiang");
            dt.Columns.Add("ZhuangTai");    //16
            dt.Columns.Add("KeHuXinYuDu");
            dt.Columns.Add("GongXiangRenYuan");
            dt.Columns.Add("ChuangJianRen");
            dt.Columns.Add("KeHuSuoShu");
            dt.Columns.Add("Contact");  //21
            //本次备份特有的字段
            dt.Columns.Add("BID");
            dt.Columns.Add("LogID");            //23
            for (int i = 0; i < ListCus.Count; i++)  //将数据放入表中，地址和电话加密
            {
                DataRow StrRow = dt.NewRow();
                StrRow[0] = ListCus[i].ID;
                StrRow[1] = ListCus[i].KeHuBianHao;
                StrRow[2] = ListCus[i].KeHuDengJi;
                StrRow[3] = ListCus[i].KeHuLaiYuan;
                StrRow[4] = ListCus[i].KeHuMingCheng;
                // Only the address and phone number are stored encrypted; every other field is
                // copied as received.
                StrRow[5] = Common.DESEncrypt.CusEncrypt(ListCus[i].KeHuDiZhi);
                StrRow[6] = ListCus[i].KeHuQuYu;
                StrRow[7] = ListCus[i].KeHuJingLi;
                StrRow[8] = ListCus[i].KeHuYouXianJi;
                StrRow[9] = ListCus[i].DianHuaLeiXing;
                StrRow[10] = Common.DESEncrypt.CusEncrypt(ListCus[i].DianHuaHaoMa);
                StrRow[11] = ListCus[i].ChuanZhen;
                StrRow[12] = ListCus[i].YouBian;
                StrRow[13] = ListCus[i].QQ;
                StrRow[14] = ListCus[i].MSN;
                StrRow[15] = ListCus[i].YouXiang;
                StrRow[16] = ListCus[i].ZhuangTai;
                StrRow[17] = ListCus[i].KeHuXinYuDu;
                StrRow[18] = ListCus[i].GongXiangRenYuan;
                StrRow[19] = ListCus[i].ChuangJianRen;
                StrRow[20] = ListCus[i].KeHuSuoShu;
                StrRow[21] = ListCus[i].Contact;
                // BID holds the txtName header value for every row, and LogID is always an empty
                // string.
                StrRow[22] = name; //备份账户   
                StrRow[23] = "";
                dt.Rows.Add(StrRow);
            }
            BLL.system.RENDATIX_B_Clound back = new BLL.system.RENDATIX_B_Clound(); //执行备份 
            Response.Clear();
            // AddBF receives the table plus cb, name, uid and ip, and its return value is the
            // entire response body.
            Response.Write(back.AddBF(dt, cb, name, uid, ip));
            Response.End();
        }
    }
}
