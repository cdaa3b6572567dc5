/*
 * Manages the child-record tabs for the FC record chosen in Grid1. The key of that FC row is kept
 * in hdID.Text, and every rebind in this code reads it. Add actions open a dialog for the selected
 * Grid1 row, and edit actions open the same dialog for the selected child row. Delete actions
 * remove the selected child rows through a service, rebind that one grid, write one log entry and
 * show a notice. Grid2 uses the WindowAtt upload dialog, while Grids 3 to 15 all share Window5,
 * whose close rebinds all thirteen. TabStrip2_TabIndexChanged is the handler here that fills hdID,
 * so it has to run before the delete and close rebinds can target a parent.
 */
using System;
using System.Data.OleDb;
using BLL;
using Newtonsoft.Json.Linq;
using Model;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedData : PageBase
    {
        /// <summary>
        /// Rebinds only the grid behind the newly active tab. The parent key comes from the
        /// selected Grid1 row, or else from Grid1's first row, and is stored in hdID. Later delete
        /// and close handlers then rebind against that same parent.
        /// </summary>
        protected void TabStrip2_TabIndexChanged(object sender, EventArgs e)
        {
            // Clearing first means an empty Grid1 leaves hdID empty and nothing is bound, so a key
            // from an earlier postback is not carried over.
            this.hdID.Text = string.Empty;
            // Selection wins over position. With rows A, B and C and row B selected, hdID becomes
            // B. With no selection it becomes A, the first row.
            if (!string.IsNullOrEmpty(this.Grid1.SelectedRowID))
            {
                this.hdID.Text = this.Grid1.SelectedRowID;
            }
            else if (this.Grid1.Rows.Count > 0 && !string.IsNullOrEmpty(this.Grid1.Rows[0].RowID))
            {
                this.hdID.Text = this.Grid1.Rows[0].RowID;
            }

            // With no key at all, the tab switch binds nothing.
            if (!string.IsNullOrEmpty(this.hdID.Text))
            {
                // The parent lookup acts only as a gate. If the key matches no stored record, no
                // tab grid is rebound, even though hdID keeps the key.
                var SESRelatedData = BLL.SESRelatedDataService.GetSESRelatedDataById(this.hdID.Text);
                if (SESRelatedData != null)
                {
                    string userId = this.CurrUser.UserId;
                    string proid = string.Empty;
                    // Tab index n calls BindGrid(n + 3): index 0 gives Grid3, index 4 gives Grid7
                    // and index 12 gives Grid15. An index outside 0 to 12 binds nothing, and Grid2
                    // is never bound from this chain. Inserting or reordering tabs therefore means
                    // shifting every branch of this mapping.
                    if (TabStrip2.ActiveTabIndex == 0)
                    {
                        this.BindGrid3(this.hdID.Text);
                    }
                    else if (TabStrip2.ActiveTabIndex == 1)
                    {
                        this.BindGrid4(this.hdID.Text);
                    }
                    else if (TabStrip2.ActiveTabIndex == 2)
                    {
                        this.BindGrid5(this.hdID.Text);
                    }
                    else if (TabStrip2.ActiveTabIndex == 3)
                    {
                        this.BindGrid6(this.hdID.Text);
                    }
                    else if (TabStrip2.ActiveTabIndex == 4)
                    {
                        this.BindGrid7(this.hdID.Text);
                    }
                    else if (TabStrip2.ActiveTabIndex == 5)
                    {
                        this.BindGrid8(this.hdID.Text);
                    }
                    else if (TabStrip2.ActiveTabIndex == 6)
                    {
                        this.BindGrid9(this.hdID.Text);
                    }
                    else if (TabStrip2.ActiveTabIndex == 7)
                    {
                        this.BindGrid10(this.hdID.Text);
                    }
                    else if (TabStrip2.ActiveTabIndex == 8)
                    {
                        this.BindGrid11(this.hdID.Text);
                    }
                    else if(TabStrip2.ActiveTabIndex == 9)
                    {
                        this.BindGrid12(this.hdID.Text);
                    }
                    else if (TabStrip2.ActiveTabIndex == 10)
                    {
                        this.BindGrid13(this.hdID.Text);
                    }
                    else if (TabStrip2.ActiveTabIndex == 11)
                    {
                        this.BindGrid14(this.hdID.Text);
                    }
                    else if (TabStrip2.ActiveTabIndex == 12)
                    {
                        this.BindGrid15(this.hdID.Text);
                    }
                }
            }
        }
        #region 合同正式文件

        /// <summary>
        /// Opens the WindowAtt upload page in add mode. It requires both a selected Grid1 row and a
        /// chosen file type. The file type value is sent as toKeyId and the Grid1 row key as
        /// mainTableId.
        /// </summary>
        protected void btnAddFile2_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            // A selected value equal to the literal text "null" counts as no file type chosen, and
            // the user is stopped with an alert.
            if (this.drpFileType2Select.SelectedValue == "null")
            {
                Alert.ShowInParent("Please select FileType!");
                return;
            }
            // The upload path and the menuId value match the ones in the edit URL below. Keep the
            // two in step when changing either, so that added and edited files go through the same
            // settings.
            string url = string.Format("../AttachFile/webuploader3.aspx?type=add&toKeyId={0}&path=FileUpload/SES/SESRelatedData/SignedContracts&menuId={1}&mainTableId={2}", this.drpFileType2Select.SelectedValue, "1F13D624-91E5-42FD-95F2-E77F0AF7B744", this.Grid1.SelectedRowID);
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(url));
        }
        /// <summary>
        /// Routes a double-click to the edit handler, which reads neither sender nor e, so passing
        /// null for both is fine.
        /// </summary>
        protected void Grid2_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit2_Click(null, null);
        }

        /// <summary>
        /// Unlike add, edit sends the selected Grid2 row key as toKeyId and sends no mainTableId or
        /// file type. The window is opened only when at least one Grid2 row is selected.
        /// </summary>
        protected void btnMenuEdit2_Click(object sender, EventArgs e)
        {
            if (this.Grid2.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select Signed Contracts!");
                return;
            }

            string id = this.Grid2.SelectedRowID;

            string url = string.Format("../AttachFile/webuploader3.aspx?type=edit&toKeyId={0}&path=FileUpload/SES/SESRelatedData/SignedContracts&menuId={1}", id, "1F13D624-91E5-42FD-95F2-E77F0AF7B744");
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference(url));
        }

        /// <summary>
        /// Deletes every selected Grid2 row whose signed-contract record exists, then rebinds Grid2
        /// once and shows one notice. With nothing selected the handler returns silently, showing
        /// no alert.
        /// </summary>
        protected void btnMenuDelete2_Click(object sender, EventArgs e)
        {
            if (this.Grid2.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid2.SelectedRowIndexArray)
                {
                    // The first data key column holds the record id. Looking the record up before
                    // deleting means an id with no stored record is skipped instead of being
                    // passed to the delete call.
                    string id = Grid2.DataKeys[rowIndex][0].ToString();
                    var project = BLL.SignedContractsService.GetSignedContractsById(id);
                    if (project != null)
                    {
                        BLL.SignedContractsService.DeleteSignedContractsById(id);
                    }
                }

                // The rebind runs after the loop and uses hdID, so Grid2 shows what remains for
                // the same parent FC record.
                BindGrid2(this.hdID.Text);
                // A single log entry covers the whole batch, whether one row or many were removed.
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Signed Contracts");
                ShowNotify("Deleted successfully!");
            }
        }


        /// <summary>
        /// A file type filter change rebinds Grid2 for the parent already held in hdID. Grid1 is
        /// not consulted here.
        /// </summary>
        protected void drpFileType2_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid2(this.hdID.Text);
        }
        #endregion

        /// <summary>
        /// Closing the upload window rebinds Grid2 and Grid3 for the current parent, whether or not
        /// anything was saved in the window.
        /// </summary>
        protected void WindowAtt_Close(object sender, WindowCloseEventArgs e)
        {
            BindGrid2(this.hdID.Text);
            BindGrid3(this.hdID.Text);
        }

        #region 合同续签
        /// <summary>
        /// Opens SESRelatedDataContractManage1 in Window5 for the selected Grid1 row. Every add
        /// handler here passes the Grid1 key as id, and every edit handler passes the child row key
        /// as fileId. Keep that pairing when adding a tab.
        /// </summary>
        protected void btnAddFile3_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            // This reads the Grid1 selection directly rather than hdID, so the dialog targets
            // whichever FC row is selected at the moment of the click.
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage1.aspx?id={0}", id, window)));
        }
        /// <summary>
        /// Double-click reuses the edit path with null arguments, which the edit handler ignores.
        /// </summary>
        protected void Grid3_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit3_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid3, the grid bound on tab index 0. It sends the selected Grid3 row key as
        /// fileId to the same page the add action uses.
        /// </summary>
        protected void btnMenuEdit3_Click(object sender, EventArgs e)
        {
            if (this.Grid3.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid3.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage1.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete3_Click(object sender, EventArgs e)
        {
            // Deletes each selected Grid3 row that the contract management lookup still finds,
            // rebinds Grid3 once and logs one entry. An empty selection does nothing.
            if (Grid3.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid3.SelectedRowIndexArray)
                {
                    // The same lookup and delete calls serve Grids 3 to 15, so a key from any of
                    // those grids is removed in the same way.
                    string id = Grid3.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid3(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除合同续签");
                ShowNotify("Deleted successfully!");
            }
        }

        #endregion

        #region 费用增补
        /// <summary>
        /// Rebinds Grid8, the grid on tab index 5, for the parent in hdID. No other grid is
        /// refreshed when this dropdown changes.
        /// </summary>
        protected void drpFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid8(this.hdID.Text);
        }
        /// <summary>
        /// Opens SESRelatedDataContractManage2 for the selected Grid1 row. This page backs Grid4,
        /// the grid bound on tab index 1.
        /// </summary>
        protected void btnAddFile4_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage2.aspx?id={0}",  id, window)));


        }
        /// <summary>
        /// Double-click opens the Grid4 edit dialog.
        /// </summary>
        protected void Grid4_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit4_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid4 sends the selected Grid4 row key as fileId to
        /// SESRelatedDataContractManage2.
        /// </summary>
        protected void btnMenuEdit4_Click(object sender, EventArgs e)
        {
            if (this.Grid4.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid4.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage2.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete4_Click(object sender, EventArgs e)
        {
            // Unlike the other delete handlers, each removed supplement is first subtracted from
            // its parent FC record's Actual_Budget, so the parent's budget no longer includes it.
            if (Grid4.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid4.SelectedRowIndexArray)
                {
                    string id = Grid4.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        //回写主表Actual_Budget
                        var item = BLL.SESRelatedDataService.GetSESRelatedDataById(project.FC_ID.ToString());
                        // The parent is found through the contract's FC_ID, not through hdID. If
                        // no parent is found, the supplement is still deleted and no budget
                        // changes.
                        if (item != null)
                        {
                            // Example: Actual_Budget 1000 and SupplementedBudget 200 gives 800.
                            // Deleting two selected supplements of 200 and 300 from a 1000 budget
                            // reloads the contract each time, giving 800 and then 500. A supplement
                            // with no amount leaves the budget as it is.
                            item.Actual_Budget = item.Actual_Budget - (project.SupplementedBudget ?? 0);
                            // The parent is saved before the contract row is deleted. If saving
                            // throws, the loop stops before this contract and any later selected
                            // rows are removed.
                            BLL.SESRelatedDataService.UpdateSESRelatedData(item);
                        }
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                // Only Grid4 is rebound here. Grid1 is not, so any Actual_Budget value it displays
                // keeps its pre-delete figure until Grid1 is bound again.
                BindGrid4(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除费用增补");
                ShowNotify("Deleted successfully!");
            }
        }
        #endregion

        #region 份额变更
        /// <summary>
        /// Opens SESRelatedDataContractManage3 for the selected Grid1 row. This page backs Grid5,
        /// the grid on tab index 2.
        /// </summary>
        protected void btnAddFile5_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage3.aspx?id={0}", id, window)));
        }
        protected void Grid5_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit5_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid5 sends the selected Grid5 row key as fileId to
        /// SESRelatedDataContractManage3.
        /// </summary>
        protected void btnMenuEdit5_Click(object sender, EventArgs e)
        {
            if (this.Grid5.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid5.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage3.aspx?fileId={0}", id, window)));
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete5_Click(object sender, EventArgs e)
        {
            // No parent budget is adjusted here. Each selected Grid5 row found by the lookup is
            // deleted, then Grid5 alone is rebound and one log entry is written.
            if (Grid5.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid5.SelectedRowIndexArray)
                {
                    string id = Grid5.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid5(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除份额变更");
                ShowNotify("Deleted successfully!");
            }
        }
        #endregion

        #region 短期续延

        /// <summary>
        /// Opens SESRelatedDataContractManage4 for the selected Grid1 row. This page backs Grid6,
        /// the grid on tab index 3.
        /// </summary>
        protected void btnAddFile6_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage4.aspx?id={0}", id, window)));
        }
        protected void Grid6_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit6_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid6 sends the selected Grid6 row key as fileId to
        /// SESRelatedDataContractManage4.
        /// </summary>
        protected void btnMenuEdit6_Click(object sender, EventArgs e)
        {
            if (this.Grid6.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid6.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage4.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete6_Click(object sender, EventArgs e)
        {
            // Deletes the selected Grid6 rows that the lookup still finds, then rebinds Grid6
            // only. An empty selection returns without a message.
            if (Grid6.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid6.SelectedRowIndexArray)
                {
                    string id = Grid6.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid6(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除短期续延");
                ShowNotify("Deleted successfully!");
            }
        }
        #endregion

        #region 承包商EHSQ审计报告
        /// <summary>
        /// Opens SESRelatedDataContractManage5 for the selected Grid1 row. This page backs Grid7,
        /// the grid on tab index 4.
        /// </summary>
        protected void btnAddFile7_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage5.aspx?id={0}", id, window)));
        }
        protected void Grid7_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit7_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid7 sends the selected Grid7 row key as fileId to
        /// SESRelatedDataContractManage5.
        /// </summary>
        protected void btnMenuEdit7_Click(object sender, EventArgs e)
        {
            if (this.Grid7.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid7.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage5.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete7_Click(object sender, EventArgs e)
        {
            // Deletes the selected Grid7 rows that the lookup still finds, rebinds Grid7 and
            // writes one log entry for the batch.
            if (Grid7.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid7.SelectedRowIndexArray)
                {
                    string id = Grid7.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid7(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除承包商EHSQ审计报告");
                ShowNotify("Deleted successfully!");
            }
        }

        #endregion

        #region NCR合同

        /// <summary>
        /// Despite its unnumbered name, this add handler opens SESRelatedDataContractManage6, the
        /// page behind Grid8 on tab index 5. Grid8 is also the grid that drpFileType refreshes.
        /// </summary>
        protected void btnAddFile_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage6.aspx?id={0}", id, window)));
        }
        protected void Grid8_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit8_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid8 sends the selected Grid8 row key as fileId to
        /// SESRelatedDataContractManage6.
        /// </summary>
        protected void btnMenuEdit8_Click(object sender, EventArgs e)
        {
            if (this.Grid8.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid8.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage6.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete8_Click(object sender, EventArgs e)
        {
            // Deletes the selected Grid8 rows that the lookup still finds, then rebinds Grid8
            // only.
            if (Grid8.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid8.SelectedRowIndexArray)
                {
                    string id = Grid8.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid8(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除NCR合同");
                ShowNotify("Deleted successfully!");
            }
        }

        #endregion

        #region 合同约谈

        /// <summary>
        /// Opens SESRelatedDataContractManage7 for the selected Grid1 row. This page backs Grid9,
        /// the grid on tab index 6.
        /// </summary>
        protected void btnAddFile9_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage7.aspx?id={0}",  id, window)));
        }
        protected void Grid9_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit9_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid9 sends the selected Grid9 row key as fileId to
        /// SESRelatedDataContractManage7.
        /// </summary>
        protected void btnMenuEdit9_Click(object sender, EventArgs e)
        {
            if (this.Grid9.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid9.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage7.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete9_Click(object sender, EventArgs e)
        {
            // Deletes the selected Grid9 rows that the lookup still finds, rebinds Grid9 and logs
            // once.
            if (Grid9.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid9.SelectedRowIndexArray)
                {
                    string id = Grid9.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid9(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除合同约谈");
                ShowNotify("Deleted successfully!");
            }
        }
        #endregion

        #region 开工会

        /// <summary>
        /// Opens SESRelatedDataContractManage8 for the selected Grid1 row. This page backs Grid10,
        /// the grid on tab index 7.
        /// </summary>
        protected void btnAddFile10_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage8.aspx?id={0}",  id, window)));
        }
        protected void Grid10_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit10_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid10 sends the selected Grid10 row key as fileId to
        /// SESRelatedDataContractManage8.
        /// </summary>
        protected void btnMenuEdit10_Click(object sender, EventArgs e)
        {
            if (this.Grid10.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid10.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage8.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete10_Click(object sender, EventArgs e)
        {
            // Deletes the selected Grid10 rows that the lookup still finds, then rebinds Grid10
            // only.
            if (Grid10.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid10.SelectedRowIndexArray)
                {
                    string id = Grid10.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid10(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除开工会");
                ShowNotify("Deleted successfully!");
            }
        }


        #endregion

        #region 会议纪要

        /// <summary>
        /// Opens SESRelatedDataContractManage9 for the selected Grid1 row. This page backs Grid11,
        /// the grid on tab index 8.
        /// </summary>
        protected void btnAddFile11_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage9.aspx?id={0}", id, window)));
        }
        protected void Grid11_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit11_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid11 sends the selected Grid11 row key as fileId to
        /// SESRelatedDataContractManage9.
        /// </summary>
        protected void btnMenuEdit11_Click(object sender, EventArgs e)
        {
            if (this.Grid11.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid11.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage9.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete11_Click(object sender, EventArgs e)
        {
            // Deletes the selected Grid11 rows that the lookup still finds, rebinds Grid11 and
            // logs once.
            if (Grid11.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid11.SelectedRowIndexArray)
                {
                    string id = Grid11.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid11(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除会议纪要");
                ShowNotify("Deleted successfully!");
            }
        }
        #endregion

        #region 停工整改报告

        /// <summary>
        /// Opens SESRelatedDataContractManage10 for the selected Grid1 row. This page backs Grid12,
        /// the grid on tab index 9.
        /// </summary>
        protected void btnAddFile12_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage10.aspx?id={0}", id, window)));
        }
        protected void Grid12_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit12_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid12 sends the selected Grid12 row key as fileId to
        /// SESRelatedDataContractManage10.
        /// </summary>
        protected void btnMenuEdit12_Click(object sender, EventArgs e)
        {
            if (this.Grid12.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid12.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage10.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete12_Click(object sender, EventArgs e)
        {
            // Deletes the selected Grid12 rows that the lookup still finds, then rebinds Grid12
            // only.
            if (Grid12.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid12.SelectedRowIndexArray)
                {
                    string id = Grid12.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid12(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除停工整改报告");
                ShowNotify("Deleted successfully!");
            }
        }


        #endregion

        #region 合同终止

        /// <summary>
        /// Opens SESRelatedDataContractManage11 for the selected Grid1 row. This page backs Grid13,
        /// the grid on tab index 10.
        /// </summary>
        protected void btnAddFile13_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage11.aspx?id={0}", id, window)));
        }
        protected void Grid13_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit13_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid13 sends the selected Grid13 row key as fileId to
        /// SESRelatedDataContractManage11.
        /// </summary>
        protected void btnMenuEdit13_Click(object sender, EventArgs e)
        {
            if (this.Grid13.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid13.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage11.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete13_Click(object sender, EventArgs e)
        {
            // Deletes the selected Grid13 rows that the lookup still finds, rebinds Grid13 and
            // logs once.
            if (Grid13.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid13.SelectedRowIndexArray)
                {
                    string id = Grid13.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid13(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除合同终止");
                ShowNotify("Deleted successfully!");
            }
        }

        #endregion

        #region 组织架构

        /// <summary>
        /// Opens SESRelatedDataContractManage12 for the selected Grid1 row. This page backs Grid14,
        /// the grid on tab index 11.
        /// </summary>
        protected void btnAddFile14_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage12.aspx?id={0}", id, window)));
        }
        protected void Grid14_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit14_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid14 sends the selected Grid14 row key as fileId to
        /// SESRelatedDataContractManage12.
        /// </summary>
        protected void btnMenuEdit14_Click(object sender, EventArgs e)
        {
            if (this.Grid14.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid14.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage12.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete14_Click(object sender, EventArgs e)
        {
            // Deletes the selected Grid14 rows that the lookup still finds, then rebinds Grid14
            // only.
            if (Grid14.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid14.SelectedRowIndexArray)
                {
                    string id = Grid14.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid14(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除组织架构");
                ShowNotify("Deleted successfully!");
            }
        }


        #endregion

        #region 框架承包商评估表

        /// <summary>
        /// Opens SESRelatedDataContractManage13 for the selected Grid1 row. This page backs Grid15,
        /// the last tab at index 12. Throughout, the page number is the grid number minus two.
        /// </summary>
        protected void btnAddFile15_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select FC Record!");
                return;
            }
            var id = Grid1.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage13.aspx?id={0}", id, window)));
        }
        protected void Grid15_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            btnMenuEdit15_Click(null, null);
        }

        /// <summary>
        /// Edit for Grid15 sends the selected Grid15 row key as fileId to
        /// SESRelatedDataContractManage13.
        /// </summary>
        protected void btnMenuEdit15_Click(object sender, EventArgs e)
        {
            if (this.Grid15.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            var id = Grid15.SelectedRowID;
            var window = "编辑 - ";
            PageContext.RegisterStartupScript(Window5.GetShowReference(String.Format("SESRelatedDataContractManage13.aspx?fileId={0}", id, window)));

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete15_Click(object sender, EventArgs e)
        {
            // Deletes the selected Grid15 rows that the lookup still finds, rebinds Grid15 and
            // logs once.
            if (Grid15.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in this.Grid15.SelectedRowIndexArray)
                {
                    string id = Grid15.DataKeys[rowIndex][0].ToString();
                    var project = BLL.ContractManagementService.GetContractManagementById(id);
                    if (project != null)
                    {
                        BLL.ContractManagementService.DeleteContractManagementById(id);
                    }
                }

                BindGrid15(this.hdID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "删除框架承包商评估表");
                ShowNotify("Deleted successfully!");
            }
        }

        #endregion

        /// <summary>
        /// Window5 serves the add and edit actions of all thirteen grids from 3 to 15, and nothing
        /// here checks which one was used. Every one of them is therefore rebound against hdID.
        /// Grid2, which uses WindowAtt, is left alone.
        /// </summary>
        protected void Window5_Close(object sender, WindowCloseEventArgs e)
        {
            BindGrid3(this.hdID.Text);
            BindGrid4(this.hdID.Text);
            BindGrid5(this.hdID.Text);
            BindGrid6(this.hdID.Text);
            BindGrid7(this.hdID.Text);
            BindGrid8(this.hdID.Text);
            BindGrid9(this.hdID.Text);
            BindGrid10(this.hdID.Text);
            BindGrid11(this.hdID.Text);
            BindGrid12(this.hdID.Text);
            BindGrid13(this.hdID.Text);
            BindGrid14(this.hdID.Text);
            BindGrid15(this.hdID.Text);
        }
    }
}
