/*
 * Maintains department records on one page: a grid lists departments joined with the names of
 * their leader and delegated representative, and a side form edits the selected row. Selecting a
 * row loads it into the form and keeps its id in hfFormID. Save then updates that id, or inserts a
 * new record when hfFormID is empty, which the New button arranges. The Delete button acts on
 * hfFormID, while the context menu deletes every selected grid row. A confirm dialog gates the
 * template download, and the import reads an uploaded Excel sheet to set the leaders of existing
 * departments, matched by code.
 */
using BLL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;

namespace FineUIPro.Web.BaseInfo
{
    public partial class Department : PageBase
    {
        /// <summary>
        /// 错误信息
        /// </summary>
        public string errorInfos = string.Empty;

        /// <summary>
        /// 初始化路径
        /// </summary>
        private string initPath = "File\\Excel\\";

        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Dropdowns, page size and the first grid bind are set only on the first request;
            // postbacks keep control state, so repeating this would reset the user's selections.
            if (!IsPostBack)
            {
                // Permissions are applied before binding so button visibility is settled when the
                // page first renders.
                this.GetButtonPower();
                // Both dropdowns list the same users, showing the user name and keeping the UserId
                // as the value stored in the department record.
                this.drpDepartLeader.DataTextField = "UserName";
                this.drpDepartLeader.DataValueField = "UserId";
                this.drpDepartLeader.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpDepartLeader.DataBind();
                // A please-select entry is added after DataBind and index 0 is chosen, so a fresh
                // form starts with no leader; Save treats the value "null" as that empty choice.
                Funs.FineUIPleaseSelect(this.drpDepartLeader);
                this.drpDepartLeader.SelectedIndex = 0;

                this.drpDelegatedRepresentative.DataTextField = "UserName";
                this.drpDelegatedRepresentative.DataValueField = "UserId";
                this.drpDelegatedRepresentative.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpDelegatedRepresentative.DataBind();
                Funs.FineUIPleaseSelect(this.drpDelegatedRepresentative);
                this.drpDelegatedRepresentative.SelectedIndex = 0;

                // The page-size dropdown is synced to the grid's own page size so both show the
                // same value before the first bind.
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Left joins keep departments whose leader or representative is empty or matches no
            // user, and those rows show blank names. WHERE 1=1 lets each filter be appended with a
            // plain AND.
            string strSql = @"SELECT dep.DepartId,dep.DepartCode,dep.DepartName,dep.DepartLeader,u.UserName,dep.DelegatedRepresentative,r.UserName as DelegatedRepresentativeName 
                              FROM dbo.Base_Depart AS dep 
                              LEFT JOIN dbo.Sys_User AS u ON u.UserId = dep.DepartLeader
                              LEFT JOIN dbo.Sys_User AS r ON r.UserId = dep.DelegatedRepresentative
                              Where 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The code filter is added only when the search box holds non-blank text, and the
            // value is sent as a parameter with wildcards on both sides, so "IT" matches any code
            // containing IT.
            if (!string.IsNullOrEmpty(this.txtDepCode.Text.Trim()))
            {
                strSql += " AND dep.DepartCode LIKE @departCode";
                listStr.Add(new SqlParameter("@departCode", "%" + this.txtDepCode.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable source = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is the size of the whole result, set before paging, so the pager can
            // show the total while only one page is bound.
            Grid1.RecordCount = source.Rows.Count;

            // GetPagedDataTable cuts the full table down to the page given by Grid1's PageIndex
            // and PageSize, so every filter, page or size change reruns the full query.
            var table = this.GetPagedDataTable(Grid1, source);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 修改数据
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            // Rebinds with the current search text; PageIndex is left as it is.
            this.BindGrid();
        }

        #region 表格分页、排序
        /// <summary>
        /// 表格分页
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be stored on the grid before BindGrid, which reads it to choose
            // the page.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 页码下拉选择
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown value becomes the grid's page size; choosing 50, for example, makes
            // each bound page hold up to 50 rows.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 选行双击事件
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Selecting a row loads it straight into the edit form, the same path the Modify menu
            // item takes.
            EditData();
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the record whose id EditData stored in hfFormID; New clears that field and
            // disables this button, so the button acts on a row loaded into the form.
            BLL.DepartService.DeleteDepartById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete department");
            // Clearing the id after the delete makes the next Save insert a new record instead of
            // updating the removed one.
            this.hfFormID.Text = string.Empty;
            this.BindGrid();
        }

        /// <summary>
        /// 右键菜单删除
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // Nothing happens when no row is selected; otherwise each selected row is deleted and
            // logged one at a time, and the grid rebinds once after the loop.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of the row holds the department id used for the delete.
                    string rowId = Grid1.DataKeys[rowIndex][0].ToString();
                    BLL.DepartService.DeleteDepartById(rowId);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete department");
                }

                this.BindGrid();
            }
        }
        #endregion

        #region 编辑数据
        /// <summary>
        /// 右键菜单修改事件
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        private void EditData()
        {
            // With no selection a warning is shown and the form is left unchanged.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }

            // SelectedRowID yields a single row id even when several rows are selected, so only
            // that row is loaded.
            string rowID = Grid1.SelectedRowID;
            Model.Base_Depart sort = BLL.DepartService.GetDepartById(rowID);
            if (sort != null)
            {
                this.txtDepartCode.Text = sort.DepartCode;
                this.txtDepartName.Text = sort.DepartName;
                this.txtRemark.Text = sort.Remark;
                // An empty leader resets the dropdown to the please-select entry at index 0;
                // otherwise the stored UserId is selected.
                if (!string.IsNullOrEmpty(sort.DepartLeader))
                {
                    this.drpDepartLeader.SelectedValue = sort.DepartLeader;
                }
                else
                {
                    this.drpDepartLeader.SelectedIndex = 0;
                }
                if (!string.IsNullOrEmpty(sort.DelegatedRepresentative))
                {
                    this.drpDelegatedRepresentative.SelectedValue = sort.DelegatedRepresentative;
                }
                else
                {
                    this.drpDelegatedRepresentative.SelectedIndex = 0;
                }
                // Storing the id marks the form as editing an existing record, which btnSave_Click
                // and btnDelete_Click both rely on.
                this.hfFormID.Text = rowID;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // An empty id means insert; a filled one means update the record with that id.
            string rowID = this.hfFormID.Text;
            // Code and name are both checked for duplicates with the current id passed along, so a
            // record being edited can keep its own code and name; a clash on either blocks the
            // save.
            if (!BLL.DepartService.IsExitDepartCode(this.txtDepartCode.Text.Trim(), rowID) && !BLL.DepartService.IsExitDepartName(this.txtDepartName.Text.Trim(), rowID))
            {
                Model.Base_Depart sort = new Model.Base_Depart
                {
                    DepartCode = this.txtDepartCode.Text.Trim(),
                    DepartName = this.txtDepartName.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim()
                };

                // The value "null" is the please-select entry, and in that case the leader on the
                // new object is left unset.
                if (this.drpDepartLeader.SelectedValue != "null")
                {
                    sort.DepartLeader = this.drpDepartLeader.SelectedValue;
                }

                if (this.drpDelegatedRepresentative.SelectedValue != "null")
                {
                    sort.DelegatedRepresentative = this.drpDelegatedRepresentative.SelectedValue;
                }

                if (string.IsNullOrEmpty(rowID))
                {
                    // A new id is generated only for inserts; updates reuse the id from hfFormID.
                    sort.DepartId = SQLHelper.GetNewID(typeof(Model.Base_Depart));
                    BLL.DepartService.AddDepart(sort);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the department");
                    ShowNotify("Save successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    sort.DepartId = rowID;
                    BLL.DepartService.UpdateDepart(sort);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the department");
                    ShowNotify("Save successfully!", MessageBoxIcon.Success);
                }

                // The grid is rebound after saving so the list shows the saved values.
                this.BindGrid();
            }
            else
            {
                ShowNotify("The BU.Code or BU.Name entered already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 权限按钮方法
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the button names the current user may use on the menu identified by this
            // constant.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "13B6A924-A887-49CF-8F9E-46A2BE1BD098");
            // Buttons are only un-hidden here and never hidden, so an empty list or a missing name
            // leaves a button as it was.
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }

                if (buttonList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }

                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }

                // The Delete right un-hides both the form button and the context-menu item.
                if (buttonList.Contains("Delete"))
                {
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Clearing hfFormID switches the form to insert mode, and disabling Delete keeps that
            // button from acting on an empty id.
            this.hfFormID.Text = string.Empty;
            this.txtDepartCode.Text = string.Empty;
            this.txtDepartName.Text = string.Empty;
            // Setting "null" selects the please-select entry, which Save then skips.
            this.drpDepartLeader.SelectedValue = "null";
            this.drpDelegatedRepresentative.SelectedValue = "null";
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
        #endregion

        #region 下载模板
        /// <summary>
        /// 下载模板按钮
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {
            // Only a confirm dialog is shown here; its OK and Cancel buttons raise the custom
            // events Confirm_OK and Confirm_Cancel, which PageManager1_CustomEvent handles.
            PageContext.RegisterStartupScript(Confirm.GetShowReference("Are you sure to download the import template?", String.Empty,
                MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
        }

        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            // Only Confirm_OK streams the file; Confirm_Cancel falls through and does nothing.
            if (e.EventArgument == "Confirm_OK")
            {
                // The template is read from a fixed path under the site root, and FileInfo.Length
                // throws if that file is missing.
                string downloadPath = Server.MapPath("~/") + "File\\Excel\\Department.xlsx";
                string fileUrl = "File\\Excel\\Department.xlsx";
                string fileName = System.IO.Path.GetFileName(fileUrl);
                System.IO.FileInfo fi = new System.IO.FileInfo(downloadPath);

                long lenght = fi.Length;

                Response.ClearContent();
                // The file name is URL-encoded as UTF-8 so the header carries it as ASCII text.
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.ContentType = "excel/plain";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // Content-Length and TransmitFile use the same measured length, so the whole file
                // is sent starting at offset 0.
                Response.AddHeader("Content-Length", lenght.ToString().Trim());
                Response.TransmitFile(downloadPath, 0, lenght);
                // Response.End stops further page processing so no page markup is appended after
                // the file.
                Response.End();
            }
        }
        #endregion

        #region 导入数据
        /// <summary>
        /// 导入按钮
        /// </summary>
        /// <param name="sender">事件来源</param>
        /// <param name="e">事件参数</param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // Messages from a previous import are cleared so that only this upload's problems are
            // reported.
            errorInfos = string.Empty;
            List<Model.Base_Depart> objs = new List<Model.Base_Depart>();

            try
            {
                // A missing file or a non-Excel extension ends the import with a notice before
                // anything is written to disk.
                if (this.fuAttachUrl.HasFile == false)
                {
                    ShowNotify("Please select Excel file!", MessageBoxIcon.Warning);
                    return;
                }

                // The extension is trimmed and lower-cased, so "Book.XLSX" passes as ".xlsx".
                string theExtName = System.IO.Path.GetExtension(this.fuAttachUrl.FileName).ToString().Trim().ToLower();
                if (theExtName != ".xls" && theExtName != ".xlsx")
                {
                    ShowNotify("Only Excel files can be selected!", MessageBoxIcon.Warning);
                    return;
                }

                if (objs != null)
                {
                    objs.Clear();
                }

                if (!string.IsNullOrEmpty(errorInfos))
                {
                    errorInfos = string.Empty;
                }

                string rootPath = Server.MapPath("~/");
                string initFullPath = rootPath + this.initPath;

                // The upload folder under the site root is created when it does not yet exist.
                if (!System.IO.Directory.Exists(initFullPath))
                {
                    System.IO.Directory.CreateDirectory(initFullPath);
                }

                // The upload is saved under a name from Funs.GetNewFileName plus its original
                // extension, not under the user's file name; hdFileName keeps that name for the
                // read below.
                this.hdFileName.Text = BLL.Funs.GetNewFileName() + theExtName;
                string errorFileName = initFullPath + this.hdFileName.Text;

                this.fuAttachUrl.PostedFile.SaveAs(errorFileName);

                // 1.读取Excel文件的内容
                DataSet ds = BLL.Common.NPOIHelper.ExcelToDataSet(rootPath + this.initPath + this.hdFileName.Text, ref errorInfos, true);
                // ExcelToDataSet reports read problems through errorInfos by reference, and any
                // message stops the import before rows are parsed.
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    ShowNotify(errorInfos, MessageBoxIcon.Warning);
                    return;
                }

                // An empty data set is reported as no data; when there is data, only the first
                // table is read.
                if (ds.Tables.Count > 0)
                {
                    // 2.获取各字段的值
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Model.Base_Depart newItem = new Model.Base_Depart();
                        // Each row needs both the DepartmentCode and Manager columns; a missing
                        // column throws and lands in the catch below.
                        string departCode = ds.Tables[0].Rows[i]["DepartmentCode"].ToString();
                        if (departCode != null && !string.IsNullOrEmpty(departCode))
                        {
                            newItem.DepartCode = departCode;
                        }
                        else
                        {
                            errorInfos += ((i + 2).ToString() + "Line, [DepartmentCode] cannot be empty!</br>");
                        }

                        string manager = ds.Tables[0].Rows[i]["Manager"].ToString();
                        if (manager != null && !string.IsNullOrEmpty(manager))
                        {
                            newItem.DepartLeader = manager;
                        }
                        else
                        {
                            errorInfos += ((i + 2).ToString() + "Line, [Manager] cannot be empty!</br>");
                        }

                        // Rows are collected even when invalid, so every row is checked and all
                        // messages are shown together.
                        objs.Add(newItem);
                    }

                    // 3.判断是否符合规则
                    if (!string.IsNullOrEmpty(errorInfos))
                    {
                        // Any row error aborts the whole import, so no department changes unless
                        // every row passes; this notice stays up for 10000 ms.
                        ShowNotify(errorInfos, MessageBoxIcon.Warning, 10000);
                        return;
                    }

                    if (objs.Count > 0)
                    {
                        foreach (var item in objs)
                        {
                            // Only existing departments are touched, matched by code; a code with
                            // no department is skipped without a message.
                            var newDepart = BLL.Funs.DB.Base_Depart.FirstOrDefault(x => x.DepartCode == item.DepartCode);
                            if (newDepart != null)
                            {
                                // The Manager cell is treated as a user account and turned into a
                                // UserId; if no user has that account, the row is skipped.
                                var newUser = Sys_UserService.GetUserByAccount(item.DepartLeader);
                                if (newUser != null)
                                {
                                    newDepart.DepartLeader = newUser.UserId;
                                    // Changes are submitted per row, so rows handled before an
                                    // exception stay saved, and a code listed twice ends with the
                                    // later row's manager.
                                    BLL.Funs.DB.SubmitChanges();
                                }
                            }
                        }
                    }

                    // Success is reported after the loop even when some rows matched no department
                    // or no user.
                    ShowNotify("Import success!", MessageBoxIcon.Success);
                    // Asks FineUI to hide the active window with a postback once the import is
                    // done.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
                else
                {
                    ShowAlert("No data!", MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Any exception, from saving the upload to writing the database, is shown as an
                // alert with its message.
                ShowAlert("'" + ex.Message + "'", MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
