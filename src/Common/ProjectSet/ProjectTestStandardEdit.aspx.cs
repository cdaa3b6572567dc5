/*
 * Popup form that adds or edits one project's test standard setting, made of a detection type and
 * one or more test standards. The projectId query value names the project, and an optional
 * projectTestStandardId selects an existing row to edit. Picking standards keeps two
 * comma-separated strings in step: the ids in a hidden field and the names in a text box. Save
 * writes those strings rather than re-reading the dropdown. Save also refuses a second setting for
 * the same detection type in the same project, then updates or inserts and closes the window with
 * a postback.
 */
using System;
using System.Linq;
using BLL;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class ProjectTestStandardEdit : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string ProjectTestStandardId = Request.Params["projectTestStandardId"];
                string projectId = Request.Params["projectId"];
                //加载//检测标准
                BLL.Base_TestStandardService.InitTestStandardDropDownList(this.drpTestStandard, false,Resources.Lan.PleaseSelect);
                BLL.Base_DetectionTypeService.InitDetectionTypeDropDownList(this.drpDetectionType, Resources.Lan.PleaseSelect, true, null);

                Model.Base_Project getProject = BLL.Base_ProjectService.GetProjectByProjectId(projectId);
                this.txtProject.Text = getProject.ProjectName;

                if (!string.IsNullOrEmpty(ProjectTestStandardId))
                {
                    var getData = BLL.Project_TestStandardService.GetProjectTestStandardById(ProjectTestStandardId);

                    if (getData != null)
                    {
                        // A stored id list such as "a,b" is split at commas to preselect each
                        // standard in the multi-select list.
                        if (getData.TestStandardIds.Length > 0)
                        {
                            string[] values = getData.TestStandardIds.Split(',');
                            this.drpTestStandard.SelectedValueArray = values;
                        }
                        // The hidden id list and the names text are restored as stored, so saving
                        // without touching the list keeps them unchanged.
                        this.txtTestStandardIds.Text = getData.TestStandardIds;
                        this.txtTestStandardNames.Text = getData.TestStandardNames;
                        this.drpDetectionType.SelectedValue = getData.DetectionTypeId;
                    }
                }
            }
        }
        #endregion
        protected void drpTestStandard_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting ids a and b builds "a,b," and the matching names in the same order; the
            // trailing comma is then cut, leaving "a,b".
            string[] selectTestStandards = this.drpTestStandard.SelectedValueArray;  //选中的值
            string Ids = string.Empty;
            string Names = string.Empty;
            foreach (string s in selectTestStandards)
            {
                var testStandard = BLL.Base_TestStandardService.GetTestStandardById(s);
                Ids = Ids + s+",";
                Names = Names + testStandard.TestStandardName+",";
            }
            // With nothing selected, both strings stay empty and the fields keep their previous
            // values.
            if (Ids.Length>0)
            {
                this.txtTestStandardIds.Text = Ids.Substring(0,Ids.Length-1);
                this.txtTestStandardNames.Text = Names.Substring(0, Names.Length - 1);
            }
        }
        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string projectId = Request.Params["projectId"];
            string ProjectTestStandardId = Request.Params["projectTestStandardId"];

            // Looks for another row in the same project with the chosen detection type. When
            // editing, the edited row is left out by its id; when adding, the id is null and any
            // row with an id counts, so every existing row of that type blocks the save.
            var isProjectTestStandard = Funs.DB.Project_TestStandard.FirstOrDefault(x => x.DetectionTypeId == this.drpDetectionType.SelectedValue
                                 && x.ProjectId == projectId 
                                 && (x.ProjectTestStandardId != ProjectTestStandardId || (ProjectTestStandardId == null && x.ProjectTestStandardId != null)));
            // The duplicate check runs before the empty-selection checks below.
            if (isProjectTestStandard != null)
            {
                Alert.ShowInTop("该探伤类型已设置检测标准", MessageBoxIcon.Warning);
            }
            else if (this.drpDetectionType.SelectedValue == "null" || string.IsNullOrEmpty(this.drpDetectionType.SelectedValue))
            {
                Alert.ShowInTop("请选择探伤类型", MessageBoxIcon.Warning);
            }
            else if (this.drpTestStandard.SelectedValue == "null" || string.IsNullOrEmpty(this.drpTestStandard.SelectedValue))
            {
                Alert.ShowInTop("请选择检测标准", MessageBoxIcon.Warning);
            }
            else
            {
                Model.Project_TestStandard newProjectTestStandard = new Model.Project_TestStandard();
                newProjectTestStandard.ProjectId = projectId;
                newProjectTestStandard.DetectionTypeId = this.drpDetectionType.SelectedValue.Trim();
                // The standards come from the hidden id field and the names text kept by
                // drpTestStandard_OnSelectedIndexChanged, not directly from the dropdown.
                newProjectTestStandard.TestStandardIds = this.txtTestStandardIds.Text.Trim();
                newProjectTestStandard.TestStandardNames = this.txtTestStandardNames.Text.Trim();
                if (!string.IsNullOrEmpty(ProjectTestStandardId))
                {
                    newProjectTestStandard.ProjectTestStandardId = ProjectTestStandardId;
                    BLL.Project_TestStandardService.UpdateProjectTestStandard(newProjectTestStandard);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, CurrUser.UserId, "2C7D5D5F-477D-46CF-A500-514708AD9F81", "修改", ProjectTestStandardId);
                }
                else
                {
                    // Inserts get a newly generated id, which is also the key of the 增加 log entry.
                    newProjectTestStandard.ProjectTestStandardId = SQLHelper.GetNewID(typeof(Model.Project_TestStandard)); ;
                    BLL.Project_TestStandardService.AddProjectTestStandard(newProjectTestStandard);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_1, CurrUser.LoginProjectId, CurrUser.UserId, "2C7D5D5F-477D-46CF-A500-514708AD9F81", "增加", newProjectTestStandard.ProjectTestStandardId);
                }
                ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                // Closing with a postback fires the list page's Window1_Close, which rebinds its
                // grid.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }
        #endregion
    }
}
