/*
 * Keeps the list of welding materials planned for one project, given by the ProjectId request
 * parameter. The add button saves the state of the hidden WeldId field and opens the material
 * picker in Window1. When the picker closes, Window1_Close adds the picked material and clears the
 * field. Remarks are edited in the grid and written back by btnSave_Click, and selected rows are
 * removed by btnDelete_Click. Each handler ends by binding the grid again from the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.common.BaseInfo
{
    /// <summary>
    /// 项目计划: the welding materials planned for the project (Weld_ProjectPlan, read by WeldMat's issuing page for
    /// its remark and by the material delete check), each picked in ProjectWeldMat (its double click writes the WeldId back).
    /// </summary>
    public partial class ProjectPlan : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnAdd.OnClientClick = Window1.GetSaveStateReference(this.hdWeldId.ClientID) + Window1.GetShowReference("ProjectWeldMat.aspx") + "return false;";
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！");
                this.BindGrid();
            }
        }

        private void BindGrid()
        {
            // The left join keeps plan rows whose WeldId has no material record, so they still
            // appear, with empty code, name and spec.
            string strSql = @"SELECT p.ProjectPlanId, w.WeldCode, w.WeldName, w.WeldSpec, p.Remark
                                FROM Weld_ProjectPlan AS p
                                LEFT JOIN Weld_WeldInfo AS w ON w.WeldId = p.WeldId
                               WHERE p.ProjectId = @ProjectId
                               ORDER BY w.WeldCode";
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, new SqlParameter[] { new SqlParameter("@ProjectId", Request.Params["ProjectId"]) });
            Grid1.RecordCount = tb.Rows.Count;
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        /// <summary>
        /// The material picked in ProjectWeldMat joins the plan (once).
        /// </summary>
        protected void Window1_Close(object sender, EventArgs e)
        {
            string projectId = Request.Params["ProjectId"], weldId = this.hdWeldId.Text;
            // An empty field means the picker closed without a choice, and the Any check stops the
            // same material being planned twice for one project.
            if (!string.IsNullOrEmpty(weldId) && !Funs.DB.Weld_ProjectPlan.Any(x => x.ProjectId == projectId && x.WeldId == weldId))
            {
                Funs.DB.Weld_ProjectPlan.InsertOnSubmit(new Model.Weld_ProjectPlan { ProjectPlanId = SQLHelper.GetNewID(typeof(Model.Weld_ProjectPlan)), ProjectId = projectId, WeldId = weldId });
                Funs.DB.SubmitChanges();
            }
            // Clearing the field stops a later close with no pick from adding this material again.
            this.hdWeldId.Text = string.Empty;
            this.BindGrid();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            int i = 0;
            foreach (JObject mergedRow in Grid1.GetMergedData())
            {
                // The counter pairs each merged row with the data key at the same position, so
                // both must follow the grid's row order; a plan deleted in the meantime is
                // skipped.
                string id = this.Grid1.DataKeys[i++][0].ToString();
                var plan = Funs.DB.Weld_ProjectPlan.FirstOrDefault(x => x.ProjectPlanId == id);
                if (plan != null)
                {
                    plan.Remark = mergedRow.Value<JObject>("values").Value<string>("Remark");
                }
            }
            Funs.DB.SubmitChanges();
            ShowNotify("保存成功！", MessageBoxIcon.Success);
            this.BindGrid();
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            foreach (string id in Grid1.SelectedRowIDArray)
            {
                // Deleting by query means an id that is already gone matches nothing and raises no
                // error; all deletes go out in the one SubmitChanges below.
                Funs.DB.Weld_ProjectPlan.DeleteAllOnSubmit(Funs.DB.Weld_ProjectPlan.Where(x => x.ProjectPlanId == id));
            }
            Funs.DB.SubmitChanges();
            ShowNotify("删除成功！", MessageBoxIcon.Success);
            this.BindGrid();
        }
    }
}
