/*
 * Maintains PV_TestMethod records for the user's login system; each record combines an NDT type,
 * an NDT rate, a level and a test standard. Page_Load fills the type, rate and standard dropdowns
 * from their lookup tables and then calls BindGrid, which lists the records (narrowed by
 * LoginSystemId when it is set) and pages them. The edit menu copies one record into the dropdowns
 * and stores its Ndt_Id in hfFormID. That value decides whether save updates that record or
 * inserts a new one, and which record the delete button removes. Save rejects a type, rate and
 * standard combination that another record already holds; neither the level nor the login system
 * is part of that check.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BLL;
using Model;
using System.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace FineUIPro.Web.YLRQ.BaseInfo
{
    public partial class PV_Testing : PageBase
    {
        #region Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; every later postback re-binds from its own event
            // handler.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // Each lookup dropdown uses the key as its value and the name as its text. Save
                // writes both into the record, for example Ndt_NdtCode and Ndt_NdtName.
                this.ddlmethodNdt.DataTextField = "NDT_Name";
                this.ddlmethodNdt.DataValueField = "NDT_Code";
                this.ddlmethodNdt.DataSource = BLL.Funs.DB.HJGL_BS_NDTType;
                this.ddlmethodNdt.DataBind();

                // The rate dropdown shows NDTR_Rate, and save reads that text back with int.Parse
                // into Ndt_NdtrRate, so every rate must display as a whole number.
                this.ddlmethodNdtr.DataTextField = "NDTR_Rate";
                this.ddlmethodNdtr.DataValueField = "NDTR_ID";
                this.ddlmethodNdtr.DataSource = BLL.Funs.DB.HJGL_BS_NDTRate;
                this.ddlmethodNdtr.DataBind();             
               
                this.ddlmethodTestStandard.DataTextField = "TestStandardCode";
                this.ddlmethodTestStandard.DataValueField = "TestStandardId";
                this.ddlmethodTestStandard.DataSource = BLL.Funs.DB.HJGL_BS_TestStandard;
                this.ddlmethodTestStandard.DataBind();
                // The lookups are bound before the grid. ddlmethodLevel is not filled in this
                // method.
                this.BindGrid();
            }
        }
        private void BindGrid()
        {
            // WHERE 1=1 lets the optional system condition be appended with AND. The first data
            // key of the grid has to be Ndt_Id, because DeleteData compares it with that column.
            string strSql = @"select * from PV_TestMethod where 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();

            // Rows are limited to the login system only when LoginSystemId is set; otherwise all
            // systems are listed.
            if (!string.IsNullOrEmpty(this.CurrUser.LoginSystemId))
            {
                strSql += " AND ndt_ProjectSoft=@ndt_ProjectSoft";

                listStr.Add(new SqlParameter("@ndt_ProjectSoft", this.CurrUser.LoginSystemId));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the query result before GetFilteredTable applies the
            // header filters.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // Binds only one page. The handlers below just set Grid1's PageIndex, PageSize or sort
            // and call BindGrid.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();
        }
        #endregion
        #region 分页排序
        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        /// <summary>
        /// 每页记录数下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws on a non-numeric value, so every item value in ddlPageSize
            // must be a whole number.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        /// <summary>
        /// 表头过滤条件变化处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 表头排序事件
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

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Looks up the record by the Ndt_Id that EditData stored. If none is found, nothing is
            // removed, but the log entry, refresh and client script still run.
            var Q = BLL.Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == this.hfFormID.Text);
            if (Q != null)
            {
                BLL.Funs.DB.PV_TestMethod.DeleteOnSubmit(Q);
                BLL.Funs.DB.SubmitChanges();
            }
            BLL.Sys_LogService.AddLog(BLL.Const.System_4, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除检测方法信息");
            this.BindGrid();
            PageContext.RegisterStartupScript("onNewButtonClick();");

        }
        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }
        /// <summary>
        /// 删除选中行
        /// </summary>
        private void DeleteData()
        {
            // With no rows selected, the method does nothing, not even a refresh.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                for (int i = 0; i < Grid1.SelectedRowIndexArray.Length; i++)
                {
                    // The first data key of each selected row is compared with Ndt_Id.
                    string rowID = Grid1.DataKeys[Grid1.SelectedRowIndexArray[i]][0].ToString();
                    var q = BLL.Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == rowID);
                    if (q != null)
                    {
                        BLL.Funs.DB.PV_TestMethod.DeleteOnSubmit(q);
                        // Each row is committed on its own. The log entry and success alert run
                        // once per selected row, even when no record was found for it.
                        BLL.Funs.DB.SubmitChanges();
                    }
                    BLL.Sys_LogService.AddLog(BLL.Const.System_4, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除检测方法信息");
                    Alert.ShowInTop("删除完成！", FineUIPro.MessageBoxIcon.Success);
                }

                this.BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion

        #region 编辑菜单
        /// <summary>
        /// 编辑菜单按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }
        /// <summary>
        /// 编辑数据
        /// </summary>
        private void EditData()
        {
            // At least one row must be selected; the dropdowns are then filled from
            // Grid1.SelectedRowID.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            var Id = this.Grid1.SelectedRowID;
                var detectionTime = BLL.Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == Id);
                if (detectionTime != null)
                {
                // The selections are restored from the stored codes and ids, not from the saved
                // names, so the shown text comes from the current lookup items.
                this.ddlmethodNdt.SelectedValue = detectionTime.Ndt_NdtCode;
                this.ddlmethodNdtr.SelectedValue = detectionTime.Ndt_NdtrId;
                this.ddlmethodLevel.SelectedValue = detectionTime.Ndt_Level;
                this.ddlmethodTestStandard.SelectedValue = detectionTime.Ndt_TestStandardId;
                this.txtRemark.Text = detectionTime.Ndt_Remarks;
                    // Setting hfFormID switches btnSave_Click to update mode and gives
                    // btnDelete_Click its target.
                    this.hfFormID.Text = Id;
                    this.btnDelete.Enabled = true;
                }
            }
        #endregion
        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Any exception, such as int.Parse failing or a database error, is shown as an error
            // alert with the exception message instead of propagating. Nothing is committed unless
            // SubmitChanges has already run.
            try
            {
                string strRowID = hfFormID.Text;
                // Duplicate check on the three lookup selections. When editing, the record's own
                // Ndt_Id is excluded, so saving a record unchanged passes. Example: if another
                // record already has this type, rate and standard, the count is 1 and the save
                // stops with a warning; if only the level differs, the save is still rejected.
                int getCount = string.IsNullOrEmpty(strRowID) ? BLL.Funs.DB.PV_TestMethod.Where(p => p.Ndt_NdtCode == this.ddlmethodNdt.SelectedValue && p.Ndt_NdtrId == this.ddlmethodNdtr.SelectedValue && p.Ndt_TestStandardId == this.ddlmethodTestStandard.SelectedValue).Count() : BLL.Funs.DB.PV_TestMethod.Where(p => p.Ndt_NdtCode == this.ddlmethodNdt.SelectedValue && p.Ndt_Id != strRowID && p.Ndt_NdtrId == this.ddlmethodNdtr.SelectedValue && p.Ndt_TestStandardId == this.ddlmethodTestStandard.SelectedValue).Count();
                if (getCount > 0)
                {
                    Alert.ShowInTop("此检测方法已存在！", FineUIPro.MessageBoxIcon.Warning);
                    return;
                }
                // An empty hfFormID means a new record; otherwise it is the Ndt_Id loaded by
                // EditData.
                if (string.IsNullOrEmpty(strRowID))
                {
                    var newDetectionTime = new PV_TestMethod();
                    newDetectionTime.Ndt_NdtCode = this.ddlmethodNdt.SelectedValue;
                    // The shown names are copied from the dropdown texts at save time, next to
                    // their codes, so later lookup renames do not change stored rows.
                    newDetectionTime.Ndt_NdtName = this.ddlmethodNdt.SelectedText;
                    newDetectionTime.Ndt_NdtrId = this.ddlmethodNdtr.SelectedValue;
                    // Throws when the rate text is not an integer; the catch below then shows the
                    // error and nothing is saved.
                    newDetectionTime.Ndt_NdtrRate = int.Parse(this.ddlmethodNdtr.SelectedText);
                    newDetectionTime.Ndt_Level = this.ddlmethodLevel.SelectedValue;
                    newDetectionTime.Ndt_TestStandardId = this.ddlmethodTestStandard.SelectedValue;
                    newDetectionTime.Ndt_TestStandardCode = this.ddlmethodTestStandard.SelectedText;                    
                    newDetectionTime.Ndt_Remarks = this.txtRemark.Text;
                    newDetectionTime.Ndt_Remarks = this.txtRemark.Text.Trim();
                    newDetectionTime.Ndt_ProjectSoft = this.CurrUser.LoginSystemId;
                    // Ndt_Id is a new GUID string created here, not by the database.
                    newDetectionTime.Ndt_Id = System.Guid.NewGuid().ToString();
                    BLL.Funs.DB.PV_TestMethod.InsertOnSubmit(newDetectionTime);
                    BLL.Funs.DB.SubmitChanges();
                    BLL.Sys_LogService.AddLog(BLL.Const.System_4, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加检测方法信息");
                }
                else
                {
                    var upDetectionTime = BLL.Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == strRowID);
                    // If the record no longer exists, the save stops with a message and the grid
                    // is not refreshed.
                    if (upDetectionTime == null)
                    {
                        Alert.ShowInTop("数据错误！", MessageBoxIcon.Success);
                        return;
                    }
                    
                    upDetectionTime.Ndt_NdtCode = this.ddlmethodNdt.SelectedValue;
                    upDetectionTime.Ndt_NdtName = this.ddlmethodNdt.SelectedText;
                    upDetectionTime.Ndt_NdtrId = this.ddlmethodNdtr.SelectedValue;
                    upDetectionTime.Ndt_NdtrRate = int.Parse(this.ddlmethodNdtr.SelectedText);
                    upDetectionTime.Ndt_Level = this.ddlmethodLevel.SelectedValue;
                    upDetectionTime.Ndt_TestStandardId = this.ddlmethodTestStandard.SelectedValue;
                    upDetectionTime.Ndt_TestStandardCode = this.ddlmethodTestStandard.SelectedText;
                    upDetectionTime.Ndt_Remarks = this.txtRemark.Text;
                    upDetectionTime.Ndt_Remarks = this.txtRemark.Text.Trim();
                    // An update also re-stamps Ndt_ProjectSoft with the current login system.
                    upDetectionTime.Ndt_ProjectSoft = this.CurrUser.LoginSystemId;
                    Funs.DB.SubmitChanges();
                    BLL.Sys_LogService.AddLog(BLL.Const.System_4, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改探伤类型信息");
                }

                // Re-binds after the commit so the grid shows the saved record.
                this.BindGrid();
                Alert.ShowInTop("提交成功！",  MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            catch (Exception ex)
            {
                Alert.ShowInTop(ex.Message, MessageBoxIcon.Error);
            }
        }
        #endregion
        
        /// <summary>
        /// Re-binds the grid with the current page and filter settings.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
    }
}
