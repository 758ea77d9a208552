/*
 * Handles an upload button that imports a spreadsheet into the phone book. The posted file is
 * saved under a tick-based name, read into a DataTable by NPOIHelper.GetImport, checked so that
 * columns 1 and 2 of every row are filled, and passed to RENDATIX_B_PhoneBook.ImportCous with the
 * service ID, the selected option and the user ID. Each outcome is reported by registering a call
 * to a client-side script function under the key "call", rather than by writing text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;

namespace CRMSYS.IndividualCenter
{
    public class Import :System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.FileUpload FileUpload1;
        protected System.Web.UI.HtmlControls.HtmlSelect ss;
        protected System.Web.UI.WebControls.Button btnUpload;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// These are set again on every click, from the decrypted srvid and from userid. Both must
        /// be in the request.
        /// </summary>
        private string serviceID = "";
        private string userID = "";
        //导入
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
            userID = Request["userid"].ToString();
            // The current tick count is used as the stored file name, so the original name is not
            // kept.
            string guidname = System.DateTime.Now.Ticks.ToString();
            string selectVal = ss.Value;
            // A file with no extension, or no file at all, is rejected with ShangChuan().
            if (System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).ToString() != "")
            {

                string FilePath = guidname + System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName);
                string filename = "";
                try
                {
                    // If the upload throws, filename stays empty and the comparison below treats
                    // the upload as failed.
                    filename = Common.PublicMethod.UploadFileIntoDir_One(FileUpload1, FilePath);
                }
                catch (Exception ex)
                {

                    System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "Error();", true);

                }
                // The helper must return exactly the name it was given for the import to go on.
                // Any other result leads to CuoWu().
                if (FilePath == filename)
                {
                    // The saved file is looked for under this folder, relative to the current
                    // page.
                    string path = System.Web.HttpContext.Current.Server.MapPath("../BELRETECUploadFile/PublicManagement/") + FilePath;
                    //读取数据
                    DataTable dt = new DataTable();
                    try
                    {
                        dt = Common.NPOIHelper.GetImport(path);
                    }
                    catch (Exception ex)
                    {

                        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "Error();", true);
                        return;

                    }

                    // k becomes 1 as soon as any row fails the check below, and after that it is
                    // never reset.
                    int k = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // j runs over columns 1 and 2 only. A table with fewer than 3 columns
                        // fails on its first row. An empty table passes, because the loop body
                        // never runs.
                        for (int j = 1; j < 3; j++)
                        {
                            if (j >= dt.Columns.Count || dt.Rows[i][j].ToString() == "")
                            {
                                k = 1;
                            }
                        }

                    }

                    bool result = false;
                    BLL.RENDATIX_B_PhoneBook bll = new RENDATIX_B_PhoneBook();
                    Response.Clear();
                    // The import runs only if every row passed. Otherwise TypeError() is called
                    // and nothing is imported.
                    if (k == 0)
                    {
                        //导入


                        try
                        {
                            // If ImportCous throws, result stays false, so the failure branch
                            // below is also reached.
                            result = bll.ImportCous(dt, serviceID, selectVal, userID);
                        }
                        catch (Exception ex)
                        {

                            System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "Error();", true);

                        }

                        if (result)
                        {
                            System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "OK();", true);
                        }
                        else
                        {
                            System.Web.UI.ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "ShiBai();", true);

                        }
                    }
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
        }
    }
}
