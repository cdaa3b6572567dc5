/*
 * Lists Base_Defect records in Grid1 with optional partial-match filters on DefectName and
 * DefectEngName, and opens DefectEdit.aspx or DefectView.aspx in Window1 to add, edit or view a
 * record. Paging, page-size changes, sorting, the query button and closing Window1 all call
 * BindGrid, which queries again and rebinds the grid. Rights are checked against one fixed menu
 * id, either written out inline or through GetButtonPower. Deletion runs row by row over the
 * selection, and judgementDelete refuses any defect that a Batch_NDEItem row still references; all
 * refusals are gathered into one warning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Model;
using BLL;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class Defect : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request syncs the page-size dropdown with the grid's default and
            // binds; later requests rebind in the handler that raised them.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion
        #region 数据绑定
        private void BindGrid()
        {
            // Only the id and the two name columns are read; WHERE 1=1 lets each filter below add
            // its own AND clause.
            string strSql = @"SELECT DefectId,DefectName,DefectEngName FROM dbo.Base_Defect WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtDefectName.Text.Trim()))
            {
                strSql += " AND DefectName LIKE @DefectName";
                // The trimmed text is wrapped in % wildcards and sent as a parameter, so "abc"
                // matches any name that contains "abc"; an empty box adds no filter.
                listStr.Add(new SqlParameter("@DefectName", "%" + this.txtDefectName.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtDefectEngName.Text.Trim()))
            {
                strSql += " AND DefectEngName LIKE @DefectEngName";
                // When both boxes are filled, the filters are joined with AND, so a row must
                // contain both texts.
                listStr.Add(new SqlParameter("@DefectEngName", "%" + this.txtDefectEngName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is the total number of matches, so the pager can work out the pages (45
            // rows at page size 20 gives 3), while GetPagedDataTable gets the full table and
            // returns what the grid shows.
            Grid1.RecordCount = table.Rows.Count;
            DataTable tb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        /// <summary>
        /// 分页选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 每页显示条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The size is set before rebinding so that the paging in BindGrid uses it.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        #endregion


        #region 关闭弹出窗口
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding when the pop-up closes shows records that were added or changed in it.
            this.BindGrid();
        }
        #endregion

        #region 增加记录
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // This is the same check that GetButtonPower wraps, written out with the menu id and
            // the "增加" button name.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D68AE881-7472-4C48-953D-E13C46D6E2A4", "增加"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DefectEdit.aspx", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.EditData();
        }
        #endregion

        #region 编辑
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        private void EditData()
        {
            // With no row selected, the handler warns and opens nothing, whatever rights the user
            // holds.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Only the "编辑" right is checked; any user without it is sent to the read-only view
            // page for the selected row.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D68AE881-7472-4C48-953D-E13C46D6E2A4", "编辑"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DefectEdit.aspx?DefectId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DefectView.aspx?DefectId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
        }
        #endregion

        #region 删除数据
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("删除"))
            {
                // With the right but no selected row, the handler does nothing and shows no
                // message.
                if (this.Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string msgInfo = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is the DefectId used for the
                        // lookup, the delete and the log entry.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();
                        Model.Base_Defect q = Base_DefectService.GetDefectByDefectId(id);
                        // A defect that is no longer in the database is skipped without a message.
                        if (q != null)
                        {
                            string errorInfo = judgementDelete(id);
                            // Only a defect with no recorded use is deleted and logged; a refused
                            // one adds its name and the reason to msgInfo, with no separator
                            // between rows.
                            if (string.IsNullOrEmpty(errorInfo))
                            {
                                Base_DefectService.DeleteDefectByDefectId(id);
                                Sys_LogService.AddLog(Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D68AE881-7472-4C48-953D-E13C46D6E2A4", "删除", id);
                            }
                            else
                            {
                                msgInfo += Resources.Lan.NatureDefect + ":" + q.DefectName + errorInfo;
                            }
                        }
                    }

                    // Rebinding after the loop drops the deleted rows before the result appears;
                    // the success notice shows whenever nothing was refused, even if every
                    // selected defect was skipped.
                    this.BindGrid();
                    if (!string.IsNullOrEmpty(msgInfo))
                    {
                        Alert.ShowInTop(msgInfo, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                    }
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns an empty string when the deletion may go ahead, or else the reason text that
        /// btnMenuDelete_Click places after the defect name.
        /// </summary>
        private string judgementDelete(string id)
        {
            string msgInfo = string.Empty;
            // One Batch_NDEItem row whose CheckDefects (defect ids joined by commas) names this
            // id is enough to block deletion.
            if (Funs.DB.Batch_NDEItem.FirstOrDefault(x => ("," + x.CheckDefects + ",").Contains("," + id + ",")) != null)
            {
                msgInfo += "已在【检测信息】中使用，不能删除！";
            }
            return msgInfo;
        }
        #endregion

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        
        /// <summary>
        /// 查看按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("DefectView.aspx?DefectId={0}", Grid1.SelectedRowID, "查看 - ")));
        }

        /// <summary>
        /// 按钮权限
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Rights are looked up for the current project and user against this page's fixed menu
            // id, so the button name passed in must match a name stored for that menu.
            return BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D68AE881-7472-4C48-953D-E13C46D6E2A4", button);
        }
    }
}
