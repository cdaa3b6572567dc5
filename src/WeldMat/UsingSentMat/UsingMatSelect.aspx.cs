/*
 * Searches material issue records joined with project, material, welder, plan, team, stock-in,
 * unit and store data, and shows them in a pageable grid. Seven optional text filters narrow the
 * query, each as a contains match. Search, paging, sorting, page size, column filters and closing
 * the edit window all re-run BindGrid. Editing requires a button-permission check for the current
 * user and opens the edit page in Window2, whose close reloads the grid. A print row command opens
 * a report page in Window1 for the selected record.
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

namespace FineUIPro.Web.WeldMat.UsingSentMat
{
    public partial class UsingtMatSelect : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();

                this.BindGrid();
            }
        }


        #endregion

        #region 数据绑定
        private void BindGrid()
        {
            // Amount and TwoAmount become 0 when null. Warrantybook uses the stock-in record's
            // value and falls back to the issue record's own. InPutMan shows the system user's
            // name when the plan's input id matches a user, otherwise the welder name for that id,
            // and an empty string when the plan has no input id.
            string strSql = @"SELECT UsingMat.UsingMatId, UsingMat.ProjectId, UsingMat.UsePosition, 
                                     UsingMat.WeldId,UsingMat.UsingPlanId,ISNULL(UsingMat.Amount,0) AS Amount, 
                                     ISNULL(UsingMat.TwoAmount,0) AS TwoAmount,UsingMat.UsingMan, UsingMat.UsingDate,
								 (CASE WHEN stockIn.Warrantybook IS NOT NULL THEN stockIn.Warrantybook
									  ELSE UsingMat.Warrantybook END) AS Warrantybook, 
                                     UsingMat.Number,Project.ProjectCode,Project.ProjectName,WeldInfo.WeldCode,
                                     WeldInfo.WeldName,WeldInfo.WeldSpec,Welder.WED_Code AS WelderCode,
                                     Welder.WED_Name AS UsingManName,team.TeamGroupName,UsingPlan.InPutDate,
								 (CASE WHEN UsingPlan.InPutMan IS NOT NULL THEN (CASE WHEN userInput.UserName IS NOT NULL THEN userInput.UserName ELSE welderInput.WED_Name END)
								       ELSE '' END) AS InPutMan,
								 --man.UserName AS InPutMan,
								 unit.UnitName AS UsingUnit,unitStore.UnitStoreName
                               FROM dbo.Weld_UsingMat AS UsingMat
                               LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId = UsingMat.ProjectId
                               LEFT JOIN dbo.Weld_WeldInfo AS WeldInfo ON WeldInfo.WeldId = UsingMat.WeldId
                               LEFT JOIN HJGL_BS_Welder AS Welder ON Welder.WED_ID = UsingMat.UsingMan
                               LEFT JOIN dbo.Weld_UsingPlan AS UsingPlan ON UsingPlan.UsingPlanId = UsingMat.UsingPlanId
                               LEFT JOIN dbo.Weld_StockIn AS stockIn ON stockIn.StockInId = UsingMat.StockInId 
							   LEFT JOIN dbo.Base_TeamGroup team ON team.TeamGroupId = UsingPlan.TeamGroupId
							   LEFT JOIN dbo.Sys_User AS userInput ON userInput.UserId=UsingPlan.InPutMan
							   LEFT JOIN dbo.HJGL_BS_Welder AS welderInput ON welderInput.WED_ID=UsingPlan.InPutMan
							   LEFT JOIN dbo.Base_Unit unit ON unit.UnitId=UsingPlan.UsingUnit
							   LEFT JOIN dbo.Weld_UnitStore unitStore ON unitStore.UnitStoreId = stockIn.UnitStoreId
                               WHERE 1=1";
            // Each non-blank box adds one AND clause and its parameter; blank boxes add nothing,
            // so with every box empty all issue records are returned.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtWelderCode.Text.Trim()))
            {
                strSql += " AND Welder.WED_Code LIKE @WelderCode";
                listStr.Add(new SqlParameter("@WelderCode", "%" + this.txtWelderCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtTeamGroup.Text.Trim()))
            {
                strSql += " AND team.TeamGroupName LIKE @TeamGroupName";
                listStr.Add(new SqlParameter("@TeamGroupName", "%" + this.txtTeamGroup.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtProjectCode.Text.Trim()))
            {
                strSql += " AND Project.ProjectCode LIKE @ProjectCode";
                listStr.Add(new SqlParameter("@ProjectCode", "%" + this.txtProjectCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWeldName.Text.Trim()))
            {
                strSql += " AND WeldInfo.WeldName LIKE @WeldName";
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtWeldName.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtJOT_ID.Text.Trim()))
            {
                // The txtJOT_ID box filters on UsePosition.
                strSql += " AND UsingMat.UsePosition LIKE @UsePosition";
                listStr.Add(new SqlParameter("@UsePosition","%"+ this.txtJOT_ID.Text.Trim()+"%"));
            }
            if (!string.IsNullOrEmpty(this.txtUsingMan.Text.Trim()))
            {
                strSql += " AND Welder.WED_Name LIKE @WED_Name";
                listStr.Add(new SqlParameter("@WED_Name","%"+ this.txtUsingMan.Text.Trim()+"%"));
            } 
            if (!string.IsNullOrEmpty(this.txtUsingUnit.Text.Trim()))
            {
                strSql += " AND unit.UnitName LIKE @UnitName";
                listStr.Add(new SqlParameter("@UnitName", "%" + this.txtUsingUnit.Text.Trim() + "%"));
            }
           
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The pager total is the full query row count; the grid's filter data and the paging
            // helper then shape the rows that are bound.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort column and direction are stored on the grid before rebinding, because
            // BindGrid reads nothing from the event args.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        #region 分页选择下拉改变
        /// <summary>
        /// 分页选择下拉改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion       

        #region 修改
        /// <summary>
        /// 修改按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnModify_Click(object sender, EventArgs e)
        {
            // Checks the current user's button rights in their login project for the fixed menu id
            // and the 修改 action; without that right only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "45CB6908-DD82-4A8D-90EF-61E2EC3DDA0F", "修改"))
            {
                if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
                {
                    // Opens the edit page for the selected issue record in Window2, whose close
                    // handler reloads the grid.
                    PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("ModityWeld.aspx?usingMatId={0}", Grid1.SelectedRowID, "编辑 - ")));
                }
                else
                {
                    ShowNotify("请选择要修改的记录！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 弹出窗口关闭事件
        /// <summary>
        /// 弹出窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window2_Close(object sender, EventArgs e)
        {
            // Rebinding here shows any changes saved in the edit window.
            BindGrid();
        }
        #endregion

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // Only the print command is handled; other commands do nothing.
            if (e.CommandName == "print")
            {
                string PrintId = "300";
                // Passes report id 300 and the selected row id as replaceParameter, with an empty
                // varValue and projectId fixed to 0.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", PrintId, Grid1.SelectedRowID,string.Empty, "打印 - ")));
            }
        }
    }
}
