/*
 * Maintains Base_DisciplinesWBS records through a filterable, paged grid and an edit form that
 * either adds or updates a record. On the first load the page binds the department and type
 * dropdowns and the grid. On later postbacks BindGrid runs again whenever the filters, paging or
 * data change. Selecting a row copies its record into the form and stores its ID in hfFormID. That
 * hidden value decides whether Save adds (empty ID) or updates, and which record the Delete button
 * removes, while the user's permission list decides which buttons appear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using FineUIPro;

namespace FineUIPro.Web.BaseInfo
{
    public partial class DisciplinesWBS : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Dropdown sources and the first grid are bound only on the initial request, so
            // postbacks keep the user's filter and form selections.
            if (!IsPostBack)
            {
                // Permissions are applied first so that buttons granted to the user are visible on
                // the first render.
                this.GetButtonPower();
                // Keeps the page-size selector in step with the grid, e.g. a grid PageSize of 20
                // selects the "20" item.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                this.drpDepartmentIdS.DataTextField = "DepartName";
                this.drpDepartmentIdS.DataValueField = "DepartId";
                this.drpDepartmentIdS.DataSource = BLL.DepartService.GetDepartList();
                this.drpDepartmentIdS.DataBind();
                // Adds the please-select entry; BindGrid treats the value "null" as no department
                // filter.
                Funs.FineUIPleaseSelect(this.drpDepartmentIdS);

                this.drpDepartId.DataTextField = "DepartName";
                this.drpDepartId.DataValueField = "DepartId";
                this.drpDepartId.DataSource = BLL.DepartService.GetDepartList();
                this.drpDepartId.DataBind();
                Funs.FineUIPleaseSelect(this.drpDepartId);
                // Index 0 is the empty choice for the form's department dropdown.
                this.drpDepartId.SelectedIndex = 0;

                this.drpType.DataTextField = "ConstText";
                this.drpType.DataValueField = "ConstValue";
                this.drpType.DataSource = BLL.ConstValue.drpConstItemList("Resource_PlanType");
                this.drpType.DataBind();
                // The form's type list gets a please-select entry so that btnSave_Click can reject
                // a save with no type chosen.
                Funs.FineUIPleaseSelect(this.drpType);

                this.drpTypeS.DataTextField = "ConstText";
                this.drpTypeS.DataValueField = "ConstValue";
                this.drpTypeS.DataSource = BLL.ConstValue.drpConstItemList("Resource_PlanType");
                this.drpTypeS.DataBind();
                // The filter type list has no please-select entry, so the grid is always filtered
                // by a concrete type, starting with the first constant in the list.
                this.drpTypeS.SelectedIndex = 0;
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The base query always filters by Type, and the optional filters below are added as
            // parameters, not as concatenated values.
            string strSql = @"SELECT DisciplinesWBSId,DisciplinesWBSCode,DisciplinesWBSName,WBS,DepartId,DepartName,Designer,Checker,Approver,Leader,Roles,Remark,Type,NetworkOper,NetworkOper1,WorkorderOper FROM Base_DisciplinesWBS WHERE Type=@Type";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@Type", this.drpTypeS.SelectedValue));
            if (!string.IsNullOrEmpty(this.txtDisciplinesWBSNameS.Text.Trim()))
            {
                strSql += " AND DisciplinesWBSName LIKE @DisciplinesWBSName ";
                // A name filter such as "pipe" becomes the pattern "%pipe%", which matches any
                // name containing it.
                listStr.Add(new SqlParameter("@DisciplinesWBSName", "%" + this.txtDisciplinesWBSNameS.Text.Trim() + "%"));
            }

            // The value "null" means no department was chosen, so no DepartId condition is added.
            if (this.drpDepartmentIdS.SelectedValue != "null")
            {
                strSql += " AND DepartId=@DepartId ";
                listStr.Add(new SqlParameter("@DepartId", this.drpDepartmentIdS.SelectedValue));
            }

            SqlParameter[] parameter = listStr.ToArray();
            // All matching rows are loaded, with no paging in the SQL itself.
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the unpaged total so the pager can count pages, e.g. 45 rows at a
            // page size of 20 gives three pages; GetPagedDataTable then receives the full table
            // and its result is bound.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

            // Column layout follows the filter type. Type "1" shows columns 8 to 11, hides column
            // 12 and uses a width of 1200. Any other type shows only column 12 of these and uses a
            // width of 940.
            if (drpTypeS.SelectedValue != "1")
            {
                Grid1.Columns[8].Hidden = true;
                Grid1.Columns[9].Hidden = true;
                Grid1.Columns[10].Hidden = true;
                Grid1.Columns[11].Hidden = true;
                Grid1.Columns[12].Hidden = false;
                Grid1.Width = 940;
            }
            else
            {
                Grid1.Columns[8].Hidden = false;
                Grid1.Columns[9].Hidden = false;
                Grid1.Columns[10].Hidden = false;
                Grid1.Columns[11].Hidden = false;
                Grid1.Columns[12].Hidden = true;
                Grid1.Width = 1200;
            }


        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored before rebinding so that BindGrid pages from it.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 改变分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size comes from the selector's value, and the rebind applies it.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 新增点击事件
        /// <summary>
        /// 新增点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Clearing the form, including hfFormID, makes the next Save an insert.
            this.EmptyText();
        }

        /// <summary>
        /// 清空文本框
        /// </summary>
        private void EmptyText()
        {
            // btnSave_Click reads an empty hfFormID as a new record.
            this.hfFormID.Text = string.Empty;
            this.txtDisciplinesWBSCode.Text = string.Empty;
            this.txtDisciplinesWBSName.Text = string.Empty;
            this.txtWBS.Text = string.Empty;
            // The string "null" selects the please-select entries added in Page_Load.
            this.drpDepartId.SelectedValue = "null";
            this.drpType.SelectedValue = "null";
            this.txtNetworkOper.Text = string.Empty;
            this.txtNetworkOper1.Text = string.Empty;
            this.txtWorkorderOper.Text = string.Empty;
            this.txtDesigner.Text = string.Empty;
            this.txtChecker.Text = string.Empty;
            this.txtApprover.Text = string.Empty;
            this.txtLeader.Text = string.Empty;
            this.txtRoles.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            // Delete stays disabled until EditData loads a row into the form.
            this.btnDelete.Enabled = false;
        }
        #endregion

        #region 行选择事件
        /// <summary>
        /// 行选择事件
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Selecting a row loads its record into the form.
            EditData();
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the record currently loaded in the form, identified by hfFormID.
            BLL.DisciplinesWBSService.DeleteDisciplinesWBSById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the DisciplinesWBS");
            // Clearing the ID means a following Save adds a new record instead of targeting the
            // removed one.
            this.hfFormID.Text = string.Empty;
            this.BindGrid();
        }

        /// <summary>
        /// 删除明细数据
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">事件项</param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // With no selected rows, nothing is deleted and the form is left as it was.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Each selected row is deleted by its first data key and logged on its own,
                    // e.g. three selected rows give three deletions and three log entries.
                    BLL.DisciplinesWBSService.DeleteDisciplinesWBSById(Grid1.DataKeys[rowIndex][0].ToString());
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the DisciplinesWBS");
                }
                // One rebind after the loop shows all the deletions, and the form is then cleared
                // in case it held a deleted record.
                BindGrid();
                this.EmptyText();
            }
        }
        #endregion

        #region 编辑明细数据
        /// <summary>
        /// 编辑明细数据
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 编辑数据方法
        /// </summary>
        private void EditData()
        {
            // Guards the context-menu edit path, which can run without a selection.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            // SelectedRowID picks the single record that is loaded, even when several rows are
            // selected.
            string id = Grid1.SelectedRowID;
            Model.Base_DisciplinesWBS disciplinesWBS = BLL.DisciplinesWBSService.GetDisciplinesWBSById(id);
            // If the record no longer exists, the form and hfFormID keep their previous contents.
            if (disciplinesWBS != null)
            {
                this.txtDisciplinesWBSCode.Text = disciplinesWBS.DisciplinesWBSCode;
                this.txtDisciplinesWBSName.Text = disciplinesWBS.DisciplinesWBSName;
                this.txtWBS.Text = disciplinesWBS.WBS;
                // When the record has no department, the department dropdown keeps whatever it
                // showed before.
                if (!string.IsNullOrEmpty(disciplinesWBS.DepartId))
                {
                    drpDepartId.SelectedValue = disciplinesWBS.DepartId;
                }
                this.txtNetworkOper.Text = disciplinesWBS.NetworkOper;
                this.txtNetworkOper1.Text = disciplinesWBS.NetworkOper1;
                this.txtWorkorderOper.Text = disciplinesWBS.WorkorderOper;
                this.txtDesigner.Text = disciplinesWBS.Designer;
                this.txtChecker.Text = disciplinesWBS.Checker;
                this.txtApprover.Text = disciplinesWBS.Approver;
                this.txtLeader.Text = disciplinesWBS.Leader;
                this.txtRoles.Text = disciplinesWBS.Roles;
                this.txtRemark.Text = disciplinesWBS.Remark;
                //类别
                this.drpType.SelectedValue = disciplinesWBS.Type;

                // Storing the ID switches Save into update mode and gives the Delete button its
                // target.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }

        /// <summary>
        /// 保存按钮点击事件
        /// </summary>
        /// <param name="sender">加载对象</param>
        /// <param name="e">加载事件</param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // An empty ID means add, and a non-empty one means update that record.
            string DisciplinesWBSId = this.hfFormID.Text;
            // A type is required because both the duplicate check and the single type-"4" rule
            // depend on it.
            if (drpType.SelectedValue == "null")
            {
                ShowNotify("Please select Type！", MessageBoxIcon.Warning);
                return;
            }
            // The duplicate check receives the trimmed name, the chosen type and the current ID,
            // and a true result blocks the save with the warning below.
            if (!BLL.DisciplinesWBSService.IsExitDisciplinesWBSName(this.txtDisciplinesWBSName.Text.Trim(), drpType.SelectedValue, DisciplinesWBSId))
            {
                // Every text field is trimmed before it is saved.
                Model.Base_DisciplinesWBS disciplinesWBS = new Model.Base_DisciplinesWBS
                {
                    DisciplinesWBSCode = this.txtDisciplinesWBSCode.Text.Trim(),
                    DisciplinesWBSName = this.txtDisciplinesWBSName.Text.Trim(),
                    WBS = this.txtWBS.Text.Trim(),
                    NetworkOper = this.txtNetworkOper.Text.Trim(),
                    NetworkOper1 = this.txtNetworkOper1.Text.Trim(),
                    WorkorderOper = this.txtWorkorderOper.Text.Trim(),
                    Designer = this.txtDesigner.Text.Trim(),
                    Checker = this.txtChecker.Text.Trim(),
                    Approver = this.txtApprover.Text.Trim(),
                    Leader = this.txtLeader.Text.Trim(),
                    Roles = this.txtRoles.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim(),
                };

                // The department ID and its display name are taken from the same selection, and
                // only when a real department is chosen.
                if (drpDepartId.SelectedValue != "null" && !string.IsNullOrEmpty(drpDepartId.SelectedValue))
                {
                    disciplinesWBS.DepartId = drpDepartId.SelectedValue;
                    disciplinesWBS.DepartName = drpDepartId.SelectedItem.Text;
                }
                if (drpType.SelectedValue != "null")
                {
                    disciplinesWBS.Type = drpType.SelectedValue;
                }
                if (string.IsNullOrEmpty(DisciplinesWBSId))
                {
                    // A type "4" record can be added only while none of that type exists, so this
                    // page never adds a second one; the alert below calls it the Project Manager.
                    if (drpType.SelectedValue == "4")
                    {
                        if (BLL.DisciplinesWBSService.GetDisciplinesWBSListByType("4").Count == 0)
                        {
                            disciplinesWBS.DisciplinesWBSId = SQLHelper.GetNewID(typeof(Model.Base_DisciplinesWBS));
                            BLL.DisciplinesWBSService.AddDisciplinesWBS(disciplinesWBS);
                            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Disciplines/WBS");
                            ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                        }
                        else
                        {
                            // Returning here skips the form reset and grid rebind, so the entered
                            // values stay in place.
                            Alert.ShowInTop("The Project Manager already exists!");
                            return;
                        }
                    }
                    else
                    {
                        // Other types get a fresh ID from SQLHelper.GetNewID and are added without
                        // any count check.
                        disciplinesWBS.DisciplinesWBSId = SQLHelper.GetNewID(typeof(Model.Base_DisciplinesWBS));
                        BLL.DisciplinesWBSService.AddDisciplinesWBS(disciplinesWBS);
                        BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Disciplines/WBS");
                        ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                    }
                }
                else
                {
                    // An update reuses the stored ID with an object built from the current form
                    // values.
                    disciplinesWBS.DisciplinesWBSId = DisciplinesWBSId;
                    BLL.DisciplinesWBSService.UpdateDisciplinesWBS(disciplinesWBS);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Disciplines/WBS");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                // After a completed add or update, the form is reset, the grid is reloaded and the
                // client-side onNewButtonClick call is registered for the response.
                SimpleForm1.Reset();
                BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                // Shown when the duplicate check reports an existing name for the chosen type.
                Alert.ShowInTop("The Number or DisciplinesWBS already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion
        /// <summary>
        /// 查询文本框值改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            // Rebinds with the current filters, then shows the form fields that fit the filter
            // type.
            this.BindGrid();
            // Type "1" shows the designer, checker, approver and leader boxes and hides roles, and
            // any other type does the reverse, matching the grid columns chosen in BindGrid.
            if (drpTypeS.SelectedValue != "1")
            {
                for (int i = 0; i < Grid1.Rows.Count; i++)
                {
                    txtDesigner.Hidden = true;
                    txtApprover.Hidden = true;
                    txtLeader.Hidden = true;
                    txtChecker.Hidden = true;
                    txtRoles.Hidden = false;
                }
            }
            else
            {
                txtDesigner.Hidden = false;
                txtApprover.Hidden = false;
                txtChecker.Hidden = false;
                txtLeader.Hidden = false;
                txtRoles.Hidden = true;

            }
        }
        #region 加载权限按钮
        /// <summary>
        /// 权限按钮方法
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the actions this user may perform on this page's menu entry.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "BD8BD9DD-FF73-4477-B5DF-F7F27DFF395D");
            // Matching actions only reveal controls and nothing is hidden here, so with an empty
            // list every button keeps its markup visibility.
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnAdd.Hidden = false;
                }
                if (buttonList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
                if (buttonList.Contains("Delete"))
                {
                    // Delete permission reveals both the toolbar delete and the context-menu
                    // delete.
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion
    }
}
