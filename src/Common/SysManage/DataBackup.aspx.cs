/*
 * Backs up the database named in the application connection string to a .bak file under App_Data,
 * then offers that file for download. Page_Load extracts the database name into view state.
 * btnSave_Click checks the user's button permission, runs the BACKUP statement and stores the
 * file's relative path. A later postback from the download link reads that path back.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace FineUIPro.Web.common.SysManage
{
    public partial class DataBackup : PageBase
    {
        #region DataName
        /// <summary>
        /// DataName
        /// </summary>
        public string DataName
        {
            // Kept in view state so the name parsed on first load is still there when the save
            // button posts back.
            get
            {
                return (string)ViewState["DataName"];
            }
            set
            {
                ViewState["DataName"] = value;
            }
        }
        #endregion

        #region FilePath
        /// <summary>
        /// FilePath
        /// </summary>
        public string FilePath
        {
            // Set by btnSave_Click and read on the later download postback, so it is null until a
            // save has run on this page.
            get
            {
                return (string)ViewState["FilePath"];
            }
            set
            {
                ViewState["FilePath"] = value;
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The link stays hidden until a backup has succeeded.
                this.LbtnDownLoad.Hidden = true;

                // Each ';' segment containing "Database" sets DataName to the text after its '=',
                // a later match overwriting an earlier one; "Server=s;Database=Db1" gives "Db1".
                // With no match DataName stays null.
                string[] strConnection = BLL.Funs.ConnString.Split(';');
                foreach (string item in strConnection)
                {
                    if (item.Contains("Database"))
                    {
                        var dataBase = item.Split('=');
                        this.DataName = dataBase[1];
                    }
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Only users holding the DataBak button right for the given id may back up; others get
            // a notice and nothing runs.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.UserId, "D4EC02EB-89C6-43AB-8EE0-FCAE1728697A", "DataBak"))
            {
                // The date parts are joined with zero padding. For example, 2024, month 3, day 5 and hour
                // 9 give "<name>2024030509.bak", so there is one file name per hour.
                string fileName = this.DataName + DateTime.Now.ToString("yyyyMMddHH") + ".bak";      // 备份.bak文件名称
                string path = Server.MapPath("~/App_Data/") + fileName;          // 备份文件在服务器上储存的路径
                this.FilePath = "App_Data\\" + fileName;
                // Bracket and quote characters are doubled for T-SQL, so a name "A]B" becomes
                // "[A]]B]" and a null name becomes "[]".
                string backCmd = "BACKUP DATABASE [" + (this.DataName ?? string.Empty).Trim().Replace("]", "]]") + "] to DISK ='" + path.Replace("'", "''") + "'";     // 备份表语句
                try
                {
                    // If this hour's file already exists the statement is skipped and the existing
                    // file is offered, so repeated clicks within one hour do not back up again.
                    if (!File.Exists(path))
                    {
                        BLL.SQLHelper.ExecutSql(backCmd);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes into an alert, the link is hidden and the method
                    // returns before the success text is set.
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, typeof(string), "_alert", "alert('Database Backup Fail. Possible Reason:" + ex.Message.ToString() + "')", true);
                    this.LbtnDownLoad.Hidden = true;
                    return;
                }

                this.LbtnDownLoad.Text = "File " + fileName + " backuped to server successfully, Please Click and Download to local computer!";
                this.LbtnDownLoad.Hidden = false;
            }
            else
            {
                ShowNotify("You are not Authorized. Please Contact the Administrator!");
            }
        }
        #endregion

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LbtnDownLoad_Click(object sender, EventArgs e)
        {
            // ShowFile receives the relative path, not the absolute one used in the backup
            // command.
            this.ShowFile(this.FilePath);
        }
    }
}
