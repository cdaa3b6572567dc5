/*
 * Builds a new resource plan for the project whose id comes in the eProjectId request parameter.
 * On the first request, Page_Load fills the dropdowns and copies job data, dates and the project
 * manager from the stored project. BindGrid then splits the Base_DisciplinesWBS rows by Type into
 * three editable grids. The checkbox and date-picker handlers keep each "not applicable" box and
 * its dates from being set together, and make each triple of owner boxes act as one choice.
 * btnSave_Click turns the header fields and every grid row into a plan, a partial project update,
 * detail, PM and man-hour rows, and hands them all to ResourcePlanService.AddTran. It then
 * recomputes CTEInvolved on the stored project and submits that change on its own.
 */
using BLL;
using Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;


namespace FineUIPro.Web.ResourcePlan
{
    public partial class ResourcePlanAdd : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below runs on the first request only. Postbacks from the checkboxes, date
            // pickers and Save skip it, so the user's edits in the grids and fields are not
            // overwritten by a fresh load.
            if (!IsPostBack)
            {
                // The close button hides the hosting window on the client, without a round trip to
                // the server.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
          
                // The job type list takes its text and value from the "ProjectPlanner-JobType"
                // constant group. The value is what gets compared with the stored
                // ProjectControl_JobType a few lines below.
                this.checkJobType.DataTextField = "ConstText";
                this.checkJobType.DataValueField = "ConstValue";
                this.checkJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.checkJobType.DataBind();
                // Ten of these user dropdowns are filled through InitCTEUserDropDownList.
                // DropDownList7 uses InitUserDropDownList instead. DropDownList7 is the project
                // manager picker that is preselected below and read back on save.
                Sys_UserService.InitCTEUserDropDownList(ddDesigner, false);
                Sys_UserService.InitCTEUserDropDownList(ddChecker, false);
                Sys_UserService.InitCTEUserDropDownList(ddApprover, false);
                Sys_UserService.InitCTEUserDropDownList(ddLeader, false);
                Sys_UserService.InitCTEUserDropDownList(DropDownList1, false);
                Sys_UserService.InitCTEUserDropDownList(DropDownList2, false);
                Sys_UserService.InitCTEUserDropDownList(DropDownList3, false);
                Sys_UserService.InitCTEUserDropDownList(DropDownList4, false);
                Sys_UserService.InitCTEUserDropDownList(DropDownList5, false);
                Sys_UserService.InitCTEUserDropDownList(DropDownList6, false);
                Sys_UserService.InitUserDropDownList(DropDownList7,false);
                // Request.Params also looks in the form, cookies and server variables, not just
                // the query string. With no id, nothing is filled and BindGrid is not called, so
                // all three grids stay empty.
                string eProjectId = Request.Params["eProjectId"];
                if (!string.IsNullOrEmpty(eProjectId))
                {
                    // If no project matches the id, the form stays blank and the grids are not
                    // bound.
                    Editor_EProject eProject = BLL.EProjectService.GeteProjectById(eProjectId);

                    if (eProject!=null)
                    {
                        this.txtJobNo.Text = eProject.ProjectControl_JobNo;
                        this.txtJobTitle.Text = eProject.ProjectControl_JobTitle;
                        this.txtMOCNo.Text = eProject.ProjectControl_MOCFormNo;

                        // The CDI list is loaded and selected here when the project already has a
                        // CDI value. Otherwise drpCDI stays empty until cbCDI is checked, because
                        // cbCDI_CheckedChanged loads the list at that point. The stored value has
                        // to be one of the "PM-CDI" entries for the selection to show.
                        if (!string.IsNullOrEmpty(eProject.PM_General_CDI))
                        {
                            BLL.ConstService.InitConstValueDropDownList(drpCDI, "PM-CDI", false);//初始化CDI接口文件

                            this.cbCDI.Checked = true;
                            this.drpCDI.SelectedValue = eProject.PM_General_CDI;
                        }

                        // Each job type item whose value exactly equals the stored job type is
                        // ticked; Equals is case-sensitive. A project with no job type leaves
                        // every item unticked.
                        foreach (FineUIPro.CheckItem item in this.checkJobType.Items)
                        {
                            if (!string.IsNullOrEmpty(eProject.ProjectControl_JobType))
                            {
                                if (eProject.ProjectControl_JobType.Equals(item.Value))
                                {
                                    item.Selected = true;
                                }
                            }
                        }

                        // The WO box is relabelled NetWork and disabled when a resource plan
                        // already exists for this project and the job type is "Projects" or "Small
                        // Invest". btnSave_Click uses the same two conditions to move the stored
                        // account into StudyWo.
                        var resourcePlan = BLL.ResourcePlanService.GetResourcePlanByEProjectId(eProjectId);
                        if (resourcePlan.Count()>0)
                        {
                            if (eProject.ProjectControl_JobType == "Projects" || eProject.ProjectControl_JobType == "Small Invest")
                            {
                                this.txtWO.Label = "NetWork";
                                this.txtWO.Enabled = false;
                            }
                        }


                        // The stored procedure takes the project id and is read as two result
                        // sets. Table 0 feeds the civil design dates (txtSchStart2/txtSchEnd2).
                        // Table 1 feeds the mechanical/EI design dates (DatePicker1/DatePicker2).
                        // If it returns fewer than two tables, Tables[1] throws.
                        SqlParameter[] parameter = new SqlParameter[]
                                {
                                    new SqlParameter("@EProjectId", eProjectId)
                                };
                        DataSet ds = SQLHelper.RunProcedure("Proc_View_ResourcePlanDetailWBS", parameter, "t");
                        var list = ds.Tables[0];
                        var wbs = ds.Tables[1];
                        if (list.Rows.Count>0 && list!=null)
                        {
                            // Each row overwrites the boxes whenever its value is not blank, and
                            // DBNull turns into "" through ToString, so the last row with a value
                            // wins for each box. Example: row A has a start but no end, and row B
                            // has an end but no start. The start comes from A and the end from B.
                            foreach (DataRow row in list.Rows)
                            {
                                if (!string.IsNullOrEmpty(row["Sch_Start"].ToString()))
                                {
                                    this.txtSchStart2.Text = row["Sch_Start"].ToString();
                                }
                                if (!string.IsNullOrEmpty(row["Sch_End"].ToString()))
                                {
                                    this.txtSchEnd2.Text = row["Sch_End"].ToString();
                                }    
                            }                     
                        }
                        if (wbs.Rows.Count > 0 && wbs != null)
                        {
                            // The same last-non-blank-wins rule as above, applied to the second
                            // table and the mechanical/EI date pickers.
                            foreach (DataRow row in wbs.Rows)
                            {
                                if (!string.IsNullOrEmpty(row["Sch_Start"].ToString()))
                                {
                                    this.DatePicker1.Text = row["Sch_Start"].ToString();
                                }
                                if (!string.IsNullOrEmpty(row["Sch_End"].ToString()))
                                {
                                    this.DatePicker2.Text = row["Sch_End"].ToString();
                                }
                            }
                        }
                        // The stored project manager is preselected in DropDownList7. On save, a
                        // non-empty selection there is written back and also drives the
                        // project-manager man-hour row.
                        if (!string.IsNullOrEmpty(eProject.ProjectControl_ProjectManagerId))
                        {
                            DropDownList7.SelectedValue = eProject.ProjectControl_ProjectManagerId;
                        }

                        // 绑定表格
                        BindGrid();
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Reads every Base_DisciplinesWBS row in one query and adds empty UserName and UserId
        /// columns to the result. It then fills Grid3, Grid4 and Grid5 with the rows of Type '1',
        /// '2' and '3'. Each set is sorted by DisciplinesWBSCode as text, so "10" sorts before "9".
        /// btnSave_Click pairs merged-data index i with DataKeys[i] and reads fixed positions 1 to
        /// 11 of Grid3. Because of that, this sort order decides which design rows feed the CI_*
        /// project fields.
        /// </summary>
        private void BindGrid()
        {
            var columns = SQLHelper.GetDataTableRunText("SELECT DisciplinesWBSId,DisciplinesWBSCode,DisciplinesWBSName,WBS,DepartId,DepartName,NetworkOper,WorkorderOper,Designer,Checker,Approver,Leader,Roles,Remark,Type,'' as UserName," +
                   "'' as UserId FROM Base_DisciplinesWBS ", null);
            // The filter compares Type as a string. Rows with any other Type, such as the "4" rows
            // used for the project-manager man-hours on save, appear in none of the grids.
            DataRow[] dr = columns.Select("Type='1'", "DisciplinesWBSCode asc");
            // Clone copies the schema and no rows. The loop then copies each value through
            // ToString, so a DBNull in the source becomes "" in the grid. UserName and UserId are
            // not copied and stay DBNull.
            DataTable dt = columns.Clone();
            for (int i = 0; i < dr.Length; i++)
            {
                DataRow row = dt.NewRow();
                row["DisciplinesWBSId"] = dr[i]["DisciplinesWBSId"].ToString();
                row["DisciplinesWBSCode"] = dr[i]["DisciplinesWBSCode"].ToString();
                row["DisciplinesWBSName"] = dr[i]["DisciplinesWBSName"].ToString();
                row["WBS"] = dr[i]["WBS"].ToString();
                row["DepartId"] = dr[i]["DepartId"].ToString();
                row["DepartName"] = dr[i]["DepartName"].ToString();
                row["NetworkOper"] = dr[i]["NetworkOper"].ToString();
                row["WorkorderOper"] = dr[i]["WorkorderOper"].ToString();
                row["Designer"] = dr[i]["Designer"].ToString();
                row["Checker"] = dr[i]["Checker"].ToString();
                row["Approver"] = dr[i]["Approver"].ToString();
                row["Leader"] = dr[i]["Leader"].ToString();
                row["Roles"] = dr[i]["Roles"].ToString();
                row["Remark"] = dr[i]["Remark"].ToString();
                row["Type"] = dr[i]["Type"].ToString();
                dt.Rows.Add(row);
            }
            // Grid3 holds the design disciplines. Its merged data is the one read by fixed index
            // on save.
            this.Grid3.DataSource = dt;
            this.Grid3.DataBind();

            // Type '2' rows go to Grid4. They are copied like the Type '1' rows, except for the
            // Designer rule on the Construction Management row.
            DataTable dt1 = columns.Clone();
            DataRow[] dr1 = columns.Select("Type='2'", "DisciplinesWBSCode asc");
            for (int i = 0; i < dr1.Length; i++)
            {
                DataRow row = dt1.NewRow();
                row["DisciplinesWBSId"] = dr1[i]["DisciplinesWBSId"].ToString();
                row["DisciplinesWBSCode"] = dr1[i]["DisciplinesWBSCode"].ToString();
                row["DisciplinesWBSName"] = dr1[i]["DisciplinesWBSName"].ToString();
                row["WBS"] = dr1[i]["WBS"].ToString();
                row["NetworkOper"] = dr1[i]["NetworkOper"].ToString();
                row["WorkorderOper"] = dr1[i]["WorkorderOper"].ToString();
                row["DepartId"] = dr1[i]["DepartId"].ToString();
                row["DepartName"] = dr1[i]["DepartName"].ToString();
                // Only the row named exactly "Construction Management" is pre-filled from the
                // project's construction manager. The project is fetched again for that row. If
                // the project or its manager is missing, Designer stays DBNull.
                if (dr1[i]["DisciplinesWBSName"].ToString() == "Construction Management")
                {
                    // The project is read again from its id for each matching row, rather than
                    // reusing the project loaded in Page_Load.
                    Editor_EProject eProject = BLL.EProjectService.GeteProjectById(Request.Params["eProjectId"]);

                    if (eProject!=null)
                    {
                        if (!string.IsNullOrEmpty(eProject.ProjectControl_ConstManagerId))
                        {
                            row["Designer"] = eProject.ProjectControl_ConstManagerId;
                        }
                    }
                }
                else
                {
                    // Every other Type '2' row keeps the Designer from Base_DisciplinesWBS,
                    // converted to a string.
                    row["Designer"] = dr1[i]["Designer"].ToString();

                }
                row["Checker"] = dr1[i]["Checker"].ToString();
                row["Approver"] = dr1[i]["Approver"].ToString();
                row["Leader"] = dr1[i]["Leader"].ToString();
                row["Roles"] = dr1[i]["Roles"].ToString();
                row["Remark"] = dr1[i]["Remark"].ToString();
                row["Type"] = dr1[i]["Type"].ToString();
                dt1.Rows.Add(row);
            }
            this.Grid4.DataSource = dt1;
            this.Grid4.DataBind();

            // Type '3' rows go to Grid5 and are copied field by field, with no special cases.
            DataTable dt2 = columns.Clone();
            DataRow[] dr2 = columns.Select("Type='3'", "DisciplinesWBSCode asc");
            for (int i = 0; i < dr2.Length; i++)
            {
                DataRow row = dt2.NewRow();
                row["DisciplinesWBSId"] = dr2[i]["DisciplinesWBSId"].ToString();
                row["DisciplinesWBSCode"] = dr2[i]["DisciplinesWBSCode"].ToString();
                row["DisciplinesWBSName"] = dr2[i]["DisciplinesWBSName"].ToString();
                row["WBS"] = dr2[i]["WBS"].ToString();
                row["NetworkOper"] = dr2[i]["NetworkOper"].ToString();
                row["WorkorderOper"] = dr2[i]["WorkorderOper"].ToString();
                row["DepartId"] = dr2[i]["DepartId"].ToString();
                row["DepartName"] = dr2[i]["DepartName"].ToString();
                row["Designer"] = dr2[i]["Designer"].ToString();
                row["Checker"] = dr2[i]["Checker"].ToString();
                row["Approver"] = dr2[i]["Approver"].ToString();
                row["Leader"] = dr2[i]["Leader"].ToString();
                row["Roles"] = dr2[i]["Roles"].ToString();
                row["Remark"] = dr2[i]["Remark"].ToString();
                row["Type"] = dr2[i]["Type"].ToString();
                dt2.Rows.Add(row);
            }
            this.Grid5.DataSource = dt2;
            this.Grid5.DataBind();
        }

        #region 数据绑定
        /// <summary>
        /// For the design rows named "PID", "Document" and "Cost Estimate", the Sch_Start and
        /// Sch_End cells get FineUI's uneditable cell class. Cells left empty are skipped on save,
        /// and the detail row then gets no dates. If either column is not found, ColumnIndex is
        /// read on null and throws.
        /// </summary>
        protected void Grid3_RowDataBound(object sender, GridRowEventArgs e)
        {
            string rowArray = (e.DataItem as DataRowView)["DisciplinesWBSName"].ToString();
            if (rowArray == "PID" || rowArray == "Document" || rowArray == "Cost Estimate")
            {
                RenderField column = this.Grid3.FindColumn("Sch_Start") as RenderField;
                e.CellCssClasses[column.ColumnIndex] = "f-grid-cell-uneditable";
                RenderField column1 = this.Grid3.FindColumn("Sch_End") as RenderField;
                e.CellCssClasses[column1.ColumnIndex] = "f-grid-cell-uneditable";
            }
        }
        #endregion

        #region OnCheckedChanged
        /// <summary>
        /// The three design boxes behave as one choice: ticking one clears the other two. Unticking
        /// the current one leaves none ticked, and btnSave_Click then stores Design as null.
        /// </summary>
        protected void cbDesign1_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.cbDesign1.Checked)
            {
                this.cbDesign2.Checked = false;
                this.cbDesign3.Checked = false;
            }
        }
        /// <summary>
        /// Same rule as cbDesign1, for the CTA design box.
        /// </summary>
        protected void cbDesign2_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.cbDesign2.Checked)
            {
                this.cbDesign1.Checked = false;
                this.cbDesign3.Checked = false;
            }
        }
        /// <summary>
        /// Same rule as cbDesign1, for the CTM design box.
        /// </summary>
        protected void cbDesign3_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.cbDesign3.Checked)
            {
                this.cbDesign1.Checked = false;
                this.cbDesign2.Checked = false;
            }
        }
        /// <summary>
        /// The procurement boxes follow the same one-of-three rule. Their state becomes Procurement
        /// as "CTE", "CTA", "CTM" or null on save.
        /// </summary>
        protected void cbProcurement1_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.cbProcurement1.Checked)
            {
                this.cbProcurement2.Checked = false;
                this.cbProcurement3.Checked = false;
            }
        }
        /// <summary>
        /// Same one-of-three rule as cbProcurement1.
        /// </summary>
        protected void cbProcurement2_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.cbProcurement2.Checked)
            {
                this.cbProcurement1.Checked = false;
                this.cbProcurement3.Checked = false;
            }
        }
        /// <summary>
        /// Same one-of-three rule as cbProcurement1.
        /// </summary>
        protected void cbProcurement3_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.cbProcurement3.Checked)
            {
                this.cbProcurement1.Checked = false;
                this.cbProcurement2.Checked = false;
            }
        }
        /// <summary>
        /// The construction boxes follow the same one-of-three rule. Their state becomes
        /// Construction on save.
        /// </summary>
        protected void cbConstruction1_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.cbConstruction1.Checked)
            {
                this.cbConstruction2.Checked = false;
                this.cbConstruction3.Checked = false;
            }
        }
        /// <summary>
        /// Same one-of-three rule as cbConstruction1.
        /// </summary>
        protected void cbConstruction2_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.cbConstruction2.Checked)
            {
                this.cbConstruction1.Checked = false;
                this.cbConstruction3.Checked = false;
            }
        }
        /// <summary>
        /// Same one-of-three rule as cbConstruction1.
        /// </summary>
        protected void cbConstruction3_OnCheckedChanged(object sender, EventArgs e)
        {
            if (this.cbConstruction3.Checked)
            {
                this.cbConstruction1.Checked = false;
                this.cbConstruction2.Checked = false;
            }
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
            // The try covers everything, including the AddTran write and the later CTEInvolved
            // update. Any exception becomes an error alert that carries the exception message. Up
            // to the AddTran call, everything below is built in memory only.
            try
            {
                // Five pieces are built here and passed together to AddTran: the plan header, its
                // detail rows, the man-hour rows, a project update and the PM rows.
                Resource_Plan detail = new Resource_Plan();
                List<Resource_PlanDetail> DetailList = new List<Resource_PlanDetail>();
                List<Model.ManHours_Plan> manhoursplanlist = new List<Model.ManHours_Plan>();
                // eproject is a new, empty object, not the stored project. It carries only the
                // fields assigned below. The stored record is read later into eProject, whose name
                // differs only in case, and is used for decisions and fallbacks.
                Editor_EProject eproject = new Model.Editor_EProject();
                List<Model.Editor_PM> PMlist = new List<Model.Editor_PM>();
                string eProjectId = Request.Params["eProjectId"];

                // Every detail row and man-hour row built below takes this id as its
                // ResourcePlanId.
                detail.ResourcePlanId = SQLHelper.GetNewID();
                detail.EProjectId = eProjectId;
                detail.WO = this.txtWO.Text;
                // Convert.ToDateTime parses the picker text with the current culture. Text it
                // cannot parse throws and ends in the catch. An empty box leaves the property
                // unset.
                if (!string.IsNullOrEmpty(this.txtSchStart1.Text))
                {
                    detail.ProjectApproval_Sch_Start = Convert.ToDateTime(this.txtSchStart1.Text);
                }
                // Each NotApplicable flag is first set to false, then to true when its box is
                // ticked. The matching CheckedChanged handler clears the dates when a box is
                // ticked, so normally a flag and its dates are not both set.
                detail.ProjectApproval_Sch_NotApplicable = false;
                if (this.cbNotApplicable1.Checked)
                {
                    detail.ProjectApproval_Sch_NotApplicable = true;
                }
                // The civil design dates come from txtSchStart2 and txtSchEnd2, which Page_Load
                // may have pre-filled from the stored procedure.
                if (!string.IsNullOrEmpty(this.txtSchStart2.Text))
                {
                    detail.Detail_Eng_Civil_Sch_Start = Convert.ToDateTime(this.txtSchStart2.Text);
                }
                if (!string.IsNullOrEmpty(this.txtSchEnd2.Text))
                {
                    detail.Detail_Eng_Civil_Sch_End = Convert.ToDateTime(this.txtSchEnd2.Text);
                }
                detail.Detail_Eng_Civil_Sch_NotApplicable = false;
                if (this.cbNotApplicable2.Checked)
                {
                    detail.Detail_Eng_Civil_Sch_NotApplicable = true;
                }
                // The DatePicker1/DatePicker2 pair and CheckBox1 map to the Detail_Eng_Mech_EI
                // fields.
                if (!string.IsNullOrEmpty(this.DatePicker1.Text))
                {
                    detail.Detail_Eng_Mech_EI_Sch_Start = Convert.ToDateTime(this.DatePicker1.Text);
                }
                if (!string.IsNullOrEmpty(this.DatePicker2.Text))
                {
                    detail.Detail_Eng_Mech_EI_Sch_End = Convert.ToDateTime(this.DatePicker2.Text);
                }
                detail.Detail_Eng_Mech_EI_Sch_NotApplicable = false;
                if (this.CheckBox1.Checked)
                {
                    detail.Detail_Eng_Mech_EI_Sch_NotApplicable = true;
                }
                // The DatePicker3/DatePicker4 pair and CheckBox2 map to the LLE_Procurement
                // fields.
                if (!string.IsNullOrEmpty(this.DatePicker3.Text))
                {
                    detail.LLE_Procurement_Sch_Start = Convert.ToDateTime(this.DatePicker3.Text);
                }
                if (!string.IsNullOrEmpty(this.DatePicker4.Text))
                {
                    detail.LLE_Procurement_Sch_End = Convert.ToDateTime(this.DatePicker4.Text);
                }
                detail.LLE_Procurement_Sch_NotApplicable = false;
                if (this.CheckBox2.Checked)
                {
                    detail.LLE_Procurement_Sch_NotApplicable = true;
                }
                // The DatePicker5/DatePicker6 pair and CheckBox3 map to the Const_Civil fields.
                if (!string.IsNullOrEmpty(this.DatePicker5.Text))
                {
                    detail.Const_Civil_Sch_Start = Convert.ToDateTime(this.DatePicker5.Text);
                }
                if (!string.IsNullOrEmpty(this.DatePicker6.Text))
                {
                    detail.Const_Civil_Sch_End = Convert.ToDateTime(this.DatePicker6.Text);
                }
                detail.Const_Civil_Sch_NotApplicable = false;
                if (this.CheckBox3.Checked)
                {
                    detail.Const_Civil_Sch_NotApplicable = true;
                }
                // The DatePicker7/DatePicker8 pair and CheckBox4 map to the Const_Mech_EI fields.
                if (!string.IsNullOrEmpty(this.DatePicker7.Text))
                {
                    detail.Const_Mech_EI_Start = Convert.ToDateTime(this.DatePicker7.Text);
                }
                if (!string.IsNullOrEmpty(this.DatePicker8.Text))
                {
                    detail.Const_Mech_EI_End = Convert.ToDateTime(this.DatePicker8.Text);
                }
                detail.Const_Mech_EI_NotApplicable = false;
                if (this.CheckBox4.Checked)
                {
                    detail.Const_Mech_EI_NotApplicable = true;
                }
                if (!string.IsNullOrEmpty(this.DatePicker9.Text))
                {
                    detail.MC_Sch_Start = Convert.ToDateTime(this.DatePicker9.Text);
                }
                // Unlike the other flags, MC_Sch_NotApplicable is not set to false first. When
                // CheckBox5 is not ticked, the property keeps whatever default the new
                // Resource_Plan holds.
                if (this.CheckBox5.Checked)
                {
                    detail.MC_Sch_NotApplicable = true;
                }
                // Every selected phase is stored, comma-separated, as the edit window reads them.
                if (this.checkPhase.SelectedValueArray!=null && this.checkPhase.SelectedValueArray.Length > 0)
                {
                    detail.Phase = string.Join(",", this.checkPhase.SelectedValueArray);
                }
                // The owner code comes from the first ticked box in order 1, 2, 3. The change
                // handlers keep at most one box ticked, so the order matters only if that is
                // bypassed.
                if (this.cbDesign1.Checked)
                {
                    detail.Design = "CTE";
                }
                else if (this.cbDesign2.Checked)
                {
                    detail.Design = "CTA";
                }
                else if (this.cbDesign3.Checked)
                {
                    detail.Design = "CTM";
                }
                else
                {
                    detail.Design = null;
                }
               
                if (this.cbProcurement1.Checked)
                {
                    detail.Procurement = "CTE";
                }
                else if (this.cbProcurement2.Checked)
                {
                    detail.Procurement = "CTA";
                }
                else if (this.cbProcurement3.Checked)
                {
                    detail.Procurement = "CTM";
                }
                else
                {
                    detail.Procurement = null;
                }
                if (this.cbConstruction1.Checked)
                {
                    detail.Construction = "CTE";
                }
                else if (this.cbConstruction2.Checked)
                {
                    detail.Construction = "CTA";
                }
                else if (this.cbConstruction3.Checked)
                {
                    detail.Construction = "CTM";
                }
                else
                {
                    detail.Construction = null;
                }
                // CreateDate uses the server's local clock, and so do the progress figures below.
                detail.CreateDate = DateTime.Now;

                // The project update is stamped with the current user from PageBase, whatever
                // fields it ends up carrying.
                eproject.ModifyDate = DateTime.Now;
                eproject.ModifyPerson = this.CurrUser.UserId;
                // The approval milestone on the project mirrors the plan's approval start date.
                if (!string.IsNullOrEmpty(this.txtSchStart1.Text))
                {
                    eproject.ProjectControl_MS_Approval = Convert.ToDateTime(this.txtSchStart1.Text);
                }
                // The LP and PM_LLEP fields are filled only when both procurement dates are
                // present; with just one date, none of them are set on eproject. These dates go
                // through Funs.GetNewDateTime, while the next two blocks use Convert.ToDateTime.
                if (!string.IsNullOrEmpty(this.DatePicker3.Text) && !string.IsNullOrEmpty(this.DatePicker4.Text))
                {
                    DateTime crly = DateTime.Now;
                    eproject.ProjectControl_LP_SchStart = BLL.Funs.GetNewDateTime(this.DatePicker3.Text.Trim());//立项计划开始时间
                    eproject.ProjectControl_LP_SchEnd = BLL.Funs.GetNewDateTime(this.DatePicker4.Text.Trim());//立项计划结束时间
                    var cy = Convert.ToDateTime(eproject.ProjectControl_LP_SchStart) - crly;//计划开始时间-创建时间
                    var lp = Convert.ToDateTime(eproject.ProjectControl_LP_SchEnd) - Convert.ToDateTime(eproject.ProjectControl_LP_SchStart);//计划结束时间-计划开始时间
                    // Progress is the whole days from now until the planned start, as a percentage
                    // of the whole days from start to end, rounded to two places. TimeSpan.Days
                    // truncates toward zero, and a picked date has no time of day while
                    // DateTime.Now does, so the first figure usually loses a day. At noon, with a
                    // start ten days ahead and a forty-day span, cy is 9 days 12 hours, giving 9 *
                    // 100 / 40 = 22.50. A start already passed gives a negative figure. When start
                    // and end fall on the same day the progress is left unset.
                    decimal? nowProgress = lp.Days == 0 ? (decimal?)null : Convert.ToDecimal(Math.Round((cy.Days * 100.0) / lp.Days, 2));//计算出当前进度
                    eproject.ProjectControl_LP_Progress = nowProgress;//立项计划实际进度
                    // The revised start, revised end and actual progress in the PM_LLEP fields
                    // receive the same values as the project-control fields. Both views of this
                    // phase therefore start out equal.
                    eproject.PM_LLEP_RevisedStart = BLL.Funs.GetNewDateTime(this.DatePicker3.Text.Trim());
                    eproject.PM_LLEP_RevisedEnd = BLL.Funs.GetNewDateTime(this.DatePicker4.Text.Trim());
                    eproject.PM_LLEP_ActualProgress = nowProgress;
                }
                // Same pattern for the construction civil dates, written to ProjectControl_CC and
                // CM_CC. Worked example: at noon, with a start 30 days ahead, hjcy is 29 days 12
                // hours and .Days gives 29. With a 58-day span, the progress is 29 * 100 / 58 =
                // 50.00.
                if (!string.IsNullOrEmpty(this.DatePicker5.Text) && !string.IsNullOrEmpty(this.DatePicker6.Text))
                {
                    DateTime hjcrly = DateTime.Now;
                    eproject.ProjectControl_CC_SchStart = Convert.ToDateTime(this.DatePicker5.Text.Trim());
                    eproject.ProjectControl_CC_SchEnd = Convert.ToDateTime(this.DatePicker6.Text.Trim());
                    var hjcy = Convert.ToDateTime(eproject.ProjectControl_CC_SchStart) - hjcrly;//计划开始时间-创建时间
                    var hjlp = Convert.ToDateTime(eproject.ProjectControl_CC_SchEnd) - Convert.ToDateTime(eproject.ProjectControl_CC_SchStart);//计划结束时间-计划开始时间
                    decimal? nowProgress = hjlp.Days == 0 ? (decimal?)null : Convert.ToDecimal(Math.Round((hjcy.Days * 100.0) / hjlp.Days, 2));//计算出当前进度
                    eproject.ProjectControl_CC_Progress = nowProgress;//计算出当前进度
                    eproject.CM_CC_RevisedStart = Convert.ToDateTime(this.DatePicker5.Text.Trim());
                    eproject.CM_CC_RevisedEnd = Convert.ToDateTime(this.DatePicker6.Text.Trim());
                    eproject.CM_CC_AcutalProgress = nowProgress;
                }
                // Same pattern again for the mechanical/EI construction dates, written to
                // ProjectControl_CM and to the CM_CM revised and actual fields.
                if (!string.IsNullOrEmpty(this.DatePicker7.Text) && !string.IsNullOrEmpty(this.DatePicker8.Text))
                {
                    DateTime gzy = DateTime.Now;
                    eproject.ProjectControl_CM_SchStart = Convert.ToDateTime(this.DatePicker7.Text.Trim());
                    eproject.ProjectControl_CM_SchEnd = Convert.ToDateTime(this.DatePicker8.Text.Trim());
                    var cc = Convert.ToDateTime(eproject.ProjectControl_CM_SchStart) - gzy;//计划开始时间-创建时间
                    var ccs = Convert.ToDateTime(eproject.ProjectControl_CM_SchEnd) - Convert.ToDateTime(eproject.ProjectControl_CM_SchStart);//计划结束时间-计划开始时间
                    // Same rule again for DatePicker7/DatePicker8; a zero-day span leaves the
                    // progress unset here as well.
                    decimal? nowProgress = ccs.Days == 0 ? (decimal?)null : Convert.ToDecimal(Math.Round((cc.Days * 100.0) / ccs.Days, 2));//计算出当前进度
                    eproject.ProjectControl_CM_Progress = nowProgress;//工程管理进度
                    eproject.CM_CM_RevisedStart = Convert.ToDateTime(this.DatePicker7.Text.Trim());
                    eproject.CM_CM_RevisedEnd = Convert.ToDateTime(this.DatePicker8.Text.Trim());
                    eproject.CM_CM_AcutalProgress = nowProgress;
                }
                // The mechanical completion date sets both the milestone and the revised date. The
                // close milestone is that date plus six months. AddMonths clamps to the end of the
                // month, so 31 August gives the last day of February. If GetNewDateTime gives no
                // value, .Value throws into the catch.
                if (!string.IsNullOrEmpty(this.DatePicker9.Text))
                {
                    eproject.ProjectControl_MS_MC = BLL.Funs.GetNewDateTime(this.DatePicker9.Text.Trim());
                    eproject.ProjectControl_Revised_MC_Date = BLL.Funs.GetNewDateTime(this.DatePicker9.Text.Trim());
                    eproject.ProjectControl_MS_Close = BLL.Funs.GetNewDateTime(this.DatePicker9.Text.Trim()).Value.AddMonths(6);
                }
                // The project manager is written only when one is chosen. An empty choice leaves
                // the field unset on the update object.
                if (!string.IsNullOrEmpty(DropDownList7.SelectedValue))
                {
                    eproject.ProjectControl_ProjectManagerId = DropDownList7.SelectedValue;
                }
                // Both lookups run before the grids are read. eProject supplies the job type,
                // network number and CI_* fallbacks used below, and it is dereferenced right away.
                var resourcePlan = BLL.ResourcePlanService.GetResourcePlanByEProjectId(eProjectId);
                var eProject = BLL.EProjectService.GeteProjectById(eProjectId);


                // For job types other than "Projects" and "Small Invest", the WO text becomes the
                // project's account.
                if (eProject.ProjectControl_JobType != "Projects" && eProject.ProjectControl_JobType != "Small Invest")
                {
                    eproject.ProjectControl_Account = this.txtWO.Text;
                }
                // When a plan already existed, the stored account is copied into StudyWo. For
                // "Projects" and "Small Invest", the account on the update object is also set to
                // null. Example: an existing plan with stored account A1 and job type Projects
                // gives StudyWo A1 and a null account.
                if (resourcePlan.Count > 0)
                {
                    eproject.StudyWo = eProject.ProjectControl_Account;
                    if (eProject.ProjectControl_JobType == "Projects" || eProject.ProjectControl_JobType == "Small Invest")
                    {
                        eproject.ProjectControl_Account = null;
                    }
                }

                if (eProject != null)
                {
                    // The job status is carried over from the stored record. CDI is taken from
                    // drpCDI only while cbCDI is ticked; otherwise it is left unset.
                    eproject.ProjectControl_JobStatus = eProject.ProjectControl_JobStatus;//将状态传给图模型

                    if (this.cbCDI.Checked)
                    {
                        eproject.PM_General_CDI = this.drpCDI.SelectedValue;
                    }
                }

                #region 保存人时表、工时外去明细表(新数据）
                // A man-hour row for the project manager is added when a manager is chosen,
                // NumberBox15 holds hours and IsCTEAndCalculated accepts that user. If the check
                // fails, no row is added for the manager at all.
                if (!string.IsNullOrEmpty(DropDownList7.SelectedValue) && !string.IsNullOrEmpty(NumberBox15.Text))
                {
                    {
                        if (Sys_UserService.IsCTEAndCalculated(DropDownList7.SelectedValue))
                        {
                            // This query is deferred, so each Count and FirstOrDefault call below
                            // runs it again. With no ordering, which Type "4" row counts as first
                            // is up to the database.
                            var dis = (from x in Funs.DB.Base_DisciplinesWBS where x.Type == "4" select x);
                            Model.ManHours_Plan manhours = new Model.ManHours_Plan();
                            // This row's id comes from Guid.NewGuid, while the grid rows below use
                            // SQLHelper.GetNewID.
                            manhours.ManHoursPlanId = Guid.NewGuid().ToString();
                            manhours.ResourcePlanId = detail.ResourcePlanId;
                            manhours.EProjectId = Request.Params["eProjectId"];
                            manhours.EngineerId = DropDownList7.SelectedValue;
                            manhours.Account = txtWO.Text;
                            if (dis.Count()>0)
                            {
                                manhours.DisciplineId = dis.FirstOrDefault().DisciplinesWBSId;
                                manhours.Discipline = dis.FirstOrDefault().DisciplinesWBSName;
                                manhours.Roles = dis.FirstOrDefault().Roles;
                                // Account rule for "Projects" and "Small Invest": the network
                                // number, a dash, then an operation code. The code is NetworkOper1
                                // when the first phase item is ticked and NetworkOper otherwise,
                                // and without a network number it is the code alone. Other job
                                // types use the WO text, a dash, and WorkorderOper. Example:
                                // network N100 with NetworkOper1 0010 gives N100-0010.
                                if (eProject.ProjectControl_JobType == "Projects" || eProject.ProjectControl_JobType == "Small Invest")
                                {
                                    // Items[0] is the first phase item; this throws if checkPhase
                                    // has no items.
                                    if (this.checkPhase.Items[0].Selected)//phase 1  choose network #001
                                    {
                                        if (!string.IsNullOrEmpty(eProject.ProjectControl_NetworkNo))
                                        {
                                            manhours.Account = eProject.ProjectControl_NetworkNo + "-" + dis.FirstOrDefault().NetworkOper1;
                                        }
                                        else
                                        {
                                            manhours.Account = dis.FirstOrDefault().NetworkOper1;
                                        }
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(eProject.ProjectControl_NetworkNo))
                                        {
                                            manhours.Account = eProject.ProjectControl_NetworkNo + "-" + dis.FirstOrDefault().NetworkOper;
                                        }
                                        else
                                        {
                                            manhours.Account = dis.FirstOrDefault().NetworkOper;
                                        }
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(txtWO.Text))
                                    {
                                        manhours.Account = this.txtWO.Text + "-" + dis.FirstOrDefault().WorkorderOper;
                                    }
                                    else
                                    {
                                        manhours.Account = dis.FirstOrDefault().WorkorderOper;
                                    }
                                }
                            }
                            else
                            {
                                // With no Type "4" row, the placeholder "M00" fills the discipline
                                // fields and the Account keeps the raw WO text set above.
                                manhours.DisciplineId = "M00";
                                manhours.Discipline = "M00";
                                manhours.Roles = "M00";
                            }
                            // Convert.ToInt32 on a string accepts whole numbers only. Text like
                            // "12.5" throws and ends in the catch, unlike the grid hours below,
                            // which go through decimal first.
                            manhours.ManHours = Convert.ToInt32(NumberBox15.Text);
                            manhours.IsClose = 0;
                            manhours.AccountDisabled = 0;
                            manhoursplanlist.Add(manhours);
                        }
                    }
                }
                #endregion

                #region 保存设计子项明细工时列表
                // The plan header starts with CountNum 0 and IsClose 0.
                detail.CountNum = 0;
                detail.IsClose = 0;
                // GetMergedData returns every Grid3 row in display order with the user's edits
                // merged in. Each item holds a "values" object keyed by column name, and index i
                // lines up with DataKeys[i].
                JArray mergedDtd = Grid3.GetMergedData();
                if (mergedDtd.Count>0)
                {
                    #region 保存Interdiscipline planning member
                    // CI_Process takes the first non-empty Leader from Grid3 rows 1, 8 and 6, in
                    // that order. If all three are empty, the stored project's value is kept.
                    // These positions depend on BindGrid's code sort. The block reads up to index
                    // 11, so Grid3 needs at least twelve rows or it throws into the catch.
                    JObject jsr1 = (JObject)mergedDtd[1];
                    String userr1 = jsr1["values"]["Leader"].ToString();
                    if (!string.IsNullOrEmpty(jsr1["values"]["Sch_Start"].ToString()))
                    {
                        Convert.ToDateTime(jsr1["values"]["Sch_Start"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jsr1["values"]["Sch_End"].ToString()))
                    {
                        Convert.ToDateTime(jsr1["values"]["Sch_End"].ToString());
                    }

                    JObject jsru = (JObject)mergedDtd[8];
                    String ru = jsru["values"]["Leader"].ToString();
                    if (!string.IsNullOrEmpty(jsru["values"]["Sch_Start"].ToString()))
                    {
                        Convert.ToDateTime(jsru["values"]["Sch_Start"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jsru["values"]["Sch_End"].ToString()))
                    {
                        Convert.ToDateTime(jsru["values"]["Sch_End"].ToString());
                    }

                    JObject jsr = (JObject)mergedDtd[6];
                    String userr = jsr["values"]["Leader"].ToString();
                    if (!string.IsNullOrEmpty(jsr["values"]["Sch_Start"].ToString()))
                    {
                        Convert.ToDateTime(jsr["values"]["Sch_Start"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jsr["values"]["Sch_End"].ToString()))
                    {
                        Convert.ToDateTime(jsr["values"]["Sch_End"].ToString());
                    }
                    if (!string.IsNullOrEmpty(userr1))
                    {
                        eproject.ProjectControl_CI_Process = userr1;
                    }
                    else if (!string.IsNullOrEmpty(ru))
                    {
                        eproject.ProjectControl_CI_Process = ru;
                    }
                    else if (!string.IsNullOrEmpty(userr))
                    {
                        eproject.ProjectControl_CI_Process = userr;
                    }
                    else
                    {
                        eproject.ProjectControl_CI_Process = eProject.ProjectControl_CI_Process;
                    }
                    #endregion

                    #region 保存Interdiscipline structural member
                    // CI_Civil takes the first non-empty Leader from rows 3, 4, 5 and 2, in that
                    // order, and otherwise falls back to the stored value.
                    JObject jss1 = (JObject)mergedDtd[3];
                    String users1 = jss1["values"]["Leader"].ToString();
                    if (!string.IsNullOrEmpty(jss1["values"]["Sch_Start"].ToString()))
                    {
                        Convert.ToDateTime(jss1["values"]["Sch_Start"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jss1["values"]["Sch_End"].ToString()))
                    {
                        Convert.ToDateTime(jss1["values"]["Sch_End"].ToString());
                    }

                    JObject jssc = (JObject)mergedDtd[4];
                    String userc = jssc["values"]["Leader"].ToString();
                    if (!string.IsNullOrEmpty(jssc["values"]["Sch_Start"].ToString()))
                    {
                        Convert.ToDateTime(jssc["values"]["Sch_Start"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jssc["values"]["Sch_End"].ToString()))
                    {
                        Convert.ToDateTime(jssc["values"]["Sch_End"].ToString());
                    }

                    JObject jsst = (JObject)mergedDtd[5];
                    String usert = jsst["values"]["Leader"].ToString();
                    if (!string.IsNullOrEmpty(jsst["values"]["Sch_Start"].ToString()))
                    {
                        Convert.ToDateTime(jsst["values"]["Sch_Start"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jsst["values"]["Sch_End"].ToString()))
                    {
                        Convert.ToDateTime(jsst["values"]["Sch_End"].ToString());
                    }

                    JObject jss = (JObject)mergedDtd[2];
                    String users = jss["values"]["Leader"].ToString();
                    if (!string.IsNullOrEmpty(jss["values"]["Sch_Start"].ToString()))
                    {
                        Convert.ToDateTime(jss["values"]["Sch_Start"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jss["values"]["Sch_End"].ToString()))
                    {
                        Convert.ToDateTime(jss["values"]["Sch_End"].ToString());
                    }
                    if (!string.IsNullOrEmpty(users1))
                    {
                        eproject.ProjectControl_CI_Civil = users1;

                    }
                    else if (!string.IsNullOrEmpty(userc))
                    {
                        eproject.ProjectControl_CI_Civil = userc;

                    }
                    else if (!string.IsNullOrEmpty(usert))
                    {
                        eproject.ProjectControl_CI_Civil = usert;

                    }
                    else if (!string.IsNullOrEmpty(users))
                    {
                        eproject.ProjectControl_CI_Civil = users;

                    }
                    else
                    {
                        eproject.ProjectControl_CI_Civil = eProject.ProjectControl_CI_Civil;
                    }
                    #endregion

                    #region 保存Instrument  member
                    // CI_Instrument comes from row 11's Leader, falling back to the stored value.
                    JObject jsI = (JObject)mergedDtd[11];
                    String userI = jsI["values"]["Leader"].ToString();
                    if (!string.IsNullOrEmpty(jsI["values"]["Sch_Start"].ToString()))
                    {
                        Convert.ToDateTime(jsI["values"]["Sch_Start"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jsI["values"]["Sch_End"].ToString()))
                    {
                        Convert.ToDateTime(jsI["values"]["Sch_End"].ToString());
                    }
                    if (!string.IsNullOrEmpty(userI))
                    {
                        eproject.ProjectControl_CI_Instrument = userI;

                    }
                    else
                    {
                        eproject.ProjectControl_CI_Instrument = eProject.ProjectControl_CI_Instrument;
                    }
                    #endregion

                    #region 保存Interdiscipline Electrical member
                    // CI_Electrical prefers row 9's Leader, then row 10's, then the stored value.
                    JObject jse1 = (JObject)mergedDtd[9];
                    String usere1 = jse1["values"]["Leader"].ToString();
                    if (!string.IsNullOrEmpty(jse1["values"]["Sch_Start"].ToString()))
                    {
                        Convert.ToDateTime(jse1["values"]["Sch_Start"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jse1["values"]["Sch_End"].ToString()))
                    {
                        Convert.ToDateTime(jse1["values"]["Sch_End"].ToString());
                    }
                    JObject jse = (JObject)mergedDtd[10];
                    string usere = jse["values"]["Leader"].ToString();
                    if (!string.IsNullOrEmpty(jse["values"]["Sch_Start"].ToString()))
                    {
                        Convert.ToDateTime(jse["values"]["Sch_Start"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jse["values"]["Sch_End"].ToString()))
                    {
                        Convert.ToDateTime(jse["values"]["Sch_End"].ToString());
                    }
                    if (!string.IsNullOrEmpty(usere1))
                    {
                        eproject.ProjectControl_CI_Electrical = usere1;

                    }
                    else if (!string.IsNullOrEmpty(usere))
                    {
                        eproject.ProjectControl_CI_Electrical = usere;

                    }
                    else
                    {
                        eproject.ProjectControl_CI_Electrical = eProject.ProjectControl_CI_Electrical;
                    }
                    #endregion

                    #region 保存Equipment member
                    // CI_Equipment comes from row 7's Leader, falling back to the stored value.
                    JObject jsEq = (JObject)mergedDtd[7];
                    String userEq = jsEq["values"]["Leader"].ToString();
                    if (!string.IsNullOrEmpty(jsEq["values"]["Sch_Start"].ToString()))
                    {
                        Convert.ToDateTime(jsEq["values"]["Sch_Start"].ToString());
                    }
                    if (!string.IsNullOrEmpty(jsEq["values"]["Sch_End"].ToString()))
                    {
                        Convert.ToDateTime(jsEq["values"]["Sch_End"].ToString());
                    }
                    if (!string.IsNullOrEmpty(userEq))
                    {
                        eproject.ProjectControl_CI_Equipment = userEq;

                    }
                    else
                    {
                        eproject.ProjectControl_CI_Equipment = eProject.ProjectControl_CI_Equipment;
                    }
                    #endregion

                    #region 保存
                    // Each Grid3 row gives one detail row with Types "1" and a 1-based ISort. Its
                    // id, code, name and WBS come from positions 0 to 3 of that row's DataKeys
                    // entry.
                    Resource_PlanDetail detail1 = null;
                    for (int i = 0; i < mergedDtd.Count; i++)
                    {
                        detail1 = new Resource_PlanDetail();
                        JObject detailrow = (JObject)mergedDtd[i];
                        var Id = Grid3.DataKeys[i];
                        detail1.ResourcePlanDetailId = SQLHelper.GetNewID();
                        detail1.ResourcePlanId = detail.ResourcePlanId;
                        detail1.EProjectId = Request.Params["eProjectId"];
                        detail1.DisciplinesWBSId = Id[0].ToString();
                        detail1.DisciplinesWBSCode = Id[1].ToString();
                        detail1.DisciplinesWBSName = Id[2].ToString();
                        detail1.WBS = Id[3].ToString();
                        detail1.ISort = (i + 1);
                        // Both operation cells are read as the user edited them. They feed the
                        // man-hour Account below, except in the first-phase case, which reads
                        // NetworkOper1 from the database instead.
                        string networkO = detailrow["values"]["NetworkOper"].ToString();
                        string work = detailrow["values"]["WorkorderOper"].ToString();
                        detail1.DesignersId = detailrow["values"]["Designer"].ToString();
                        // Blank cells leave the nullable dates, ratios and hours unset. Non-blank
                        // values go through Convert and throw into the catch if they cannot be
                        // parsed.
                        if (!string.IsNullOrEmpty(detailrow["values"]["Sch_Start"].ToString()))
                        {
                            detail1.Sch_Start = Convert.ToDateTime(detailrow["values"]["Sch_Start"].ToString());
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["Sch_End"].ToString()))
                        {
                            detail1.Sch_End = Convert.ToDateTime(detailrow["values"]["Sch_End"].ToString());
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["Ratio1"].ToString()))
                        {
                            detail1.Ratio1 = Convert.ToDecimal(detailrow["values"]["Ratio1"]);
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["ManHours1"].ToString()))
                        {
                            detail1.ManHours1 = Convert.ToDecimal(detailrow["values"]["ManHours1"]);
                        }
                        detail1.CheckersId = detailrow["values"]["Checker"].ToString();
                        if (!string.IsNullOrEmpty(detailrow["values"]["Ratio2"].ToString()))
                        {
                            detail1.Ratio2 = Convert.ToDecimal(detailrow["values"]["Ratio2"]);
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["ManHours2"].ToString()))
                        {
                            detail1.ManHours2 = Convert.ToDecimal(detailrow["values"]["ManHours2"]);
                        }
                        detail1.ApproversId = detailrow["values"]["Approver"].ToString();
                        if (!string.IsNullOrEmpty(detailrow["values"]["Ratio3"].ToString()))
                        {
                            detail1.Ratio3 = Convert.ToDecimal(detailrow["values"]["Ratio3"]);
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["ManHours3"].ToString()))
                        {
                            detail1.ManHours3 = Convert.ToDecimal(detailrow["values"]["ManHours3"]);
                        }
                        detail1.LeadersId = detailrow["values"]["Leader"].ToString();
                        if (!string.IsNullOrEmpty(detailrow["values"]["Ratio4"].ToString()))
                        {
                            detail1.Ratio4 = Convert.ToDecimal(detailrow["values"]["Ratio4"]);
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["ManHours4"].ToString()))
                        {
                            detail1.ManHours4 = Convert.ToDecimal(detailrow["values"]["ManHours4"]);
                        }
                        detail1.Types = "1";
                        DetailList.Add(detail1);

                        // A PM row is added when any of the four person cells is filled. It stores
                        // the discipline code, name and WBS, plus the row's dates as both
                        // scheduled and revised values. It stores none of the person ids.
                        if (!string.IsNullOrEmpty(detailrow["values"]["Designer"].ToString()) ||
                            !string.IsNullOrEmpty(detailrow["values"]["Checker"].ToString()) ||
                            !string.IsNullOrEmpty(detailrow["values"]["Approver"].ToString()) ||
                            !string.IsNullOrEmpty(detailrow["values"]["Leader"].ToString()))
                        {
                            Editor_PM pm = new Editor_PM();
                            pm.PMId = SQLHelper.GetNewID();
                            pm.EProjectId = Request.Params["eProjectId"];
                            pm.DisciplinesWBSCode = Id[1].ToString();
                            pm.DisciplinesWBSName = Id[2].ToString();
                            pm.WBS = Id[3].ToString();
                            if (!string.IsNullOrEmpty(detailrow["values"]["Sch_Start"].ToString()))
                            {
                                pm.SchStart = Convert.ToDateTime(detailrow["values"]["Sch_Start"].ToString());
                                pm.RevisedStart = Convert.ToDateTime(detailrow["values"]["Sch_Start"].ToString());
                            }
                            if (!string.IsNullOrEmpty(detailrow["values"]["Sch_End"].ToString()))
                            {
                                pm.SchEnd = Convert.ToDateTime(detailrow["values"]["Sch_End"].ToString());
                                pm.RevisedEnd = Convert.ToDateTime(detailrow["values"]["Sch_End"].ToString());
                            }
                            PMlist.Add(pm);
                        }

                        // The four person cells and the four hours cells are each joined with '@'
                        // and split again, giving two aligned four-slot arrays. Slot 0 is
                        // designer, 1 checker, 2 approver and 3 leader. Example: "u1@@u3@" and
                        // "8@@4@" give rows for u1 with 8 hours and u3 with 4 hours. An '@' inside
                        // a value would shift the slots.
                        string user = detailrow["values"]["Designer"].ToString() + "@" + detailrow["values"]["Checker"].ToString() + "@" + detailrow["values"]["Approver"].ToString() + "@" + detailrow["values"]["Leader"].ToString();
                        string manhours = detailrow["values"]["ManHours1"].ToString() + "@" + detailrow["values"]["ManHours2"].ToString() + "@" + detailrow["values"]["ManHours3"].ToString() + "@" + detailrow["values"]["ManHours4"].ToString();
                        string[] wd = user.Split('@');
                        string[] wd1 = manhours.Split('@');

                        Model.ManHours_Plan manhours1 = null;
                        // Empty slots are skipped. A user who appears in two slots gets two
                        // man-hour rows, one for each role.
                        for (int j = 0; j < wd.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(wd[j].ToString()))
                            {
                                manhours1 = new Model.ManHours_Plan();
                                // This grid uses the typed GetNewID overload for man-hour ids;
                                // Grid4 and Grid5 use the plain call.
                                manhours1.ManHoursPlanId = SQLHelper.GetNewID(typeof(Model.ManHours_Plan));
                                manhours1.ResourcePlanId = detail.ResourcePlanId;
                                manhours1.EProjectId = Request.Params["eProjectId"];
                                manhours1.EngineerId = wd[j].ToString();
                                // Only users accepted by this check get their entered hours; all
                                // others get 0. An accepted user with an empty hours cell leaves
                                // ManHours at the model default. The text is read as a decimal
                                // and rounded to a whole number; the detail row keeps the decimal
                                // hours.
                                if (Sys_UserService.IsCTEAndCalculated(wd[j]))//判断是否是CTE并计算
                                {
                                    if (!string.IsNullOrEmpty(wd1[j].ToString()))
                                    {
                                        manhours1.ManHours = Convert.ToInt32(Convert.ToDecimal(wd1[j].ToString()));
                                    }
                                }
                                else
                                {
                                    manhours1.ManHours = 0;
                                }
                                manhours1.DisciplineId = Id[0].ToString();
                                manhours1.Discipline = Id[2].ToString();
                                // The discipline record is fetched once for each filled slot. The
                                // role is built from its column that matches the slot. Example:
                                // Checker C1 in slot 1 gives "C1_Checker". In slot 0, the designer
                                // values D10 and D20 are used as they stand, with no suffix.
                                Model.Base_DisciplinesWBS dis = BLL.DisciplinesWBSService.GetDisciplinesWBSById(Id[0].ToString());
                                string role = string.Empty;
                                //给明细表的角色赋值
                                if (j == 0)
                                {
                                    if (dis.Designer == "D10" || dis.Designer == "D20")
                                    {
                                        role = dis.Designer;
                                    }
                                    else
                                    {
                                        role = dis.Designer + "_Designer";
                                    }

                                }
                                if (j == 1)
                                {
                                    role = dis.Checker + "_Checker";
                                }
                                if (j == 2)
                                {
                                    role = dis.Approver + "_Approver";
                                }
                                if (j == 3)
                                {
                                    role = dis.Leader + "_Leader";
                                }
                                manhours1.Roles = role;
                                // Same account rule as the project-manager row. In the
                                // non-first-phase case, it uses the grid's edited NetworkOper
                                // cell, and for other job types it uses the edited WorkorderOper
                                // cell.
                                if (eProject.ProjectControl_JobType == "Projects" || eProject.ProjectControl_JobType == "Small Invest")
                                {
                                    if (this.checkPhase.Items[0].Selected)//phase 1  choose network #001
                                    {
                                        if (!string.IsNullOrEmpty(eProject.ProjectControl_NetworkNo))
                                        {
                                            manhours1.Account = eProject.ProjectControl_NetworkNo + "-" + dis.NetworkOper1;
                                        }
                                        else
                                        {
                                            manhours1.Account = dis.NetworkOper1;
                                        }
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(eProject.ProjectControl_NetworkNo))
                                        {
                                            manhours1.Account = eProject.ProjectControl_NetworkNo + "-" + networkO;
                                        }
                                        else
                                        {
                                            manhours1.Account = networkO;
                                        }
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(txtWO.Text))
                                    {
                                        manhours1.Account = this.txtWO.Text + "-" + work;
                                    }
                                    else
                                    {
                                        manhours1.Account = work;
                                    }
                                }
                                // New man-hour rows start open, with their account enabled.
                                manhours1.IsClose = 0;
                                manhours1.AccountDisabled = 0;
                                manhoursplanlist.Add(manhours1);
                            }
                        }
                    }
                    #endregion
                }
                #endregion


                #region 公共服务
                // Grid4 rows become detail rows with Types "2". They have three person slots and
                // no dates, no Leader and no Ratio4 or ManHours4, and they add no PM rows. The
                // man-hour Roles come straight from the grid's Roles cell.
                JArray megedData = Grid4.GetMergedData();
                if (megedData.Count > 0)
                {
                    Resource_PlanDetail detail2 = null;
                    for (int i = 0; i < megedData.Count; i++)
                    {
                        JObject detailrow = (JObject)megedData[i];
                        detail2 = new Resource_PlanDetail();
                        detail2.ResourcePlanDetailId = SQLHelper.GetNewID();
                        detail2.ResourcePlanId = detail.ResourcePlanId;
                        detail2.EProjectId = Request.Params["eProjectId"];
                        var Id = Grid4.DataKeys[i];
                        detail2.ISort = (i + 1);
                        detail2.DisciplinesWBSId = Id[0].ToString();
                        detail2.DisciplinesWBSCode = Id[1].ToString();
                        detail2.DisciplinesWBSName = Id[2].ToString();
                        detail2.WBS = Id[3].ToString();
                        string networkO = detailrow["values"]["NetworkOper"].ToString();
                        string work = detailrow["values"]["WorkorderOper"].ToString();
                        detail2.DesignersId = detailrow["values"]["Designer"].ToString();
                        if (!string.IsNullOrEmpty(detailrow["values"]["Ratio1"].ToString()))
                        {
                            detail2.Ratio1 = Convert.ToDecimal(detailrow["values"]["Ratio1"]);
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["ManHours1"].ToString()))
                        {
                            detail2.ManHours1 = Convert.ToDecimal(detailrow["values"]["ManHours1"]);
                        }
                        detail2.CheckersId = detailrow["values"]["Checker"].ToString();
                        if (!string.IsNullOrEmpty(detailrow["values"]["Ratio2"].ToString()))
                        {
                            detail2.Ratio2 = Convert.ToDecimal(detailrow["values"]["Ratio2"]);
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["ManHours2"].ToString()))
                        {
                            detail2.ManHours2 = Convert.ToDecimal(detailrow["values"]["ManHours2"]);
                        }

                        detail2.ApproversId = detailrow["values"]["Approver"].ToString();
                        if (!string.IsNullOrEmpty(detailrow["values"]["Ratio3"].ToString()))
                        {
                            detail2.Ratio3 = Convert.ToDecimal(detailrow["values"]["Ratio3"]);
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["ManHours3"].ToString()))
                        {
                            detail2.ManHours3 = Convert.ToDecimal(detailrow["values"]["ManHours3"]);
                        }
                        detail2.Types = "2";
                        DetailList.Add(detail2);
                        // A designer on the Construction Management row becomes the project's
                        // construction manager, stored as both id and user name. An empty designer
                        // leaves both fields unset on the update object.
                        if (detail2.DisciplinesWBSName == "Construction Management")
                        {
                            if (!string.IsNullOrEmpty(detail2.DesignersId))
                            {
                                eproject.ProjectControl_ConstManagerId = detail2.DesignersId;
                                eproject.ProjectControl_ConstManager = BLL.Sys_UserService.GetUserNameByUserId(detail2.DesignersId);
                            }
                        }

                        // Three slots here: "u1@u2@" splits into u1, u2 and an empty third slot,
                        // which is skipped.
                        string user = detailrow["values"]["Designer"].ToString() + "@" + detailrow["values"]["Checker"].ToString() + "@" + detailrow["values"]["Approver"].ToString();
                        string manhours = detailrow["values"]["ManHours1"].ToString() + "@" + detailrow["values"]["ManHours2"].ToString() + "@" + detailrow["values"]["ManHours3"].ToString();
                        string[] wd = user.Split('@');
                        string[] wd1 = manhours.Split('@');
                        Model.ManHours_Plan manhours1 = null;
                        for (int j = 0; j < wd.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(wd[j].ToString()))
                            {
                                manhours1 = new Model.ManHours_Plan();
                                manhours1.ManHoursPlanId = SQLHelper.GetNewID();
                                manhours1.ResourcePlanId = detail.ResourcePlanId;
                                manhours1.EProjectId = Request.Params["eProjectId"];
                                manhours1.Roles = detailrow["values"]["Roles"].ToString();
                                manhours1.EngineerId = wd[j].ToString();
                                if (Sys_UserService.IsCTEAndCalculated(wd[j]))//判断是否是CTE并计算
                                {
                                    if (!string.IsNullOrEmpty(wd1[j].ToString()))
                                    {
                                        manhours1.ManHours = Convert.ToInt32(Convert.ToDecimal(wd1[j].ToString()));
                                    }
                                }
                                else
                                {
                                    manhours1.ManHours = 0;
                                }
                                manhours1.DisciplineId = Id[0].ToString();
                                manhours1.Discipline = Id[2].ToString();
                                // The discipline record here supplies NetworkOper1 only, for the
                                // first-phase account. Every other case uses the grid's cells.
                                Model.Base_DisciplinesWBS dis = BLL.DisciplinesWBSService.GetDisciplinesWBSById(Id[0].ToString());
                                if (eProject.ProjectControl_JobType == "Projects" || eProject.ProjectControl_JobType == "Small Invest")
                                {
                                    if (this.checkPhase.Items[0].Selected)//phase 1  choose network #1
                                    {
                                        if (!string.IsNullOrEmpty(eProject.ProjectControl_NetworkNo))
                                        {
                                            manhours1.Account = eProject.ProjectControl_NetworkNo + "-" + dis.NetworkOper1;
                                        }
                                        else
                                        {
                                            manhours1.Account = dis.NetworkOper1;
                                        }
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(eProject.ProjectControl_NetworkNo))
                                        {
                                            manhours1.Account = eProject.ProjectControl_NetworkNo + "-" + networkO;
                                        }
                                        else
                                        {
                                            manhours1.Account = networkO;
                                        }
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(txtWO.Text))
                                    {
                                        manhours1.Account = this.txtWO.Text + "-" + work;
                                    }
                                    else
                                    {
                                        manhours1.Account = work;
                                    }
                                }
                                manhours1.IsClose = 0;
                                manhours1.AccountDisabled = 0;
                                manhoursplanlist.Add(manhours1);
                            }
                        }
                    }
                }
                #endregion

                #region 施工子项
                // Grid5 rows are handled like Grid4 rows, with Types "3" and no construction
                // manager rule.
                JArray mergedDtd1 = Grid5.GetMergedData();
                if (mergedDtd1.Count > 0)
                {
                    Resource_PlanDetail detail3 = null;
                    for (int i = 0; i < mergedDtd1.Count; i++)
                    {
                        JObject detailrow = (JObject)mergedDtd1[i];
                        detail3 = new Resource_PlanDetail();
                        detail3.ResourcePlanDetailId = SQLHelper.GetNewID();
                        detail3.ResourcePlanId = detail.ResourcePlanId;
                        detail3.EProjectId = Request.Params["eProjectId"];
                        var Id = Grid5.DataKeys[i];
                        detail3.DisciplinesWBSId = Id[0].ToString();
                        detail3.DisciplinesWBSCode = Id[1].ToString();
                        detail3.DisciplinesWBSName = Id[2].ToString();
                        detail3.WBS = Id[3].ToString();
                        detail3.ISort = (i + 1);
                        string networkO = detailrow["values"]["NetworkOper"].ToString();
                        string work = detailrow["values"]["WorkorderOper"].ToString();
                        detail3.DesignersId = detailrow["values"]["Designer"].ToString();
                        if (!string.IsNullOrEmpty(detailrow["values"]["Ratio1"].ToString()))
                        {
                            detail3.Ratio1 = Convert.ToDecimal(detailrow["values"]["Ratio1"]);
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["ManHours1"].ToString()))
                        {
                            detail3.ManHours1 = Convert.ToDecimal(detailrow["values"]["ManHours1"]);
                        }
                        detail3.CheckersId = detailrow["values"]["Checker"].ToString();
                        if (!string.IsNullOrEmpty(detailrow["values"]["Ratio2"].ToString()))
                        {
                            detail3.Ratio2 = Convert.ToDecimal(detailrow["values"]["Ratio2"]);
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["ManHours2"].ToString()))
                        {
                            detail3.ManHours2 = Convert.ToDecimal(detailrow["values"]["ManHours2"]);
                        }

                        detail3.ApproversId = detailrow["values"]["Approver"].ToString();
                        if (!string.IsNullOrEmpty(detailrow["values"]["Ratio3"].ToString()))
                        {
                            detail3.Ratio3 = Convert.ToDecimal(detailrow["values"]["Ratio3"]);
                        }
                        if (!string.IsNullOrEmpty(detailrow["values"]["ManHours3"].ToString()))
                        {
                            detail3.ManHours3 = Convert.ToDecimal(detailrow["values"]["ManHours3"]);
                        }
                        detail3.Types = "3";
                        DetailList.Add(detail3);

                        string user = detailrow["values"]["Designer"].ToString() + "@" + detailrow["values"]["Checker"].ToString() + "@" + detailrow["values"]["Approver"].ToString();
                        string manhours = detailrow["values"]["ManHours1"].ToString() + "@" + detailrow["values"]["ManHours2"].ToString() + "@" + detailrow["values"]["ManHours3"].ToString();
                        string[] wd = user.Split('@');
                        string[] wd1 = manhours.Split('@');
                        Model.ManHours_Plan manhours1 = null;
                        for (int j = 0; j < wd.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(wd[j].ToString()))
                            {
                                manhours1 = new Model.ManHours_Plan();
                                manhours1.ManHoursPlanId = SQLHelper.GetNewID();
                                manhours1.ResourcePlanId = detail.ResourcePlanId;
                                manhours1.EProjectId = Request.Params["eProjectId"];
                                manhours1.Roles = detailrow["values"]["Roles"].ToString();
                                manhours1.EngineerId = wd[j].ToString();
                                if (Sys_UserService.IsCTEAndCalculated(wd[j]))//判断是否是CTE并计算
                                {
                                    if (!string.IsNullOrEmpty(wd1[j].ToString()))
                                    {
                                        manhours1.ManHours = Convert.ToInt32(Convert.ToDecimal(wd1[j].ToString()));
                                    }
                                }
                                else
                                {
                                    manhours1.ManHours = 0;
                                }
                                manhours1.DisciplineId = Id[0].ToString();
                                manhours1.Discipline = Id[2].ToString();
                                Model.Base_DisciplinesWBS dis = BLL.DisciplinesWBSService.GetDisciplinesWBSById(Id[0].ToString());
                                if (eProject.ProjectControl_JobType == "Projects" || eProject.ProjectControl_JobType == "Small Invest")
                                {
                                    if (this.checkPhase.Items[0].Selected)//phase 1  choose network #1
                                    {
                                        if (!string.IsNullOrEmpty(eProject.ProjectControl_NetworkNo))
                                        {
                                            manhours1.Account = eProject.ProjectControl_NetworkNo + "-" + dis.NetworkOper1;
                                        }
                                        else
                                        {
                                            manhours1.Account = dis.NetworkOper1;
                                        }
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(eProject.ProjectControl_NetworkNo))
                                        {
                                            manhours1.Account = eProject.ProjectControl_NetworkNo + "-" + networkO;
                                        }
                                        else
                                        {
                                            manhours1.Account = networkO;
                                        }
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(txtWO.Text))
                                    {
                                        manhours1.Account = this.txtWO.Text + "-" + work;
                                    }
                                    else
                                    {
                                        manhours1.Account = work;
                                    }
                                }
                                manhours1.IsClose = 0;
                                manhours1.AccountDisabled = 0;
                                manhoursplanlist.Add(manhours1);
                            }
                        }
                    }
                }
                #endregion
                // All five pieces go to AddTran in a single call. On success, CTEInvolved is
                // worked out from the stored data; on failure, an alert is shown and the window
                // stays open.
                if (BLL.ResourcePlanService.AddTran(detail, eproject, DetailList, PMlist, manhoursplanlist))
                {
                    //获取表内CTEInvolved
                    string CTEInvolved = "N";
                    // The project is read again after AddTran, and the man-hour query below covers
                    // every ManHours_Plan row with this project id, including the rows just saved.
                    Editor_EProject model = Funs.DB.Editor_EProject.FirstOrDefault(x => x.EProjectId == eProjectId);
                    //当前Work Order所对应的EPR项目的Project Manager和Project Engineer信息。如果属于CTE，则在Order Record系统中的Record List页面Work Order的状态栏下边增加一个新的可筛选项CTEInvolved
                    if (!string.IsNullOrEmpty(model.ProjectControl_LeadByName))
                    {
                        // A LeadByName containing "CTE", matched case-sensitively, gives "Y"
                        // straight away. Otherwise, each man-hour engineer is joined to their
                        // department, and the first one whose department name contains "CTE" gives
                        // "Y" and stops the scan. An empty LeadByName gives "N" without looking at
                        // man-hours.
                        if (model.ProjectControl_LeadByName.Contains("CTE"))
                        {
                            CTEInvolved = "Y";
                        }
                        else
                        {
                            var all = Funs.DB.ManHours_Plan.Where(x => x.EProjectId == eProjectId);
                            foreach (var m in all)
                            {
                                if (!string.IsNullOrEmpty(m.EngineerId))
                                {
                                    // Each engineer is checked with its own count query, so a
                                    // project with many man-hour rows runs one query per row until
                                    // a match is found.
                                    var judger = Funs.DB.Sys_User.Join(Funs.DB.Base_Depart, x => x.DepartId, y => y.DepartId, (x, y)
                                        => new { x = x, y = y }).Where(h => h.x.UserId == m.EngineerId && h.y.DepartName.Contains("CTE")).Select(h => h.x).Count();
                                    if (judger > 0)
                                    {
                                        CTEInvolved = "Y";
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        CTEInvolved = "N";
                    }
                    // This change is written by its own SubmitChanges, after AddTran returned. If
                    // it throws, the plan is already saved but the catch shows the failure alert.
                    model.CTEInvolved = CTEInvolved;
                    Funs.DB.SubmitChanges();
                    // The window is hidden with a postback reference, so the page that opened it
                    // gets a postback after the save.
                    ShowNotify("Save Successfully!");
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
                else
                {
                    Alert.ShowInParent(Resources.Lan.UpdateFailed, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // The exception message is appended to the localized failure text.
                Alert.ShowInParent(Resources.Lan.UpdateFailed + ex.Message, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 当前阶段选择NotApplicable1
        /// <summary>
        /// 当前阶段选择NotApplicable1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbNotApplicable1_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Ticking N/A disables and clears the approval date; unticking re-enables the box but
            // leaves it empty. txtSchStart1_TextChanged makes this checkbox read-only while a date
            // is set. Together the two handlers stop a date and N/A from both being set through
            // the form.
            if (this.cbNotApplicable1.Checked)
            {
                this.txtSchStart1.Enabled = false;
                this.txtSchStart1.Text = "";
            }
            else
            {
                this.txtSchStart1.Enabled = true;
            }
        }
        #endregion


        #region CDI Required?

        /// <summary>
        /// Ticking reloads the "PM-CDI" list each time, which resets any earlier selection.
        /// Unticking removes the items and disables the list. btnSave_Click reads drpCDI only while
        /// this box is ticked.
        /// </summary>
        protected void cbCDI_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (this.cbCDI.Checked)
            {
                this.drpCDI.Enabled = true;
                BLL.ConstService.InitConstValueDropDownList(drpCDI, "PM-CDI", false);//初始化CDI接口文件
            }
            else
            {
                this.drpCDI.Items.Clear();
                this.drpCDI.Enabled = false;
            }
        }

        #endregion

        #region PM里的编辑工时明细(老字段)
        /// <summary>
        /// 计划批准日期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtSchStart1_TextChanged(object sender, EventArgs e)
        {
            // While an approval date is picked, the N/A box is read-only. Clearing the date makes
            // it editable again.
            if (this.txtSchStart1.SelectedDate.HasValue)
            {
                this.cbNotApplicable1.Readonly = true;
            }
            else
            {
                this.cbNotApplicable1.Readonly = false;
            }
        }
        /// <summary>
        /// 计划批准日期选择全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbNotApplicable2_CheckedChanged(object sender, CheckedEventArgs e)
        {
            // Same pairing for the civil design dates: ticking N/A disables and clears both
            // pickers.
            if (this.cbNotApplicable2.Checked)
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
        /// 土建工程计划开始时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtSchStart2_TextChanged(object sender, EventArgs e)
        {
            // The start and end handlers share one condition. Clearing one date while the other is
            // still set keeps the N/A box locked.
            if (this.txtSchStart2.SelectedDate.HasValue || this.txtSchEnd2.SelectedDate.HasValue)
            {
                this.cbNotApplicable2.Readonly = true;
            }
            else
            {
                this.cbNotApplicable2.Readonly = false;
            }
        }
        /// <summary>
        /// 土建工程计划结束时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtSchEnd2_TextChanged(object sender, EventArgs e)
        {
            // Same check as txtSchStart2_TextChanged, so the box state does not depend on which
            // picker changed.
            if (this.txtSchStart2.SelectedDate.HasValue || this.txtSchEnd2.SelectedDate.HasValue)
            {
                this.cbNotApplicable2.Readonly = true;
            }
            else
            {
                this.cbNotApplicable2.Readonly = false;
            }
        }
        /// <summary>
        /// CheckBox1 is the N/A box for the mechanical/EI design pair, DatePicker1 and DatePicker2.
        /// Ticking it disables and clears both.
        /// </summary>
        protected void CheckBox1_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (this.CheckBox1.Checked)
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
        /// 机电仪表设计计划开始时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DatePicker1_TextChanged(object sender, EventArgs e)
        {
            // Either mechanical/EI design date locks CheckBox1. It unlocks only when both dates
            // are empty.
            if (this.DatePicker1.SelectedDate.HasValue || this.DatePicker2.SelectedDate.HasValue)
            {
                this.CheckBox1.Readonly = true;
            }
            else
            {
                this.CheckBox1.Readonly = false;
            }
        }
        /// <summary>
        /// 机电仪表设计计划时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DatePicker2_TextChanged(object sender, EventArgs e)
        {
            // Same condition as DatePicker1_TextChanged.
            if (this.DatePicker1.SelectedDate.HasValue || this.DatePicker2.SelectedDate.HasValue)
            {
                this.CheckBox1.Readonly = true;
            }
            else
            {
                this.CheckBox1.Readonly = false;
            }
        }
        /// <summary>
        /// CheckBox2 is the N/A box for the procurement pair, DatePicker3 and DatePicker4. Ticking
        /// it also stops the LP progress block from running on save, since the two dates are
        /// cleared.
        /// </summary>
        protected void CheckBox2_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (this.CheckBox2.Checked)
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
        /// 物资采购工程计划开始时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DatePicker3_TextChanged(object sender, EventArgs e)
        {
            // Either procurement date locks CheckBox2; both must be empty to unlock it.
            if (this.DatePicker3.SelectedDate.HasValue || this.DatePicker4.SelectedDate.HasValue)
            {
                this.CheckBox2.Readonly = true;
            }
            else
            {
                this.CheckBox2.Readonly = false;
            }
        }
        /// <summary>
        /// 物资采购工程计划结束时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DatePicker4_TextChanged(object sender, EventArgs e)
        {
            // Same condition as DatePicker3_TextChanged.
            if (this.DatePicker3.SelectedDate.HasValue || this.DatePicker4.SelectedDate.HasValue)
            {
                this.CheckBox2.Readonly = true;
            }
            else
            {
                this.CheckBox2.Readonly = false;
            }
        }
        /// <summary>
        /// CheckBox3 is the N/A box for the construction civil pair, DatePicker5 and DatePicker6,
        /// which feed the CC progress on save.
        /// </summary>
        protected void CheckBox3_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (this.CheckBox3.Checked)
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
        /// 土建工程计划开始时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DatePicker5_TextChanged(object sender, EventArgs e)
        {
            // Either construction civil date locks CheckBox3.
            if (this.DatePicker5.SelectedDate.HasValue || this.DatePicker6.SelectedDate.HasValue)
            {
                this.CheckBox3.Readonly = true;
            }
            else
            {
                this.CheckBox3.Readonly = false;
            }
        }
        /// <summary>
        /// 土建工程计划结束时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DatePicker6_TextChanged(object sender, EventArgs e)
        {
            // Same condition as DatePicker5_TextChanged.
            if (this.DatePicker5.SelectedDate.HasValue || this.DatePicker6.SelectedDate.HasValue)
            {
                this.CheckBox3.Readonly = true;
            }
            else
            {
                this.CheckBox3.Readonly = false;
            }
        }
        /// <summary>
        /// CheckBox4 is the N/A box for the mechanical/EI construction pair, DatePicker7 and
        /// DatePicker8, which feed the CM progress on save.
        /// </summary>
        protected void CheckBox4_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (this.CheckBox4.Checked)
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
        /// 机电仪表工程计划开始时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DatePicker7_TextChanged(object sender, EventArgs e)
        {
            // Either mechanical/EI construction date locks CheckBox4.
            if (this.DatePicker7.SelectedDate.HasValue || this.DatePicker8.SelectedDate.HasValue)
            {
                this.CheckBox4.Readonly = true;
            }
            else
            {
                this.CheckBox4.Readonly = false;
            }
        }
        /// <summary>
        /// 机电仪表工程计划结束时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DatePicker8_TextChanged(object sender, EventArgs e)
        {
            // Same condition as DatePicker7_TextChanged.
            if (this.DatePicker7.SelectedDate.HasValue || this.DatePicker8.SelectedDate.HasValue)
            {
                this.CheckBox4.Readonly = true;
            }
            else
            {
                this.CheckBox4.Readonly = false;
            }
        }
        /// <summary>
        /// CheckBox5 is the N/A box for the single mechanical completion date. Clearing DatePicker9
        /// means no MC or close milestone is set on save.
        /// </summary>
        protected void CheckBox5_CheckedChanged(object sender, CheckedEventArgs e)
        {
            if (this.CheckBox5.Checked)
            {
                this.DatePicker9.Enabled = false;
                this.DatePicker9.Text = "";
            }
            else
            {
                this.DatePicker9.Enabled = true;
            }
        }
        protected void DatePicker9_TextChanged(object sender, EventArgs e)
        {
            // A picked completion date makes CheckBox5 read-only until the date is cleared.
            if (this.DatePicker9.SelectedDate.HasValue)
            {
                this.CheckBox5.Readonly = true;
            }
            else
            {
                this.CheckBox5.Readonly = false;
            }
        }
        #endregion


    }
}
