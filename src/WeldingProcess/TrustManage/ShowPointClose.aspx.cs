/*
 * Shows every item of one point batch in a paged grid and closes pointing for the rows the user
 * selects. btnAccept_Click sets each selected item to state "1" dated today, stamps the batch with
 * today's date and writes a log entry. The dialog is hidden afterwards in every case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
using Model;

namespace FineUIPro.Web.WeldingProcess.TrustManage
{
    /// <summary>
    /// 手动点口
    /// </summary>
    public partial class ShowPointClose : PageBase
    {
        #region 批量口ID
        /// <summary>
        /// 批量口ID
        /// </summary>
        public string PointBatchId
        {
            get
            {
                return (string)ViewState["PointBatchId"];
            }
            set
            {
                ViewState["PointBatchId"] = value;
            }
        }
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Kept in ViewState so that sort postbacks and the accept handler still know the
                // batch.
                this.PointBatchId = Request.Params["PointBatchId"];               
                BindGrid();
            }
        }
        #endregion

        private void BindGrid()
        {
            List<View_Batch_PointBatchItem> pointBatchItems = BLL.Batch_PointBatchItemService.GetViewPointBatchItemByPointBatchId(this.PointBatchId);
            DataTable source = LINQToDataTable<View_Batch_PointBatchItem>(pointBatchItems);
            // RecordCount is set from the full list before GetPagedDataTable cuts out the current
            // page, so the pager counts all items.
            Grid1.RecordCount = source.Rows.Count;

            DataTable table = this.GetPagedDataTable(Grid1, source);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Rebuilds the grid from the database on each sort event.
            this.BindGrid();
        }

        protected void btnAccept_Click(object sender, EventArgs e)
        {
            string[] ids = this.Grid1.SelectedRowIDArray;
            // With no selection nothing is written or logged, but the window still closes.
            if (ids.Count() > 0)
            {
                foreach (var id in ids)
                {
                    // DateTime.Now.Date keeps only the date part, with midnight as the time.
                    Batch_PointBatchItemService.UpdatePointBatchItem(id, "1", DateTime.Now.Date, null);
                }
                Batch_PointBatchService.UpdatePointBatch(this.PointBatchId, DateTime.Now.Date);
                
                //添加日志
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3ACE25CE-C5CE-4CEC-AD27-0D5CF1DF2F01", "手动点口关闭", this.PointBatchId);
            }
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());

        }
    }
}
