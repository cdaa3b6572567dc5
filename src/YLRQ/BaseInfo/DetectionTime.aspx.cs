/*
 * Maintains the PV_DetectionTime list for the current login system. BindGrid builds a
 * parameterised query, narrowed by the search box and by the user's LoginSystemId, then applies
 * the grid's header filter and paging before binding. The edit menu copies one record into the
 * form and stores its Id in hfFormID. Save inserts when hfFormID is empty and otherwise updates
 * that record, after rejecting a DetectionTime that another record of the same system already
 * uses. Delete, edit and save check the user's button permission first, and a successful save or
 * delete re-binds the grid and runs the client onNewButtonClick script.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BLL;
using Model;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace FineUIPro.Web.YLRQ.BaseInfo
{
    public partial class DetectionTime : PageBase
    {
        #region Load
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; every later postback re-binds from its own event
            // handler.
            if (!IsPostBack)
            {
                // Puts the page-size dropdown on the grid's configured PageSize, so the dropdown
                // and Grid1 start out in agreement.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        private void BindGrid()
        {

            // WHERE 1=1 lets each optional condition below be appended with AND, whichever of them
            // apply.
            string strSql = @"SELECT Id,DetectionTime,ProjectSoft,Remark,CreateId,CreateTime FROM dbo.PV_DetectionTime WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A blank search box adds no condition. Otherwise the trimmed text is matched anywhere
            // in DetectionTime: typing "pre" becomes the parameter value "%pre%".
            if (!string.IsNullOrEmpty(this.txtsDetectionTime.Text.Trim()))
            {
                strSql += " AND DetectionTime LIKE @DetectionTime";

                listStr.Add(new SqlParameter("@DetectionTime", "%" + this.txtsDetectionTime.Text.Trim() + "%"));
            }

            // Rows are limited to the user's login system only when LoginSystemId is set; when it
            // is empty, rows of every system are listed.
            if (!string.IsNullOrEmpty(this.CurrUser.LoginSystemId))
            {
                strSql += " AND ProjectSoft=@ProjectSoft";

                listStr.Add(new SqlParameter("@ProjectSoft", this.CurrUser.LoginSystemId));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the query result before GetFilteredTable applies the
            // header filters.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // Binds only one page of the filtered table. The paging handlers below just set
            // Grid1's PageIndex or PageSize and call BindGrid, and Grid1 is passed here for the
            // slicing.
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
            // The new index must be stored on Grid1 before re-binding, because BindGrid pages from
            // Grid1.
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
            // Sort settings are stored on Grid1 before BindGrid re-reads the data.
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
            // Checks the delete right for this fixed menu id. Without it only a warning is shown
            // and nothing is removed.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "69D3A277-7D2B-47A1-9A60-AF5FCDDE2D74", "删除"))
            {
                if (this.judgementDelete(this.hfFormID.Text, true))
                {
                    // hfFormID holds the Id that EditData loaded. If no record has that Id,
                    // nothing is deleted, but the log entry, refresh and client script still run.
                    string deleteId = this.hfFormID.Text;
                    var deleteDetectionTime = Funs.DB.PV_DetectionTime.FirstOrDefault(x => x.Id == deleteId);
                    if (deleteDetectionTime != null)
                    {
                        Funs.DB.PV_DetectionTime.DeleteOnSubmit(deleteDetectionTime);
                        // SubmitChanges commits the delete at once, before the log entry is
                        // written.
                        Funs.DB.SubmitChanges();
                    }
                    BLL.Sys_LogService.AddLog(Const.System_4, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除检测时机信息");
                    this.BindGrid();
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", FineUIPro.MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "69D3A277-7D2B-47A1-9A60-AF5FCDDE2D74", "删除"))
            {
                this.DeleteData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", FineUIPro.MessageBoxIcon.Warning);
            }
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
                    // Takes the first data key of each selected row and compares it with Id, so
                    // the grid's first key field has to be the Id column.
                    string rowID = Grid1.DataKeys[Grid1.SelectedRowIndexArray[i]][0].ToString();
            var q = (from x in Funs.DB.PV_DetectionTime where x.Id == rowID select x).FirstOrDefault();
                    if (q != null)
                    {
                        Funs.DB.PV_DetectionTime.DeleteOnSubmit(q);
                        // Each row is deleted and committed on its own, so an exception part way
                        // through leaves the earlier rows already removed. The log entry and
                        // success alert also run once per deleted row.
                        Funs.DB.SubmitChanges();
                        BLL.Sys_LogService.AddLog(Const.System_4, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除检测时机信息");
                        Alert.ShowInTop("删除完成！", FineUIPro.MessageBoxIcon.Success);
                    }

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
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "69D3A277-7D2B-47A1-9A60-AF5FCDDE2D74", "修改"))
            {
                this.EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", FineUIPro.MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 编辑数据
        /// </summary>
        private void EditData()
        {
            // At least one row must be selected; the form is then filled from Grid1.SelectedRowID.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！",  MessageBoxIcon.Warning);
                return;
            }
            var Id = this.Grid1.SelectedRowID;
            var detectionTime = Funs.DB.PV_DetectionTime.FirstOrDefault(e => e.Id == Id);
            if (detectionTime != null)
            {
                this.txtDetectionTime.Text = detectionTime.DetectionTime;
                this.txtRemark.Text = detectionTime.Remark;
                // Setting hfFormID switches btnSave_Click from insert to update and gives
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

            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "69D3A277-7D2B-47A1-9A60-AF5FCDDE2D74", "提交"))
            {
                // An empty hfFormID means a new record; otherwise it holds the Id that EditData
                // loaded.
                var strRowID = hfFormID.Text; 
                // Duplicate check: counts records of the same login system with the same trimmed
                // DetectionTime, excluding strRowID. Excluding it lets an update save a record
                // with its own unchanged value.
                int getCount = Funs.DB.PV_DetectionTime.Where(p => p.DetectionTime == this.txtDetectionTime.Text.Trim() && p.Id != strRowID && p.ProjectSoft == this.CurrUser.LoginSystemId).Count();
                if (getCount > 0)
                {
                    Alert.ShowInTop("此检测时机已存在！", MessageBoxIcon.Warning);
                    return;
                }

                if (string.IsNullOrEmpty(strRowID))
                {
                    var newDetectionTime = new PV_DetectionTime();
                    // Ids are new GUID strings created here, not by the database.
                    newDetectionTime.Id = System.Guid.NewGuid().ToString();
                    newDetectionTime.DetectionTime = this.txtDetectionTime.Text.Trim();
                    newDetectionTime.Remark = this.txtRemark.Text.Trim();
                    newDetectionTime.ProjectSoft = this.CurrUser.LoginSystemId;
                    Funs.DB.PV_DetectionTime.InsertOnSubmit(newDetectionTime);
                    Funs.DB.SubmitChanges();
                    BLL.Sys_LogService.AddLog(Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加检测时机信息");
                }
                else
                {
                    var upDetectionTime = Funs.DB.PV_DetectionTime.FirstOrDefault(p => p.Id == strRowID);
                    // If the record no longer exists, nothing is written, but the grid refresh and
                    // the success message below still run.
                    if (upDetectionTime != null)
                    {
                        upDetectionTime.DetectionTime = this.txtDetectionTime.Text.Trim();
                        upDetectionTime.Remark = this.txtRemark.Text.Trim();
                        // An update also re-stamps ProjectSoft with the current login system.
                        upDetectionTime.ProjectSoft = this.CurrUser.LoginSystemId;
                        Funs.DB.SubmitChanges();
                        BLL.Sys_LogService.AddLog(Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改检测时机信息");
                    }
                }

                // Re-binds after the commit so the grid shows the saved row.
                this.BindGrid();
                Alert.ShowInTop("提交成功！",  MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", FineUIPro.MessageBoxIcon.Warning);
            }
        }
        #endregion
        /// <summary>
        /// 判断数据是否可以删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string content = string.Empty;
            
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content, FineUIPro.MessageBoxIcon.Error);
                }
                return false;
            }
           
        }
        /// <summary>
        /// Re-binds the grid, and BindGrid re-reads the search box text.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
    }
}
