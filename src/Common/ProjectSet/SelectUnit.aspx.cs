/*
 * Lists the units not yet in a project and adds the selected ones to it, each with the unit type
 * chosen in the dropdown. The project id read on the first load is kept in ViewState so the save
 * postback still has it. After adding, the page writes one log entry and hides the window with a
 * postback, so the opening page can reload.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.common.ProjectSet
{
    /// <summary>
    /// Picks the units that take part in a project (ProjectUnit's "选择单位" window, ?projectId=).
    /// </summary>
    public partial class SelectUnit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 项目主键
        /// </summary>
        public string ProjectId
        {
            get { return (string)ViewState["ProjectId"]; }
            set { ViewState["ProjectId"] = value; }
        }
        #endregion

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ProjectId = Request.Params["projectId"];
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpUnitType.DataTextField = "Text";
                this.drpUnitType.DataValueField = "Value";
                this.drpUnitType.DataSource = DropListService.UnitTypeNotSubSearchList();
                this.drpUnitType.DataBind();
                // The first item of UnitTypeSubSearchList is put ahead of the other types, so it
                // is the dropdown's starting choice.
                this.drpUnitType.Items.Insert(0, DropListService.UnitTypeSubSearchList()[0]);
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// The units that are not yet in the project.
        /// </summary>
        private void BindGrid()
        {
            // The IS NOT NULL filter matters: if the subquery returned a NULL, NOT IN would match
            // no unit and the grid would be empty.
            string strSql = @"SELECT UnitId, UnitCode, UnitName FROM Base_Unit
                              WHERE UnitId NOT IN (SELECT UnitId FROM Project_Unit WHERE ProjectId = @ProjectId AND UnitId IS NOT NULL)
                              ORDER BY UnitCode";
            // With no project id, the empty string matches no project, so every unit is listed.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, new SqlParameter[] { new SqlParameter("@ProjectId", this.ProjectId ?? string.Empty) });
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Rows are found by index in DataKeys, whose first key is the UnitId; a unit already
            // in the project is skipped, so repeated saves add no duplicates.
            foreach (int rowIndex in Grid1.SelectedRowIndexArray)
            {
                string unitId = Grid1.DataKeys[rowIndex][0].ToString();
                if (Project_UnitService.GetProject_UnitByProjectIdUnitId(this.ProjectId, unitId) == null)
                {
                    // All units picked in one save share the same unit type and get today's date,
                    // without the time, as InTime.
                    Project_UnitService.AddProject_Unit(new Model.Project_Unit
                    {
                        ProjectId = this.ProjectId,
                        UnitId = unitId,
                        UnitType = this.drpUnitType.SelectedValue,
                        InTime = DateTime.Now.Date
                    });
                }
            }
            Sys_LogService.AddLog(Const.System_1, this.ProjectId, this.CurrUser.UserId, "添加项目单位");
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
