/*
 * Shows and edits the test-engineering code of one project. On the first request it shows the
 * stored code, or, for a project of one fixed check unit that has no code yet, a new code proposed
 * by the stored procedure. Saving needs a projectId, the "编辑检测工程编号" permission, and a code that no
 * other project already uses.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using BLL;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class TestEngineering : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string projectId = Request.Params["projectId"];
                // The prefix is "YA", the last two digits of the current year, and "-GD", the same
                // rule ProjectSave uses.
                string year = System.DateTime.Now.Year.ToString().Substring(2, 2);
                string codeRule = "YA" + year + "-GD";
                if (!string.IsNullOrEmpty(projectId))
                {
                    var getV = BLL.Base_ProjectService.GetProjectByProjectId(projectId);
                    if (getV != null)
                    {
                        if (!string.IsNullOrEmpty(getV.TestEngineeringCode))
                        {
                            this.txtTestEngineeringCode.Text = getV.TestEngineeringCode;
                        }
                        else
                        {
                            if (getV.CheckUnitId == "26645a1f-3256-4962-9b27-d33d7dea087e")
                            {
                                // The proposed code is only shown in the box; it is stored only
                                // when the user saves.
                                this.txtTestEngineeringCode.Text = SQLHelper.RunProcNewId("SpGetNewCode3", "dbo.Base_Project", "TestEngineeringCode", codeRule);
                            }
                        }
                    }
                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Request.Params also searches form fields, cookies and server variables, not only the
            // query string.
            string projectId = Request.Params["projectId"];
            if (!string.IsNullOrEmpty(projectId))
            {
                if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F4B314DA-1F95-4B82-2222-3A20ED04FA17", "编辑检测工程编号"))
                {
                    // Every other project is checked for the same trimmed code; the project itself
                    // is excluded, so saving its own code again is allowed.
                    var getProject = Funs.DB.Base_Project.FirstOrDefault(x => x.TestEngineeringCode == this.txtTestEngineeringCode.Text.Trim() && x.ProjectId != projectId);
                    if (getProject != null)
                    {
                        ShowNotify("该检测工程编号已存在，请重新输入！", MessageBoxIcon.Warning);
                        return;
                    }

                    var getV = BLL.Base_ProjectService.GetProjectByProjectId(projectId);
                    // If the project cannot be found, nothing is saved and no notice is shown.
                    if (getV != null)
                    {
                        getV.TestEngineeringCode = this.txtTestEngineeringCode.Text.Trim();
                        BLL.Base_ProjectService.UpdateProject(getV);
                        ShowNotify("提交成功！", MessageBoxIcon.Success);
                        PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                    }
                }
                else
                {
                    ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                }
            }
        }
    }
}
