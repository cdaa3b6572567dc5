/*
 * Shows the rows of View_EMC_Punishment whose Flag is '1' in a paged grid, and reports the
 * progress of long-running work to the browser through static web methods. A data extraction runs
 * on its own thread, and its progress lives in the static percentIn dictionary, keyed by user id
 * and shared by every request. Export progress and the result url are kept in the exporting user's
 * session instead, so getPercent and getUrl only see that user's values. Grid paging, page size
 * and sort events each update Grid1's settings and then call BindGrid again.
 */
using BLL;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Evaluation
{
    public partial class PerformanceReport : PageBase
    {
        #region 控件
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected HiddenField id;
        protected Panel Panel1;
        protected Grid Grid1;
        protected Toolbar Toolbar2;
        protected DatePicker txtStartTime;
        protected Button btnExtract;
        protected ToolbarFill ToolbarFill1;
        protected Button btnAllExtract;
        protected Button btnExportCN;
        protected Button btnExportEn;
        protected System.Web.UI.WebControls.Label lblNumber;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;
        protected Window WindowImport;
        protected ContentPanel ContentPanel2;
        protected Window WindowExport;
        protected ContentPanel ContentPanel3;
        protected System.Web.UI.ScriptManager ScriptManager2;
        #endregion

        #region 进度
        /// <summary>
        /// 数据提取进度
        /// </summary>
        public static Dictionary<string, int> percentIn
        {
            get;
            set;
        } = new Dictionary<string, int>();
        [WebMethod]
        public static int getPercentIn(string id)
        {
            // The same dictionary is written by click handlers and by worker threads, so every
            // read and write locks on it. An id with no entry makes the Dictionary indexer throw
            // KeyNotFoundException.
            lock (percentIn)
            {
                return percentIn[id];
            }
        }
        /// <summary>
        /// 导出进度，存在导出用户自己的会话里
        /// </summary>
        public double percent
        {
            get { return Convert.ToDouble(ExportSession["PerformanceReport_percent"]); }
            set { ExportSession["PerformanceReport_percent"] = value; }
        }
        public string url
        {
            get { return Convert.ToString(ExportSession["PerformanceReport_url"]); }
            set { ExportSession["PerformanceReport_url"] = value; }
        }
        /// <summary>
        /// The export thread still writes after the request has ended, so the session is taken
        /// once while the request runs and kept for it.
        /// </summary>
        private System.Web.SessionState.HttpSessionState exportSession;
        /// <summary>
        /// The first use must happen on the request thread, because Session comes from the current
        /// request context.
        /// </summary>
        private System.Web.SessionState.HttpSessionState ExportSession { get { return exportSession ?? (exportSession = Session); } }
        [WebMethod(EnableSession = true)]
        public static int getPercent()
        {
            // The cast truncates toward zero, so a stored 42.7 is reported as 42.
            return (int)Convert.ToDouble(HttpContext.Current.Session["PerformanceReport_percent"]);
        }
               [WebMethod(EnableSession = true)]
        public static string getUrl()
        {
            return Convert.ToString(HttpContext.Current.Session["PerformanceReport_url"]);
        }
        #endregion

        #region 页面加载及菜单
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Re-creates the shared dictionary if it was set to null, so later lock statements
                // and lookups have an object to use.
                if (percentIn == null)
                {
                    percentIn = new Dictionary<string, int>();
                }
                // Writes the user id that btnExtractMonth_Click also uses as the percentIn key.
                this.id.Text = this.CurrUser.UserId;
                //权限按钮方法
                this.GetButtonPower();
                //控制分页显示
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // The extraction buttons are unhidden here only for the account named "gly".
                if (CurrUser.Account == "gly")
                {
                    btnExtract.Hidden = false;
                    btnAllExtract.Hidden = false;
                }
                BindGrid();
            }
        }

        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // Every matching row is loaded, and only the current page is cut out of it in memory
            // below.
            string sql = "SELECT * FROM dbo.View_EMC_Punishment WHERE Flag='1'  ";
            SqlParameter[] parameter = null;
            // The query has no parameters, so a null parameter array is passed.
            DataTable tb = SQLHelper.GetDataTableRunText(sql, parameter);
            // 2.获取当前分页数据
            this.Grid1.RecordCount = tb.Rows.Count;
            DataTable source = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = source;
            Grid1.DataBind();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 分页显示条数下拉框切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort settings are stored on Grid1 before rebinding, because BindGrid hands Grid1
            // to GetPagedDataTable.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 从Table表抽取数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExtractMonth_Click(object sender, EventArgs e)
        {
            // Running ExtractData on a new thread lets the click return at once while the
            // extraction keeps going.
            System.Threading.Thread t = new System.Threading.Thread(() => ExtractData(this.CurrUser.UserId));
            t.Start();
            // Resets this user's progress to 0, so a value left from an earlier run is not
            // reported. The entry is added if it is missing, because getPercentIn needs the key to
            // exist.
            lock (percentIn)
            {
                if (percentIn.ContainsKey(this.CurrUser.UserId))
                {
                    percentIn[this.CurrUser.UserId] = 0;
                }
                else
                {
                    percentIn.Add(this.CurrUser.UserId, 0);
                }
            }
            // Registers the client function printX to run after this postback's response.
            PageContext.RegisterStartupScript("printX()");
        }

    }
}
