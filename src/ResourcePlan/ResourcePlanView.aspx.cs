/*
 * Displays one resource plan. On first load it fills the job-type and priority checklists and the
 * user drop-downs, then copies the project's job number, title and MOC number. BindGrid then loads
 * the plan's phase dates and three hours grids. Grid3 lists every type 1 discipline from
 * Base_DisciplinesWBS, joined by DisciplinesWBSId to the plan's type 1 rows, so disciplines with
 * no assignment still appear. Grid4 and Grid5 show only the plan's own type 2 and type 3 rows.
 * Everything depends on eProjectId, and BindGrid also reads ResourcePlanId from the request.
 */
using BLL;
using FineUIPro;
using FineUIPro.Web;
using Model;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace FineUIPro.Web.ResourcePlan
{
    public partial class ResourcePlanView : PageBase
    {
        #region 加载
        /// <summary>
        /// Runs on every request but does its work only on the first one.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // On a postback the controls are neither rebound nor overwritten.
            if (!IsPostBack)
            {
                // The close button hides the window hosting this page from the client side,
                // without a postback.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                //项目类型
                this.checkJobType.DataTextField = "ConstText";
                this.checkJobType.DataValueField = "ConstValue";
                // ConstValue of each option is what gets compared with the project's stored job
                // type below.
                this.checkJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.checkJobType.DataBind();

                this.checkPriority.DataTextField = "ConstText";
                this.checkPriority.DataValueField = "ConstValue";
                // Priority options come from the "PM-Priority" constant group and are matched the
                // same way against the project's priority.
                this.checkPriority.DataSource = BLL.ConstService.GetConstListByGroupId("PM-Priority");
                this.checkPriority.DataBind();

                // The four role pickers and the seven numbered drop-downs all draw on the same
                // user list.
                BLL.Sys_UserService.InitUserDropDownList(ddDesigner, false);
                BLL.Sys_UserService.InitUserDropDownList(ddChecker, false);
                BLL.Sys_UserService.InitUserDropDownList(ddApprover, false);
                BLL.Sys_UserService.InitUserDropDownList(ddLeader, false);

                Sys_UserService.InitUserDropDownList(DropDownList1, false);
                Sys_UserService.InitUserDropDownList(DropDownList2, false);
                Sys_UserService.InitUserDropDownList(DropDownList3, false);
                Sys_UserService.InitUserDropDownList(DropDownList4, false);
                Sys_UserService.InitUserDropDownList(DropDownList5, false);
                Sys_UserService.InitUserDropDownList(DropDownList6, false);
                Sys_UserService.InitUserDropDownList(DropDownList7, false);

                string eProjectId = Request.Params["eProjectId"];
                string ResourcePlanId = Request.Params["ResourcePlanId"];
                // Without an eProjectId, or with one that matches no project, only the empty
                // checklists and drop-downs are shown and BindGrid is never called.
                if (!string.IsNullOrEmpty(eProjectId))
                {
                    var project = BLL.EProjectService.GeteProjectById(eProjectId);
                    if (project != null)
                    {
                        this.txtJobNo.Text = project.ProjectControl_JobNo;
                        this.txtJobTitle.Text = project.ProjectControl_JobTitle;
                        txtMOCNo.Text = project.ProjectControl_MOCFormNo;
                        // Ticks each item whose value equals the stored job type using ordinal,
                        // case-sensitive string equality. A null or empty job type ticks nothing.
                        foreach (FineUIPro.CheckItem item in this.checkJobType.Items)
                        {
                            if (!string.IsNullOrEmpty(project.ProjectControl_JobType))
                            {
                                if (project.ProjectControl_JobType.Equals(item.Value))
                                {
                                    item.Selected = true;
                                }
                            }
                        }
                        // Same rule for priority: only an exact value match is ticked.
                        foreach (FineUIPro.CheckItem item in this.checkPriority.Items)
                        {
                            if (!string.IsNullOrEmpty(project.PM_General_Priority))
                            {
                                if (project.PM_General_Priority.Equals(item.Value))
                                {
                                    item.Selected = true;
                                }
                            }
                        }
                        // Grids load only after the header fields are set, and only when the
                        // project exists.
                        BindGrid();
                    }
                }

            }
        }

        /// <summary>
        /// Fills the phase dates and the three hours grids for the plan named by ResourcePlanId in
        /// the request. If no plan is returned, only the discipline query runs and every grid stays
        /// unbound.
        /// </summary>
        private void BindGrid()
        {

            // Reads every discipline with blank UserName and UserId columns. Its Type column later
            // picks the type 1 disciplines that become Grid3's rows. The query takes no
            // parameters, so null is passed.
            DataTable dis = BLL.SQLHelper.GetDataTableRunText(
                    @"SELECT DisciplinesWBSId,DisciplinesWBSCode,DisciplinesWBSName,WBS,DepartId,DepartName,NetworkOper,WorkorderOper,Designer,Checker,Approver,Leader,Roles,Remark,Type,'' as UserName,'' as UserId FROM Base_DisciplinesWBS "
                    , null);

            var rp = BLL.ResourcePlanService.GetModelsResourcePlans(Request.Params["ResourcePlanId"]);

            // A null plan leaves the work order, dates, checkboxes and grids untouched.
            if (rp != null)
            {
                string Roles = "";
                // The work order and each phase's dates are copied as text from the plan record.
                txtWO.Text = rp.WO;
                txtSchStart1.Text = rp.ProjectApproval_Sch_Start.ToString();
                // Only a flag equal to true ticks a not-applicable box; nothing here ever unticks
                // one.
                if (rp.ProjectApproval_Sch_NotApplicable == true)
                {
                    cbNotApplicable1.Checked = true;
                }

                txtSchStart2.Text = rp.Detail_Eng_Civil_Sch_Start.ToString();
                txtSchEnd2.Text = rp.Detail_Eng_Civil_Sch_End.ToString();
                if (rp.Detail_Eng_Civil_Sch_NotApplicable == true)
                {
                    cbNotApplicable2.Checked = true;
                }

                // From here the numbered controls pair up per phase: DatePicker1–2 with CheckBox1,
                // 3–4 with CheckBox2, 5–6 with CheckBox3, 7–8 with CheckBox4, and DatePicker9
                // alone with CheckBox5 for the start-only MC phase.
                DatePicker1.Text = rp.Detail_Eng_Mech_EI_Sch_Start.ToString();
                DatePicker2.Text = rp.Detail_Eng_Mech_EI_Sch_End.ToString();
                if (rp.Detail_Eng_Mech_EI_Sch_NotApplicable == true)
                {
                    CheckBox1.Checked = true;
                }
                DatePicker3.Text = rp.LLE_Procurement_Sch_Start.ToString();
                DatePicker4.Text = rp.LLE_Procurement_Sch_End.ToString();
                if (rp.LLE_Procurement_Sch_NotApplicable == true)
                {
                    CheckBox2.Checked = true;
                }
                DatePicker5.Text = rp.Const_Civil_Sch_Start.ToString();
                DatePicker6.Text = rp.Const_Civil_Sch_End.ToString();
                if (rp.Const_Civil_Sch_NotApplicable == true)
                {
                    CheckBox3.Checked = true;
                }
                DatePicker7.Text = rp.Const_Mech_EI_Start.ToString();
                DatePicker8.Text = rp.Const_Mech_EI_End.ToString();
                if (rp.Const_Mech_EI_NotApplicable == true)
                {
                    CheckBox4.Checked = true;
                }
                DatePicker9.Text = rp.MC_Sch_Start.ToString();
                if (rp.MC_Sch_NotApplicable == true)
                {
                    CheckBox5.Checked = true;
                }


                // One table of the plan's assignment rows feeds all three grids. Its Types column
                // splits the rows into groups and iSort orders each group.
                DataTable dtRS = BLL.ResourcePlanService.GetDataTable(rp.ResourcePlanId, rp.EProjectId);
                DataRow[] drRS = dtRS.Select("Types='1'", "iSort asc");

                // Grid3 rows come from the discipline list, sorted by code, not from the plan, so
                // there is one grid row per type 1 discipline row.
                DataRow[] dpTmp = dis.Select("Type='1'", "DisciplinesWBSCode asc");
                List<NewBaseDisciplinesWBS> lis = new List<NewBaseDisciplinesWBS>();
                NewBaseDisciplinesWBS no = null;
                for (int i = 0; i < dpTmp.Length; i++)
                {
                    // The object and every string are created fresh per discipline, so values from
                    // the previous discipline cannot carry over.
                    no = new NewBaseDisciplinesWBS();
                    string designersId = "";
                    string ratio1 = "";
                    string manHours1 = "";
                    string checkersId = "";
                    string ratio2 = "";
                    string manHours2 = "";
                    string approversId = "";
                    string ratio3 = "";
                    string manHours3 = "";
                    string leadersId = "";
                    string ratio4 = "";
                    string manHours4 = "";
                    string Sch_Start = "";
                    string Sch_End = "";
                    decimal d = 0;

                    // Scans all type 1 plan rows for this discipline's id. If several match, each
                    // overwrites the fields, so the last in iSort order wins and d holds only that
                    // row's sum. With no match every field stays empty and d stays 0.
                    for (int j = 0; j < drRS.Length; j++)
                    {
                        if (dpTmp[i]["DisciplinesWBSId"].ToString() == drRS[j]["DisciplinesWBSId"].ToString())
                        {
                            Sch_Start = drRS[j]["Sch_Start"].ToString();
                            Sch_End = drRS[j]["Sch_End"].ToString();
                            designersId = drRS[j]["DesignersId"].ToString();
                            ratio1 = drRS[j]["Ratio1"].ToString();
                            manHours1 = drRS[j]["ManHours1"].ToString();
                            checkersId = drRS[j]["CheckersId"].ToString();
                            ratio2 = drRS[j]["Ratio2"].ToString();
                            manHours2 = drRS[j]["ManHours2"].ToString();
                            approversId = drRS[j]["ApproversId"].ToString();
                            ratio3 = drRS[j]["Ratio3"].ToString();
                            manHours3 = drRS[j]["ManHours3"].ToString();
                            leadersId = drRS[j]["LeadersId"].ToString();
                            ratio4 = drRS[j]["Ratio4"].ToString();
                            manHours4 = drRS[j]["ManHours4"].ToString();
                            // Blank hours become "0", both for display and so Convert.ToDecimal
                            // below is never given an empty string. Hours are blanked to "0" only
                            // when a plan row matched.
                            if (string.IsNullOrEmpty(manHours1))
                            {
                                manHours1 = "0";
                            }
                            if (string.IsNullOrEmpty(manHours2))
                            {
                                manHours2 = "0";
                            }
                            if (string.IsNullOrEmpty(manHours3))
                            {
                                manHours3 = "0";
                            }
                            if (string.IsNullOrEmpty(manHours4))
                            {
                                manHours4 = "0";
                            }
                            // Example: hours 10, blank, 2.5 and 0 give 10 + 0 + 2.5 + 0 = 12.5.
                            d = Convert.ToDecimal(manHours1) + Convert.ToDecimal(manHours2) + Convert.ToDecimal(manHours3) + Convert.ToDecimal(manHours4);
                            Roles += drRS[j]["ISort"].ToString() + ",";
                        }
                    }

                    // Identity and department columns come from the discipline row, and the role
                    // columns from the matched plan row. Designer, Checker, Approver and Leader
                    // take the plan's DesignersId, CheckersId, ApproversId and LeadersId values.
                    no.DisciplinesWBSId = dpTmp[i]["DisciplinesWBSId"].ToString();

                    no.DisciplinesWBSCode = dpTmp[i]["DisciplinesWBSCode"].ToString();
                    no.DisciplinesWBSName = dpTmp[i]["DisciplinesWBSName"].ToString();
                    no.WBS = dpTmp[i]["WBS"].ToString();
                    no.DepartId = dpTmp[i]["DepartId"].ToString();
                    no.DepartName = dpTmp[i]["DepartName"].ToString();
                    no.NetworkOper = dpTmp[i]["NetworkOper"].ToString();
                    no.WorkorderOper = dpTmp[i]["WorkorderOper"].ToString();
                    no.Sch_Start = Sch_Start;
                    no.Sch_End = Sch_End;
                    no.Designer = designersId;
                    no.Ratio1 = ratio1;
                    no.ManHours1 = manHours1;
                    no.Checker = checkersId;
                    no.Ratio2 = ratio2;
                    no.ManHours2 = manHours2;
                    no.Approver = approversId;
                    no.Ratio3 = ratio3;
                    no.ManHours3 = manHours3;
                    no.Leader = leadersId;
                    no.Ratio4 = ratio4;
                    no.ManHours4 = manHours4;
                    // A zero total, whether no row matched or the hours add up to 0, shows as a
                    // blank cell instead of "0".
                    if (d == 0)
                    {
                        no.TotalManHours = "";
                    }
                    else
                    {
                        no.TotalManHours = Convert.ToString(d);
                    }
                    lis.Add(no);
                }

                // Grid3 is bound even when the list is empty. Grid4 and Grid5 are bound only when
                // the plan has rows of their type.
                this.Grid3.DataSource = lis;
                this.Grid3.DataBind();



                // Type 2 rows come straight from the plan table with their own code, name and WBS
                // columns. There is no lookup against the discipline list.
                DataRow[] drRS2 = dtRS.Select("Types='2'", "iSort asc");
                if (drRS2.Length > 0)
                {
                    // A fresh all-string table shapes the rows for Grid4. It has no Leader
                    // columns, so these rows carry three roles and the total sums three hour
                    // values.
                    DataTable Tb = new DataTable();
                    DataColumn DisciplinesWBSId = new DataColumn("DisciplinesWBSId", System.Type.GetType("System.String"));
                    DataColumn DisciplinesWBSCode = new DataColumn("DisciplinesWBSCode", System.Type.GetType("System.String"));
                    DataColumn DisciplinesWBSName = new DataColumn("DisciplinesWBSName", System.Type.GetType("System.String"));
                    DataColumn NetworkOper = new DataColumn("NetworkOper", System.Type.GetType("System.String"));
                    DataColumn WorkorderOper = new DataColumn("WorkorderOper", System.Type.GetType("System.String"));
                    DataColumn WBS = new DataColumn("WBS", System.Type.GetType("System.String"));
                    DataColumn DepartId = new DataColumn("DepartId", System.Type.GetType("System.String"));
                    DataColumn DepartName = new DataColumn("DepartName", System.Type.GetType("System.String"));
                    DataColumn Designer = new DataColumn("Designer", System.Type.GetType("System.String"));
                    DataColumn Ratio1 = new DataColumn("Ratio1", System.Type.GetType("System.String"));
                    DataColumn ManHours1 = new DataColumn("ManHours1", System.Type.GetType("System.String"));
                    DataColumn Checker = new DataColumn("Checker", System.Type.GetType("System.String"));
                    DataColumn Ratio2 = new DataColumn("Ratio2", System.Type.GetType("System.String"));
                    DataColumn ManHours2 = new DataColumn("ManHours2", System.Type.GetType("System.String"));
                    DataColumn Approver = new DataColumn("Approver", System.Type.GetType("System.String"));
                    DataColumn Ratio3 = new DataColumn("Ratio3", System.Type.GetType("System.String"));
                    DataColumn ManHours3 = new DataColumn("ManHours3", System.Type.GetType("System.String"));
                    DataColumn TotalManHours = new DataColumn("TotalManHours", System.Type.GetType("System.String"));

                    Tb.Columns.Add(DisciplinesWBSId);
                    Tb.Columns.Add(DisciplinesWBSCode);
                    Tb.Columns.Add(DisciplinesWBSName);
                    Tb.Columns.Add(WBS);
                    Tb.Columns.Add(NetworkOper);
                    Tb.Columns.Add(WorkorderOper);
                    Tb.Columns.Add(DepartId);
                    Tb.Columns.Add(DepartName);
                    Tb.Columns.Add(Designer);
                    Tb.Columns.Add(Ratio1);
                    Tb.Columns.Add(ManHours1);
                    Tb.Columns.Add(Checker);
                    Tb.Columns.Add(Ratio2);
                    Tb.Columns.Add(ManHours2);
                    Tb.Columns.Add(Approver);
                    Tb.Columns.Add(Ratio3);
                    Tb.Columns.Add(ManHours3);
                    Tb.Columns.Add(TotalManHours);

                    for (int i = 0; i < drRS2.Length; i++)
                    {
                        // The "0" starting values are replaced by the raw cell text before the
                        // blank checks, so those checks are what keep an empty cell away from
                        // Convert.ToDecimal.
                        decimal d = 0;
                        string manHours1 = "0";
                        string manHours2 = "0";
                        string manHours3 = "0";

                        // Creating the row from Tb gives it the table's columns; it is added to
                        // the table only after every cell is set.
                        DataRow tr = Tb.NewRow();
                        tr["DisciplinesWBSId"] = drRS2[i]["DisciplinesWBSId"].ToString();
                        tr["DisciplinesWBSCode"] = drRS2[i]["DisciplinesWBSCode"].ToString();
                        tr["DisciplinesWBSName"] = drRS2[i]["DisciplinesWBSName"].ToString();
                        tr["WBS"] = drRS2[i]["WBS"].ToString();
                        tr["NetworkOper"] = drRS2[i]["NetworkOper"].ToString();
                        tr["WorkorderOper"] = drRS2[i]["WorkorderOper"].ToString();
                        tr["Designer"] = drRS2[i]["DesignersId"].ToString();
                        tr["Ratio1"] = drRS2[i]["Ratio1"].ToString();
                        manHours1 = drRS2[i]["ManHours1"].ToString();
                        // The raw value, blank included, is stored before defaulting, so here a
                        // missing hour shows as an empty cell. In Grid3 it shows "0". Either way
                        // it counts as 0 in the total.
                        tr["ManHours1"] = manHours1;
                        tr["Checker"] = drRS2[i]["CheckersId"].ToString();
                        tr["Ratio2"] = drRS2[i]["Ratio2"].ToString();
                        manHours2 = drRS2[i]["ManHours2"].ToString();
                        tr["ManHours2"] = manHours2;
                        tr["Approver"] = drRS2[i]["ApproversId"].ToString();
                        tr["Ratio3"] = drRS2[i]["Ratio3"].ToString();
                        manHours3 = drRS2[i]["ManHours3"].ToString();
                        tr["ManHours3"] = manHours3;
                        if (string.IsNullOrEmpty(drRS2[i]["ManHours1"].ToString()))
                        {
                            manHours1 = "0";
                        }
                        if (string.IsNullOrEmpty(drRS2[i]["ManHours2"].ToString()))
                        {
                            manHours2 = "0";
                        }
                        if (string.IsNullOrEmpty(drRS2[i]["ManHours3"].ToString()))
                        {
                            manHours3 = "0";
                        }
                        // Example: 4, blank and 6 give a displayed total of "10"; three blanks sum
                        // to 0 and leave the total blank.
                        d = Convert.ToDecimal(manHours1) + Convert.ToDecimal(manHours2) + Convert.ToDecimal(manHours3);
                        if (d == 0)
                        {
                            tr["TotalManHours"] = "";
                        }
                        else
                        {
                            tr["TotalManHours"] = Convert.ToString(d);
                        }
                        Tb.Rows.Add(tr);
                    }

                    // Grid4 is bound to the type 2 table built above.
                    this.Grid4.DataSource = Tb;
                    this.Grid4.DataBind();
                }

                // Type 3 rows are built exactly like the type 2 rows, into their own table with
                // the same three-role columns, and go to Grid5.
                DataRow[] drRS3 = dtRS.Select("Types='3'", "iSort asc");
                if (drRS3.Length > 0)
                {
                    DataTable Tb = new DataTable();
                    DataColumn DisciplinesWBSId = new DataColumn("DisciplinesWBSId", System.Type.GetType("System.String"));
                    DataColumn DisciplinesWBSCode = new DataColumn("DisciplinesWBSCode", System.Type.GetType("System.String"));
                    DataColumn DisciplinesWBSName = new DataColumn("DisciplinesWBSName", System.Type.GetType("System.String"));
                    DataColumn WBS = new DataColumn("WBS", System.Type.GetType("System.String"));
                    DataColumn NetworkOper = new DataColumn("NetworkOper", System.Type.GetType("System.String"));
                    DataColumn WorkorderOper = new DataColumn("WorkorderOper", System.Type.GetType("System.String"));
                    DataColumn DepartId = new DataColumn("DepartId", System.Type.GetType("System.String"));
                    DataColumn DepartName = new DataColumn("DepartName", System.Type.GetType("System.String"));
                    DataColumn Designer = new DataColumn("Designer", System.Type.GetType("System.String"));
                    DataColumn Ratio1 = new DataColumn("Ratio1", System.Type.GetType("System.String"));
                    DataColumn ManHours1 = new DataColumn("ManHours1", System.Type.GetType("System.String"));
                    DataColumn Checker = new DataColumn("Checker", System.Type.GetType("System.String"));
                    DataColumn Ratio2 = new DataColumn("Ratio2", System.Type.GetType("System.String"));
                    DataColumn ManHours2 = new DataColumn("ManHours2", System.Type.GetType("System.String"));
                    DataColumn Approver = new DataColumn("Approver", System.Type.GetType("System.String"));
                    DataColumn Ratio3 = new DataColumn("Ratio3", System.Type.GetType("System.String"));
                    DataColumn ManHours3 = new DataColumn("ManHours3", System.Type.GetType("System.String"));
                    DataColumn TotalManHours = new DataColumn("TotalManHours", System.Type.GetType("System.String"));

                    Tb.Columns.Add(DisciplinesWBSId);
                    Tb.Columns.Add(DisciplinesWBSCode);
                    Tb.Columns.Add(DisciplinesWBSName);
                    Tb.Columns.Add(WBS);
                    Tb.Columns.Add(NetworkOper);
                    Tb.Columns.Add(WorkorderOper);
                    Tb.Columns.Add(DepartId);
                    Tb.Columns.Add(DepartName);
                    Tb.Columns.Add(Designer);
                    Tb.Columns.Add(Ratio1);
                    Tb.Columns.Add(ManHours1);
                    Tb.Columns.Add(Checker);
                    Tb.Columns.Add(Ratio2);
                    Tb.Columns.Add(ManHours2);
                    Tb.Columns.Add(Approver);
                    Tb.Columns.Add(Ratio3);
                    Tb.Columns.Add(ManHours3);
                    Tb.Columns.Add(TotalManHours);

                    for (int i = 0; i < drRS3.Length; i++)
                    {
                        decimal d = 0;
                        string manHours1 = "0";
                        string manHours2 = "0";
                        string manHours3 = "0";

                        DataRow tr = Tb.NewRow();
                        tr["DisciplinesWBSId"] = drRS3[i]["DisciplinesWBSId"].ToString();
                        tr["DisciplinesWBSCode"] = drRS3[i]["DisciplinesWBSCode"].ToString();
                        tr["DisciplinesWBSName"] = drRS3[i]["DisciplinesWBSName"].ToString();
                        tr["WBS"] = drRS3[i]["WBS"].ToString();
                        tr["NetworkOper"] = drRS3[i]["NetworkOper"].ToString();
                        tr["WorkorderOper"] = drRS3[i]["WorkorderOper"].ToString();
                        tr["Designer"] = drRS3[i]["DesignersId"].ToString();
                        tr["Ratio1"] = drRS3[i]["Ratio1"].ToString();
                        manHours1 = drRS3[i]["ManHours1"].ToString();
                        tr["ManHours1"] = manHours1;
                        tr["Checker"] = drRS3[i]["CheckersId"].ToString();
                        tr["Ratio2"] = drRS3[i]["Ratio2"].ToString();
                        manHours2 = drRS3[i]["ManHours2"].ToString();
                        tr["ManHours2"] = manHours2;
                        tr["Approver"] = drRS3[i]["ApproversId"].ToString();
                        tr["Ratio3"] = drRS3[i]["Ratio3"].ToString();
                        manHours3 = drRS3[i]["ManHours3"].ToString();
                        tr["ManHours3"] = manHours3;
                        // As with type 2, the blank check reads the original cell, so the row
                        // keeps the empty text while the sum uses 0.
                        if (string.IsNullOrEmpty(drRS3[i]["ManHours1"].ToString()))
                        {
                            manHours1 = "0";
                        }
                        if (string.IsNullOrEmpty(drRS3[i]["ManHours2"].ToString()))
                        {
                            manHours2 = "0";
                        }
                        if (string.IsNullOrEmpty(drRS3[i]["ManHours3"].ToString()))
                        {
                            manHours3 = "0";
                        }
                        // Example: 8, 2 and blank total 10, shown as "10".
                        d = Convert.ToDecimal(manHours1) + Convert.ToDecimal(manHours2) + Convert.ToDecimal(manHours3);
                        if (d == 0)
                        {
                            tr["TotalManHours"] = "";
                        }
                        else
                        {
                            tr["TotalManHours"] = Convert.ToString(d);
                        }
                        Tb.Rows.Add(tr);
                    }

                    // Grid5 is bound only when at least one type 3 row exists.
                    this.Grid5.DataSource = Tb;
                    this.Grid5.DataBind();
                }
            }
        }

        #endregion
    }
}
