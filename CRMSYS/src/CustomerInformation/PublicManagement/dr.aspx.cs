/*
 * Imports an uploaded Excel sheet into the data layer for one service. The click handler saves the
 * posted file under a tick-based name, reads it back into a DataTable and checks that each data
 * row has four non-empty leading cells. It then hands the table and the decrypted service ID to
 * SelectDaoRu. Every outcome is reported only by registering a call to a client-side function
 * (Error, OK, ShiBai, TypeError, CuoWu or ShangChuan), always under the script key call.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using BLL;

namespace CRMSYS.CustomerInformation.PublicManagement
{
    public partial class dr : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            #region "解决方案中导入excel文件操作========================================="

            // The srvid parameter arrives DES-encrypted and is decrypted up front, but it is used
            // only by the final SelectDaoRu call.
            string serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());

            //1.检查是否有文件被上传
            string fileName = System.DateTime.Now.Ticks.ToString();
            // An empty extension is taken to mean no file was chosen, which leads straight to the
            // ShangChuan branch.
            if (Path.GetExtension(FileUpload1.PostedFile.FileName).ToString() != "")
            {
                //1.1上传文件并返回存储在服务器中的路径
                string FileNewName = fileName + Path.GetExtension(FileUpload1.PostedFile.FileName);
                string filepath = "";
                try
                {
                    // UploadFileIntoDir is expected to return the stored name. If it throws,
                    // filepath stays empty, so the equality check below also fails and the CuoWu
                    // branch runs after Error.
                    filepath = Common.PublicMethod.UploadFileIntoDir(FileUpload1, FileNewName);
                }
                catch (Exception ex)
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "Error();", true);
                }

                // The file is read back only when the returned name matches the generated one,
                // from the PublicManagement upload folder resolved relative to this page.
                if (FileNewName == filepath)
                {
                    //2.读取Excel中的数据
                    string wjadd = HttpContext.Current.Server.MapPath("../../BELRETECUploadFile/PublicManagement/") + FileNewName;

                    DataTable dt = new DataTable();//定义一张表

                    try
                    {
                        dt = Common.NPOIHelper.getDataTableDaoRu(wjadd);//读取Excel文件数据
                    }
                    catch (Exception ex)
                    {
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "Error();", true);
                        return;
                    }

                    #region 格式效验

                    int intout = 0;
                    // Row 0 is skipped, so the first sheet row is never validated. With 0 or 1
                    // rows the loop does nothing and the table passes the check.
                    for (int i = 1; i < dt.Rows.Count; i++)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            // The column-count test comes first so that the || stops before a
                            // missing column is indexed. For example, a table with three columns
                            // flags every data row without reading cell 3.
                            if (j >= dt.Columns.Count || dt.Rows[i][j].ToString() == "")
                            {
                                intout = 1;
                            }



                        }
                    }


                    #endregion


                    #region "添加到数据库====================="
                    bool reslult = false;
                    RENDATIX_B_Management bll = new RENDATIX_B_Management();

                    Response.Clear();
                    // One flagged cell blocks the whole import: nothing reaches the database and
                    // TypeError is shown instead.
                    if (intout == 0)
                    {
                        try
                        {
                            // If SelectDaoRu throws, reslult stays false, so the ShiBai branch
                            // below is reached after Error.
                            reslult = bll.SelectDaoRu(dt, serviceID);
                        }
                        catch (Exception ex)
                        { System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "Error();", true); }

                        if (reslult)
                        {
                            System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "OK();", true);
                        }
                        else
                        {
                            System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "ShiBai();", true);
                        }
                    }

                    #endregion

                    else
                    {
                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "TypeError();", true);
                    }
                }
                else
                {
                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "CuoWu();", true);
                }
            }
            else
            {
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "ShangChuan();", true);
            }

            #endregion

        }
    }
}
