/*
 * A dialog that lists every item of one point batch in a pageable, sortable grid and preselects
 * the rows whose PointState is "1". The batch id arrives in the request on first load and is kept
 * in view state, so sort postbacks rebind the same batch.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FineUIPro.Web.WeldingProcess.TrustManage
{
    public partial class OpenResetPoint : PageBase
    {
        #region 定义项
      
        /// <summary>
        /// Holds the request's batch id across postbacks, since Request.Params is read only on the
        /// first load.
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

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.PointBatchId = Request.Params["PointBatchId"];
                BindGrid();
            }
        }

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <returns></returns>
        private void BindGrid()
        {
            List<Model.View_Batch_PointBatchItem> newBatchList = BLL.Batch_PointBatchItemService.GetViewPointBatchItemByPointBatchId(this.PointBatchId);
            DataTable dt = this.LINQToDataTable(newBatchList);
            // RecordCount comes from the full list, so the pager counts every item, not just the
            // current page.
            this.Grid1.RecordCount = dt.Rows.Count;

            var table = this.GetPagedDataTable(Grid1, dt);
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();

            string itemIds = string.Empty;
            // Only the rows on the current page are visited, and each one is reloaded by its data
            // key to read its PointState.
            for (int i = 0; i < this.Grid1.Rows.Count; i++)
            {
                string pointBatchItemId = this.Grid1.Rows[i].DataKeys[0].ToString();
                var PointBatchItemInfo = BLL.Batch_PointBatchItemService.GetPointBatchItemByPointBatchItemId(pointBatchItemId);
                if (PointBatchItemInfo != null && PointBatchItemInfo.PointState== "1")
                    {
                    itemIds =itemIds + PointBatchItemInfo.PointBatchItemId + ",";
                }
            }
            if (!string.IsNullOrEmpty(itemIds))
            {
                // This drops the trailing comma before the split; for example, "a,b," becomes
                // "a,b" and then the array {a, b}.
                itemIds = itemIds.Substring(0, itemIds.Length-1);
                this.Grid1.SelectedRowIDArray = itemIds.Split(',');
            }
        }
        #endregion

        #region  Grid排序
        /// <summary>
        /// Grid排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Sorting rebinds, which also reapplies the row preselection for the new page
            // contents.
            this.BindGrid();
        }

        #endregion
    }
}
