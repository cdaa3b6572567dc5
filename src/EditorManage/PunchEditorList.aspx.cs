/*
 * Lists the punch records of the project in eProjectId in a paged, sortable grid with discipline,
 * priority and checker-name filters. It opens PunchEditorEdit in Window1 to add, edit or view a
 * record. BindGrid is the one query path: search, paging, sorting, deletion and window close all
 * end in it. Toolbar and menu buttons are shown from the user's permission list unless view=1 is
 * passed. Deletion also checks for each record that the user raised it or is the sysglyUserId
 * account.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using FineUIPro;

namespace FineUIPro.Web.EditorManage
{
    public partial class PunchEditorList : PageBase
    {
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // view=1 makes the list read-only by hiding every add, edit and delete entry
                // point, and permissions are then not consulted.
                if (Request.Params["view"] == "1")
                {
                    this.btnNew.Hidden = true;
                    this.btnEdit.Hidden = true;
                    this.btnMenuEdit.Hidden = true;
                    this.btnDelete.Hidden = true;
                    this.btnMenuDelete.Hidden = true;
                }
                else
                {
                    //控制按钮的显示
                    this.GetButtonPower();
                }

                // New opens the edit page for the current project on the client, and "return
                // false;" keeps the button from also posting back.
                this.btnNew.OnClientClick = Window1.GetShowReference("PunchEditorEdit.aspx?eProjectId=" + Request.Params["eProjectId"]) + "return false;";
                // Delete first checks on the client that a row is selected, then asks for
                // confirmation and quotes the selected count.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("Please select at least one item!");
                this.btnDelete.ConfirmText = String.Format("Are you sure you want to delete the selected &nbsp;<b><script>{0}</script></b>&nbsp;rows?", Grid1.GetSelectedCountReference());
                this.drpDiscipline.DataValueField = "ConstId";
                this.drpDiscipline.DataTextField = "ConstText";
                this.drpDiscipline.DataSource = BLL.ConstService.GetConstListByGroupId("PunchDetails-Discipline");
                this.drpDiscipline.DataBind();
                BLL.Funs.FineUIPleaseSelectPunshDiscipline(this.drpDiscipline);

                this.drpClass.DataValueField = "ConstId";
                this.drpClass.DataTextField = "ConstText";
                this.drpClass.DataSource = BLL.ConstService.GetConstListByGroupId("Resourses-Class");
                this.drpClass.DataBind();
                BLL.Funs.FineUIPleaseSelectPunshClass(this.drpClass);
                // The page-size dropdown starts at the grid's configured size so the two agree.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        #region 数据绑定
        private void BindGrid()
        {
            // The query is parameterized; a clause with its own parameter is appended only for
            // each filter that is set.
            string strSql = @"SELECT p.PunchId, p.EProjectId,p.Area,p.DisciplineId, p.DisciplineName, p.ActionType,
                                     p.ClassId,  p.ClassName, p.TagNo, p.RespUnitPerson, p.ResiedById, p.ResiedByName, 
                                     p.BYC_Person,p.InitiatedByName, p.InitiatedByDate,p.PlanedFinishDate, p.Description,
                                     p.CTECheckerId, p.CTECheckerName, p.CTECheckDate, 
                                     p.OwnerCheckDate, p.Remark
							 FROM dbo.Editor_Punch p
                             WHERE p.EProjectId=@eProjectId ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@eProjectId", Request.Params["eProjectId"]));
            // "null" is the value of the unselected dropdown item and means no filter on that
            // column.
            if (this.drpDiscipline.SelectedValue != "null")
            {
                strSql += " AND p.DisciplineId=@DisciplineId ";
                listStr.Add(new SqlParameter("@DisciplineId", this.drpDiscipline.SelectedValue));
            }
            if (this.drpClass.SelectedValue != "null")
            {
                strSql += " AND p.ClassId=@ClassId ";
                listStr.Add(new SqlParameter("@ClassId", this.drpClass.SelectedValue));
            }
            if (!string.IsNullOrEmpty(this.txtChecker.Text.Trim()))
            {
                strSql += " AND p.CTECheckerName LIKE @Checker ";
                // The checker filter is a prefix match: typing "Li" sends "Li%", which matches
                // names starting with Li.
                listStr.Add(new SqlParameter("@Checker", this.txtChecker.Text.Trim() + "%"));
            }
           
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the total before paging, so the pager offers every page;
            // GetPagedDataTable then takes the rows for Grid1's current page.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region  删除
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                List<string> ids = new List<string>();
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The row's first data key is used as the punch id.
                    ids.Add(Grid1.DataKeys[rowIndex][0].ToString());
                }
                foreach (string id in ids)
                {
                    var Punch = BLL.PunchService.GetPunchById(id);
                    if (Punch != null)
                    {
                        // Ownership is compared by user name here, where the edit page compares
                        // user ids; sysglyUserId may delete any record.
                        if (this.CurrUser.UserName == Punch.ResiedByName || CurrUser.UserId == BLL.Const.sysglyUserId)
                        {
                            if (judgementDelete(id, false))
                            {
                                // Each permitted record is deleted and logged on its own, and the
                                // grid is rebound after each deletion.
                                BLL.PunchService.DeletePunshById(id);
                                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Delete Punch Editor information");
                                ShowNotify("Deleted successfully!");
                                BindGrid();
                            }
                        }
                        else
                        {
                            // The first record the user does not own ends the loop with an alert,
                            // and records earlier in the selection stay deleted.
                            ShowAlert("该Punch的Resied By不是您，不能删除！", MessageBoxIcon.Warning);
                            return;
                        }
                        
                    }
                }
            }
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
            // Paging, page size and sorting only update Grid1's state and rebind, so the query
            // runs again each time.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 弹出窗体关闭事件
        /// <summary>
        /// 弹出窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Closing the edit or import window, including the postback close after a save,
            // refreshes the grid.
            this.BindGrid();
        }
        #endregion

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string eProjectId = Request.Params["eProjectId"];
            string punchId = Grid1.SelectedRowID;
            // Only Grid1.SelectedRowID is opened, so with several rows selected just one record is
            // edited.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PunchEditorEdit.aspx?PunchId={0}&eProjectId={1}", punchId, eProjectId, "编辑 - ")));
        }

        /// <summary>
        /// 编辑数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The context menu and a row double-click reuse the toolbar edit handler, so they
            // share its selection check.
            btnEdit_Click(null, null);
        }

        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnEdit_Click(null, null);
        }

        #region 判断是否可以删除=
        /// <summary>
        /// 判断是否可以删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string content = string.Empty;
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content);
                }
                return false;
            }
        }
        #endregion

        #region 控制按钮的显示
        /// <summary>
        /// 控制按钮的显示
        /// </summary>
        private void GetButtonPower()
        {
            // This is the same permission lookup as on the edit page, under the same menu
            // identifier. Buttons are only ever unhidden here, so without a permission a button
            // keeps the state it already has.
            List<string> toolbars = CommonService.GetAllButtonList(this.CurrUser.UserId, "B9B9ECE0-01B4-488C-BBE2-A4F9BCAEA8EA");
            if (toolbars.Count() > 0)
            {
                if (toolbars.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (toolbars.Contains("Modify"))
                {
                    this.btnEdit.Hidden = false;
                    this.btnMenuEdit.Hidden = false;
                    // Double-click editing is turned on only with the "Modify" permission,
                    // matching the edit buttons.
                    this.Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.Grid1.EnableRowDoubleClickEvent = false;
                }
                if (toolbars.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion


        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void btnMenuView_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }

            string eProjectId = Request.Params["eProjectId"];
            // The window title shows the project's job number when the project exists, and the
            // edit page is opened with view=1, which hides its Save button.
            Model.Editor_EProject project = BLL.EProjectService.GeteProjectById(eProjectId);
            if (project != null)
            {
                this.Window1.Title = "Punch Editor(Job No. " + project.ProjectControl_JobNo + ")";
            }
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PunchEditorEdit.aspx?PunchId={0}&eProjectId={1}&view=1", Grid1.SelectedRowID, eProjectId, "编辑 - ")));
        }
    }
}
