/*
 * Business layer for batches ("Clound"). It creates a batch with a random numeric code, checks a
 * batch code and password, loads a batch's clients and adds clients to a batch. Batch codes are
 * stored and matched after one Common.DESEncrypt.Encrypt and passwords after two. Client imports
 * can compare customer names (KeHuMingCheng) with those already in the batch, and any matching IDs
 * go to a separate data call. Several methods join two result parts with the "----" separator.
 */
using System;
using System.Data;
using DAL.system;
using Model.system;

namespace BLL.system
{
	public class RENDATIX_B_Clound
	{
	   private readonly RENDATIX_D_CloundB dal = new RENDATIX_D_CloundB();

        //分页加载
        public string loadCloundClient(string bid,int startIndex, int endIndex)
        {
            int totalCout=0;
            DataTable dt = new DataTable();
            DataTable tc = new DataTable();

            //取id
            tc = dal.loadCloundInf(Common.DESEncrypt.Encrypt(bid));
            if (tc.Rows.Count > 0)
            {
                string id = tc.Rows[0]["BID"].ToString();
                dt = dal.loadClound(id,startIndex,endIndex,out totalCout);

                // Returns two parts joined by "----": the batch info rows, then a total/rows
                // envelope of that batch's clients. With no batch row, the second part is the
                // literal none.
                return "{\"info\":" + Common.JsonHelper.DataTableToJson(tc) + "}----{\"total\":" + totalCout + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
            }
            return "{\"info\":" + Common.JsonHelper.DataTableToJson(tc) + "}----none";
        }

        /// <summary>
        /// //d试用客户添加
        /// </summary>
        /// <param name="c">格式详见MODEL</param>
        /// <returns>返回是否已经添加过此人</returns>
        public string CreateClient(RENDATIX_M_Clound c)
        {
            // Only the exact value "checked" turns on name matching; anything else adds the
            // creator's clients directly through insertOverid.
            if (c.check == "checked")
            {
                string sameName = "";
                //根据创建者UID 取客户信息
                DataTable dtOver = dal.loadClient(c.UID);

                //得到云端客户信息
                DataTable dtClound = dal.loadClound(Common.DESEncrypt.Encrypt(c.BID));

                //进行客户 匹配 是否同名
                for (int i = 0; i < dtOver.Rows.Count; i++)
                {
                    for (int j = 0; j < dtClound.Rows.Count; j++)
                    {
                        // Names are compared after Trim and are case-sensitive. Each match appends
                        // the cloud row's quoted ID, so a cloud row that matches several local
                        // rows is listed once per match; IDs 4 and 9 give '4','9' once the
                        // trailing comma is cut.
                        if (dtClound.Rows[j]["KeHuMingCheng"].ToString().Trim() == dtOver.Rows[i]["KeHuMingCheng"].ToString().Trim())
                        {
                            sameName += "'" + dtClound.Rows[j]["ID"].ToString().Trim() + "',";
                        }
                    }
                    // Every loaded client row gets the encrypted batch code in BID before it is
                    // handed to the data layer.
                    dtOver.Rows[i]["BID"] = Common.DESEncrypt.Encrypt(c.BID); ;
                }

                if (sameName.Length > 0)//如果有同名
                {
                    sameName = sameName.Substring(0, sameName.Length - 1);
                    // On any match, all rows of dtOver plus the quoted ID list go to
                    // insertCheckName instead of insertOverid.
                    return dal.insertCheckName(sameName, dtOver, Common.DESEncrypt.Encrypt(c.BID),c.UID,c.ip) + "----";
                    //冲功等待返回是否已经添加过此人

                }

                return dal.insertOverid(c.UID, Common.DESEncrypt.Encrypt(c.BID),c.ip) + "----";

            }
            else
            {
                return dal.insertOverid(c.UID, Common.DESEncrypt.Encrypt(c.BID),c.ip) + "----";
            }
        }

        /// <summary>
        /// 根据传入批次创建云端信息
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public string createCInf(string uid, string mm, int num)
        {
            try
            {
                string retVal = "";
                // Draws a candidate code, then draws again as long as existSame reports the code
                // as already taken.
                string batchOver = createRandm(num);
                int i = 1;

                while (i > 0)
                {
                    if (!dal.existSame(batchOver))
                    {
                        i = 0;
                        //加密批次
                        string batch_over_DES= Common.DESEncrypt.Encrypt(batchOver);

                        //加密mm 数据库userid存储格式
                        string mmOver = Common.DESEncrypt.Encrypt(Common.DESEncrypt.Encrypt(mm));
                        retVal = dal.createCInf(uid, mmOver, batch_over_DES);
                        // Returns the data layer's reply, then "----" and the plain batch code;
                        // any exception yields "error----".
                        retVal += "----" + batchOver.ToString();
                    }
                    else
                    {
                        batchOver = createRandm(num);
                    }
                }
                return retVal;

            }
            catch (System.Exception ex)
            {
                return "error----";
            }


        }


        /// <summary>     
        /// 产生一个指定位数的随机数     
        /// </summary>     
        /// <param name="Nums">随机数位数</param>     
        /// <returns>返回一个指定位数的随机数</returns>
        public string createRandm(int Nums)
        {
            // The loop runs Nums times and adds one rand.Next(1, 9) digit per pass, so every digit
            // is 1 to 8; Nums 4 can give "3817". Zero or negative Nums leaves ReturnStr null.
            int i = Nums;
            System.Collections.ArrayList arrList = new System.Collections.ArrayList();
            Random rand = new Random();
            string ReturnStr = null;
            while (Nums > 0)
            {
                //在1-8之间产生一个随即数     
                int arrRand = rand.Next(1, 9);
                //判断数组中的随机数是否已达到指定位数     
                if (arrList.Count < i)
                {
                    //将随机数添加到数组     
                    arrList.Add(arrRand);
                }
                //如果需要产生的随机数位数减1     
                Nums--;
            }
            //循环随机数组中记录并合并为一个字符串，返回该字符串     
            for (int ii = 0; ii <= arrList.Count - 1; ii++)

            {
                ReturnStr += arrList[ii].ToString();
            }
            return ReturnStr;
        }

        /// <summary>
        /// 验证批次密码
        /// </summary>
        public string IDorPWD(string id, string mm)
        {
            // Applies the same encryption as createCInf (batch code once, password twice), so the
            // lookup compares stored forms.
            id = Common.DESEncrypt.Encrypt(id);
            mm = Common.DESEncrypt.Encrypt(Common.DESEncrypt.Encrypt(mm));

            DataTable dt = dal.IDorPWD(id, mm);

            if (dt.Rows.Count > 0)//成功
            {
                // The result strings are exactly "sucess" and "False", and callers have to compare
                // against these literals.
                return "sucess";
            }
            return "False";
        }

        /// <summary>
        /// 多个客户posted
        /// </summary>
        /// <param name="dt">客户信息</param>
        /// <param name="cb">checkbocx是否点选</param>
        /// <param name="BID">批次</param>
        /// <param name="UID">创建者</param>
        /// <param name="ip">ip</param>
        /// <returns></returns>
        public string AddBF(DataTable dt, string cb, string BID, string UID, string ip)
        {
            // Unlike CreateClient, this method uses BID as given, with no encryption, both to load
            // cloud clients and to fill each row's BID.
            if (cb == "checked")//如果checkbox选中
            {
                string sameName = "";

                //得到客户
                DataTable dtOver = dt;

                //得到云端客户信息
                DataTable dtClound = dal.loadClound(BID);

                //进行客户 匹配 是否同名
                for (int i = 0; i < dtOver.Rows.Count; i++)
                {
                    for (int j = 0; j < dtClound.Rows.Count; j++)
                    {
                        if (dtClound.Rows[j]["KeHuMingCheng"].ToString().Trim() == dtOver.Rows[i]["KeHuMingCheng"].ToString().Trim())
                        {
                            sameName += "'" + dtClound.Rows[j]["ID"].ToString().Trim() + "',";
                        }
                    }
                    // dtOver refers to the same object as dt, so this assignment also changes the
                    // caller's table.
                    dtOver.Rows[i]["BID"] = BID;
                }

                if (sameName.Length > 0)//如果有同名
                {
                    sameName = sameName.Substring(0, sameName.Length - 1);
                    return dal.insertCheckName_D(sameName, dtOver, BID, UID, ip) + "----";
                    //冲功等待返回是否已经添加过此人

                }

                // Without a name match, the original dt goes to insertOverid_D, already filled
                // with BID when cb was "checked".
                return dal.insertOverid_D(dt, UID, BID, ip) + "----";

            }

            return dal.insertOverid_D(dt, UID, BID, ip) + "----";
        }

        
        public string GetListByCloundlog(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCout = 0;
            DataTable dt = dal.GetListByCloundlog(strWhere, orderby, startIndex, endIndex, out totalCout);
            return "{\"total\":" + totalCout + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }

        public string GetListByClound(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCout = 0;
            DataTable dt = dal.GetListByClound(strWhere, orderby, startIndex, endIndex, out totalCout);
            return "{\"total\":" + totalCout + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }

        /// <summary>
        /// 用户此时通过id  mm登录
        /// </summary>
        /// <param name="userID">id</param>
        /// <param name="MM">mm</param>
        /// <returns></returns>
        public string DengLu(string userID, string name, string MM)
        {
            return dal.DengLu(userID, name, MM);
        }

        /// <summary>
        /// 当试用登录时 如果localstory中保存用户信息
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string CloundID(string userID)
        {
            DataTable dt = dal.CloundID(userID);
            if (dt.Rows.Count > 0)
            {
                string bid = dt.Rows[0]["BID"].ToString();
                string bmm = dt.Rows[0]["BMM"].ToString();

                bid = Common.DESEncrypt.Decrypt(bid);
                // Reverses the storage format, decrypting the batch code once and the password
                // twice, and returns "sucess,<bid>,<password>"; with no row the reply is
                // "error,,".
                bmm = Common.DESEncrypt.Decrypt(Common.DESEncrypt.Decrypt(bmm));

                return "sucess" + "," + bid + "," + bmm;
            }
            return "error" + "," + "" + "," + "";
        }
	}
}
