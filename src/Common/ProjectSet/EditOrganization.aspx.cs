/*
 * Edits one project unit together with two inline-editable grids: the unit's organization posts
 * (Grid1) and its team groups (Grid2). On the first load, the projectUnitId query parameter
 * resolves the Project_Unit, and its UnitId is kept in view state so that both grid queries and
 * later postbacks can filter by it. Each grid then gets client-side new-row and delete scripts and
 * is bound. Saving checks a button permission, writes the unit fields, and then replays each
 * grid's client edits: deleted rows by data key, then new or changed rows from the merged JSON as
 * add or update calls. Both grids are rebound afterwards.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq; 

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class EditOrganization : PageBase
    {
        #region   单位ID
        /// <summary>
        /// 单位ID
        /// </summary>
        public string UnitId
        {
            // Returns null until Page_Load finds a project unit, because that is the only place
            // the value is set.
            get
            {
                return (string)ViewState["UnitId"];
            }
            set
            {
                // Kept in ViewState so that the value survives postbacks such as Save and Sort,
                // which skip the first-load branch.
                ViewState["UnitId"] = value;
            }
        }
        #endregion

        #region  页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The controls are filled only on the first request, so on a postback the user's edits
            // and the grid changes reach btnSave_Click without being overwritten.
            if (!IsPostBack)
            {
                string projectUnitId = Request.Params["projectUnitId"];
                // The lookup can return null; the form fields then stay empty and the unit type
                // list is not bound.
                Model.Project_Unit unit = Project_UnitService.GetProject_UnitByProjectUnitId(projectUnitId);
                if (unit != null)
                {
                    this.UnitId = unit.UnitId ;
                    Model.Base_Unit u = Base_UnitService.GetUnit(this.UnitId);
                    // The sub-unit type list is offered only when IsSubUnit is true; false or null
                    // falls to the non-sub list.
                    if (u.IsSubUnit == true)
                    {
                        drpUnitType.DataTextField = "Text";
                        drpUnitType.DataValueField = "Value";
                        this.drpUnitType.DataSource = DropListService.UnitTypeSubSearchList();
                        drpUnitType.DataBind();
                    }
                    else
                    {
                        drpUnitType.DataTextField = "Text";
                        drpUnitType.DataValueField = "Value";
                        this.drpUnitType.DataSource = DropListService.UnitTypeNotSubSearchList();
                        drpUnitType.DataBind();
                    }

                    // Dates are shown as yyyy-MM-dd and left blank when null; btnSave_Click parses
                    // this text back with Convert.ToDateTime.
                    if (unit.InTime.HasValue)
                    {
                        this.txtInTime.Text = string.Format("{0:yyyy-MM-dd}", unit.InTime);
                    }
                    if (unit.OutTime.HasValue)
                    {
                        this.txtOutTime.Text = string.Format("{0:yyyy-MM-dd}", unit.OutTime);
                    }

                    this.txtPhone.Text = unit.Phone;
                    // ProjectRange is trimmed for display only when it is present.
                    if (unit.ProjectRange != null)
                    {
                        this.txtProjectRange.Text = unit.ProjectRange.Trim();
                    }
                }

                // 2.获取当前表格的删除按钮客户端脚本
                string deleteScript = GetDeleteScript();
                // This template defines a row added on the client: an empty value for each
                // editable column, plus a Delete cell whose link runs the same confirm-and-delete
                // script as the toolbar button.
                JObject summary = new JObject();
                summary.Add("Post", "");
                summary.Add("CardNo", "");
                summary.Add("PersonName", "");
                summary.Add("CellPhone", "");
                summary.Add("Telephone", "");
                summary.Add("Email", "");
                summary.Add("Delete", string.Format("<a href=\"javascript:;\" onclick=\"{0}\"><img src=\"{1}\"/></a>",
                deleteScript, IconHelper.GetResolvedIconUrl(Icon.Delete)));

                //3.表格的新增按钮
                this.btnNew.OnClientClick = Grid1.GetAddNewRecordReference(summary, AppendToEnd);
                // The no-selection alert is placed before the delete script, so the confirm dialog
                // appears only when at least one row is selected.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！") + deleteScript;
                // Binding happens after UnitId is set, because the query filters on it.
                BindGrid();



                // 2.获取当前表格的删除按钮客户端脚本
                string deleteScript2 = GetDeleteScript2();
                // This is the same new-row template for Grid2, with the team group columns and
                // Grid2's own delete script.
                JObject summary2 = new JObject();
                summary2.Add("TeamGroupCode", "");
                summary2.Add("TeamGroupName", "");
                summary2.Add("Remark", "");
                summary2.Add("Delete", string.Format("<a href=\"javascript:;\" onclick=\"{0}\"><img src=\"{1}\"/></a>",
                deleteScript2, IconHelper.GetResolvedIconUrl(Icon.Delete)));

                //3.表格的新增按钮
                this.btnNew2.OnClientClick = Grid2.GetAddNewRecordReference(summary2, AppendToEnd);
                this.btnDelete2.OnClientClick = Grid2.GetNoSelectionAlertReference("请至少选择一项！") + deleteScript2;
                BindGrid2();
            }
        }
        #endregion

        #region 组织机构绑定
        /// <summary>
        /// 组织机构绑定
        /// </summary>
        private void BindGrid()
        {
            // Rows are limited to the projectId in the query string and the unit in view state,
            // ordered by Post.
            string strSql = "select * from dbo.Base_Organization where ProjectId=@ProjectId and UnitId=@UnitId order by Post";
            SqlParameter[] parameter = new SqlParameter[] { 
                    new SqlParameter("@ProjectId", Request.Params["projectId"]),
                    new SqlParameter("@UnitId", this.UnitId),};
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region 班组绑定
        /// <summary>
        /// 班组绑定
        /// </summary>
        private void BindGrid2()
        {
            // Team groups use the same project and unit filter, ordered by TeamGroupCode.
            string strSql = "select * from dbo.Base_TeamGroup where ProjectId=@ProjectId and UnitId=@UnitId order by TeamGroupCode";
            SqlParameter[] parameter = new SqlParameter[] { 
                    new SqlParameter("@ProjectId", Request.Params["projectId"]),
                    new SqlParameter("@UnitId", this.UnitId),};
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid2.DataSource = tb;
            Grid2.DataBind();
        }
        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Nothing is written unless the current user holds the 提交 button right for this menu
            // id in the login project.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "0E017438-A342-47A9-84FB-38BFB70BE561", "提交"))
            {
                // The phone is optional. Only a non-empty trimmed value is length-checked; for
                // example, a 16-character number stops the save before anything is written.
                if (!string.IsNullOrEmpty(this.txtPhone.Text.Trim()))
                {
                    if (this.txtPhone.Text.Trim().Length > 15)
                    {
                        ShowNotify("电话不能超过15位", MessageBoxIcon.Warning);
                        return;
                    }
                }
                string projectUnitId = Request.Params["projectUnitId"];
                // The unit is reloaded from the store rather than taken from the page, and its
                // fields are then overwritten from the form.
                Model.Project_Unit unit = Project_UnitService.GetProject_UnitByProjectUnitId(projectUnitId);
                // An empty date box clears the stored date to null; non-empty text is parsed with
                // Convert.ToDateTime.
                if (!string.IsNullOrEmpty(this.txtInTime.Text))
                {
                    unit.InTime = Convert.ToDateTime(this.txtInTime.Text);
                }
                else
                {
                    unit.InTime = null;
                }
                if (!string.IsNullOrEmpty(this.txtOutTime.Text))
                {
                    unit.OutTime = Convert.ToDateTime(this.txtOutTime.Text);
                }
                else
                {
                    unit.OutTime = null;
                }

                unit.Phone = this.txtPhone.Text.Trim();
                if (!string.IsNullOrEmpty(this.txtProjectRange.Text))
                {
                    unit.ProjectRange = this.txtProjectRange.Text.Trim();
                }
                else
                {
                    unit.ProjectRange = null;
                }
                // The unit type is taken from the drop-down bound in Page_Load.
                unit.UnitType = drpUnitType.SelectedValue;

                // The unit is updated before any grid changes are applied, so it is saved even if
                // a later grid step throws.
                Project_UnitService.UpdateProject_Unit(unit);

                #region 更新数据
                // 删除所有标记为删除的行
                if (Grid1.GetDeletedList().Count() > 0)
                {
                    // GetDeletedList yields row indexes from the bound data. The first data key
                    // value of each such row is passed as the id to DeleteOrganization.
                    foreach (int rowIndex in Grid1.GetDeletedList())
                    {
                        string deleteId = Grid1.DataKeys[rowIndex][0].ToString();
                        Base_OrganizationService.DeleteOrganization(deleteId);
                    }
                }

                // GetModifiedData only decides whether to proceed. Each row in GetMergedData is
                // then sent either to the add call or to the update call, depending on its status.
                if (Grid1.GetModifiedData().Count > 0)
                {
                    // 获取表格数据的修改行
                    JArray data = Grid1.GetMergedData();
                    foreach (JObject rowObject in data)
                    {
                        // 是否是新增行（初始为新增行，如果编辑之后，再标记为修改行）
                        string stata = rowObject.Value<string>("status");
                        // 获取JSON的每一行cells
                        JObject values = rowObject.Value<JObject>("values");

                        // A fresh entity is built for each row. Its project and unit come from the
                        // page rather than from the row, so every row is saved under the current
                        // unit.
                        Model.Base_Organization  newInfo = new Model.Base_Organization();

                        newInfo.ProjectId = Request.Params["projectId"];
                        newInfo.UnitId = this.UnitId;
                        newInfo.Post = values.Value<string>("Post");
                        newInfo.CardNo = values.Value<string>("CardNo");
                        newInfo.PersonName = values.Value<string>("PersonName");
                        newInfo.Telephone = values.Value<string>("Telephone");
                        newInfo.CellPhone = values.Value<string>("CellPhone");
                        newInfo.Email = values.Value<string>("Email");
                       
                        // Rows whose status is "newadded" are inserted. Any other status is
                        // treated as an update, keyed by the row's id field.
                        if (stata == "newadded")
                        {
                        
                            Base_OrganizationService.AddOrganization(newInfo);
                        }
                        else
                        {
                            // 执行更新操作，根据RowID
                            newInfo.OrganizationId = rowObject.Value<string>("id");
                            Base_OrganizationService.UpdateOrganization(newInfo);
                        }
                    }
                }
                // 删除所有标记为删除的行
                if (Grid2.GetDeletedList().Count() > 0)
                {
                    // Grid2 deletions follow the same pattern, passing each deleted row's first
                    // data key value to DeleteTeamGroup.
                    foreach (int rowIndex in Grid2.GetDeletedList())
                    {
                        string deleteId = Grid2.DataKeys[rowIndex][0].ToString();
                        Base_TeamGroupService.DeleteTeamGroup(deleteId);
                    }
                }

                // Team group rows are replayed like organization rows, with the same status test
                // deciding between add and update.
                if (Grid2.GetModifiedData().Count > 0)
                {
                    // 获取表格数据的修改行
                    JArray data = Grid2.GetMergedData();
                    foreach (JObject rowObject in data)
                    {
                        // 是否是新增行（初始为新增行，如果编辑之后，再标记为修改行）
                        string stata = rowObject.Value<string>("status");
                        // 获取JSON的每一行cells
                        JObject values = rowObject.Value<JObject>("values");

                        // Only the code, name and remark come from the row; the project and unit
                        // come from the page.
                        Model.Base_TeamGroup newInfo = new Model.Base_TeamGroup();

                        newInfo.ProjectId = Request.Params["projectId"];
                        newInfo.UnitId = this.UnitId;

                        newInfo.TeamGroupCode = values.Value<string>("TeamGroupCode");
                        newInfo.TeamGroupName = values.Value<string>("TeamGroupName");
                        newInfo.Remark = values.Value<string>("Remark");

                        if (stata == "newadded")
                        {

                            Base_TeamGroupService.AddTeamGroup(newInfo);
                        }
                        else
                        {
                            // 执行更新操作，根据RowID
                            newInfo.TeamGroupId = rowObject.Value<string>("id");
                            Base_TeamGroupService.UpdateTeamGroup(newInfo);
                        }
                    }
                }
                #endregion
                // Rebinding reloads both grids from the database, which resets their client-side
                // change tracking to the saved state.
                this.BindGrid();
                this.BindGrid2();
                ShowNotify("数据提交成功！（表格数据已重新绑定）");
            }
            else
            {
                // Without the permission, no unit or grid data is written.
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Stores the requested sort on the grid and then reloads the rows from the database.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;

            BindGrid();
        }
        /// <summary>
        /// Grid2 counterpart of Grid1_Sort, reloading through BindGrid2.
        /// </summary>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            Grid2.SortDirection = e.SortDirection;
            Grid2.SortField = e.SortField;

            BindGrid2();
        }
        #endregion

        #region 获取表格删除一行的客户端脚本
        /// <summary>
        /// 获取表格删除一行的客户端脚本
        /// </summary>
        /// <returns></returns>
        private string GetDeleteScript()
        {
            // Builds a confirm dialog whose OK action removes the selected rows on the client
            // only. The database rows are deleted later, when btnSave_Click reads GetDeletedList.
            return Confirm.GetShowReference("删除选中行？", String.Empty, MessageBoxIcon.Question,
            Grid1.GetDeleteSelectedRowsReference(), String.Empty);
        }
        #endregion

        #region 获取表格删除一行的客户端脚本
        /// <summary>
        /// 获取表格删除一行的客户端脚本
        /// </summary>
        /// <returns></returns>
        private string GetDeleteScript2()
        {
            // Same confirm-then-remove script as GetDeleteScript, but for Grid2's selected rows.
            return Confirm.GetShowReference("删除选中行？", String.Empty, MessageBoxIcon.Question,
            Grid2.GetDeleteSelectedRowsReference(), String.Empty);

        }
        #endregion

        /// <summary>
        /// 明细表数据绑定后，调整带删除按钮的列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PreDataBound(object sender, EventArgs e)
        {
            // 1.获取删除列
            LinkButtonField deleteField = Grid1.FindColumn("Delete") as LinkButtonField;

            // 2.设置删除按钮客户端脚本
            deleteField.OnClientClick = GetDeleteScript();
        }

        /// <summary>
        /// Runs before Grid2 binds and points its Delete column at the Grid2 confirm script, so
        /// existing rows use the same action as new rows and the toolbar.
        /// </summary>
        protected void Grid2_PreDataBound(object sender, EventArgs e)
        {
            // 1.获取删除列
            LinkButtonField deleteField = Grid2.FindColumn("Delete") as LinkButtonField;

            // 2.设置删除按钮客户端脚本
            deleteField.OnClientClick = GetDeleteScript2();
        }

        // 当增加删除行时，始终保持最后一行为预备行
        private bool AppendToEnd = false;
    }
}
