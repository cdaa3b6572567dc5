/*
 * Lists material that still has stock left, from two sources, in a sortable Grid1 used as a
 * selection popup. BindGrid runs the query on first load and again on each sort. btnSure_Click
 * joins the selected row IDs into one string with each ID followed by '|'. It writes that string
 * back to the opening window and closes the popup with a postback so the opener can read the
 * value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;

namespace FineUIPro.Web.WeldMat.MatBake
{
    public partial class ShowStock : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindGrid();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // Recycled-material rows with a remaining amount and no Number are united with
            // stock-in rows that have a remaining amount. RecycleMatId is aliased as StockInId, so
            // both halves share one ID column. A NULL UsingAmount counts as 0: Amount 10 with
            // UsingAmount NULL gives 10 and is listed, while 5 with 5 gives 0 and is left out.
            string strSql = @"SELECT (recycleMat.RecycleMatId) AS StockInId, recycleMat.WeldId,recycleMat.Warrantybook,
                                     WeldInfo.WeldCode,WeldInfo.WeldName,WeldInfo.WeldSpec,WeldInfo.WeldTypeId,
                                     WeldType.WeldTypeName,WeldType.WeldUnit,recycleMat.Number,
                                     (recycleMat.RecycleAmount-ISNULL(recycleMat.UsingAmount,0)) AS StockAmount     
                              FROM dbo.Weld_RecycleMat AS recycleMat
                                   LEFT JOIN Weld_WeldInfo AS WeldInfo ON WeldInfo.WeldId = recycleMat.WeldId
                                   LEFT JOIN Weld_WeldType AS WeldType ON WeldType.WeldTypeId = WeldInfo.WeldTypeId
                              WHERE (recycleMat.RecycleAmount-ISNULL(recycleMat.UsingAmount,0))>0  and Number is null 
                              UNION ALL
                              SELECT StockIn.StockInId, StockIn.WeldId,StockIn.Warrantybook,
                                     WeldInfo.WeldCode,WeldInfo.WeldName,WeldInfo.WeldSpec,WeldInfo.WeldTypeId,
                                     WeldType.WeldTypeName,WeldType.WeldUnit,NULL AS Number,
                                    (StockIn.Amount-ISNULL(StockIn.UsingAmount,0)) AS StockAmount     
                              FROM Weld_StockIn AS StockIn
                                   LEFT JOIN Weld_WeldInfo AS WeldInfo ON WeldInfo.WeldId = StockIn.WeldId
                                   LEFT JOIN Weld_WeldType AS WeldType ON WeldType.WeldTypeId = WeldInfo.WeldTypeId
                              WHERE (StockIn.Amount-ISNULL(StockIn.UsingAmount,0))>0 ";
            // The query takes no parameters, so an empty array is passed.
            List<SqlParameter> listStr = new List<SqlParameter>();
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql,parameter);
            // All rows are bound after sorting; no paging is applied here.
            this.Grid1.RecordCount = table.Rows.Count;
            table = GetSortTable(Grid1, table);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 表头排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 确定选择
        /// <summary>
        /// 确定选择按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            string ss = "";
            string[] strArray = Grid1.SelectedRowIDArray;
            foreach (string i in strArray)
            {
                // Each ID is followed by '|', so IDs A and B give "A|B|", and no selection gives
                // an empty string.
                ss = ss + i + '|';
            }
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(ss)
                + ActiveWindow.GetHidePostBackReference());
        }
        #endregion

    }
}
