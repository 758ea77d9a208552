/*
 * Handles an import page for customer data. On first load it fills a user drop-down from active
 * users and preselects the user given in the query string. On the import click it saves the
 * uploaded file under a tick-based name and reads it through NPOIHelper into a DataTable. It then
 * requires columns 1 to 3 of every row to be non-empty and passes the table, the decrypted service
 * ID and the chosen user to RENDATIX_B_Management.ImportCous. Each outcome is reported back by
 * registering a client script call under the key "call".
 */
namespace CRMSYS.CustomerInformation.CustomerManagement
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data.SqlClient;
    using Common;
    using BLL;
    using System.IO;
    using Model;

    /// <summary>
    /// 类名：Import
    /// 描述：外部导入界面
    /// </summary>
    public class Import : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected FileUpload FileUpload1;
        protected DropDownList userlist;
        protected Button btnUpload;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Both query values are required on first load. A missing "userid" or "srvid"
                // makes ToString throw a NullReferenceException before the list is bound.
                string userid = Request.QueryString["userid"].ToString();
                serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
                string sqlNum = "select userName,userXM FROM RENDATIX_User where state=1 ";
                DataTable userTable = Common.DBHelper.GetDataTable(sqlNum);
                userlist.DataSource = userTable;
                // The selected value is set before DataBind, and the list applies it once binding
                // creates the items. A user id that is not among the active users makes binding
                // throw.
                userlist.SelectedValue = userid;
                userlist.DataBind();
            }
        }

        /// <summary>
        /// This is an instance field, and a new page object serves each request. The click handler
        /// therefore decrypts "srvid" again instead of relying on the value set in Page_Load.
        /// </summary>
        private string serviceID = "";
        protected void ImageButton2_Click(object sender, EventArgs e)
        {
            serviceID = Common.DESEncrypt.Decrypt(Request["srvid"].ToString());
            // Tick counts give a numeric name that is unlikely to repeat. For example, an upload
            // named list.xls is stored as "<ticks>.xls".
            string fileName = DateTime.Now.Ticks.ToString();
            string userid = userlist.SelectedValue.ToString();
            // Path.GetExtension returns "" when the posted name has no extension, which includes
            // the case where no file was chosen. That case goes to the ShangChuan() script.
            if (System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).ToString() != "")
            {
                string FilesUrl = fileName + System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName);
                string filePath = "";
                try
                {
                    // UploadFileIntoDir returns the name under which it stored the file. If it
                    // throws, filePath stays "", the comparison below fails and the CuoWu() branch
                    // also runs.
                    filePath = Common.PublicMethod.UploadFileIntoDir(FileUpload1, FilesUrl);
                }
                catch (Exception ex)
                {
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "Error();", true);
                }

                // Only a return value equal to the requested name counts as a successful save. The
                // path rebuilt below assumes the file sits in BELRETECUploadFile/PublicManagement
                // two levels up.
                if (FilesUrl == filePath)
                {
                    //获取存储的excel文件的路径	
                    string strPath = System.Web.HttpContext.Current.Server.MapPath("../../BELRETECUploadFile/PublicManagement/") + FilesUrl;
                    DataTable excelTable = new DataTable();
                    try
                    {
                        excelTable = Common.NPOIHelper.GetImport(strPath);
                    }
                    catch (Exception ex)
                    {
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "Error();", true);
                        return;
                    }
                    // c acts as a flag and becomes 1 if any row lacks a column 1 to 3 or has an
                    // empty cell there; column 0 is not checked. A sheet with only 3 columns fails
                    // on j = 3 for every row. A sheet with no rows leaves c at 0 and is passed on
                    // empty.
                    int c = 0;
                    for (int i = 0; i < excelTable.Rows.Count; i++)
                    {
                        for (int j = 1; j < 4; j++)
                        {
                            if (j >= excelTable.Columns.Count || excelTable.Rows[i][j].ToString() == "")
                            {
                                c = 1;
                            }
                        }
                    }
                    bool flag = false;
                    BLL.RENDATIX_B_Management management = new BLL.RENDATIX_B_Management();
                    
                    Response.Clear();
                    if (c == 0)//表格内容中为空的笛卡尔积为0
                    {
                        try
                        {
                            // If ImportCous throws, flag stays false. The Error() script is then
                            // followed by the ShiBai() branch under the same key.
                            flag = management.ImportCous(excelTable,serviceID,userid);
                        }
                        catch (Exception ex)
                        {
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "Error();", true);
                        }
                        if (flag)
                        {
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "OK();", true);
                        }
                        else
                        {
                            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "ShiBai();", true);
                        }
                    }
                    else
                    {
                        ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "TypeError();", true);
                    }
                }
                else
                {
                    ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "CuoWu();", true);
                }
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), "call", "ShangChuan();", true);
            }

        }

    }
}
