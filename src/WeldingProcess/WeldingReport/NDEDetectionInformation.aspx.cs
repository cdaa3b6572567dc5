/*
 * Daily NDE summary page that runs the stored procedure NDEDetectionInformation five times for the
 * logged-in project and the date in txtDate. Each call uses a different detection-method text, and
 * each result is bound to its own GridView: gvRT, gvPT, gvMT, gvUT and gvPMI. Each grid's
 * RowCreated handler builds its header from a spec string that embeds the same date text, so the
 * headers show the date the data was queried for. Export does no new query; it renders Table1 as
 * HTML into an .xls download. The empty VerifyRenderingInServerForm override lets that render
 * happen outside the page form.
 */
using BLL;
using FineUIPro;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;


namespace FineUIPro.Web.WeldingProcess.WeldingReport
{
    public partial class NDEDetectionInformation : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Defaults the query date to today in yyyy-MM-dd on first load; postbacks keep
                // whatever date the user picked.
                this.txtDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStrRT = new List<SqlParameter>();
            // An empty date stops the bind with a warning before any query runs, so all five grids
            // keep their previous contents.
            if (!string.IsNullOrEmpty(this.txtDate.Text.Trim()))
            {
                listStrRT.Add(new SqlParameter("@Date", this.txtDate.Text.Trim()));
            }
            else
            {
                ShowNotify(Resources.Lan.SelectEndDate, MessageBoxIcon.Warning);
                return;
            }

             // The procedure receives the date, the project and the detection-method text.
             listStrRT.Add(new SqlParameter("@projectId", CurrUser.LoginProjectId));
            // The SysType text is the only parameter that differs among the five calls, and it is
            // what separates the RT result from the others.
            listStrRT.Add(new SqlParameter("@SysType", "射线检测"));
            SqlParameter[] parameterRT = listStrRT.ToArray();
            DataTable tableRT = SQLHelper.GetDataTableRunProc("NDEDetectionInformation", parameterRT);

            // DataBind raises gvRT_RowCreated for the header, which reads txtDate at that moment,
            // so the header date matches the date just queried.
            this.gvRT.DataSource = tableRT;
            this.gvRT.DataBind();

            List<SqlParameter> listStrPT = new List<SqlParameter>();
            // Same check as above; txtDate does not change during this call, so it passes whenever
            // the first check did.
            if (!string.IsNullOrEmpty(this.txtDate.Text.Trim()))
            {
                listStrPT.Add(new SqlParameter("@Date", this.txtDate.Text.Trim()));
            }
            else
            {
                ShowNotify(Resources.Lan.SelectEndDate, MessageBoxIcon.Warning);
                return;
            }

            listStrPT.Add(new SqlParameter("@projectId", CurrUser.LoginProjectId));
            // Same procedure and date as the RT query; only the method text changes, for the PT
            // grid.
            listStrPT.Add(new SqlParameter("@SysType", "渗透检测"));
            SqlParameter[] parameterPT = listStrPT.ToArray();
            DataTable tablePT = SQLHelper.GetDataTableRunProc("NDEDetectionInformation", parameterPT);

            this.gvPT.DataSource = tablePT;
            this.gvPT.DataBind();

            List<SqlParameter> listStrMT = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtDate.Text.Trim()))
            {
                listStrMT.Add(new SqlParameter("@Date", this.txtDate.Text.Trim()));
            }
            else
            {
                ShowNotify(Resources.Lan.SelectEndDate, MessageBoxIcon.Warning);
                return;
            }

            listStrMT.Add(new SqlParameter("@projectId", CurrUser.LoginProjectId));
            // Same call again with the method text for the MT grid.
            listStrMT.Add(new SqlParameter("@SysType", "磁粉检测"));
            SqlParameter[] parameterMT = listStrMT.ToArray();
            DataTable tableMT = SQLHelper.GetDataTableRunProc("NDEDetectionInformation", parameterMT);

            this.gvMT.DataSource = tableMT;
            this.gvMT.DataBind();

            List<SqlParameter> listStrUT = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtDate.Text.Trim()))
            {
                listStrUT.Add(new SqlParameter("@Date", this.txtDate.Text.Trim()));
            }
            else
            {
                ShowNotify(Resources.Lan.SelectEndDate, MessageBoxIcon.Warning);
                return;
            }

            listStrUT.Add(new SqlParameter("@projectId", CurrUser.LoginProjectId));
            // Same call again with the method text for the UT grid.
            listStrUT.Add(new SqlParameter("@SysType", "超声波检测"));
            SqlParameter[] parameterUT = listStrUT.ToArray();
            DataTable tableUT = SQLHelper.GetDataTableRunProc("NDEDetectionInformation", parameterUT);

            this.gvUT.DataSource = tableUT;
            this.gvUT.DataBind();

            List<SqlParameter> listStrPMI = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtDate.Text.Trim()))
            {
                listStrPMI.Add(new SqlParameter("@Date", this.txtDate.Text.Trim()));
            }
            else
            {
                ShowNotify(Resources.Lan.SelectEndDate, MessageBoxIcon.Warning);
                return;
            }

            listStrPMI.Add(new SqlParameter("@projectId", CurrUser.LoginProjectId));
            // Last of the five calls, for the PMI grid; grids are bound in the order RT, PT, MT,
            // UT, PMI.
            listStrPMI.Add(new SqlParameter("@SysType", "光谱检测"));
            SqlParameter[] parameterPMI = listStrPMI.ToArray();
            DataTable tablePMI = SQLHelper.GetDataTableRunProc("NDEDetectionInformation", parameterPMI);

            this.gvPMI.DataSource = tablePMI;
            this.gvPMI.DataBind();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnAnalyse_Click(object sender, EventArgs e)
        {
            // The query button re-runs all five procedure calls with the current date.
            BindGrid();
        }
        #endregion

        #region 导出
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOut_Click(object sender, EventArgs e)
        {
            DateTime getDate = DateTime.Now;
            // Builds a timestamp suffix by joining the date and time parts without zero padding,
            // so month 3 and day 15 give "315".
            string strDate = getDate.Year.ToString() + getDate.Month.ToString() + getDate.Day.ToString()
                + getDate.Hour.ToString() + getDate.Minute.ToString() + getDate.Second.ToString();

            // Clears buffered output so only the meta tag and the rendered table reach the file.
            Response.Clear();
            Response.Buffer = true;
            Response.Charset = "GB2312";
            Response.ContentEncoding = Encoding.UTF8;
            // The meta tag declares UTF-8 so the Chinese header text is read correctly when the
            // HTML opens as a sheet.
            Response.Write("<meta http-equiv=Content-Type content=text/html;charset=UTF-8>");
            // The file name is a fixed title plus the timestamp suffix, URL-encoded as UTF-8 for
            // the header.
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode("NDE检测信息" + strDate, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/ms-excel";
            this.EnableViewState = false;
            System.IO.StringWriter sw = new System.IO.StringWriter();
            System.Web.UI.HtmlTextWriter hw = new System.Web.UI.HtmlTextWriter(sw);
            // Renders Table1 with its current contents into a string; the grids are not rebound
            // here, so the file holds whatever the last query left in them.
            Table1.RenderControl(hw);
            Response.Write(sw.ToString());
            Response.Flush();
            // Ends the response so the page's normal markup is not written after the table.
            Response.End();
        }

        /// <summary>
        /// The empty body replaces the base check, which throws when server form controls are
        /// rendered outside a form, so Table1.RenderControl can run during export.
        /// </summary>
        public override void VerifyRenderingInServerForm(System.Web.UI.Control control)
        {

        }
        #endregion

        /// <summary>
        /// RT Grid动态表头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvRT_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Only the header row is rebuilt; data rows are left as the grid created them.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // The spec passed to the helper inserts the chosen date twice, once in the RT
                // pass-count text and once in the RT reject-count text.
                string hideGridInfo = "项目#转动/固定#RT合格数 截止昨天,"+ txtDate.Text.Trim() + ",目前总数#RT拒绝数 截止昨天," + txtDate.Text.Trim() + ",目前总数#不合格率";
                DynamicTHeaderHepler dyHeaderHepler = new DynamicTHeaderHepler();
                // 使用辅助类动态添加表头
                dyHeaderHepler.SplitTableHeader(e.Row, hideGridInfo);
            }
        }

        /// <summary>
        /// PT Grid动态表头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvPT_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Same header layout as gvRT, with PT in the count labels and the same two date
            // insertions.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                string hideGridInfo = "项目#转动/固定#PT合格数 截止昨天," + txtDate.Text.Trim() + ",目前总数#PT拒绝数 截止昨天," + txtDate.Text.Trim() + ",目前总数#不合格率";
                DynamicTHeaderHepler dyHeaderHepler = new DynamicTHeaderHepler();
                // 使用辅助类动态添加表头
                dyHeaderHepler.SplitTableHeader(e.Row, hideGridInfo);
            }
        }

        /// <summary>
        /// MT Grid动态表头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvMT_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Same header layout as gvRT, with MT in the count labels.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                string hideGridInfo = "项目#转动/固定#MT合格数 截止昨天," + txtDate.Text.Trim() + ",目前总数#MT拒绝数 截止昨天," + txtDate.Text.Trim() + ",目前总数#不合格率";
                DynamicTHeaderHepler dyHeaderHepler = new DynamicTHeaderHepler();
                // 使用辅助类动态添加表头
                dyHeaderHepler.SplitTableHeader(e.Row, hideGridInfo);
            }
        }

        /// <summary>
        /// UT Grid动态表头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvUT_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Same header layout as gvRT, with UT in the count labels.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                string hideGridInfo = "项目#转动/固定#UT合格数 截止昨天," + txtDate.Text.Trim() + ",目前总数#UT拒绝数 截止昨天," + txtDate.Text.Trim() + ",目前总数#不合格率";
                DynamicTHeaderHepler dyHeaderHepler = new DynamicTHeaderHepler();
                // 使用辅助类动态添加表头
                dyHeaderHepler.SplitTableHeader(e.Row, hideGridInfo);
            }
        }

        /// <summary>
        /// PMI Grid动态表头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvPMI_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Same header layout as gvRT, with PMI in the count labels.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                string hideGridInfo = "项目#转动/固定#PMI合格数 截止昨天," + txtDate.Text.Trim() + ",目前总数#PMI拒绝数 截止昨天," + txtDate.Text.Trim() + ",目前总数#不合格率";
                DynamicTHeaderHepler dyHeaderHepler = new DynamicTHeaderHepler();
                // 使用辅助类动态添加表头
                dyHeaderHepler.SplitTableHeader(e.Row, hideGridInfo);
            }
        }
    }
}
