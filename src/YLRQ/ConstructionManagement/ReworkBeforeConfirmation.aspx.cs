/*
 * Lists the rework repair records of the selected project that already have at least one required
 * test method, and lets the user edit their backing and cover welders, confirmation and serial
 * number. Page_Load fills the project picker and then calls BindGrid. Paging, page size, filter,
 * sort and project changes all rebuild the grid through BindGrid. BindGrid also refills the welder
 * drop-downs that serve as cell editors, using the project's welders. btnSave_Click writes each
 * merged grid row back to PV_CH_RepairItemRecord, matching rows by position against
 * Grid1.DataKeys, and then rebinds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using FineUIPro.Web.YLRQ.Dto;
namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class ReworkBeforeConfirmation : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Makes the page-size drop-down show the grid's current page size, so the two
                // agree on first display.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                //项目列表
                this.BridProjectGrid();
                BindGrid();
            }
        }
        #endregion
        public void BridProjectGrid()
        {
            // Projects are fetched for the current user. The selected project then defaults to the
            // user's login project, which BindGrid reads as its @ProjectId.
            GridProject.DataSource = Base_ProjectService.GetYlrqProjectListByUserId(CurrUser.UserId, "2");
            GridProject.DataBind();
            drpProject.Value = CurrUser.LoginProjectId;
        }
        #region 绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Selects the welders registered on the selected project. The same result feeds both
            // the backing and the cover welder editors, which show names and store WED_ID.
            string strSql = @"SELECT ProjectWelder.ProjectWelderId,ProjectWelder.WED_ID,Welder.WED_Code,Welder.WED_Name,ProjectWelder.IsSelected,ProjectWelder.SelectedMan,ProjectWelder.IsApprove,ProjectWelder.ApproveMan FROM dbo.Project_Welder AS ProjectWelder LEFT JOIN HJGL_BS_Welder AS Welder ON ProjectWelder.WED_ID = Welder.WED_ID WHERE ProjectWelder.ProjectId=@ProjectId ";
            SqlParameter[] parameter = new SqlParameter[]
            {
                new SqlParameter("@ProjectId",drpProject.Value),
            };

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The editor drop-downs are found through their grid columns and rebound on every
            // BindGrid, so switching project also switches the welder choices.
            DropDownList ddlBackingWelder = Grid1.FindColumn("BackingWelderId").FindControl("ddlBackingWelder") as DropDownList;
            ddlBackingWelder.DataTextField = "WED_Name";
            ddlBackingWelder.DataValueField = "WED_ID";
            ddlBackingWelder.DataSource = tb;
            ddlBackingWelder.DataBind();
            DropDownList ddlCoverWelder = Grid1.FindColumn("CoverWelderId").FindControl("ddlCoverWelder") as DropDownList;
            ddlCoverWelder.DataTextField = "WED_Name";
            ddlCoverWelder.DataValueField = "WED_ID";
            ddlCoverWelder.DataSource = tb;
            ddlCoverWelder.DataBind();

            // A record's own welder ids take precedence over the weld's ids through ISNULL. Names
            // are joined with STUFF and FOR XML PATH, which builds ",A,B" and then drops the first
            // character to give "A,B". Only records with at least one PV_ReworkManagementMethod
            // row are listed. Confirmation 0 or 1 maps to a label, and any other value maps to an
            // empty string.
            string strSqls = @"select a.RepairItemRecordId,a.WeldingId,a.ProjectId,a.FilmNum,b.WME_Code,
                            c.WeldingCode,ISNULL(a.BackingWelderId,c.BackingWelderId) as BackingWelderId,
                            (select a.pkidStr from (
                             SELECT  STUFF(( SELECT  ',' 
                            +convert(VARCHAR, WED_Name)
                            FROM (select Welder.WED_Name from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(ISNULL(a.BackingWelderId,c.BackingWelderId))))t 
                            FOR XML PATH('')), 1, 1, '') AS pkidStr) a) as BackingWelderName,
                            ISNULL(a.CoverWelderId,c.CoverWelderId) as CoverWelderId,
                            (select a.pkidStr from (
									SELECT  STUFF(( SELECT  ',' 
                             +convert(VARCHAR, WED_Name)
                             FROM (select Welder.WED_Name from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(ISNULL(a.CoverWelderId,c.CoverWelderId))))t 
                             FOR XML PATH('')), 1, 1, '') AS pkidStr) a) as CoverWelderName,
                            a.Confirmation,(case a.Confirmation when 0 then '未确认' when 1 then '已确认' else '' end) as ConfirmationName,a.SerialNumber 
                            from PV_CH_RepairItemRecord as a left join HJGL_BS_WeldMethod as b on a.WmeId=b.WME_ID
                            left join PV_WeldInformation as c on c.WeldingId=a.WeldingId
                            WHERE 1=1 and (select COUNT(1) from PV_ReworkManagementMethod as manage where manage.RepairItemRecordId=a.RepairItemRecordId)>0
                            and a.ProjectId=@ProjectId ";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", drpProject.Value));

            SqlParameter[] parameters = listStr.ToArray();

            DataTable table = SQLHelper.GetDataTableRunText(strSqls, parameters);
            // The record count is taken from the full query result, before the grid's filters and
            // paging are applied.
            Grid1.RecordCount = table.Rows.Count;
            table = GetFilteredTable(Grid1.FilteredData, table);
            // Filtering runs first, so paging slices only the rows that pass the filter.
            DataTable newtb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = newtb;
            Grid1.DataBind();
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the new page index before rebinding, because BindGrid passes Grid1 to
            // GetPagedDataTable.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

       
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 筛选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort direction and field are kept on the grid, which BindGrid hands to
            // GetPagedDataTable.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        #endregion
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        #region 提交
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving is allowed only when the user holds the "提交" right for this page's menu id.
            // Otherwise a warning is shown and nothing is written.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7F1CA2FD-068B-4096-9BF5-5E3350CBDD72", "提交"))
            {
                // 获取修改过的数据
                var modifiedRows = Grid1.GetMergedData();
                // count is the row position. The loop relies on each merged-data entry lining up
                // with Grid1.DataKeys at the same index.
                int count = 0;
                // 遍历每一行修改的数据
                foreach (JObject item in modifiedRows)
                {
                    //状态（新增 added，修改 modified，删除 deleted 或 none）
                    string status = item.Value<string>("status");
                    //【.Value<JObject>("values")】就是获取修改的行
                    //item["values"]就是每行的数据
                    // 更新行 - 通过值参数 Value<T>
                    JObject values = item.Value<JObject>("values");

                    string repairItemRecordId = Grid1.DataKeys[count][0].ToString();
                    var repairItemModel = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(p => p.RepairItemRecordId == repairItemRecordId);
                    if (repairItemModel == null)
                    {
                        // A record deleted since the page loaded is skipped, and the counter is
                        // still advanced for it.
                        count++;
                        continue;
                    }

                    // The welder ids and SerialNumber are overwritten with the cell values on
                    // every row, whatever the row's status.
                    repairItemModel.BackingWelderId = values.Value<string>("BackingWelderId");
                    repairItemModel.CoverWelderId = values.Value<string>("CoverWelderId");
                    // An empty Confirmation cell keeps the stored value; a text value throws.
                    repairItemModel.Confirmation = values.Value<int?>("Confirmation") ?? repairItemModel.Confirmation;
                    repairItemModel.SerialNumber = values.Value<string>("SerialNumber");
                    // Changes are committed one row at a time, so rows handled before a failing
                    // one stay saved.
                    Funs.DB.SubmitChanges();
                    count++;
                }
                // Rebinding reloads the saved values, including the ISNULL fallbacks and the
                // joined welder names.
                BindGrid();

                ShowNotify("操作成功！");
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
