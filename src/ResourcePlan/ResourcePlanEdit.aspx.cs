/*
 * Loads and saves a resource plan for the project record named by the ResourcePlanId and
 * eProjectId request parameters. Page_Load fills the header, user lists and phase selection, then
 * BindGrid fills the phase dates and three discipline grids, one for each Type value '1', '2' and
 * '3'. The row-bound handlers mark schedule and hour cells uneditable once the project carries an
 * approval value. btnSave_Click rebuilds the plan, detail rows, PM schedule rows and per-person
 * hour rows from the controls and passes them in one EditTran call, then recomputes the project's
 * CTEInvolved flag; the checkbox handlers keep paired choices exclusive.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace FineUIPro.Web.ResourcePlan
{
    public partial class ResourcePlanEdit : PageBase
    {
        #region Page_Load
        /// <summary>
        /// Fills the form from the plan whose id is the ResourcePlanId request parameter. Without
        /// that parameter only the job types and user lists are bound. When the plan's project
        /// cannot be found, the header fields, phase selection, manager picker and grids stay
        /// empty, but the Design, Procurement and Construction boxes further down are still ticked
        /// from the plan.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request. A postback carries the user's edits in the controls,
            // and repeating this block would reload the stored plan over them, including the grids
            // rebuilt through BindGrid.
            if (!IsPostBack)
            {
                // GetHideReference yields client script, so the close button hides the hosting
                // dialog in the browser without posting back and without saving anything.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // The job-type list is bound before the project is read, because the loop further
                // down ticks items by comparing their ConstValue with the project's job type.
                this.checkJobType.DataTextField = "ConstText";
                this.checkJobType.DataValueField = "ConstValue";
                this.checkJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.checkJobType.DataBind();

                #region 下拉框赋值
                // The four role pickers and DropDownList1 to DropDownList6 all take their items
                // from InitCTEUserDropDownList with the same false argument, so they offer the
                // same set of users.
                BLL.Sys_UserService.InitCTEUserDropDownList(this.ddDesigner, false);
                BLL.Sys_UserService.InitCTEUserDropDownList(this.ddChecker, false);
                BLL.Sys_UserService.InitCTEUserDropDownList(this.ddApprover, false);
                BLL.Sys_UserService.InitCTEUserDropDownList(this.ddLeader, false);

                BLL.Sys_UserService.InitCTEUserDropDownList(this.DropDownList1, false);
                BLL.Sys_UserService.InitCTEUserDropDownList(this.DropDownList2, false);
                BLL.Sys_UserService.InitCTEUserDropDownList(this.DropDownList3, false);

                BLL.Sys_UserService.InitCTEUserDropDownList(this.DropDownList4, false);
                BLL.Sys_UserService.InitCTEUserDropDownList(this.DropDownList5, false);
                BLL.Sys_UserService.InitCTEUserDropDownList(this.DropDownList6, false);

                // DropDownList7 is filled by InitUserDropDownList instead of the CTE variant used
                // above. It holds the person written to the project manager field, and to the Type
                // '4' hour plan on save.
                BLL.Sys_UserService.InitUserDropDownList(DropDownList7, false);
                #endregion

                #region 初始人员负荷情况
                // Request.Params looks in the query string, form, cookies and server variables. An
                // absent or empty id skips everything below, so the page opens with blank fields
                // apart from the lists.
                string ResourcePlanId = Request.Params["ResourcePlanId"];
                if (!string.IsNullOrEmpty(ResourcePlanId))
                {
                    ///主数据
                    Model.Resource_Plan resourcePlan = BLL.ResourcePlanService.GetModelsResourcePlans(ResourcePlanId);
                    // This header block uses the plan's own EProjectId, whereas BindGrid, the row
                    // handlers and btnSave_Click use the eProjectId request parameter.
                    Model.Editor_EProject project = BLL.EProjectService.GeteProjectById(resourcePlan.EProjectId);
                    if (project != null)
                    {
                        // Job number, title and MOC number are only displayed; btnSave_Click does
                        // not read these three boxes back.
                        this.txtJobNo.Text = project.ProjectControl_JobNo;
                        this.txtJobTitle.Text = project.ProjectControl_JobTitle;
                        this.txtMOCNo.Text = project.ProjectControl_MOCFormNo;

                        // Each item whose value equals the job type exactly, case included, is
                        // ticked. A null or empty job type ticks nothing, and no item is ever
                        // unticked here.
                        foreach (FineUIPro.CheckItem item in this.checkJobType.Items)
                        {
                            if (!string.IsNullOrEmpty(project.ProjectControl_JobType) && project.ProjectControl_JobType.Equals(item.Value))
                            {
                                item.Selected = true;
                            }
                        }

                        /////项目经理
                        List<Model.Base_DisciplinesWBS> baseDisciplines = BLL.DisciplinesWBSService.GetDisciplinesWBSListByType("4");
                        // Only the first discipline of Type '4' is used. With no such discipline,
                        // neither the manager picker nor NumberBox15 is set.
                        if (baseDisciplines != null && baseDisciplines.Count > 0)
                        {
                            // A saved hour plan for this plan and that discipline takes priority,
                            // and its engineer and hours fill DropDownList7 and NumberBox15.
                            // Without one, the picker falls back to the project's
                            // ProjectControl_ProjectManagerId and NumberBox15 stays empty.
                            Model.ManHours_Plan manHours_Plan = BLL.PlanService.GetPlanByIds(ResourcePlanId, baseDisciplines.FirstOrDefault().DisciplinesWBSId);
                            if (manHours_Plan != null)
                            {
                                DropDownList7.SelectedValue = manHours_Plan.EngineerId;
                                this.NumberBox15.Text = manHours_Plan.ManHours.ToString();
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(project.ProjectControl_ProjectManagerId))
                                {
                                    DropDownList7.SelectedValue = project.ProjectControl_ProjectManagerId;
                                }
                            }
                        }
                        /////计划阶段
                        if (!string.IsNullOrEmpty(resourcePlan.Phase))
                        {
                            // btnSave_Click stores Phase with string.Join on ',', so splitting on
                            // ',' restores the same ticked values. A stored 'A,B' ticks the items
                            // whose values are A and B.
                            checkPhase.SelectedValueArray = resourcePlan.Phase.Split(',');
                        }

                        // BindGrid runs here, after checkPhase and DropDownList7 are set. It tests
                        // checkPhase.Items[0].Selected for the W/O label, and it disables
                        // DropDownList7 when that picker has a selection.
                        this.BindGrid();
                    }

                    // Design, Procurement and Construction each hold one of three codes, and each
                    // code ticks exactly one of its group's three boxes. Null or any other value
                    // leaves the group unticked. btnSave_Click writes the same codes back from the
                    // boxes, so the code-to-box mapping must stay the same in both places.
                    if (resourcePlan.Design == "CTE")
                    {
                        this.cbDesign1.Checked = true;
                    }
                    if (resourcePlan.Design == "CTA")
                    {
                        this.cbDesign2.Checked = true;
                    }
                    if (resourcePlan.Design == "CTM")
                    {
                        this.cbDesign3.Checked = true;
                    }

                    // Procurement maps to cbProcurement1 to cbProcurement3 with the same three
                    // codes, in the same order as Design.
                    if (resourcePlan.Procurement == "CTE")
                    {
                        cbProcurement1.Checked = true;
                    }
                    if (resourcePlan.Procurement == "CTA")
                    {
                        cbProcurement2.Checked = true;
                    }
                    if (resourcePlan.Procurement == "CTM")
                    {
                        cbProcurement3.Checked = true;
                    }

                    // Construction follows the same code-to-box order, from cbConstruction1 for
                    // the first code through cbConstruction3 for the third.
                    if (resourcePlan.Construction == "CTE")
                    {
                        this.cbConstruction1.Checked = true;
                    }
                    if (resourcePlan.Construction == "CTA")
                    {
                        this.cbConstruction2.Checked = true;
                    }
                    if (resourcePlan.Construction == "CTM")
                    {
                        this.cbConstruction3.Checked = true;
                    }
                }
                #endregion
            }
        }


        /// <summary>
        /// Fills the phase-date fields, the W/O box, the CDI list and the three grids from the plan
        /// named by ResourcePlanId. Grid3 lists every Type '1' discipline of Base_DisciplinesWBS
        /// with saved detail values merged in. Grid4 and Grid5 list only the saved Type '2' and '3'
        /// detail rows, and they stay unbound when there are none. Page_Load calls it only after
        /// the phase selection and manager picker are set.
        /// </summary>
        private void BindGrid()
        {
            // Reads every discipline of every Type in one query, with UserName and UserId selected
            // as empty strings. The table is split below by its Type column, and Type '4' rows are
            // not shown in any grid.
            DataTable userTable = BLL.SQLHelper.GetDataTableRunText(@"SELECT DisciplinesWBSId,DisciplinesWBSCode,DisciplinesWBSName,WBS,DepartId,DepartName,
                                     NetworkOper,NetworkOper1,WorkorderOper,Designer,Checker,Approver,Leader,Roles,Remark,
                                     Type,'' as UserName,'' as UserId
                              FROM Base_DisciplinesWBS ");
            List<NewBaseDisciplinesWBS> NewBaseDisciplinesWBSList = new List<NewBaseDisciplinesWBS>();
            // With no plan found, nothing in this method runs, so the dates, the W/O box and all
            // three grids stay empty.
            Model.Resource_Plan resourcePlan = BLL.ResourcePlanService.GetModelsResourcePlan(Request.Params["ResourcePlanId"]);
            if (resourcePlan != null)
            {
                //////单位工程
                string FilterType1 = string.Empty;
                // The W/O text is shown as stored. On save it becomes the plan's WO, the starting
                // account of the manager hour plan and the prefix of work-order accounts.
                this.txtWO.Text = resourcePlan.WO;
                // Nullable dates are shown through ToString(). A missing date gives an empty box,
                // and a present one gives the full date and time text in the server culture, which
                // btnSave_Click parses back with Convert.ToDateTime in the same culture.
                this.txtSchStart1.Text = resourcePlan.ProjectApproval_Sch_Start.ToString();
                // The NotApplicable flags are nullable, so only an explicit true ticks a box; null
                // and false both leave it clear.
                if (resourcePlan.ProjectApproval_Sch_NotApplicable == true)
                {
                    this.cbNotApplicable1.Checked = true;
                }

                // This phase and each one after it pair start and end pickers with one
                // not-applicable box. The save handler and the CheckedChanged handlers further
                // down use the same pairing.
                this.txtSchStart2.Text = resourcePlan.Detail_Eng_Civil_Sch_Start.ToString();
                this.txtSchEnd2.Text = resourcePlan.Detail_Eng_Civil_Sch_End.ToString();
                if (resourcePlan.Detail_Eng_Civil_Sch_NotApplicable == true)
                {
                    this.cbNotApplicable2.Checked = true;
                }

                this.DatePicker1.Text = resourcePlan.Detail_Eng_Mech_EI_Sch_Start.ToString();
                this.DatePicker2.Text = resourcePlan.Detail_Eng_Mech_EI_Sch_End.ToString();
                if (resourcePlan.Detail_Eng_Mech_EI_Sch_NotApplicable == true)
                {
                    this.CheckBox1.Checked = true;
                }

                this.DatePicker3.Text = resourcePlan.LLE_Procurement_Sch_Start.ToString();
                this.DatePicker4.Text = resourcePlan.LLE_Procurement_Sch_End.ToString();
                if (resourcePlan.LLE_Procurement_Sch_NotApplicable == true)
                {
                    this.CheckBox2.Checked = true;
                }

                this.DatePicker5.Text = resourcePlan.Const_Civil_Sch_Start.ToString();
                this.DatePicker6.Text = resourcePlan.Const_Civil_Sch_End.ToString();
                if (resourcePlan.Const_Civil_Sch_NotApplicable == true)
                {
                    this.CheckBox3.Checked = true;
                }

                this.DatePicker7.Text = resourcePlan.Const_Mech_EI_Start.ToString();
                this.DatePicker8.Text = resourcePlan.Const_Mech_EI_End.ToString();
                if (resourcePlan.Const_Mech_EI_NotApplicable == true)
                {
                    this.CheckBox4.Checked = true;
                }

                // The MC phase has only a start date. btnSave_Click uses it for three milestone
                // fields of the project.
                this.DatePicker9.Text = resourcePlan.MC_Sch_Start.ToString();
                if (resourcePlan.MC_Sch_NotApplicable == true)
                {
                    this.CheckBox5.Checked = true;
                }

                // The lock and label steps below use the project named by the eProjectId request
                // parameter. If that project is not found, they are skipped and everything stays
                // editable.
                var eProject = BLL.EProjectService.GeteProjectById(Request.Params["eProjectId"]);
                if (eProject != null)
                {
                    // Once PM_MA_ProjectApproval is set, each phase date that already has text is
                    // disabled, and so is the manager picker when it has a selection. Empty fields
                    // stay editable.
                    if (eProject.PM_MA_ProjectApproval != null)
                    {
                        if (!string.IsNullOrEmpty(txtSchStart1.Text))
                        {
                            txtSchStart1.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(txtSchStart2.Text))
                        {
                            txtSchStart2.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(txtSchEnd2.Text))
                        {
                            txtSchEnd2.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(DatePicker1.Text))
                        {
                            DatePicker1.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(DatePicker2.Text))
                        {
                            DatePicker2.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(DatePicker3.Text))
                        {
                            DatePicker3.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(DatePicker4.Text))
                        {
                            DatePicker4.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(DatePicker5.Text))
                        {
                            DatePicker5.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(DatePicker6.Text))
                        {
                            DatePicker6.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(DatePicker7.Text))
                        {
                            DatePicker7.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(DatePicker8.Text))
                        {
                            DatePicker8.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(DatePicker9.Text))
                        {
                            DatePicker9.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(DropDownList7.SelectedValue))
                        {
                            DropDownList7.Enabled = false;
                        }
                        if (!string.IsNullOrEmpty(DatePicker9.Text))
                        {
                            NumberBox15.Enabled = false;
                        }
                    }
                    // When the project has at least one resource plan, the first phase item
                    // decides the account box. Ticked gives the label W/O and leaves the box
                    // editable; unticked gives the label NetWork and disables it. With no plans,
                    // the label and state from the markup stay. The same first item picks between
                    // NetworkOper1 and NetworkOper accounts in btnSave_Click.
                    var list = BLL.ResourcePlanService.GetResourcePlanByEProjectId(eProject.EProjectId);
                    if (list.Count() > 0)
                    {
                        if (checkPhase.Items[0].Selected)
                        {
                            this.txtWO.Label = "W/O";
                        }
                        else
                        {
                            this.txtWO.Label = "NetWork";
                            this.txtWO.Enabled = false;
                        }
                    }
                    // drpCDI is filled only when the project already has a CDI value; cbCDI is
                    // then ticked and that value selected. This is the same state
                    // cbCDI_CheckedChanged produces when the user ticks the box. Otherwise the
                    // list stays empty.
                    if (!string.IsNullOrEmpty(eProject.PM_General_CDI))
                    {
                        BLL.ConstService.InitConstValueDropDownList(drpCDI, "PM-CDI", false);  //CDI赋值   
                        this.cbCDI.Checked = true;
                        this.drpCDI.SelectedValue = eProject.PM_General_CDI;
                    }
                }

                /////主数据
                DataTable resourcePlanDetail = BLL.ResourcePlanService.GetDataTable(resourcePlan.ResourcePlanId, resourcePlan.EProjectId);

                // Saved details are split by Types and ordered by iSort, which btnSave_Click
                // writes as the grid row position plus one, so each grid reloads in the order it
                // was saved.
                DataRow[] resourcePlanDetailRows = resourcePlanDetail.Select("Types='1'", "iSort asc");
                // Grid3's rows come from the master table in DisciplinesWBSCode order, whether or
                // not a detail was saved for them. btnSave_Click reads Grid3 rows at fixed
                // positions, so this order decides which discipline sits at each position.
                DataRow[] rows = userTable.Select("Type='1'", "DisciplinesWBSCode asc");
                NewBaseDisciplinesWBS NewBaseDisciplines = null;
                for (int i = 0; i < rows.Length; i++)
                {
                    // A fresh object is built for each discipline. The locals below start empty,
                    // so a discipline without a saved detail shows blank persons, dates and hours.
                    NewBaseDisciplines = new NewBaseDisciplinesWBS();
                    string DesignersId = "";
                    string Ratio1 = "";
                    string ManHours1 = "";
                    string CheckersId = "";
                    string Ratio2 = "";
                    string ManHours2 = "";
                    string ApproversId = "";
                    string Ratio3 = "";
                    string ManHours3 = "";
                    string LoadersId = "";
                    string Ratio4 = "";
                    string ManHours4 = "";
                    decimal totalManHours = 0;
                    string schStart = "";
                    string schEnd = "";
                    // Scans every Type '1' detail for a matching DisciplinesWBSId. When several
                    // match, each one overwrites the locals, so the last one in iSort order
                    // supplies all values. With none, the row keeps its empty defaults and a zero
                    // total.
                    for (int j = 0; j < resourcePlanDetailRows.Length; j++)
                    {
                        if (rows[i]["DisciplinesWBSId"].ToString() == resourcePlanDetailRows[j]["DisciplinesWBSId"].ToString())
                        {
                            /////计划时间段
                            schStart = resourcePlanDetailRows[j]["Sch_Start"].ToString();
                            schEnd = resourcePlanDetailRows[j]["Sch_End"].ToString();

                            // Person ids and ratios are copied as text. ToString() turns a DBNull
                            // cell into an empty string, which the grid shows as blank.
                            DesignersId = resourcePlanDetailRows[j]["DesignersId"].ToString();
                            Ratio1 = resourcePlanDetailRows[j]["Ratio1"].ToString();
                            ManHours1 = resourcePlanDetailRows[j]["ManHours1"].ToString();

                            CheckersId = resourcePlanDetailRows[j]["CheckersId"].ToString();
                            Ratio2 = resourcePlanDetailRows[j]["Ratio2"].ToString();
                            ManHours2 = resourcePlanDetailRows[j]["ManHours2"].ToString();

                            ApproversId = resourcePlanDetailRows[j]["ApproversId"].ToString();
                            Ratio3 = resourcePlanDetailRows[j]["Ratio3"].ToString();
                            ManHours3 = resourcePlanDetailRows[j]["ManHours3"].ToString();

                            // The detail column LeadersId feeds the grid's Leader field, which
                            // btnSave_Click reads back under the name Leader and stores again as
                            // LeadersId.
                            LoadersId = resourcePlanDetailRows[j]["LeadersId"].ToString();
                            Ratio4 = resourcePlanDetailRows[j]["Ratio4"].ToString();
                            ManHours4 = resourcePlanDetailRows[j]["ManHours4"].ToString();
                            // Empty hours are replaced by 0 before the sum so that
                            // Convert.ToDecimal can parse them. The replaced value also reaches
                            // the grid, so a matched row shows 0 where nothing was stored.
                            if (String.IsNullOrEmpty(ManHours1)) ManHours1 = "0";
                            if (String.IsNullOrEmpty(ManHours2)) ManHours2 = "0";
                            if (String.IsNullOrEmpty(ManHours3)) ManHours3 = "0";
                            if (String.IsNullOrEmpty(ManHours4)) ManHours4 = "0";
                            // Example: hours 8, empty, 4.5 and empty become 8 + 0 + 4.5 + 0 =
                            // 12.5.
                            totalManHours = Convert.ToDecimal(ManHours1) + Convert.ToDecimal(ManHours2) + Convert.ToDecimal(ManHours3) + Convert.ToDecimal(ManHours4);
                            FilterType1 = FilterType1 + resourcePlanDetailRows[j]["ISort"].ToString() + ",";
                        }
                    }

                    // Master columns supply the identity, department and operation codes shown in
                    // the grid. The grid fields Designer to Leader are then filled with the person
                    // ids from the detail row, not with the master's role codes.
                    NewBaseDisciplines.DisciplinesWBSId = rows[i]["DisciplinesWBSId"].ToString();
                    NewBaseDisciplines.DisciplinesWBSCode = rows[i]["DisciplinesWBSCode"].ToString();
                    NewBaseDisciplines.DisciplinesWBSName = rows[i]["DisciplinesWBSName"].ToString();
                    NewBaseDisciplines.WBS = rows[i]["WBS"].ToString();
                    NewBaseDisciplines.DepartId = rows[i]["DepartId"].ToString();
                    NewBaseDisciplines.DepartName = rows[i]["DepartName"].ToString();
                    NewBaseDisciplines.NetworkOper = rows[i]["NetworkOper"].ToString();
                    NewBaseDisciplines.WorkorderOper = rows[i]["WorkorderOper"].ToString();
                    NewBaseDisciplines.Roles = rows[i]["Roles"].ToString();

                    NewBaseDisciplines.Sch_Start = schStart;
                    NewBaseDisciplines.Sch_End = schEnd;
                    NewBaseDisciplines.Designer = DesignersId;
                    NewBaseDisciplines.Ratio1 = Ratio1;
                    NewBaseDisciplines.ManHours1 = ManHours1;

                    NewBaseDisciplines.Checker = CheckersId;
                    NewBaseDisciplines.Ratio2 = Ratio2;
                    NewBaseDisciplines.ManHours2 = ManHours2;

                    NewBaseDisciplines.Approver = ApproversId;
                    NewBaseDisciplines.Ratio3 = Ratio3;
                    NewBaseDisciplines.ManHours3 = ManHours3;

                    NewBaseDisciplines.Leader = LoadersId;
                    NewBaseDisciplines.Ratio4 = Ratio4;
                    NewBaseDisciplines.ManHours4 = ManHours4;

                    // A zero total is shown as an empty cell rather than 0. This covers
                    // disciplines without a saved detail and those whose stored hours add up to
                    // nothing.
                    if (totalManHours == 0)
                    {
                        NewBaseDisciplines.TotalManHours = "";
                    }
                    else
                    {
                        NewBaseDisciplines.TotalManHours = Convert.ToString(totalManHours);
                    }
                    NewBaseDisciplinesWBSList.Add(NewBaseDisciplines);
                }

                // Grid3 is bound to NewBaseDisciplinesWBS objects, which Grid3_RowDataBound reads
                // back through e.DataItem. Grid4 and Grid5 are bound to DataTables, so their row
                // handlers read e.Values by position.
                Grid3.DataSource = NewBaseDisciplinesWBSList;
                Grid3.DataBind();

                //////照明
                DataRow[] resourcePlanDetailRows1 = resourcePlanDetail.Select("Types='2'", "iSort asc");
                // Unlike Grid3, Grid4's rows come only from saved Type '2' details; the master
                // Type '2' rows are used just for Roles. They are paired by position: the i-th
                // detail in iSort order takes the Roles of the i-th master row in code order.
                // There must therefore be at least as many master rows as saved details.
                DataRow[] rows1 = userTable.Select("Type='2'", "DisciplinesWBSCode asc");
                // With no saved Type '2' detail, Grid4 is not bound. On first load it shows no
                // rows, and the save handler then adds no Type '2' details.
                if (resourcePlanDetailRows1.Length > 0)
                {
                    // Every column is a string column, so hours and ratios reach the grid as the
                    // text the detail row printed, not as numbers.
                    DataTable dt = new DataTable();//创建DataTable并过添加列   
                    DataColumn dcDisciplinesWBSId = new DataColumn("DisciplinesWBSId", Type.GetType("System.String"));
                    DataColumn dcDisciplinesWBSCode = new DataColumn("DisciplinesWBSCode", Type.GetType("System.String"));
                    DataColumn dcDisciplinesWBSName = new DataColumn("DisciplinesWBSName", Type.GetType("System.String"));
                    DataColumn dcNetworkOper = new DataColumn("NetworkOper", Type.GetType("System.String"));
                    DataColumn dcWorkorderOper = new DataColumn("WorkorderOper", Type.GetType("System.String"));
                    DataColumn dcRoles = new DataColumn("Roles", Type.GetType("System.String"));
                    DataColumn dcWBS = new DataColumn("WBS", Type.GetType("System.String"));
                    DataColumn dcDepartId = new DataColumn("DepartId", Type.GetType("System.String"));
                    DataColumn dcDepartName = new DataColumn("DepartName", Type.GetType("System.String"));
                    DataColumn dsDesigner = new DataColumn("Designer", Type.GetType("System.String"));
                    DataColumn dsRatio1 = new DataColumn("Ratio1", Type.GetType("System.String"));
                    DataColumn dsManHours1 = new DataColumn("ManHours1", Type.GetType("System.String"));
                    DataColumn dsChecker = new DataColumn("Checker", Type.GetType("System.String"));
                    DataColumn dsRatio2 = new DataColumn("Ratio2", Type.GetType("System.String"));
                    DataColumn dsManHours2 = new DataColumn("ManHours2", Type.GetType("System.String"));
                    DataColumn dsApprover = new DataColumn("Approver", Type.GetType("System.String"));
                    DataColumn dsRatio3 = new DataColumn("Ratio3", Type.GetType("System.String"));
                    DataColumn dsManHours3 = new DataColumn("ManHours3", Type.GetType("System.String"));
                    DataColumn dsTotalManHours = new DataColumn("TotalManHours", Type.GetType("System.String"));
                    dt.Columns.Add(dcDisciplinesWBSId);
                    dt.Columns.Add(dcDisciplinesWBSCode);
                    dt.Columns.Add(dcDisciplinesWBSName);
                    dt.Columns.Add(dcWBS);
                    dt.Columns.Add(dcNetworkOper);
                    dt.Columns.Add(dcWorkorderOper);
                    dt.Columns.Add(dcRoles);
                    dt.Columns.Add(dcDepartId);
                    dt.Columns.Add(dcDepartName);
                    dt.Columns.Add(dsDesigner);
                    dt.Columns.Add(dsRatio1);
                    dt.Columns.Add(dsManHours1);
                    dt.Columns.Add(dsChecker);
                    dt.Columns.Add(dsRatio2);
                    dt.Columns.Add(dsManHours2);
                    dt.Columns.Add(dsApprover);
                    dt.Columns.Add(dsRatio3);
                    dt.Columns.Add(dsManHours3);
                    dt.Columns.Add(dsTotalManHours);
                    // Each saved detail becomes one grid row. The hour texts go into the row
                    // before the empty check, so an empty hour stays empty in Grid4 and only the
                    // local copy becomes 0 for the sum.
                    for (int i = 0; i < resourcePlanDetailRows1.Length; i++)
                    {
                        decimal totalManHours = 0;
                        string ManHours1 = "0";
                        string ManHours2 = "0";
                        string ManHours3 = "0";
                        DataRow dr = dt.NewRow();//创建新行                                                                             
                        dr["DisciplinesWBSId"] = resourcePlanDetailRows1[i]["DisciplinesWBSId"].ToString();
                        dr["DisciplinesWBSCode"] = resourcePlanDetailRows1[i]["DisciplinesWBSCode"].ToString();
                        dr["DisciplinesWBSName"] = resourcePlanDetailRows1[i]["DisciplinesWBSName"].ToString();
                        dr["WBS"] = resourcePlanDetailRows1[i]["WBS"].ToString();
                        dr["NetworkOper"] = resourcePlanDetailRows1[i]["NetworkOper"].ToString();
                        dr["WorkorderOper"] = resourcePlanDetailRows1[i]["WorkorderOper"].ToString();
                        // Roles comes from the master row at the same index, not from the detail
                        // row.
                        dr["Roles"] = rows1[i]["Roles"].ToString();
                        dr["Designer"] = resourcePlanDetailRows1[i]["DesignersId"].ToString();
                        dr["Ratio1"] = resourcePlanDetailRows1[i]["Ratio1"].ToString();
                        ManHours1 = resourcePlanDetailRows1[i]["ManHours1"].ToString();
                        dr["ManHours1"] = ManHours1;
                        dr["Checker"] = resourcePlanDetailRows1[i]["CheckersId"].ToString();
                        dr["Ratio2"] = resourcePlanDetailRows1[i]["Ratio2"].ToString();
                        ManHours2 = resourcePlanDetailRows1[i]["ManHours2"].ToString();
                        dr["ManHours2"] = ManHours2;
                        dr["Approver"] = resourcePlanDetailRows1[i]["ApproversId"].ToString();
                        dr["Ratio3"] = resourcePlanDetailRows1[i]["Ratio3"].ToString();
                        ManHours3 = resourcePlanDetailRows1[i]["ManHours3"].ToString();
                        dr["ManHours3"] = ManHours3;
                        if (String.IsNullOrEmpty(resourcePlanDetailRows1[i]["ManHours1"].ToString())) ManHours1 = "0";
                        if (String.IsNullOrEmpty(resourcePlanDetailRows1[i]["ManHours2"].ToString())) ManHours2 = "0";
                        if (String.IsNullOrEmpty(resourcePlanDetailRows1[i]["ManHours3"].ToString())) ManHours3 = "0";
                        // Example: hours empty, 6 and 2.5 give a total of 0 + 6 + 2.5 = 8.5, while
                        // the first hour cell still shows empty unless Grid4_RowDataBound fills it
                        // after approval.
                        totalManHours = Convert.ToDecimal(ManHours1) + Convert.ToDecimal(ManHours2) + Convert.ToDecimal(ManHours3);
                        // As in Grid3, a zero total shows as an empty cell.
                        if (totalManHours == 0)
                        {
                            dr["TotalManHours"] = "";
                        }
                        else
                        {
                            dr["TotalManHours"] = Convert.ToString(totalManHours);
                        }
                        dt.Rows.Add(dr);
                    }
                    // Binding the DataTable runs Grid4_RowDataBound once for each row.
                    Grid4.DataSource = dt;
                    Grid4.DataBind();
                }
                //////管道
                DataRow[] resourcePlanDetailRows2 = resourcePlanDetail.Select("Types='3'", "iSort asc");
                // Grid5 is built the same way as Grid4, from the saved Type '3' details, with
                // Roles taken by position from the Type '3' master rows. It also stays unbound
                // when no detail exists.
                DataRow[] rows2 = userTable.Select("Type='3'", "DisciplinesWBSCode asc");
                if (resourcePlanDetailRows2.Length > 0)
                {
                    DataTable dt = new DataTable();//创建DataTable并过添加列   
                    DataColumn dcDisciplinesWBSId = new DataColumn("DisciplinesWBSId", Type.GetType("System.String"));
                    DataColumn dcDisciplinesWBSCode = new DataColumn("DisciplinesWBSCode", Type.GetType("System.String"));
                    DataColumn dcDisciplinesWBSName = new DataColumn("DisciplinesWBSName", Type.GetType("System.String"));
                    DataColumn dcWBS = new DataColumn("WBS", Type.GetType("System.String"));
                    DataColumn dcNetworkOper = new DataColumn("NetworkOper", Type.GetType("System.String"));
                    DataColumn dcWorkorderOper = new DataColumn("WorkorderOper", Type.GetType("System.String"));
                    DataColumn dcRoles = new DataColumn("Roles", Type.GetType("System.String"));
                    DataColumn dcDepartId = new DataColumn("DepartId", Type.GetType("System.String"));
                    DataColumn dcDepartName = new DataColumn("DepartName", Type.GetType("System.String"));
                    DataColumn dsDesigner = new DataColumn("Designer", Type.GetType("System.String"));
                    DataColumn dsRatio1 = new DataColumn("Ratio1", Type.GetType("System.String"));
                    DataColumn dsManHours1 = new DataColumn("ManHours1", Type.GetType("System.String"));
                    DataColumn dsChecker = new DataColumn("Checker", Type.GetType("System.String"));
                    DataColumn dsRatio2 = new DataColumn("Ratio2", Type.GetType("System.String"));
                    DataColumn dsManHours2 = new DataColumn("ManHours2", Type.GetType("System.String"));
                    DataColumn dsApprover = new DataColumn("Approver", Type.GetType("System.String"));
                    DataColumn dsRatio3 = new DataColumn("Ratio3", Type.GetType("System.String"));
                    DataColumn dsManHours3 = new DataColumn("ManHours3", Type.GetType("System.String"));
                    DataColumn dsTotalManHours = new DataColumn("TotalManHours", Type.GetType("System.String"));
                    dt.Columns.Add(dcDisciplinesWBSId);
                    dt.Columns.Add(dcDisciplinesWBSCode);
                    dt.Columns.Add(dcDisciplinesWBSName);
                    dt.Columns.Add(dcWBS);
                    dt.Columns.Add(dcNetworkOper);
                    dt.Columns.Add(dcWorkorderOper);
                    dt.Columns.Add(dcRoles);
                    dt.Columns.Add(dcDepartId);
                    dt.Columns.Add(dcDepartName);
                    dt.Columns.Add(dsDesigner);
                    dt.Columns.Add(dsRatio1);
                    dt.Columns.Add(dsManHours1);
                    dt.Columns.Add(dsChecker);
                    dt.Columns.Add(dsRatio2);
                    dt.Columns.Add(dsManHours2);
                    dt.Columns.Add(dsApprover);
                    dt.Columns.Add(dsRatio3);
                    dt.Columns.Add(dsManHours3);
                    dt.Columns.Add(dsTotalManHours);
                    for (int i = 0; i < resourcePlanDetailRows2.Length; i++)
                    {
                        // Same per-row steps as Grid4: hour texts are copied as stored, and empty
                        // ones count as 0 only for the total.
                        decimal totalManHours = 0;
                        string ManHours1 = "0";
                        string ManHours2 = "0";
                        string ManHours3 = "0";
                        DataRow dr = dt.NewRow();//创建新行                                                                             
                        dr["DisciplinesWBSId"] = resourcePlanDetailRows2[i]["DisciplinesWBSId"].ToString();
                        dr["DisciplinesWBSCode"] = resourcePlanDetailRows2[i]["DisciplinesWBSCode"].ToString();
                        dr["DisciplinesWBSName"] = resourcePlanDetailRows2[i]["DisciplinesWBSName"].ToString();
                        dr["WBS"] = resourcePlanDetailRows2[i]["WBS"].ToString();
                        dr["NetworkOper"] = resourcePlanDetailRows2[i]["NetworkOper"].ToString();
                        dr["WorkorderOper"] = resourcePlanDetailRows2[i]["WorkorderOper"].ToString();
                        dr["Roles"] = rows2[i]["Roles"].ToString();
                        dr["Designer"] = resourcePlanDetailRows2[i]["DesignersId"].ToString();
                        dr["Ratio1"] = resourcePlanDetailRows2[i]["Ratio1"].ToString();
                        ManHours1 = resourcePlanDetailRows2[i]["ManHours1"].ToString();
                        dr["ManHours1"] = ManHours1;
                        dr["Checker"] = resourcePlanDetailRows2[i]["CheckersId"].ToString();
                        dr["Ratio2"] = resourcePlanDetailRows2[i]["Ratio2"].ToString();
                        ManHours2 = resourcePlanDetailRows2[i]["ManHours2"].ToString();
                        dr["ManHours2"] = ManHours2;
                        dr["Approver"] = resourcePlanDetailRows2[i]["ApproversId"].ToString();
                        dr["Ratio3"] = resourcePlanDetailRows2[i]["Ratio3"].ToString();
                        ManHours3 = resourcePlanDetailRows2[i]["ManHours3"].ToString();
                        dr["ManHours3"] = ManHours3;
                        if (String.IsNullOrEmpty(resourcePlanDetailRows2[i]["ManHours1"].ToString())) ManHours1 = "0";
                        if (String.IsNullOrEmpty(resourcePlanDetailRows2[i]["ManHours2"].ToString())) ManHours2 = "0";
                        if (String.IsNullOrEmpty(resourcePlanDetailRows2[i]["ManHours3"].ToString())) ManHours3 = "0";
                        // Example: hours 3, 3 and empty give 3 + 3 + 0 = 6. If all three are empty
                        // the total is 0, which is shown as an empty cell.
                        totalManHours = Convert.ToDecimal(ManHours1) + Convert.ToDecimal(ManHours2) + Convert.ToDecimal(ManHours3);
                        if (totalManHours == 0)
                        {
                            dr["TotalManHours"] = "";
                        }
                        else
                        {
                            dr["TotalManHours"] = Convert.ToString(totalManHours);
                        }
                        dt.Rows.Add(dr);
                    }
                    // Binding runs Grid5_RowDataBound once for each row.
                    Grid5.DataSource = dt;
                    Grid5.DataBind();
                }
            }

        }
        #endregion

        #region 数据绑定
        #region 单位工程
        /// <summary>
        /// Runs once per Grid3 row during DataBind, with e.DataItem holding the
        /// NewBaseDisciplinesWBS built in BindGrid. Rows named PID, Document or Cost Estimate
        /// always get uneditable schedule cells. When the eProjectId parameter names a project with
        /// an approval value, filled schedule cells and all four hour columns are also marked
        /// uneditable, and empty hours are shown as 0.
        /// </summary>
        protected void Grid3_RowDataBound(object sender, FineUIPro.GridRowEventArgs e)
        {
            NewBaseDisciplinesWBS item = e.DataItem as NewBaseDisciplinesWBS;
            if (item != null)
            {
                ///不显示计划周期
                string DisciplinesWBSName = item.DisciplinesWBSName.ToString();
                // The match is on the exact display name, case included, so renaming one of these
                // disciplines in the master table removes its schedule lock.
                if (DisciplinesWBSName == "PID" || DisciplinesWBSName == "Document" || DisciplinesWBSName == "Cost Estimate")
                {
                    // FindColumn locates the column by field name, and CellCssClasses sets the
                    // uneditable class for that column in this row only.
                    RenderField Sch_Start = Grid3.FindColumn("Sch_Start") as RenderField;
                    e.CellCssClasses[Sch_Start.ColumnIndex] = "f-grid-cell-uneditable";
                    RenderField Sch_End = Grid3.FindColumn("Sch_End") as RenderField;
                    e.CellCssClasses[Sch_End.ColumnIndex] = "f-grid-cell-uneditable";
                }
            }

            // The project is loaded again for each row, so binding n rows performs n project
            // lookups. With no eProjectId parameter nothing below runs.
            string eProjectId = Request.Params["eProjectId"];
            if (!string.IsNullOrEmpty(eProjectId))
            {
                Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(eProjectId);
                if (eProject != null)
                {
                    if (eProject.PM_MA_ProjectApproval != null)
                    {
                        // After approval, a schedule date that already has a value is locked and
                        // an empty one stays editable, in the same way BindGrid treats the phase
                        // date fields.
                        if (!string.IsNullOrEmpty(item.Sch_Start))
                        {
                            RenderField Field0 = Grid3.FindColumn("Sch_Start") as RenderField;
                            e.CellCssClasses[Field0.ColumnIndex] = "f-grid-cell-uneditable";
                        }
                        if (!string.IsNullOrEmpty(item.Sch_End))
                        {
                            RenderField Field1 = Grid3.FindColumn("Sch_End") as RenderField;
                            e.CellCssClasses[Field1.ColumnIndex] = "f-grid-cell-uneditable";
                        }
                        // After approval all four hour columns are locked, whether or not they
                        // hold a value.
                        RenderField Field11 = Grid3.FindColumn("ManHours1") as RenderField;
                        e.CellCssClasses[Field11.ColumnIndex] = "f-grid-cell-uneditable";
                        // Empty hours are displayed as 0. e.Values is indexed at fixed positions
                        // 11, 14, 17 and 20, while the CSS class uses the index FindColumn
                        // returns. The two refer to the same cells only while ManHours1 to
                        // ManHours4 sit at those positions in the grid's column layout.
                        if (string.IsNullOrEmpty(item.ManHours1))
                        {
                            e.Values[11] = "0";
                        }
                        RenderField Field14 = Grid3.FindColumn("ManHours2") as RenderField;
                        e.CellCssClasses[Field14.ColumnIndex] = "f-grid-cell-uneditable";
                        if (string.IsNullOrEmpty(item.ManHours2))
                        {
                            e.Values[14] = "0";
                        }
                        RenderField Field17 = Grid3.FindColumn("ManHours3") as RenderField;
                        e.CellCssClasses[Field17.ColumnIndex] = "f-grid-cell-uneditable";
                        if (string.IsNullOrEmpty(item.ManHours3))
                        {
                            e.Values[17] = "0";
                        }
                        RenderField Field20 = Grid3.FindColumn("ManHours4") as RenderField;
                        e.CellCssClasses[Field20.ColumnIndex] = "f-grid-cell-uneditable";
                        if (string.IsNullOrEmpty(item.ManHours4))
                        {
                            e.Values[20] = "0";
                        }
                    }
                }
            }
        }
        #endregion

        #region 照明
        /// <summary>
        /// Applies the approval lock to Grid4's three hour columns, with no name-based schedule
        /// lock. Grid4 is bound to a DataTable, so the empty checks read e.Values at fixed
        /// positions 8, 11 and 14 instead of a typed item. Without an eProjectId parameter, a
        /// matching project or an approval value, the row is left as bound.
        /// </summary>
        protected void Grid4_RowDataBound(object sender, FineUIPro.GridRowEventArgs e)
        {
            string eProjectId = Request.Params["eProjectId"];
            if (!string.IsNullOrEmpty(eProjectId))
            {
                Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(eProjectId);
                if (eProject != null)
                {
                    if (eProject.PM_MA_ProjectApproval != null)
                    {
                        RenderField Field11 = Grid4.FindColumn("ManHours1") as RenderField;
                        e.CellCssClasses[Field11.ColumnIndex] = "f-grid-cell-uneditable";
                        // BindGrid copies empty hour texts into Grid4 unchanged, so this is where
                        // an empty hour becomes a displayed 0 after approval. Before approval it
                        // stays blank.
                        if (string.IsNullOrEmpty(e.Values[8].ToString()))
                        {
                            e.Values[8] = "0";
                        }
                        RenderField Field14 = Grid4.FindColumn("ManHours2") as RenderField;
                        e.CellCssClasses[Field14.ColumnIndex] = "f-grid-cell-uneditable";
                        if (string.IsNullOrEmpty(e.Values[11].ToString()))
                        {
                            e.Values[11] = "0";
                        }
                        RenderField Field17 = Grid4.FindColumn("ManHours3") as RenderField;
                        e.CellCssClasses[Field17.ColumnIndex] = "f-grid-cell-uneditable";
                        if (string.IsNullOrEmpty(e.Values[14].ToString()))
                        {
                            e.Values[14] = "0";
                        }
                    }
                }
            }
        }
        #endregion

        #region 管道
        /// <summary>
        /// Same steps as Grid4_RowDataBound at the same value positions 8, 11 and 14; the two
        /// bodies differ only in the grid whose columns they look up.
        /// </summary>
        protected void Grid5_RowDataBound(object sender, FineUIPro.GridRowEventArgs e)
        {

            string eProjectId = Request.Params["eProjectId"];
            if (!string.IsNullOrEmpty(eProjectId))
            {
                Model.Editor_EProject eProject = BLL.EProjectService.GeteProjectById(eProjectId);
                if (eProject != null)
                {
                    if (eProject.PM_MA_ProjectApproval != null)
                    {
                        RenderField Field11 = Grid5.FindColumn("ManHours1") as RenderField;
                        e.CellCssClasses[Field11.ColumnIndex] = "f-grid-cell-uneditable";
                        if (string.IsNullOrEmpty(e.Values[8].ToString()))
                        {
                            e.Values[8] = "0";
                        }
                        RenderField Field14 = Grid5.FindColumn("ManHours2") as RenderField;
                        e.CellCssClasses[Field14.ColumnIndex] = "f-grid-cell-uneditable";
                        if (string.IsNullOrEmpty(e.Values[11].ToString()))
                        {
                            e.Values[11] = "0";
                        }
                        RenderField Field17 = Grid5.FindColumn("ManHours3") as RenderField;
                        e.CellCssClasses[Field17.ColumnIndex] = "f-grid-cell-uneditable";
                        if (string.IsNullOrEmpty(e.Values[14].ToString()))
                        {
                            e.Values[14] = "0";
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        #region 事件
        /// <summary>
        /// 设计分类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbDesign1_OnCheckedChanged(object sender, EventArgs e)
        {
            // Ticking one design box clears the other two, so at most one is ticked when
            // btnSave_Click maps the boxes to a code. Unticking a box changes nothing else, so all
            // three can end up clear, which saves Design as null.
            if (cbDesign1.Checked == true)
            {
                this.cbDesign2.Checked = false;
                this.cbDesign3.Checked = false;
            }
        }

        /// <summary>
        /// Second design box, with the same exclusive rule: when ticked, it clears boxes one and
        /// three.
        /// </summary>
        protected void cbDesign2_OnCheckedChanged(object sender, EventArgs e)
        {
            if (cbDesign2.Checked == true)
            {
                this.cbDesign1.Checked = false;
                this.cbDesign3.Checked = false;
            }
        }

        /// <summary>
        /// Third design box: when ticked, it clears boxes one and two.
        /// </summary>
        protected void cbDesign3_OnCheckedChanged(object sender, EventArgs e)
        {
            if (cbDesign3.Checked == true)
            {
                this.cbDesign1.Checked = false;
                this.cbDesign2.Checked = false;
            }
        }


        /// <summary>
        /// 物资分类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbProcurement1_OnCheckedChanged(object sender, EventArgs e)
        {
            // The procurement boxes follow the same one-of-three rule as the design boxes; ticking
            // this one clears the second and third.
            if (cbProcurement1.Checked == true)
            {
                this.cbProcurement2.Checked = false;
                this.cbProcurement3.Checked = false;
            }
        }

        /// <summary>
        /// Clears procurement boxes one and three when ticked. Unticking can leave the group with
        /// no choice, which is saved as null.
        /// </summary>
        protected void cbProcurement2_OnCheckedChanged(object sender, EventArgs e)
        {
            if (cbProcurement2.Checked == true)
            {
                this.cbProcurement1.Checked = false;
                this.cbProcurement3.Checked = false;
            }
        }

        /// <summary>
        /// Clears procurement boxes one and two when ticked.
        /// </summary>
        protected void cbProcurement3_OnCheckedChanged(object sender, EventArgs e)
        {
            if (cbProcurement3.Checked == true)
            {
                this.cbProcurement1.Checked = false;
                this.cbProcurement2.Checked = false;
            }
        }

        /// <summary>
        /// 施工分类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbConstruction1_OnCheckedChanged(object sender, EventArgs e)
        {
            // The construction boxes use the same one-of-three rule; ticking the first clears the
            // other two.
            if (cbConstruction1.Checked == true)
            {
                this.cbConstruction2.Checked = false;
                this.cbConstruction3.Checked = false;
            }
        }

        /// <summary>
        /// Clears construction boxes one and three when ticked.
        /// </summary>
        protected void cbConstruction2_OnCheckedChanged(object sender, EventArgs e)
        {
            if (cbConstruction2.Checked == true)
            {
                this.cbConstruction1.Checked = false;
                this.cbConstruction3.Checked = false;
            }
        }

        /// <summary>
        /// Clears construction boxes one and two when ticked.
        /// </summary>
        protected void cbConstruction3_OnCheckedChanged(object sender, EventArgs e)
        {
            if (cbConstruction3.Checked == true)
            {
                this.cbConstruction1.Checked = false;
                this.cbConstruction2.Checked = false;
            }
        }

        #region 保存事件
        /// <summary>
        /// Rebuilds the whole plan from the form and saves it through one EditTran call. That call
        /// also carries the project update, the detail rows of all three grids, the PM schedule
        /// rows and the per-person hour plans. Every new row gets a fresh GUID, and the lists hold
        /// one entry for each current grid row, not only for changed ones. Any exception, including
        /// date or number text that cannot be parsed, is caught at the end and shown in the parent
        /// window.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The project is read from the eProjectId request parameter, so it has to match the
            // plan named by ResourcePlanId. The network number read here prefixes the network
            // accounts built below.
            string eProjectId = Request.Params["eProjectId"];

            string networkNo = string.Empty;
            string account = string.Empty;
            Model.Editor_EProject project = BLL.EProjectService.GeteProjectById(eProjectId);
            if (project != null)
            {
                networkNo = project.ProjectControl_NetworkNo;
                account = project.ProjectControl_Account;
            }
            try
            {
                // updateEproject is a new object, not the loaded project, and only the fields
                // assigned below are set on it. Fields that should keep their stored value, such
                // as job status and the persons in charge, are copied from project explicitly.
                Model.Editor_EProject updateEproject = new Model.Editor_EProject();
                // Without a plan for ResourcePlanId, nothing is built or saved and no message is
                // shown.
                Model.Resource_Plan newPlan = BLL.ResourcePlanService.GetModelsResourcePlan(Request.Params["ResourcePlanId"]);
                if (newPlan != null)
                {
                    // The W/O text is also the starting account of the manager hour plan and the
                    // prefix of work-order accounts for job types other than Projects and Small
                    // Invest.
                    newPlan.WO = this.txtWO.Text;
                    // The approval start is written only when the box has text, so an empty box
                    // keeps the stored date. The other dates below are set to null when their box
                    // is empty.
                    if (!string.IsNullOrEmpty(this.txtSchStart1.Text))
                    {
                        newPlan.ProjectApproval_Sch_Start = Convert.ToDateTime(this.txtSchStart1.Text);
                    }
                    // Each NotApplicable flag is first reset to false and set to true only from
                    // its box, so every save stores an explicit value.
                    newPlan.ProjectApproval_Sch_NotApplicable = false;
                    if (this.cbNotApplicable1.Checked == true)
                    {
                        newPlan.ProjectApproval_Sch_NotApplicable = true;
                    }

                    // Each date is parsed with Convert.ToDateTime in the server culture, which
                    // throws for text it cannot read; the catch block then reports the error. An
                    // empty box clears the stored date to null.
                    if (!string.IsNullOrEmpty(this.txtSchStart2.Text))
                    {
                        newPlan.Detail_Eng_Civil_Sch_Start = Convert.ToDateTime(this.txtSchStart2.Text);
                    }
                    else
                    {
                        newPlan.Detail_Eng_Civil_Sch_Start = null;
                    }
                    if (!string.IsNullOrEmpty(this.txtSchEnd2.Text))
                    {
                        newPlan.Detail_Eng_Civil_Sch_End = Convert.ToDateTime(this.txtSchEnd2.Text);
                    }
                    else
                    {
                        newPlan.Detail_Eng_Civil_Sch_End = null;
                    }
                    newPlan.Detail_Eng_Civil_Sch_NotApplicable = false;
                    if (this.cbNotApplicable2.Checked == true)
                    {
                        newPlan.Detail_Eng_Civil_Sch_NotApplicable = true;
                    }

                    // The detail mechanical and EI dates come from DatePicker1 and DatePicker2,
                    // with CheckBox1 as their not-applicable box.
                    if (!string.IsNullOrEmpty(this.DatePicker1.Text))
                    {
                        newPlan.Detail_Eng_Mech_EI_Sch_Start = Convert.ToDateTime(this.DatePicker1.Text);
                    }
                    else
                    {
                        newPlan.Detail_Eng_Mech_EI_Sch_Start = null;
                    }
                    if (!string.IsNullOrEmpty(this.DatePicker2.Text))
                    {
                        newPlan.Detail_Eng_Mech_EI_Sch_End = Convert.ToDateTime(this.DatePicker2.Text);
                    }
                    else
                    {
                        newPlan.Detail_Eng_Mech_EI_Sch_End = null;
                    }
                    newPlan.Detail_Eng_Mech_EI_Sch_NotApplicable = false;
                    if (this.CheckBox1.Checked == true)
                    {
                        newPlan.Detail_Eng_Mech_EI_Sch_NotApplicable = true;
                    }

                    // The long-lead procurement dates come from DatePicker3 and DatePicker4,
                    // flagged by CheckBox2. They also feed the LP fields of the project further
                    // down.
                    if (!string.IsNullOrEmpty(this.DatePicker3.Text))
                    {
                        newPlan.LLE_Procurement_Sch_Start = Convert.ToDateTime(this.DatePicker3.Text);
                    }
                    else
                    {
                        newPlan.LLE_Procurement_Sch_Start = null;
                    }

                    if (!string.IsNullOrEmpty(this.DatePicker4.Text))
                    {
                        newPlan.LLE_Procurement_Sch_End = Convert.ToDateTime(this.DatePicker4.Text);
                    }
                    else
                    {
                        newPlan.LLE_Procurement_Sch_End = null;
                    }
                    newPlan.LLE_Procurement_Sch_NotApplicable = false;
                    if (this.CheckBox2.Checked == true)
                    {
                        newPlan.LLE_Procurement_Sch_NotApplicable = true;
                    }


                    // The construction civil dates come from DatePicker5 and DatePicker6, flagged
                    // by CheckBox3. They also feed the CC fields of the project.
                    if (!string.IsNullOrEmpty(this.DatePicker5.Text))
                    {
                        newPlan.Const_Civil_Sch_Start = Convert.ToDateTime(this.DatePicker5.Text);
                    }
                    else
                    {
                        newPlan.Const_Civil_Sch_Start = null;
                    }
                    if (!string.IsNullOrEmpty(this.DatePicker6.Text))
                    {
                        newPlan.Const_Civil_Sch_End = Convert.ToDateTime(this.DatePicker6.Text);
                    }
                    else
                    {
                        newPlan.Const_Civil_Sch_End = null;
                    }
                    newPlan.Const_Civil_Sch_NotApplicable = false;
                    if (this.CheckBox3.Checked == true)
                    {
                        newPlan.Const_Civil_Sch_NotApplicable = true;
                    }


                    // The construction mechanical and EI dates come from DatePicker7 and
                    // DatePicker8, flagged by CheckBox4. They also feed the CM fields of the
                    // project.
                    if (!string.IsNullOrEmpty(this.DatePicker7.Text))
                    {
                        newPlan.Const_Mech_EI_Start = Convert.ToDateTime(this.DatePicker7.Text);
                    }
                    else
                    {
                        newPlan.Const_Mech_EI_Start = null;
                    }
                    if (!string.IsNullOrEmpty(this.DatePicker8.Text))
                    {
                        newPlan.Const_Mech_EI_End = Convert.ToDateTime(this.DatePicker8.Text);
                    }
                    else
                    {
                        newPlan.Const_Mech_EI_End = null;
                    }
                    newPlan.Const_Mech_EI_NotApplicable = false;
                    if (this.CheckBox4.Checked == true)
                    {
                        newPlan.Const_Mech_EI_NotApplicable = true;
                    }


                    // The MC start comes from DatePicker9, flagged by CheckBox5.
                    if (!string.IsNullOrEmpty(this.DatePicker9.Text))
                    {
                        newPlan.MC_Sch_Start = Convert.ToDateTime(this.DatePicker9.Text);
                    }
                    else
                    {
                        newPlan.MC_Sch_Start = null;
                    }
                    newPlan.MC_Sch_NotApplicable = false;
                    if (this.CheckBox5.Checked == true)
                    {
                        newPlan.MC_Sch_NotApplicable = true;
                    }

                    // Phase is saved as the ticked values joined by commas, the format Page_Load
                    // splits. No ticks give an empty string, and a null array leaves the stored
                    // Phase unchanged.
                    if (this.checkPhase.SelectedValueArray!=null)
                    {
                        newPlan.Phase = string.Join(",", this.checkPhase.SelectedValueArray);
                    }



                    // The if/else chain stores the code of the first ticked box in the order one,
                    // two, three, or null when none is ticked. If two boxes were ticked, the
                    // lower-numbered one wins.
                    if (this.cbDesign1.Checked == true)
                    {
                        newPlan.Design = "CTE";
                    }
                    else if (this.cbDesign2.Checked == true)
                    {
                        newPlan.Design = "CTA";
                    }
                    else if (this.cbDesign3.Checked == true)
                    {
                        newPlan.Design = "CTM";
                    }
                    else
                    {
                        newPlan.Design = null;
                    }

                    // Procurement uses the same chain and codes as Design.
                    if (this.cbProcurement1.Checked == true)
                    {
                        newPlan.Procurement = "CTE";
                    }
                    else if (this.cbProcurement2.Checked == true)
                    {
                        newPlan.Procurement = "CTA";
                    }
                    else if (this.cbProcurement3.Checked == true)
                    {
                        newPlan.Procurement = "CTM";
                    }
                    else
                    {
                        newPlan.Procurement = null;
                    }


                    // Construction uses the same chain and codes as Design.
                    if (this.cbConstruction1.Checked == true)
                    {
                        newPlan.Construction = "CTE";
                    }
                    else if (this.cbConstruction2.Checked == true)
                    {
                        newPlan.Construction = "CTA";
                    }
                    else if (this.cbConstruction3.Checked == true)
                    {
                        newPlan.Construction = "CTM";
                    }
                    else
                    {
                        newPlan.Construction = null;
                    }

                    ////主数据赋值给管理信息
                    updateEproject.ModifyDate = DateTime.Now;
                    // The change is stamped with PageBase's current user and the server's local
                    // time.
                    updateEproject.ModifyPerson = this.CurrUser.UserId;
                    // The approval milestone mirrors the approval start date and is set only when
                    // that box has text.
                    if (!string.IsNullOrEmpty(this.txtSchStart1.Text))
                    {
                        updateEproject.ProjectControl_MS_Approval = Convert.ToDateTime(this.txtSchStart1.Text);
                    }
                    // This long-lead block runs when either date has text, while the two
                    // construction blocks below need both dates.
                    if (!string.IsNullOrEmpty(this.DatePicker3.Text) || !string.IsNullOrEmpty(this.DatePicker4.Text))
                    {
                        DateTime NowDate = DateTime.Now;
                        updateEproject.ProjectControl_LP_SchStart = BLL.Funs.GetNewDateTime(this.DatePicker3.Text.Trim());
                        updateEproject.ProjectControl_LP_SchEnd = BLL.Funs.GetNewDateTime(this.DatePicker4.Text.Trim());

                        // TimeSpan.Days counts whole days and truncates toward zero. An elapsed 9
                        // days 23 hours counts as 9, and a start 12 hours in the future counts as
                        // 0 rather than -1.
                        System.TimeSpan time1 = NowDate - Convert.ToDateTime(updateEproject.ProjectControl_LP_SchStart);
                        System.TimeSpan TakeTime1 = Convert.ToDateTime(updateEproject.ProjectControl_LP_SchEnd) - Convert.ToDateTime(updateEproject.ProjectControl_LP_SchStart);
                        // Progress is the share of the planned span already elapsed, as a percent
                        // with two decimals. A start 10 days ago and a 40-day span give 10 * 100.0
                        // / 40 = 25.00. Before the start the value is negative, and after the end
                        // it goes past 100. When start and end fall on the same day the span is 0
                        // days and the progress is left unset.
                        if (TakeTime1.Days != 0)
                        {
                            // Math.Round with two digits and no mode rounds the double half to
                            // even, before the result is converted to decimal. One day of a 3-day
                            // span gives 100 / 3 = 33.333..., stored as 33.33.
                            decimal value = Convert.ToDecimal(Math.Round(time1.Days * Convert.ToDouble(100) / TakeTime1.Days, 2));
                            updateEproject.ProjectControl_LP_Progress = value;
                        }
                    }

                    // Job status is copied from the loaded project so it keeps its current value.
                    // CDI is written only while cbCDI is ticked; otherwise it is left unset.
                    if (project != null)
                    {
                        updateEproject.ProjectControl_JobStatus = project.ProjectControl_JobStatus;
                        if (cbCDI.Checked)
                        {
                            updateEproject.PM_General_CDI = drpCDI.SelectedValue;
                        }
                    }

                    if (!string.IsNullOrEmpty(this.DatePicker5.Text) && !string.IsNullOrEmpty(this.DatePicker6.Text))
                    {
                        DateTime NowDate = DateTime.Now;
                        // Both construction civil dates are needed; a single date updates neither
                        // the project dates nor the progress.
                        updateEproject.ProjectControl_CC_SchStart = Convert.ToDateTime(this.DatePicker5.Text.Trim());
                        // Trim removes surrounding spaces before parsing. Unreadable text throws,
                        // and the save ends in the catch block.
                        updateEproject.ProjectControl_CC_SchEnd = Convert.ToDateTime(this.DatePicker6.Text.Trim());

                        System.TimeSpan time1 = NowDate - Convert.ToDateTime(updateEproject.ProjectControl_CC_SchStart);
                        System.TimeSpan TakeTime1 = Convert.ToDateTime(updateEproject.ProjectControl_CC_SchEnd) - Convert.ToDateTime(updateEproject.ProjectControl_CC_SchStart);
                        // Same elapsed-percent formula as the long-lead block: 30 days elapsed of
                        // a 120-day span gives 30 * 100.0 / 120 = 25.00. A 0-day span leaves it
                        // unset.
                        if (TakeTime1.Days != 0)
                        {
                            decimal value = Convert.ToDecimal(Math.Round(time1.Days * Convert.ToDouble(100) / TakeTime1.Days, 2));
                            updateEproject.ProjectControl_CC_Progress = value;
                        }
                    }

                    if (!string.IsNullOrEmpty(this.DatePicker7.Text) && !string.IsNullOrEmpty(this.DatePicker8.Text))
                    {
                        DateTime NowDate = DateTime.Now;
                        // Both dates are needed here as well; a single date updates neither the
                        // project dates nor the progress.
                        updateEproject.ProjectControl_CM_SchStart = Convert.ToDateTime(this.DatePicker7.Text.Trim());
                        updateEproject.ProjectControl_CM_SchEnd = Convert.ToDateTime(this.DatePicker8.Text.Trim());

                        // Elapsed and planned spans use whole days, truncated toward zero, as in
                        // the long-lead block.
                        System.TimeSpan time1 = NowDate - Convert.ToDateTime(updateEproject.ProjectControl_CM_SchStart);
                        System.TimeSpan TakeTime1 = Convert.ToDateTime(updateEproject.ProjectControl_CM_SchEnd) - Convert.ToDateTime(updateEproject.ProjectControl_CM_SchStart);
                        // Same formula again. A start 45 days ago with a 90-day span gives 50.00,
                        // and a start 5 days in the future gives a negative value. A 0-day span
                        // leaves it unset.
                        if (TakeTime1.Days != 0)
                        {
                            decimal value = Convert.ToDecimal(Math.Round(time1.Days * Convert.ToDouble(100) / TakeTime1.Days, 2));
                            updateEproject.ProjectControl_CM_Progress = value;
                        }
                    }

                    if (!string.IsNullOrEmpty(this.DatePicker9.Text))
                    {
                        updateEproject.ProjectControl_MS_MC = BLL.Funs.GetNewDateTime(this.DatePicker9.Text.Trim());
                        updateEproject.ProjectControl_Revised_MC_Date = BLL.Funs.GetNewDateTime(this.DatePicker9.Text.Trim());
                        // The MC date fills the MC milestone and the revised MC date, and the
                        // close milestone is set six calendar months later. AddMonths keeps the
                        // day of the month, or moves to the last day of the target month when that
                        // month is shorter.
                        updateEproject.ProjectControl_MS_Close = BLL.Funs.GetNewDateTime(this.DatePicker9.Text.Trim()).Value.AddMonths(Convert.ToInt16(6));
                    }
                    // An empty manager selection leaves the manager field unset on updateEproject.
                    if (!string.IsNullOrEmpty(DropDownList7.SelectedValue))
                    {
                        updateEproject.ProjectControl_ProjectManagerId = DropDownList7.SelectedValue;
                    }

                    // These three lists collect every row built below, and they go to EditTran
                    // together with the plan and the project update. The page itself writes
                    // nothing to the database before that call.
                    List<Model.Resource_PlanDetail> ResourcePlanDetailList = new List<Model.Resource_PlanDetail>();
                    List<Model.ManHours_Plan> ManHours_PlanList = new List<Model.ManHours_Plan>();
                    List<Model.Editor_PM> PMList = new List<Model.Editor_PM>();
                    // The manager hour plan is built only when a manager is chosen, NumberBox15
                    // has text and IsCTEAndCalculated accepts that user. Otherwise this block adds
                    // no hour plan for the manager.
                    if (!string.IsNullOrEmpty(DropDownList7.SelectedValue) && !string.IsNullOrEmpty(NumberBox15.Text) && BLL.Sys_UserService.IsCTEAndCalculated(DropDownList7.SelectedValue))
                    {

                        // Type '4' disciplines supply the discipline id, name and roles of the
                        // manager hour plan, and only the first one is used. With none, all three
                        // are set to the fixed text M00 and the account stays the W/O text.
                        var disciplinesWBSs = from x in BLL.Funs.DB.Base_DisciplinesWBS where x.Type == "4" select x;
                        Model.ManHours_Plan manHours_Plan = new Model.ManHours_Plan();
                        manHours_Plan.ManHoursPlanId = (System.Guid.NewGuid().ToString());
                        manHours_Plan.ResourcePlanId = newPlan.ResourcePlanId;
                        manHours_Plan.EProjectId = Request.Params["eProjectId"];
                        manHours_Plan.EngineerId = DropDownList7.SelectedValue;
                        manHours_Plan.Account = this.txtWO.Text;
                        if (disciplinesWBSs.Count() > 0)
                        {
                            manHours_Plan.DisciplineId = disciplinesWBSs.FirstOrDefault().DisciplinesWBSId;
                            manHours_Plan.Discipline = disciplinesWBSs.FirstOrDefault().DisciplinesWBSName;
                            manHours_Plan.Roles = disciplinesWBSs.FirstOrDefault().Roles;
                            // Account rule used for every hour plan: for job types Projects and
                            // Small Invest, the account is the network number, a hyphen and an
                            // operation code. That code is NetworkOper1 when the first phase item
                            // is ticked and NetworkOper otherwise. For any other job type, the
                            // account is the W/O text, a hyphen and WorkorderOper. Without a
                            // prefix only the code is kept, so network N1 with code 0010 gives
                            // N1-0010, and no network gives 0010.
                            if (project.ProjectControl_JobType == "Projects"|| project.ProjectControl_JobType == "Small Invest")
                            {
                                if (checkPhase.Items[0].Selected)
                                {
                                    if (!string.IsNullOrEmpty(networkNo))
                                    {
                                        manHours_Plan.Account = networkNo + "-" + disciplinesWBSs.FirstOrDefault().NetworkOper1;
                                    }
                                    else
                                    {
                                        manHours_Plan.Account = disciplinesWBSs.FirstOrDefault().NetworkOper1;
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(networkNo))
                                    {
                                        manHours_Plan.Account = networkNo + "-" + disciplinesWBSs.FirstOrDefault().NetworkOper;
                                    }
                                    else
                                    {
                                        manHours_Plan.Account = disciplinesWBSs.FirstOrDefault().NetworkOper;
                                    }
                                }                               
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(this.txtWO.Text))
                                {
                                    manHours_Plan.Account = this.txtWO.Text + "-" + disciplinesWBSs.FirstOrDefault().WorkorderOper;
                                }
                                else
                                {
                                    manHours_Plan.Account = disciplinesWBSs.FirstOrDefault().WorkorderOper;
                                }
                            }
                        }
                        else
                        {
                            manHours_Plan.DisciplineId = "M00";
                            manHours_Plan.Discipline = "M00";
                            manHours_Plan.Roles = "M00";
                        }
                        // The manager's hours are read with Convert.ToInt32 straight from the
                        // text, so they must be a whole number. Text such as 7.5 throws, and the
                        // catch block reports it.
                        manHours_Plan.ManHours = Convert.ToInt32(this.NumberBox15.Text);
                        manHours_Plan.IsClose = 0;
                        manHours_Plan.AccountDisabled = 0;

                        ManHours_PlanList.Add(manHours_Plan);
                    }
                    ////单位工程
                    JArray mergedData = Grid3.GetMergedData();
                    if (mergedData.Count > 0)
                    {


                        // The persons-in-charge fields read Leader at fixed row positions of
                        // Grid3, whose rows follow DisciplinesWBSCode order from BindGrid. The
                        // positions are 1, 8 and 6 for process, 3, 4, 5 and 2 for civil, 11 for
                        // instrument, 9 and 10 for electrical, and 7 for equipment. Grid3 must
                        // therefore have at least twelve rows, and adding or reordering Type '1'
                        // disciplines changes which person each field receives.
                        JObject values0 = (JObject)mergedData[1];
                        string Loader0 = values0["values"]["Leader"].ToString();
                        DateTime? Sch_Start0 = Sch_Start0 = string.IsNullOrEmpty(values0["values"]["Sch_Start"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values0["values"]["Sch_Start"].ToString());
                        DateTime? Sch_End0 = Sch_End0 = string.IsNullOrEmpty(values0["values"]["Sch_End"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values0["values"]["Sch_End"].ToString());

                        JObject values3 = (JObject)mergedData[8];
                        string Loader3 = values3["values"]["Leader"].ToString();
                        DateTime? Sch_Start3 = Sch_Start3 = string.IsNullOrEmpty(values3["values"]["Sch_Start"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values3["values"]["Sch_Start"].ToString());
                        DateTime? Sch_End3 = Sch_End3 = string.IsNullOrEmpty(values3["values"]["Sch_End"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values3["values"]["Sch_End"].ToString());

                        JObject values7 = (JObject)mergedData[6];
                        string Loader7 = values7["values"]["Leader"].ToString();
                        DateTime? Sch_Start7 = Sch_Start7 = string.IsNullOrEmpty(values7["values"]["Sch_Start"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values7["values"]["Sch_Start"].ToString());
                        DateTime? Sch_End7 = Sch_End7 = string.IsNullOrEmpty(values7["values"]["Sch_End"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values7["values"]["Sch_End"].ToString());
                        ///charge 
                        if (!string.IsNullOrEmpty(Loader0))
                        {
                            // Process takes the first non-empty Leader of rows 1, 8 and 6, in that
                            // order. When all three are empty, the project's stored value is
                            // copied; with no project, the field stays unset.
                            updateEproject.ProjectControl_CI_Process = Loader0;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(Loader3))
                            {
                                updateEproject.ProjectControl_CI_Process = Loader3;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(Loader7))
                                {
                                    updateEproject.ProjectControl_CI_Process = Loader7;
                                }
                                else
                                {
                                    if (project != null)
                                    {
                                        updateEproject.ProjectControl_CI_Process = project.ProjectControl_CI_Process;
                                    }
                                }
                            }
                        }

                        JObject values2 = (JObject)mergedData[3];
                        string Loader2 = values2["values"]["Leader"].ToString();
                        DateTime? Sch_Start2 = Sch_Start2 = string.IsNullOrEmpty(values2["values"]["Sch_Start"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values2["values"]["Sch_Start"].ToString());
                        DateTime? Sch_End2 = Sch_End2 = string.IsNullOrEmpty(values2["values"]["Sch_End"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values2["values"]["Sch_End"].ToString());

                        JObject values4 = (JObject)mergedData[4];
                        string Loader4 = values4["values"]["Leader"].ToString();
                        DateTime? Sch_Start4 = Sch_Start4 = string.IsNullOrEmpty(values4["values"]["Sch_Start"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values4["values"]["Sch_Start"].ToString());
                        DateTime? Sch_End4 = Sch_End4 = string.IsNullOrEmpty(values4["values"]["Sch_End"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values4["values"]["Sch_End"].ToString());

                        JObject values5 = (JObject)mergedData[5];
                        string Loader5 = values5["values"]["Leader"].ToString();
                        DateTime? Sch_Start5 = Sch_Start5 = string.IsNullOrEmpty(values5["values"]["Sch_Start"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values5["values"]["Sch_Start"].ToString());
                        DateTime? Sch_End5 = Sch_End5 = string.IsNullOrEmpty(values5["values"]["Sch_End"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values5["values"]["Sch_End"].ToString());

                        JObject values1 = (JObject)mergedData[2];
                        string Loader1 = values1["values"]["Leader"].ToString();
                        DateTime? Sch_Start1 = Sch_Start1 = string.IsNullOrEmpty(values1["values"]["Sch_Start"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values1["values"]["Sch_Start"].ToString());
                        DateTime? Sch_End1 = Sch_End1 = string.IsNullOrEmpty(values1["values"]["Sch_End"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values1["values"]["Sch_End"].ToString());
                        ///civil
                        if (!string.IsNullOrEmpty(Loader2))
                        {
                            // Civil takes the first non-empty Leader of rows 3, 4, 5 and 2, in
                            // that order, and otherwise the project's stored value.
                            updateEproject.ProjectControl_CI_Civil = Loader2;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(Loader4))
                            {
                                updateEproject.ProjectControl_CI_Civil = Loader4;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(Loader5))
                                {
                                    updateEproject.ProjectControl_CI_Civil = Loader5;
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(Loader1))
                                    {
                                        updateEproject.ProjectControl_CI_Civil = Loader1;
                                    }
                                    else
                                    {
                                        if (project != null)
                                        {
                                            updateEproject.ProjectControl_CI_Civil = project.ProjectControl_CI_Civil;
                                        }
                                    }
                                }
                            }
                        }

                        JObject values11 = (JObject)mergedData[11];
                        string Loader11 = values11["values"]["Leader"].ToString();
                        DateTime? Sch_Start11 = Sch_Start11 = string.IsNullOrEmpty(values11["values"]["Sch_Start"].ToString()) ? default(DateTime?) : Sch_Start5 = Convert.ToDateTime(values11["values"]["Sch_Start"].ToString());
                        DateTime? Sch_End11 = Sch_End11 = string.IsNullOrEmpty(values11["values"]["Sch_End"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values11["values"]["Sch_End"].ToString());
                        ///Instrument
                        if (!string.IsNullOrEmpty(Loader11))
                        {
                            // Instrument comes only from row 11's Leader, and otherwise from the
                            // project's stored value.
                            updateEproject.ProjectControl_CI_Instrument = Loader11;
                        }
                        else
                        {
                            if (project != null)
                            {
                                updateEproject.ProjectControl_CI_Instrument = project.ProjectControl_CI_Instrument;
                            }
                        }


                        JObject values9 = (JObject)mergedData[9];
                        string Loader9 = values9["values"]["Leader"].ToString();
                        DateTime? Sch_Start9 = string.IsNullOrEmpty(values9["values"]["Sch_Start"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values9["values"]["Sch_Start"].ToString());
                        DateTime? Sch_End9 = string.IsNullOrEmpty(values9["values"]["Sch_End"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values9["values"]["Sch_End"].ToString());

                        JObject values10 = (JObject)mergedData[10];
                        string Loader10 = values10["values"]["Leader"].ToString();
                        DateTime? Sch_Start10 = string.IsNullOrEmpty(values10["values"]["Sch_Start"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values10["values"]["Sch_Start"].ToString());
                        DateTime? Sch_End10 = string.IsNullOrEmpty(values10["values"]["Sch_End"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values10["values"]["Sch_End"].ToString());
                        ///electirical
                        if (!string.IsNullOrEmpty(Loader9))
                        {
                            // Electrical takes row 9's Leader, then row 10's, and otherwise the
                            // project's stored value.
                            updateEproject.ProjectControl_CI_Electrical = Loader9;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(Loader10))
                            {
                                updateEproject.ProjectControl_CI_Electrical = Loader10;
                            }
                            else
                            {
                                if (project != null)
                                {
                                    updateEproject.ProjectControl_CI_Electrical = project.ProjectControl_CI_Electrical;
                                }
                            }
                        }

                        ////equipment
                        JObject values7s = (JObject)mergedData[7];
                        string Loader7s = values7s["values"]["Leader"].ToString();
                        DateTime? Sch_Start7s = string.IsNullOrEmpty(values7s["values"]["Sch_Start"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values7s["values"]["Sch_Start"].ToString());
                        DateTime? Sch_End7s = string.IsNullOrEmpty(values7s["values"]["Sch_End"].ToString()) ? default(DateTime?) : Convert.ToDateTime(values7s["values"]["Sch_End"].ToString());
                        // Equipment comes from row 7's Leader, and otherwise from the project's
                        // stored value.
                        if (!string.IsNullOrEmpty(Loader7s))
                        {
                            updateEproject.ProjectControl_CI_Equipment = Loader7s;
                        }
                        else
                        {
                            if (project != null)
                            {
                                updateEproject.ProjectControl_CI_Equipment = project.ProjectControl_CI_Equipment;
                            }
                        }



                        Model.Resource_PlanDetail newResourcePlanDetail = null;
                        // Every Grid3 row becomes a Type '1' detail, even a row with no persons or
                        // hours. ISort records the row's position plus one, which sets BindGrid's
                        // reload order.
                        for (int i = 0; i < mergedData.Count; i++)
                        {
                            newResourcePlanDetail = new Model.Resource_PlanDetail();
                            JObject values = (JObject)mergedData[i];
                            // DataKeys[i] positions 0 to 3 give the discipline id, code, name and
                            // WBS as they were bound, so cell edits cannot change them.
                            var dataKeys = Grid3.DataKeys[i];
                            newResourcePlanDetail.ResourcePlanDetailId = (System.Guid.NewGuid().ToString());
                            newResourcePlanDetail.ResourcePlanId = newPlan.ResourcePlanId;
                            newResourcePlanDetail.EProjectId = Request.Params["eProjectId"];
                            newResourcePlanDetail.DisciplinesWBSId = dataKeys[0].ToString();
                            newResourcePlanDetail.DisciplinesWBSCode = dataKeys[1].ToString();
                            newResourcePlanDetail.DisciplinesWBSName = dataKeys[2].ToString();
                            newResourcePlanDetail.WBS = dataKeys[3].ToString();
                            newResourcePlanDetail.ISort = i + 1;
                            string DesignersId = values["values"]["Designer"].ToString();
                            string CheckersId = values["values"]["Checker"].ToString();
                            string ApproversId = values["values"]["Approver"].ToString();
                            string NetworkOper = values["values"]["NetworkOper"].ToString();
                            string WorkorderOper = values["values"]["WorkorderOper"].ToString();
                            newResourcePlanDetail.DesignersId = DesignersId;
                            // Empty cells leave the matching detail field unset. Ratios and hours
                            // are converted from the JSON token to decimal and keep their
                            // fractions.
                            if (!string.IsNullOrEmpty(values["values"]["Sch_Start"].ToString()))
                            {
                                newResourcePlanDetail.Sch_Start = Convert.ToDateTime(values["values"]["Sch_Start"].ToString());
                            }
                            if (!string.IsNullOrEmpty(values["values"]["Sch_End"].ToString()))
                            {
                                newResourcePlanDetail.Sch_End = Convert.ToDateTime(values["values"]["Sch_End"].ToString());
                            }
                            if (!string.IsNullOrEmpty(values["values"]["Ratio1"].ToString()))
                            {
                                newResourcePlanDetail.Ratio1 = Convert.ToDecimal(values["values"]["Ratio1"]);
                            }
                            if (!string.IsNullOrEmpty(values["values"]["ManHours1"].ToString()))
                            {
                                newResourcePlanDetail.ManHours1 = Convert.ToDecimal(values["values"]["ManHours1"]);
                            }

                            newResourcePlanDetail.CheckersId = CheckersId;
                            if (!string.IsNullOrEmpty(values["values"]["Ratio2"].ToString()))
                            {
                                newResourcePlanDetail.Ratio2 = Convert.ToDecimal(values["values"]["Ratio2"]);
                            }
                            if (!string.IsNullOrEmpty(values["values"]["ManHours2"].ToString()))
                            {
                                newResourcePlanDetail.ManHours2 = Convert.ToDecimal(values["values"]["ManHours2"]);
                            }

                            newResourcePlanDetail.ApproversId = ApproversId;
                            if (!string.IsNullOrEmpty(values["values"]["Ratio3"].ToString()))
                            {
                                newResourcePlanDetail.Ratio3 = Convert.ToDecimal(values["values"]["Ratio3"]);
                            }
                            if (!string.IsNullOrEmpty(values["values"]["ManHours3"].ToString()))
                            {
                                newResourcePlanDetail.ManHours3 = Convert.ToDecimal(values["values"]["ManHours3"]);
                            }

                            // The Leader cell is stored as LeadersId, the column BindGrid reads
                            // back into Leader.
                            newResourcePlanDetail.LeadersId = values["values"]["Leader"].ToString();
                            if (!string.IsNullOrEmpty(values["values"]["Ratio4"].ToString()))
                            {
                                newResourcePlanDetail.Ratio4 = Convert.ToDecimal(values["values"]["Ratio4"]);
                            }
                            if (!string.IsNullOrEmpty(values["values"]["ManHours4"].ToString()))
                            {
                                newResourcePlanDetail.ManHours4 = Convert.ToDecimal(values["values"]["ManHours4"]);
                            }

                            // Types '1' marks this detail for Grid3 when BindGrid reloads it.
                            newResourcePlanDetail.Types = "1";
                            ResourcePlanDetailList.Add(newResourcePlanDetail);

                            Model.Editor_PM newPM = null;
                            // A PM schedule row is added only for disciplines with at least one
                            // person. Its revised start and end begin equal to the scheduled ones,
                            // and an empty date leaves both of its fields unset.
                            if (!string.IsNullOrEmpty(DesignersId) || !string.IsNullOrEmpty(CheckersId) || !string.IsNullOrEmpty(ApproversId) || !string.IsNullOrEmpty(values["values"]["Leader"].ToString()))
                            {
                                newPM = new Model.Editor_PM();
                                newPM.PMId = System.Guid.NewGuid().ToString();
                                newPM.EProjectId = Request.Params["eProjectId"];
                                newPM.DisciplinesWBSCode = dataKeys[1].ToString();
                                newPM.DisciplinesWBSName = dataKeys[2].ToString();
                                newPM.WBS = dataKeys[3].ToString();
                                if (!string.IsNullOrEmpty(values["values"]["Sch_Start"].ToString()))
                                {
                                    newPM.SchStart = Convert.ToDateTime(values["values"]["Sch_Start"].ToString());
                                    newPM.RevisedStart = Convert.ToDateTime(values["values"]["Sch_Start"].ToString());
                                }
                                if (!string.IsNullOrEmpty(values["values"]["Sch_End"].ToString()))
                                {
                                    newPM.SchEnd = Convert.ToDateTime(values["values"]["Sch_End"].ToString());
                                    newPM.RevisedEnd = Convert.ToDateTime(values["values"]["Sch_End"].ToString());
                                }
                                PMList.Add(newPM);
                            }

                            ////获取每个人员
                            string personIds = values["values"]["Designer"].ToString() + "@" + values["values"]["Checker"].ToString() + "@"
                                + values["values"]["Approver"].ToString() + "@" + values["values"]["Leader"].ToString();
                            // Persons and hours are joined with '@' and split again, so index j
                            // pairs designer, checker, approver and leader (0 to 3) with ManHours1
                            // to ManHours4. Persons u1, empty, u3, empty with hours 8, empty, 2,
                            // empty give hour plans for u1 with 8 and for u3 with 2. The pairing
                            // holds only while no value contains '@'.
                            string manhour_plans = values["values"]["ManHours1"].ToString() + "@" + values["values"]["ManHours2"].ToString() + "@"
                                + values["values"]["ManHours3"].ToString() + "@" + values["values"]["ManHours4"].ToString();
                            string[] personIdArray = personIds.Split('@');
                            string[] manhourid = manhour_plans.Split('@');
                            Model.ManHours_Plan manHours_Plan = null;
                            for (int j = 0; j < personIdArray.Length; j++)
                            {
                                // Each filled person slot gives its own hour plan, so a user named
                                // in two slots of one row gets two hour plans.
                                if (!string.IsNullOrEmpty(personIdArray[j].ToString()))
                                {

                                    manHours_Plan = new Model.ManHours_Plan();
                                    manHours_Plan.ManHoursPlanId = (System.Guid.NewGuid().ToString());
                                    manHours_Plan.ResourcePlanId = newPlan.ResourcePlanId;
                                    manHours_Plan.EProjectId = Request.Params["eProjectId"];


                                    manHours_Plan.EngineerId = personIdArray[j].ToString();
                                    // Only users that IsCTEAndCalculated accepts carry hours;
                                    // other users still get an hour plan, with 0. An accepted user
                                    // whose hour cell is empty gets ManHours left unset.
                                    // Convert.ToInt32 on a decimal rounds halves to even, so 2.5
                                    // becomes 2 and 3.5 becomes 4.
                                    if (BLL.Sys_UserService.IsCTEAndCalculated(personIdArray[j]))
                                    {
                                        if (!string.IsNullOrEmpty(manhourid[j].ToString()))
                                        {
                                            // The text is read as a decimal and rounded to a
                                            // whole number; the detail row above keeps the
                                            // decimal hours.
                                            manHours_Plan.ManHours = Convert.ToInt32(Convert.ToDecimal(manhourid[j].ToString()));
                                        }
                                    }
                                    else
                                    {
                                        manHours_Plan.ManHours = 0;
                                    }
                                    manHours_Plan.DisciplineId = dataKeys[0].ToString();
                                    manHours_Plan.Discipline = dataKeys[2].ToString();

                                    // Roles are built from the master discipline's role codes.
                                    // Slot 0 uses Designer, with _Designer appended unless the
                                    // code is D10 or D20. Slots 1 to 3 append _Checker, _Approver
                                    // and _Leader to the Checker, Approver and Leader codes, so a
                                    // Checker code X gives X_Checker.
                                    Model.Base_DisciplinesWBS disciplinesWBS = BLL.DisciplinesWBSService.GetDisciplinesWBSById(dataKeys[0].ToString());
                                    string roles = string.Empty;
                                    if (j == 0)
                                    {
                                        if (disciplinesWBS.Designer == "D10" || disciplinesWBS.Designer == "D20")
                                        {
                                            roles = disciplinesWBS.Designer;
                                        }
                                        else
                                        {
                                            roles = disciplinesWBS.Designer + "_Designer";
                                        }
                                    }
                                    if (j == 1)
                                    {
                                        roles = disciplinesWBS.Checker + "_Checker";
                                    }
                                    if (j == 2)
                                    {
                                        roles = disciplinesWBS.Approver + "_Approver";
                                    }
                                    if (j == 3)
                                    {
                                        roles = disciplinesWBS.Leader + "_Leader";
                                    }
                                    manHours_Plan.Roles = roles;
                                    // Same account rule as the manager hour plan, except that
                                    // NetworkOper and WorkorderOper come from this row's grid
                                    // cells; NetworkOper1 still comes from the master discipline.
                                    if (project.ProjectControl_JobType == "Projects" || project.ProjectControl_JobType == "Small Invest")
                                    {
                                        if (checkPhase.Items[0].Selected)
                                        {
                                            if (!string.IsNullOrEmpty(networkNo))
                                            {
                                                manHours_Plan.Account = networkNo + "-" + disciplinesWBS.NetworkOper1;
                                            }
                                            else
                                            {
                                                manHours_Plan.Account = disciplinesWBS.NetworkOper1;
                                            }
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(networkNo))
                                            {
                                                manHours_Plan.Account = networkNo + "-" + NetworkOper;
                                            }
                                            else
                                            {
                                                manHours_Plan.Account = NetworkOper;
                                            }
                                        }                                        
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(this.txtWO.Text))
                                        {
                                            manHours_Plan.Account = this.txtWO.Text + "-" + WorkorderOper;
                                        }
                                        else
                                        {
                                            manHours_Plan.Account = WorkorderOper;
                                        }
                                    }

                                    manHours_Plan.IsClose = 0;
                                    manHours_Plan.AccountDisabled = 0;
                                    ManHours_PlanList.Add(manHours_Plan);
                                }
                            }
                        }
                    }
                    ////照明
                    JArray mergedData1 = Grid4.GetMergedData();
                    // Grid4 rows become Type '2' details with three person slots, no Leader and no
                    // schedule dates. An unbound Grid4 yields no rows, so no Type '2' details are
                    // saved.
                    if (mergedData1.Count > 0)
                    {
                        Model.Resource_PlanDetail newResourcePlanDetail = null;
                        for (int i = 0; i < mergedData1.Count; i++)
                        {
                            JObject values = (JObject)mergedData1[i];
                            newResourcePlanDetail = new Model.Resource_PlanDetail();
                            newResourcePlanDetail.ResourcePlanDetailId = (System.Guid.NewGuid().ToString());
                            newResourcePlanDetail.ResourcePlanId = newPlan.ResourcePlanId;
                            newResourcePlanDetail.EProjectId = Request.Params["eProjectId"];
                            var dataKeys = Grid4.DataKeys[i];
                            newResourcePlanDetail.ISort = i + 1;
                            newResourcePlanDetail.DisciplinesWBSId = dataKeys[0].ToString();
                            newResourcePlanDetail.DisciplinesWBSCode = dataKeys[1].ToString();
                            newResourcePlanDetail.DisciplinesWBSName = dataKeys[2].ToString();
                            newResourcePlanDetail.WBS = dataKeys[3].ToString();
                            string DesignersId = values["values"]["Designer"].ToString();
                            string CheckersId = values["values"]["Checker"].ToString();
                            string ApproversId = values["values"]["Approver"].ToString();
                            string NetworkOper = values["values"]["NetworkOper"].ToString();
                            string WorkorderOper = values["values"]["WorkorderOper"].ToString();
                            newResourcePlanDetail.DesignersId = DesignersId;
                            if (!string.IsNullOrEmpty(values["values"]["Ratio1"].ToString()))
                            {
                                newResourcePlanDetail.Ratio1 = Convert.ToDecimal(values["values"]["Ratio1"]);
                            }
                            if (!string.IsNullOrEmpty(values["values"]["ManHours1"].ToString()))
                            {
                                newResourcePlanDetail.ManHours1 = Convert.ToDecimal(values["values"]["ManHours1"]);
                            }

                            newResourcePlanDetail.CheckersId = CheckersId;
                            if (!string.IsNullOrEmpty(values["values"]["Ratio2"].ToString()))
                            {
                                newResourcePlanDetail.Ratio2 = Convert.ToDecimal(values["values"]["Ratio2"]);
                            }
                            if (!string.IsNullOrEmpty(values["values"]["ManHours2"].ToString()))
                            {
                                newResourcePlanDetail.ManHours2 = Convert.ToDecimal(values["values"]["ManHours2"]);
                            }

                            newResourcePlanDetail.ApproversId = ApproversId;
                            if (!string.IsNullOrEmpty(values["values"]["Ratio3"].ToString()))
                            {
                                newResourcePlanDetail.Ratio3 = Convert.ToDecimal(values["values"]["Ratio3"]);
                            }
                            if (!string.IsNullOrEmpty(values["values"]["ManHours3"].ToString()))
                            {
                                newResourcePlanDetail.ManHours3 = Convert.ToDecimal(values["values"]["ManHours3"]);
                            }
                            newResourcePlanDetail.Types = "2";
                            ResourcePlanDetailList.Add(newResourcePlanDetail);

                            // A Construction Management row with a designer sets the project's
                            // construction manager id and the name looked up for that id. With
                            // several such rows the last one wins; without one, both fields stay
                            // unset.
                            if (newResourcePlanDetail.DisciplinesWBSName == "Construction Management" && !string.IsNullOrEmpty(newResourcePlanDetail.DesignersId))
                            {
                                updateEproject.ProjectControl_ConstManagerId = newResourcePlanDetail.DesignersId;
                                updateEproject.ProjectControl_ConstManager = BLL.Sys_UserService.GetUserNameByUserId(newResourcePlanDetail.DesignersId);
                            }

                            ////获取每个人员
                            string personIds = values["values"]["Designer"].ToString() + "@" + values["values"]["Checker"].ToString() + "@"
                               + values["values"]["Approver"].ToString();
                            // Same '@' pairing as in Grid3, with slots 0 to 2 for designer,
                            // checker and approver against ManHours1 to ManHours3.
                            string manhour_plans = values["values"]["ManHours1"].ToString() + "@" + values["values"]["ManHours2"].ToString() + "@"
                                + values["values"]["ManHours3"].ToString();
                            string[] personIdArray = personIds.Split('@');
                            string[] manhourid = manhour_plans.Split('@');
                            Model.ManHours_Plan manHours_Plan = null;
                            for (int j = 0; j < personIdArray.Length; j++)
                            {
                                if (!string.IsNullOrEmpty(personIdArray[j].ToString()))
                                {
                                    manHours_Plan = new Model.ManHours_Plan();
                                    manHours_Plan.ManHoursPlanId = (System.Guid.NewGuid().ToString());
                                    manHours_Plan.ResourcePlanId = newPlan.ResourcePlanId;
                                    manHours_Plan.EProjectId = Request.Params["eProjectId"];

                                    // Roles for Type '2' hour plans are the row's Roles cell,
                                    // which BindGrid took from the master rows, rather than codes
                                    // built for each slot as in Grid3.
                                    manHours_Plan.Roles = values["values"]["Roles"].ToString();
                                    manHours_Plan.EngineerId = personIdArray[j].ToString();
                                    // Same rule as in Grid3: hours only for accepted users, with
                                    // halves rounded to even, and 0 for all other users.
                                    if (BLL.Sys_UserService.IsCTEAndCalculated(personIdArray[j]))
                                    {
                                        if (!string.IsNullOrEmpty(manhourid[j].ToString()))
                                        {
                                            manHours_Plan.ManHours = Convert.ToInt32(Convert.ToDecimal(manhourid[j].ToString()));
                                        }
                                    }
                                    else
                                    {
                                        manHours_Plan.ManHours = 0;
                                    }
                                    manHours_Plan.DisciplineId = dataKeys[0].ToString();
                                    manHours_Plan.Discipline = dataKeys[2].ToString();

                                    // Here the master discipline supplies only NetworkOper1; the
                                    // other account parts come from the row.
                                    Model.Base_DisciplinesWBS disciplinesWBS = BLL.DisciplinesWBSService.GetDisciplinesWBSById(dataKeys[0].ToString());
                                    if (project.ProjectControl_JobType == "Projects" || project.ProjectControl_JobType == "Small Invest")
                                    {
                                        if (checkPhase.Items[0].Selected)
                                        {
                                            if (!string.IsNullOrEmpty(networkNo))
                                            {
                                                manHours_Plan.Account = networkNo + "-" + disciplinesWBS.NetworkOper1;
                                            }
                                            else
                                            {
                                                manHours_Plan.Account = disciplinesWBS.NetworkOper1;
                                            }
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(networkNo))
                                            {
                                                manHours_Plan.Account = networkNo + "-" + NetworkOper;
                                            }
                                            else
                                            {
                                                manHours_Plan.Account = NetworkOper;
                                            }
                                        }
                                    }    
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(this.txtWO.Text))
                                        {
                                            manHours_Plan.Account = this.txtWO.Text + "-" + WorkorderOper;
                                        }
                                        else
                                        {
                                            manHours_Plan.Account = WorkorderOper;
                                        }
                                    }

                                    manHours_Plan.IsClose = 0;
                                    manHours_Plan.AccountDisabled = 0;

                                    ManHours_PlanList.Add(manHours_Plan);
                                }
                            }
                        }
                    }
                    ////管道
                    JArray mergedData2 = Grid5.GetMergedData();
                    // Grid5 rows become Type '3' details, built the same way as Grid4's but
                    // without the construction manager step.
                    if (mergedData2.Count > 0)
                    {
                        Model.Resource_PlanDetail newResourcePlanDetail = null;
                        for (int i = 0; i < mergedData2.Count; i++)
                        {
                            JObject values = (JObject)mergedData2[i];
                            newResourcePlanDetail = new Model.Resource_PlanDetail();
                            newResourcePlanDetail.ResourcePlanDetailId = (System.Guid.NewGuid().ToString());
                            newResourcePlanDetail.ResourcePlanId = newPlan.ResourcePlanId;
                            newResourcePlanDetail.EProjectId = Request.Params["eProjectId"];
                            var dataKeys = Grid5.DataKeys[i];
                            newResourcePlanDetail.DisciplinesWBSId = dataKeys[0].ToString();
                            newResourcePlanDetail.DisciplinesWBSCode = dataKeys[1].ToString();
                            newResourcePlanDetail.DisciplinesWBSName = dataKeys[2].ToString();
                            newResourcePlanDetail.WBS = dataKeys[3].ToString();
                            newResourcePlanDetail.ISort = i + 1;
                            string DesignersId = values["values"]["Designer"].ToString();
                            string CheckersId = values["values"]["Checker"].ToString();
                            string ApproversId = values["values"]["Approver"].ToString();
                            string NetworkOper = values["values"]["NetworkOper"].ToString();
                            string WorkorderOper = values["values"]["WorkorderOper"].ToString();
                            newResourcePlanDetail.DesignersId = DesignersId;
                            if (!string.IsNullOrEmpty(values["values"]["Ratio1"].ToString()))
                            {
                                newResourcePlanDetail.Ratio1 = Convert.ToDecimal(values["values"]["Ratio1"]);
                            }
                            if (!string.IsNullOrEmpty(values["values"]["ManHours1"].ToString()))
                            {
                                newResourcePlanDetail.ManHours1 = Convert.ToDecimal(values["values"]["ManHours1"]);
                            }

                            newResourcePlanDetail.CheckersId = CheckersId;
                            if (!string.IsNullOrEmpty(values["values"]["Ratio2"].ToString()))
                            {
                                newResourcePlanDetail.Ratio2 = Convert.ToDecimal(values["values"]["Ratio2"]);
                            }
                            if (!string.IsNullOrEmpty(values["values"]["ManHours2"].ToString()))
                            {
                                newResourcePlanDetail.ManHours2 = Convert.ToDecimal(values["values"]["ManHours2"]);
                            }

                            newResourcePlanDetail.ApproversId = ApproversId;
                            if (!string.IsNullOrEmpty(values["values"]["Ratio3"].ToString()))
                            {
                                newResourcePlanDetail.Ratio3 = Convert.ToDecimal(values["values"]["Ratio3"]);
                            }
                            if (!string.IsNullOrEmpty(values["values"]["ManHours3"].ToString()))
                            {
                                newResourcePlanDetail.ManHours3 = Convert.ToDecimal(values["values"]["ManHours3"]);
                            }
                            newResourcePlanDetail.Types = "3";
                            ResourcePlanDetailList.Add(newResourcePlanDetail);

                            ////获取每个人员
                            string personIds = values["values"]["Designer"].ToString() + "@" + values["values"]["Checker"].ToString() + "@"
                               + values["values"]["Approver"].ToString();
                            string manhour_plans = values["values"]["ManHours1"].ToString() + "@" + values["values"]["ManHours2"].ToString() + "@"
                                + values["values"]["ManHours3"].ToString();
                            string[] personIdArray = personIds.Split('@');
                            string[] manhourid = manhour_plans.Split('@');
                            Model.ManHours_Plan manHours_Plan = null;
                            for (int j = 0; j < personIdArray.Length; j++)
                            {
                                if (!string.IsNullOrEmpty(personIdArray[j].ToString()))
                                {
                                    manHours_Plan = new Model.ManHours_Plan();
                                    manHours_Plan.ManHoursPlanId = (System.Guid.NewGuid().ToString());
                                    manHours_Plan.ResourcePlanId = newPlan.ResourcePlanId;
                                    manHours_Plan.EProjectId = Request.Params["eProjectId"];

                                    // Roles again come from the row's Roles cell.
                                    manHours_Plan.Roles = values["values"]["Roles"].ToString();
                                    manHours_Plan.EngineerId = personIdArray[j].ToString();
                                    if (BLL.Sys_UserService.IsCTEAndCalculated(personIdArray[j]))
                                    {
                                        if (!string.IsNullOrEmpty(manhourid[j].ToString()))
                                        {
                                            manHours_Plan.ManHours = Convert.ToInt32(Convert.ToDecimal(manhourid[j].ToString()));
                                        }
                                    }
                                    else
                                    {
                                        manHours_Plan.ManHours = 0;
                                    }
                                    manHours_Plan.DisciplineId = dataKeys[0].ToString();
                                    manHours_Plan.Discipline = dataKeys[2].ToString();
                                    Model.Base_DisciplinesWBS disciplinesWBS = BLL.DisciplinesWBSService.GetDisciplinesWBSById(dataKeys[0].ToString());
                                    if (project.ProjectControl_JobType == "Projects" || project.ProjectControl_JobType == "Small Invest")
                                    {
                                        if (checkPhase.Items[0].Selected)
                                        {
                                            if (!string.IsNullOrEmpty(networkNo))
                                            {
                                                manHours_Plan.Account = networkNo + "-" + disciplinesWBS.NetworkOper1;
                                            }
                                            else
                                            {
                                                manHours_Plan.Account = disciplinesWBS.NetworkOper1;
                                            }
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(networkNo))
                                            {
                                                manHours_Plan.Account = networkNo + "-" + NetworkOper;
                                            }
                                            else
                                            {
                                                manHours_Plan.Account = NetworkOper;
                                            }
                                        }
                                    }           
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(this.txtWO.Text))
                                        {
                                            manHours_Plan.Account = this.txtWO.Text + "-" + WorkorderOper;
                                        }
                                        else
                                        {
                                            manHours_Plan.Account = WorkorderOper;
                                        }
                                    }

                                    manHours_Plan.IsClose = 0;
                                    manHours_Plan.AccountDisabled = 0;

                                    ManHours_PlanList.Add(manHours_Plan);
                                }
                            }
                        }
                    }

                    // Only a true result from EditTran leads to the CTEInvolved update and closes
                    // the dialog. False shows a failure alert, and the dialog stays open with the
                    // user's edits.
                    if (BLL.ResourcePlanService.EditTran(newPlan, updateEproject, ResourcePlanDetailList, PMList, ManHours_PlanList))
                    {

                        string cteInvolved = "N";
                        // The project is reloaded through the shared Funs.DB context after
                        // EditTran, and the flag is saved by its own SubmitChanges call.
                        Model.Editor_EProject currProject = BLL.Funs.DB.Editor_EProject.FirstOrDefault(x => x.EProjectId == eProjectId);
                        // CTEInvolved becomes Y only when LeadByName is set, does not contain CTE,
                        // and a stored hour plan of the project names a user whose department name
                        // contains CTE. In every other case, including a null LeadByName, it is N.
                        if (currProject.ProjectControl_LeadByName!=null && currProject.ProjectControl_LeadByName.Contains("CTE")==false)
                        {
                            var currEngineerManhours = from x in BLL.Funs.DB.ManHours_Plan where x.EProjectId == eProjectId select x;
                            foreach (var item in currEngineerManhours)
                            { 
                                if (!string.IsNullOrEmpty(item.EngineerId))
                                {
                                    // Each engineer is checked with one query that joins users to
                                    // departments by DepartId, and the loop stops at the first
                                    // match.
                                    if (BLL.Funs.DB.Sys_User.Join(BLL.Funs.DB.Base_Depart, x => x.DepartId, y => y.DepartId, (x, y) => new { x, y }).Where(h => h.x.UserId == item.EngineerId && h.y.DepartName.Contains("CTE")).Select(h => h.x).Count() > 0)
                                    {
                                        cteInvolved = "Y";
                                        break;
                                    }
                                }
                            }                                                  
                        }

                        currProject.CTEInvolved = cteInvolved;
                        BLL.Funs.DB.SubmitChanges();

                        // The notice is shown, then the startup script hides the dialog and posts
                        // back to the parent page.
                        ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                        PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                    }
                    else
                    {
                        Alert.ShowInParent("Save failed!");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing, lookups or saving ends here and is shown in a parent
                // alert as ex.ToString(), with message and stack trace. Nothing is rethrown.
                Alert.ShowInParent(ex.ToString());
            }
        }

        #endregion

        #region
        /// <summary>
        /// Ticking not-applicable disables the approval start and clears its text. Unticking
        /// enables the box again but cannot restore the cleared date. btnSave_Click writes this
        /// date only from non-empty text, so the stored date remains after a save.
        /// </summary>
        protected void cbNotApplicable1_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (cbNotApplicable1.Checked)
            {
                this.txtSchStart1.Enabled = false;
                this.txtSchStart1.Text = "";
            }
            else
            {
                this.txtSchStart1.Enabled = true;
            }
        }

        /// <summary>
        /// Ticking enables drpCDI and refills it from the PM-CDI constants, replacing any earlier
        /// items. Unticking clears and disables the list, and btnSave_Click then leaves
        /// PM_General_CDI unset.
        /// </summary>
        protected void cbCDI_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (cbCDI.Checked)
            {
                drpCDI.Enabled = true;
                BLL.ConstService.InitConstValueDropDownList(drpCDI, "PM-CDI", false);  //CDI赋值   
            }
            else
            {
                drpCDI.Items.Clear();
                drpCDI.Enabled = false;
            }
        }

        /// <summary>
        /// A chosen approval start date makes cbNotApplicable1 read-only, so the flag cannot be
        /// ticked while a date is present. Clearing the date frees the box again.
        /// </summary>
        protected void txtSchStart1_TextChanged(object sender, EventArgs e)
        {
            DateTime NowDate = System.DateTime.Now;
            if (this.txtSchStart1.SelectedDate != null)
            {
                this.cbNotApplicable1.Readonly = true;
            }
            else
            {
                this.cbNotApplicable1.Readonly = false;
            }
        }

        /// <summary>
        /// Ticking disables and clears both detail civil dates. Unticking enables them without
        /// restoring the cleared text, so btnSave_Click saves them as null.
        /// </summary>
        protected void cbNotApplicable2_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (cbNotApplicable2.Checked)
            {
                this.txtSchStart2.Enabled = false;
                this.txtSchEnd2.Enabled = false;
                this.txtSchStart2.Text = "";
                this.txtSchEnd2.Text = "";
            }
            else
            {
                this.txtSchStart2.Enabled = true;
                this.txtSchEnd2.Enabled = true;
            }
        }

        /// <summary>
        /// If either detail civil date is set, cbNotApplicable2 is locked; both must be empty to
        /// free it. txtSchEnd2_TextChanged runs the same test, so the result does not depend on
        /// which picker changed.
        /// </summary>
        protected void txtSchStart2_TextChanged(object sender, EventArgs e)
        {
            if (this.txtSchStart2.SelectedDate != null || this.txtSchEnd2.SelectedDate != null)
            {
                this.cbNotApplicable2.Readonly = true;
            }
            else
            {
                this.cbNotApplicable2.Readonly = false;
            }
        }

        /// <summary>
        /// Same test as in txtSchStart2_TextChanged, run when the end date changes.
        /// </summary>
        protected void txtSchEnd2_TextChanged(object sender, EventArgs e)
        {
            if (this.txtSchStart2.SelectedDate != null || this.txtSchEnd2.SelectedDate != null)
            {
                this.cbNotApplicable2.Readonly = true;
            }
            else
            {
                this.cbNotApplicable2.Readonly = false;
            }
        }

        /// <summary>
        /// CheckBox1 is the not-applicable box for DatePicker1 and DatePicker2. Ticking it disables
        /// and clears both, so the save stores null dates and a true flag.
        /// </summary>
        protected void CheckBox1_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (CheckBox1.Checked)
            {
                this.DatePicker1.Enabled = false;
                this.DatePicker2.Enabled = false;
                this.DatePicker1.Text = "";
                this.DatePicker2.Text = "";
            }
            else
            {
                this.DatePicker1.Enabled = true;
                this.DatePicker2.Enabled = true;
            }
        }

        /// <summary>
        /// A date in DatePicker1 or DatePicker2 makes CheckBox1 read-only; only when both are empty
        /// can it be ticked again.
        /// </summary>
        protected void DatePicker1_TextChanged(object sender, EventArgs e)
        {
            if (this.DatePicker1.SelectedDate != null || this.DatePicker2.SelectedDate != null)
            {
                this.CheckBox1.Readonly = true;
            }
            else
            {
                this.CheckBox1.Readonly = false;
            }
        }

        /// <summary>
        /// Same check as DatePicker1_TextChanged, triggered by the end date.
        /// </summary>
        protected void DatePicker2_TextChanged(object sender, EventArgs e)
        {
            if (this.DatePicker1.SelectedDate != null || this.DatePicker2.SelectedDate != null)
            {
                this.CheckBox1.Readonly = true;
            }
            else
            {
                this.CheckBox1.Readonly = false;
            }
        }

        /// <summary>
        /// CheckBox2 governs DatePicker3 and DatePicker4. Ticking it clears both, so the long-lead
        /// block in btnSave_Click does not run and the LP dates and progress are not written.
        /// </summary>
        protected void CheckBox2_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (CheckBox2.Checked)
            {
                this.DatePicker3.Enabled = false;
                this.DatePicker4.Enabled = false;
                this.DatePicker3.Text = "";
                this.DatePicker4.Text = "";
            }
            else
            {
                this.DatePicker3.Enabled = true;
                this.DatePicker4.Enabled = true;
            }
        }

        /// <summary>
        /// Either long-lead date locks CheckBox2, and both must be empty to free it.
        /// </summary>
        protected void DatePicker3_TextChanged(object sender, EventArgs e)
        {
            if (this.DatePicker3.SelectedDate != null || this.DatePicker4.SelectedDate != null)
            {
                this.CheckBox2.Readonly = true;
            }
            else
            {
                this.CheckBox2.Readonly = false;
            }
        }

        /// <summary>
        /// Same check, triggered by DatePicker4.
        /// </summary>
        protected void DatePicker4_TextChanged(object sender, EventArgs e)
        {
            if (this.DatePicker3.SelectedDate != null || this.DatePicker4.SelectedDate != null)
            {
                this.CheckBox2.Readonly = true;
            }
            else
            {
                this.CheckBox2.Readonly = false;
            }
        }

        /// <summary>
        /// CheckBox3 governs DatePicker5 and DatePicker6. Ticking it clears both, so the
        /// construction civil dates and progress are not written to the project.
        /// </summary>
        protected void CheckBox3_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (CheckBox3.Checked)
            {
                this.DatePicker5.Enabled = false;
                this.DatePicker6.Enabled = false;
                this.DatePicker5.Text = "";
                this.DatePicker6.Text = "";
            }
            else
            {
                this.DatePicker5.Enabled = true;
                this.DatePicker6.Enabled = true;
            }
        }

        /// <summary>
        /// Either construction civil date locks CheckBox3, and both must be empty to free it.
        /// </summary>
        protected void DatePicker5_TextChanged(object sender, EventArgs e)
        {
            if (this.DatePicker5.SelectedDate != null || this.DatePicker6.SelectedDate != null)
            {
                this.CheckBox3.Readonly = true;
            }
            else
            {
                this.CheckBox3.Readonly = false;
            }
        }

        /// <summary>
        /// Same check, triggered by DatePicker6.
        /// </summary>
        protected void DatePicker6_TextChanged(object sender, EventArgs e)
        {
            if (this.DatePicker5.SelectedDate != null || this.DatePicker6.SelectedDate != null)
            {
                this.CheckBox3.Readonly = true;
            }
            else
            {
                this.CheckBox3.Readonly = false;
            }
        }

        /// <summary>
        /// CheckBox4 governs DatePicker7 and DatePicker8. Ticking it clears both, so the
        /// construction mechanical dates and progress are not written to the project.
        /// </summary>
        protected void CheckBox4_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (CheckBox4.Checked)
            {
                this.DatePicker7.Enabled = false;
                this.DatePicker8.Enabled = false;
                this.DatePicker7.Text = "";
                this.DatePicker8.Text = "";
            }
            else
            {
                this.DatePicker7.Enabled = true;
                this.DatePicker8.Enabled = true;
            }
        }

        /// <summary>
        /// A date in DatePicker7 or DatePicker8 locks CheckBox4, and both must be empty to free it.
        /// </summary>
        protected void DatePicker7_TextChanged(object sender, EventArgs e)
        {
            if (this.DatePicker7.SelectedDate != null || this.DatePicker8.SelectedDate != null)
            {
                this.CheckBox4.Readonly = true;
            }
            else
            {
                this.CheckBox4.Readonly = false;
            }
        }

        /// <summary>
        /// Same check, triggered by DatePicker8.
        /// </summary>
        protected void DatePicker8_TextChanged(object sender, EventArgs e)
        {
            if (this.DatePicker7.SelectedDate != null || this.DatePicker8.SelectedDate != null)
            {
                this.CheckBox4.Readonly = true;
            }
            else
            {
                this.CheckBox4.Readonly = false;
            }
        }

        /// <summary>
        /// CheckBox5 governs the single MC date. Ticking it clears the date, so the three MC-based
        /// milestones of the project are not written on save.
        /// </summary>
        protected void CheckBox5_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (CheckBox5.Checked)
            {
                this.DatePicker9.Enabled = false;
                this.DatePicker9.Text = "";
            }
            else
            {
                this.DatePicker9.Enabled = true;
            }
        }

        /// <summary>
        /// A chosen MC date locks CheckBox5, and clearing the date frees the box.
        /// </summary>
        protected void DatePicker9_TextChanged(object sender, EventArgs e)
        {
            if (this.DatePicker9.SelectedDate != null)
            {
                this.CheckBox5.Readonly = true;
            }
            else
            {
                this.CheckBox5.Readonly = false;
            }
        }

        #endregion
        #endregion
    }
}
