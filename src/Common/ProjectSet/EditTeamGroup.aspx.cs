/*
 * Edits one project-unit record (entry and exit dates, phone, scope text and unit type) together
 * with that unit's team groups in the project, all on a single page. The first request reads the
 * project-unit id and project id from the query string and loads the record. It derives the unit
 * id from that record and binds the team-group grid from a SQL query filtered by project and unit.
 * The three ids live in ViewState so later postbacks can reuse them. Saving updates the
 * project-unit record, applies grid deletions, inserts or updates the grid's merged rows, and then
 * rebinds the grid from the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using Model;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class EditTeamGroup : PageBase
    {
        /// <summary>
        /// 项目单位ID
        /// </summary>
        public string ProjectUnitId
        {
            set
            {
                // Stored in ViewState so the value set on the first request survives postbacks
                // such as save and sort; reading it before it is set returns null.
                this.ViewState["ProjectUnitId"] = value;
            }
            get
            {
                return (string)this.ViewState["ProjectUnitId"];
            }
        }


        /// <summary>
        /// 单位ID
        /// </summary>
        public string UnitId
        {
            set
            {
                // Set only from the loaded project-unit record in Page_Load; BindGrid2 and the
                // save handler both scope team groups by it.
                this.ViewState["UnitId"] = value;
            }
            get
            {
                return (string)this.ViewState["UnitId"];
            }
        }

        /// <summary>
        /// 项目Id
        /// </summary>
        public string ProjectId
        {
            get
            {
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }

        #region 页面加载
        /// <summary>
        ///  页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
              
                // Both ids come from the query string on the first request only; postbacks rely on
                // the ViewState copies.
                this.ProjectUnitId = Request.Params["projectUnitId"];
                this.ProjectId = Request.Params["projectId"];
                // UnitId is taken from this record, so when no record matches the id, the form
                // fields and the unit type list stay unfilled and UnitId stays unset.
                Model.Project_Unit Pprojectunit = BLL.Project_UnitService.GetProject_UnitByProjectUnitId(ProjectUnitId);
                if (Pprojectunit != null)
                {
                    this.UnitId = Pprojectunit.UnitId;
                    Model.Base_Unit UnitInfo = BLL.Base_UnitService.GetUnit(UnitId);
                    // The unit type list is filled, with a please-select item, only in this branch
                    // and before the record's value is selected into it.
                    BLL.Base_UnitService.UnitTypeDropDownList(drpUnitType, true, Resources.Lan.PleaseSelect);
                    if (Pprojectunit.InTime != null)
                    {
                        this.txtInTime.Text = string.Format("{0:yyyy-MM-dd}", Pprojectunit.InTime);
                    }
                    if (Pprojectunit.OutTime != null)
                    {
                        this.txtOutTime.Text = string.Format("{0:yyyy-MM-dd}", Pprojectunit.OutTime);
                    }

                    this.txtPhone.Text = Pprojectunit.Phone;

                    if (Pprojectunit.ProjectRange != null)
                    {
                        this.txtProjectRange.Text = Pprojectunit.ProjectRange.Trim();
                    }
                    if (Pprojectunit.UnitType != null)
                    {
                        // Only the first comma-separated entry is selected, e.g. a stored "2,3"
                        // shows as "2"; saving writes back the single selected value.
                        string unitType = Pprojectunit.UnitType.Split(',')[0];
                        this.drpUnitType.SelectedValue = unitType;
                    }
                }
                #region Grid2
                // The same confirm script is reused for the toolbar delete button and, through
                // Grid2_PreDataBound, for each row's delete link.
                string deleteScript2 = GetDeleteScript2();
                // Template for rows added on the client: empty code, name and remark, plus a
                // delete icon link that runs the confirm script.
                JObject defaultObj2 = new JObject {
                   { "TeamGroupCode",  ""}, 
                   { "TeamGroupName",  ""},
                   { "Remark", ""},                  
                   { "Delete", String.Format(
                        @"<a href=""javascript:;"" onclick=""{0}""><img src=""{1}""/></a>",
                        deleteScript2,
                        IconHelper.GetResolvedIconUrl(Icon.Delete)
                    )}
               };
                // With AppendToEnd false, the new blank row is inserted at the start of the grid
                // rather than at the end.
                btnNew2.OnClientClick = Grid2.GetAddNewRecordReference(defaultObj2, this.AppendToEnd);
                // The no-selection alert runs first, so the confirm dialog appears only when at
                // least one row is selected.
                btnDelete2.OnClientClick = Grid2.GetNoSelectionAlertReference(Resources.Lan.SelectLeastOneRecord) + deleteScript2;
                #endregion

                this.BindGrid2();
            }
        }
        #endregion

        #region Grid绑定、排序
        private bool AppendToEnd = false;
        /// <summary>
        /// 绑定明细数据
        /// </summary>
        private void BindGrid2()
        {
            // Parameterized query ordered by TeamGroupCode; the key column it returns is what
            // Grid2.DataKeys exposes to the save handler.
            string strSql = "select * from dbo.Welder_TeamGroup where ProjectId=@ProjectId and UnitId=@UnitId order by TeamGroupCode";
            SqlParameter[] parameter = new SqlParameter[]
            {
                new SqlParameter("@ProjectId",this.ProjectId),
                new SqlParameter("@UnitId",this.UnitId)
            };
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);

            Grid2.DataSource = tb;
            Grid2.DataBind();
        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving requires the current user's button permission for this fixed menu id and the
            // save action in the logged-in project; otherwise only a warning is shown.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D5783F6B-CDEF-4893-2222-265C36B17167", "保存"))
            {
                if (!string.IsNullOrEmpty(this.txtPhone.Text.Trim()))
                {
                    // A trimmed phone longer than 15 characters stops the whole save, so neither
                    // the record nor the grid changes are written.
                    if (this.txtPhone.Text.Trim().Length > 15)
                    {
                        ShowNotify(Resources.Lan.MorePhones, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // The record is re-read from the database and overwritten field by field, so
                // columns not on this form keep their stored values.
                Model.Project_Unit newProject = BLL.Project_UnitService.GetProject_UnitByProjectUnitId(ProjectUnitId);
                if (!string.IsNullOrEmpty(this.txtInTime.Text))
                {
                    // Convert.ToDateTime parses the picker text with the current culture; an empty
                    // picker clears the stored date instead.
                    newProject.InTime = Convert.ToDateTime(this.txtInTime.Text);
                }
                else
                {
                    newProject.InTime = null;
                }

                if (!string.IsNullOrEmpty(this.txtOutTime.Text))
                {
                    newProject.OutTime = Convert.ToDateTime(this.txtOutTime.Text);
                }
                else
                {
                    newProject.OutTime = null;
                }

                newProject.Phone = this.txtPhone.Text.Trim();

                if (!string.IsNullOrEmpty(this.txtProjectRange.Text))
                {
                    newProject.ProjectRange = this.txtProjectRange.Text.Trim();
                }
                else
                {
                    newProject.ProjectRange = null;
                }
                newProject.UnitType = this.drpUnitType.SelectedValue;

                BLL.Project_UnitService.UpdateProject_Unit(newProject);

                #region 保存明细信息
                // Deletions run before the merged rows are saved; each deleted row index is mapped
                // through DataKeys, which hold the ids from the last server-side bind.
                if (Grid2.GetDeletedList().Count() > 0)
                {
                    foreach (int row in Grid2.GetDeletedList())
                    {
                        string TeamGroupId = Grid2.DataKeys[row][0].ToString();

                        BLL.Welder_TeamGroupService.DeleteTeamGroupById(TeamGroupId);
                    }
                }

                // 修改的数据
                if (Grid2.GetModifiedData().Count() > 0)
                {
                    // Merged data carries a status for each row: new rows get a fresh id and are
                    // inserted, and any other status is sent to UpdateTeamGroup with the row's id.
                    JArray mergedDataTwo = Grid2.GetMergedData();
                    foreach (JObject mergedRow in mergedDataTwo)
                    {
                        string status = mergedRow.Value<string>("status");
                        JObject values = mergedRow.Value<JObject>("values");
                        // ProjectId and UnitId come from ViewState, not from the grid, so each
                        // saved group stays scoped to this page's project and unit.
                        Model.Welder_TeamGroup tem = new Model.Welder_TeamGroup
                        {
                            ProjectId = this.ProjectId,
                            UnitId = this.UnitId,
                            TeamGroupCode = values.Value<string>("TeamGroupCode"),
                            TeamGroupName = values.Value<string>("TeamGroupName"),
                            Remark = values.Value<string>("Remark")
                        };
                        if (status == "newadded")
                        {
                            tem.TeamGroupId = SQLHelper.GetNewID(typeof(Model.Welder_TeamGroup));
                            BLL.Welder_TeamGroupService.AddTeamGroup(tem);
                        }
                        else
                        {
                            tem.TeamGroupId = mergedRow.Value<string>("id");

                            BLL.Welder_TeamGroupService.UpdateTeamGroup(tem);
                        }
                    }
                }


                #endregion

                // Rebinding reloads from the database, so new rows show their generated ids and
                // deleted rows are gone before the next save.
                this.BindGrid2();

                ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        ///  排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_Sort(object sender, GridSortEventArgs e)
        {
            // The sort field and direction are recorded on the grid, and the data is reloaded
            // through BindGrid2.
            this.Grid2.SortDirection = e.SortDirection;
            this.Grid2.SortField = e.SortField;
            this.BindGrid2();
        }

        #region 删除
        /// <summary>
        /// 删除提示
        /// </summary>
        /// <returns></returns>
        private string GetDeleteScript2()
        {
            // Builds a client-side confirm dialog whose OK action removes the selected rows from
            // the grid only; the database delete happens when Save is clicked.
            return Confirm.GetShowReference(Resources.Lan.DeleteReminder, String.Empty, MessageBoxIcon.Question, Grid2.GetDeleteSelectedRowsReference(), String.Empty);
        }

        /// <summary>
        /// 删除赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_PreDataBound(object sender, EventArgs e)
        {
            // Runs before each bind so the row delete links get the confirm script; the cast
            // requires the column with id "Delete" to be a LinkButtonField.
            LinkButtonField deleteField = (LinkButtonField)Grid2.FindColumn("Delete");
            deleteField.OnClientClick = GetDeleteScript2();
        }
        #endregion
        #endregion

      
    }
}
