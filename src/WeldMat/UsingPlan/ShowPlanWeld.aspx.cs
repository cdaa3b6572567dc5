/*
 * Shows a pageable, filterable grid of weld materials with their type and unit, and serves as a
 * picker: double-clicking a row writes its id back to the window that opened the page. The project
 * id arrives in the request on first load and is kept in ViewState, so ConvertAmount can use it on
 * every later postback. Every grid event, the type dropdown and the name box lead to BindGrid,
 * which rebuilds the SQL from the current filters each time. ConvertAmount works out how much of a
 * material is still in use for the project from its issue and return records.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.WeldMat.UsingPlan
{
    public partial class ShowPlanWeld : PageBase
    {
        /// <summary>
        /// 项目Id
        /// </summary>
        private string ProjectId
        {
            get
            {
                // Returns null until Page_Load has stored the request value; ViewState keeps it
                // across postbacks of this page.
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }

        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ProjectId = Request.Params["projectId"];                
                // Syncs the page-size dropdown with the grid's configured page size, so the first
                // value shown matches the rows shown.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();

                this.drpWeldType.DataTextField = "WeldTypeName";
                this.drpWeldType.DataValueField = "WeldTypeId";
                this.drpWeldType.DataSource = BLL.WeldTypeService.GetWeldTypeList();
                this.drpWeldType.DataBind();
                // Runs after DataBind, because a later DataBind would rebuild the list items.
                Funs.FineUIPleaseSelect(this.drpWeldType);
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1 = 1 lets each optional filter below be appended the same way with AND; the
            // LEFT JOIN keeps materials whose type id has no matching type row, with a null type
            // name and unit.
            string strSql = @"SELECT weld.WeldId, weld.WeldCode, weld.WeldName, weld.WeldSpec,weld.WeldTypeId,weld.SteelType,
                                     WeldType.WeldTypeName,WeldType.WeldUnit
                               FROM dbo.Weld_WeldInfo weld
                               LEFT JOIN Weld_WeldType AS weldType ON weldType.WeldTypeId =weld.WeldTypeId 
                               WHERE 1 = 1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The literal "null" counts as no type chosen; any other value filters by that type
            // id.
            if (this.drpWeldType.SelectedValue !="null")
            {
                strSql += " AND weld.WeldTypeId = @WeldTypeId";
                listStr.Add(new SqlParameter("@WeldTypeId", this.drpWeldType.SelectedValue));
            }
            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                strSql += " AND weld.WeldName LIKE @WeldName";
                // Wildcards on both sides match the trimmed text anywhere in the name, e.g. 50
                // matches 4350.
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The pager total is the full query row count; the table then goes through the
            // base-page helpers with the grid's filter data and the grid itself before binding.
            Grid1.RecordCount = tb.Rows.Count;

            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 分页选择下拉改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpWeldType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 排序
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }
        #endregion

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            string selectedID = Grid1.SelectedRowID;
            // Writes the selected row id back to the opening window and hides this one, posting
            // the opener back.
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(selectedID) + ActiveWindow.GetHidePostBackReference());
        }

        protected string ConvertAmount(object WeldId)
        {
            // All three stay 0 when WeldId is null, so the method then returns "0".
            decimal? setAmount = 0, getAmount = 0, usingAmount = 0;
            if (WeldId!=null)
            {
                #region 领用数量
                var getUsingMatList = Funs.DB.Weld_UsingMat.Where(x => x.ProjectId == this.ProjectId && x.WeldId == WeldId.ToString());
                if (getUsingMatList.Count() > 0)
                {
                    setAmount = getUsingMatList.Sum(e => e.Amount);
                }
                #endregion

                #region 退回数量
                var getRecycleMatList = Funs.DB.Weld_RecycleMat.Where(x => x.ProjectId == this.ProjectId && x.WeldId == WeldId.ToString());
                if (getRecycleMatList.Count() > 0)
                {
                    getAmount = getRecycleMatList.Sum(e => e.RecycleAmount);
                }
                #endregion 

                //在用数量=领料-退回数量
                usingAmount = (setAmount ?? 0) - (getAmount ?? 0);

                #region 焊材类型为焊条时，使用焊条二级库数量(焊条退回为kg，页面显示斤，需要转化一下)
                var getWeldInfo = BLL.WeldInfoService.GetWeldInfoById(WeldId.ToString());
                var getWeldType = WeldTypeService.GetWeldTypeById(getWeldInfo.WeldTypeId);
                if (getWeldType.WeldTypeName.Contains("焊条"))
                {
                    // For materials whose type name contains 焊条, the in-use amount is divided by
                    // the material's ConvertValue, e.g. 6 with a ConvertValue of 2 gives 3.
                    usingAmount = usingAmount / getWeldInfo.ConvertValue;
                }
                #endregion 
               
            }
            // The 0.## format drops trailing zeros and keeps at most two decimals: 3 shows as "3",
            // 2.5 as "2.5", 1.234 as "1.23".
            return string.Format("{0:0.##}", usingAmount);
        }
    }
}
