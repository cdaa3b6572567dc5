/*
 * Lists welding process card records from the HJGL_View_MatchedProcedureMaterial view in a
 * FineUIPro grid. Users can filter them by approval state and by text fields, edit or delete them,
 * export them to Excel and open their final files. Every refresh goes through BindGrid, which
 * rebuilds the SQL from the current state radio list and search boxes on each postback, so no
 * query state is kept between requests. The grid's page index, page size and sort settings are set
 * on Grid1 before BindGrid runs. Edit, add and delete are each gated by a button-permission check
 * against the same menu id string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web.UI.WebControls;
using BLL;
using System.Linq;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldingProcessCard : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request syncs the page-size dropdown with the grid's configured page
            // size, so a later change through ddlPageSize is not overwritten on postbacks.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The query starts with WHERE 1=1 so that every optional filter below can be appended
            // uniformly as " AND ...", whether or not an earlier filter was added.
            string strSql = @"SELECT Matcheds.MatchedProcedureMaterialId,Matcheds.MaterialClass1,Matcheds.MaterialGroup1,Matcheds.STE_Name1,Matcheds.MaterialClass2,Matcheds.MaterialGroup2,Matcheds.STE_Name2,Matcheds.WME_Name,Matcheds.Specifications,Matcheds.Thickness,Matcheds.Dia,Matcheds.IsHotTreatmentName,Matcheds.WeldingProcessCardCode,Matcheds.WeldingProcessCardId,Matcheds.State FROM HJGL_View_MatchedProcedureMaterial AS Matcheds WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();

            // State value "1" selects records that are waiting to be submitted, meaning their
            // State is NULL or '1'. Any other selection is compared with the final step of this
            // menu's audit flow.
            if (this.rblState.SelectedValue == "1") //待提交
            {
                strSql += " AND (Matcheds.State IS NULL OR Matcheds.State = '1')";
            }
            else
            {
                // The ?. makes the step null when no final step is found. In that case the
                // non-pending branch adds no state filter and the query returns every state.
                string endMenuAuditFlowStep = BLL.AudiFlowService.GetEndAuditFlowStep("F9F110BD-C417-4B4C-B61B-14046644521F")?.AudiFlowStep.ToString();
                if (!string.IsNullOrEmpty(endMenuAuditFlowStep))
                {
                    // Example: if the final step is 3 and "2" is selected, the query returns
                    // records that have a card whose State is not 3. Because SQL's != never
                    // matches NULL, records with a NULL State drop out of this branch.
                    if (rblState.SelectedValue != endMenuAuditFlowStep)
                    {
                        strSql += " AND ((Matcheds.WeldingProcessCardId IS NOT NULL) AND (Matcheds.State != @State))"; //审批中 
                        listStr.Add(new SqlParameter("@State", endMenuAuditFlowStep));
                    }
                    else
                    {
                        // Choosing the option whose value equals the final step lists only fully
                        // approved records.
                        strSql += " AND (Matcheds.State = @State)";  //审批完成
                        listStr.Add(new SqlParameter("@State", endMenuAuditFlowStep));
                    }
                }
            }

            // Every text filter below does a contains-match: the trimmed input is wrapped in % and
            // passed as a parameter. A % or _ typed by the user still acts as a LIKE wildcard.
            // Empty or whitespace-only boxes add no filter.
            if (!string.IsNullOrEmpty(this.txtMaterialClass1.Text.Trim()))
            {
                strSql += " AND Matcheds.MaterialClass1 LIKE @MaterialClass1";
                listStr.Add(new SqlParameter("@MaterialClass1", "%" + this.txtMaterialClass1.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtMaterialGroup1.Text.Trim()))
            {
                strSql += " AND Matcheds.MaterialGroup1 LIKE @MaterialGroup1";
                listStr.Add(new SqlParameter("@MaterialGroup1", "%" + this.txtMaterialGroup1.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtSTE_Name1.Text.Trim()))
            {
                strSql += " AND Matcheds.STE_Name1 LIKE @STE_Name1";
                listStr.Add(new SqlParameter("@STE_Name1", "%" + this.txtSTE_Name1.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtMaterialClass2.Text.Trim()))
            {
                strSql += " AND Matcheds.MaterialClass2 LIKE @MaterialClass2";
                listStr.Add(new SqlParameter("@MaterialClass2", "%" + this.txtMaterialClass2.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtMaterialGroup2.Text.Trim()))
            {
                strSql += " AND Matcheds.MaterialGroup2 LIKE @MaterialGroup2";
                listStr.Add(new SqlParameter("@MaterialGroup2", "%" + this.txtMaterialGroup2.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtSTE_Name2.Text.Trim()))
            {
                strSql += " AND Matcheds.STE_Name2 LIKE @STE_Name2";
                listStr.Add(new SqlParameter("@STE_Name2", "%" + this.txtSTE_Name2.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtWME_Code.Text.Trim()))
            {
                strSql += " AND Matcheds.WME_Name LIKE @WME_Name";
                listStr.Add(new SqlParameter("@WME_Name", "%" + this.txtWME_Code.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtSpecifications.Text.Trim()))
            {
                strSql += " AND Matcheds.Specifications LIKE @Specifications";
                listStr.Add(new SqlParameter("@Specifications", "%" + this.txtSpecifications.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtThickness.Text.Trim()))
            {
                strSql += " AND Matcheds.Thickness LIKE @Thickness";
                listStr.Add(new SqlParameter("@Thickness", "%" + this.txtThickness.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtDia.Text.Trim()))
            {
                strSql += " AND Matcheds.Dia LIKE @Dia";
                listStr.Add(new SqlParameter("@Dia", "%" + this.txtDia.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtIsHotTreatmentName.Text.Trim()))
            {
                strSql += " AND Matcheds.IsHotTreatmentName LIKE @IsHotTreatmentName";
                listStr.Add(new SqlParameter("@IsHotTreatmentName", "%" + this.txtIsHotTreatmentName.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWeldingProcedureCode.Text.Trim()))
            {
                strSql += " AND Matcheds.WeldingProcessCardCode LIKE @WeldingProcessCardCode";
                listStr.Add(new SqlParameter("@WeldingProcessCardCode", "%" + this.txtWeldingProcedureCode.Text.Trim() + "%"));
            }

            // The parameter array holds only the names whose clauses were appended above, so the
            // SQL text and the parameters always match.
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full query result before the grid's column filters are
            // applied by GetFilteredTable.
            Grid1.RecordCount = tb.Rows.Count;

            // 2.获取当前分页数据并绑定
            DataTable table = GetFilteredTable(Grid1.FilteredData, tb);
            // The query carries no ORDER BY. The SortField and SortDirection set in Grid1_Sort and
            // the current PageIndex and PageSize are read off Grid1 here, when the page is cut
            // from the filtered table.
            DataTable sourceTable = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = sourceTable;
            Grid1.DataBind();
        }

        #region 分页排序

        /// <summary>
        /// 过滤事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            // 1. 回发到服务器，更新数据
            BindGrid();
        }

        /// <summary>
        /// 页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // 1.设置新的页索引
            Grid1.PageIndex = e.NewPageIndex;
            // 2. 回发到服务器，更新数据
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // 1.设置排序列和排序方向
            Grid1.SortDirection = e.SortDirection;
            // Both values are stored on the grid before BindGrid so the rebind picks them up.
            Grid1.SortField = e.SortField;

            // 2. 回发到服务器，更新数据
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown values must parse as Int32, or Convert.ToInt32 throws before the grid
            // is rebound.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        /// <summary>
        /// 弹出窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding on close shows any changes saved in the edit window that Window1 opened.
            this.BindGrid();
        }


        /// <summary>
        /// 文本框值改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 修改操作
        /// </summary>
        private void EditData()
        {
            // Opening the editor requires the "提交" button permission for this menu, not a separate
            // edit permission. Both the row double-click and the context-menu edit come through
            // here.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F9F110BD-C417-4B4C-B61B-14046644521F", "提交"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                // Only the single selected row's id is used, even if several rows are selected.
                // That id is passed to the edit page as MatchedProcedureMaterialId.
                string id = Grid1.SelectedRowID;
                if (!string.IsNullOrEmpty(id))
                {
                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldingProcessCardEdit.aspx?MatchedProcedureMaterialId={0}", id, "编辑 - ")));
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, System.EventArgs e)
        {
            this.DeleteData();
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Each selected row is removed with its linked card, the card's approval records, its
            // attachments and the matched record itself. One log entry is written per removed row.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F9F110BD-C417-4B4C-B61B-14046644521F", "删除"))
            {
                //如果删除成功则重新绑定表格，如果删除失败，则弹出提示（如果记录被引用）
                //如果只删除一条，则提示是否删除
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    bool isShow = false;
                    // The per-row confirmation message from judgementDelete is shown only when
                    // exactly one row is selected, so a multi-row delete shows no alert for each
                    // row.
                    if (Grid1.SelectedRowIndexArray.Length == 1)
                    {
                        isShow = true;
                    }
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is the
                        // MatchedProcedureMaterialId used for every lookup and delete below.
                        string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                        if (this.judgementDelete(rowID, isShow))
                        {
                            // A row whose record is no longer found is skipped without a message.
                            var item = BLL.HJGL_MatchedProcedureMaterialService.GetMatchedProcedureMaterialById(rowID);
                            if (item != null)
                            {
                                Model.HJGL_WeldingProcedure_WeldingProcessCard weld = BLL.HJGL_WeldingProcessCardService.GetWeldingProcessCardById(item.WeldingProcessCardId);
                                if (weld != null)
                                {
                                    // The card's approval records are deleted by the card id
                                    // before the card itself is deleted. Both steps run only when
                                    // a card exists for the record.
                                    BLL.AuditFlowApproveService.DeleteAuditFlowApprove(item.WeldingProcessCardId);
                                    BLL.HJGL_WeldingProcessCardService.DeleteWeldingProcessCardById(item.WeldingProcessCardId);
                                }

                                // Attachments are removed by the record id under the same menu id
                                // that Grid1_RowCommand passes to the uploader as toKeyId and
                                // menuId.
                                BLL.AttachFileService.DeleteAttachFile(Funs.RootPath, rowID, "F9F110BD-C417-4B4C-B61B-14046644521F");
                                BLL.HJGL_MatchedProcedureMaterialService.DeleteMatchedProcedureMaterialById(rowID);

                                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊接工艺卡");
                            }
                        }
                    }
                    // The grid is rebound after the loop, so the removed rows disappear and
                    // RecordCount is recomputed.
                    BindGrid();
                    ShowNotify("删除数据成功!", MessageBoxIcon.Success);
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 判断是可以删除
        /// </summary>
        /// <param name="rowID">rowID</param>
        /// <param name="isShow">是否提示删除项有引用</param>
        /// <returns></returns>
        private bool judgementDelete(string rowID, bool isShow)
        {
            string content = string.Empty;

            //默认可以删除
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content);
                }

                return false;
            }
        }

        /// <summary>
        /// 导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            Response.ClearContent();
            string filename = BLL.Funs.GetNewFileName();
            // The download name is "焊接工艺卡" plus a name from Funs.GetNewFileName. It is URL-encoded
            // as UTF-8 and ".xls" is appended, so the browser saves the HTML table as an Excel
            // file.
            Response.AddHeader("content-disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("焊接工艺卡" + filename, System.Text.Encoding.UTF8) + ".xls");
            Response.ContentType = "application/excel";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The page size grows to 500 and the page index returns to the first page before
            // rebinding, so the export holds up to the first 500 rows, not the whole list.
            Grid1.PageIndex = 0;
            Grid1.PageSize = 500;
            this.BindGrid();
            // The HTML is built from the rows bound by the rebind just above. Response.End stops
            // the page at that point, so nothing else is written to the download.
            Response.Write(GetGridTableHtml(Grid1));
            Response.End();
        }

        /// <summary>
        /// The grid is turned into an HTML table with one header row from the column HeaderText
        /// values and one row per bound grid row, with columns in grid order. The meta tag declares
        /// UTF-8 so Excel reads the Chinese text correctly.
        /// </summary>
        private string GetGridTableHtml(Grid grid)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<meta http-equiv=\"content-type\" content=\"application/excel; charset=UTF-8\"/>");
            sb.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");

            // 输出表头
            sb.Append("<tr>");
            foreach (GridColumn column in grid.Columns)
            {
                sb.AppendFormat("<td>{0}</td>", column.HeaderText);
            }
            sb.Append("</tr>");

            // 输出每行
            foreach (GridRow row in grid.Rows)
            {
                sb.Append("<tr>");
                foreach (GridColumn column in grid.Columns)
                {
                    // By default a cell takes the row's value at the column's index. The tfNumber
                    // and tfStates columns take the text of the lblNumber and lblState labels
                    // inside the row instead.
                    string html = row.Values[column.ColumnIndex].ToString();
                    ////导出时特殊列处理
                    if (column.ColumnID == "tfNumber")
                    {
                        html = (row.FindControl("lblNumber") as System.Web.UI.WebControls.Label).Text;
                    }
                    if (column.ColumnID == "tfStates")
                    {
                        html = (row.FindControl("lblState") as System.Web.UI.WebControls.Label).Text;
                    }
                    // Cell text is written into the td as it is.
                    sb.AppendFormat("<td>{0}</td>", html);
                }
                sb.Append("</tr>");
            }

            sb.Append("</table>");
            return sb.ToString();
        }

        /// <summary>
        /// Changing the state option reruns the query with the new state clause.
        /// </summary>
        protected void rblState_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        #region 查询
        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Showing the search toolbars also clears every search box. The grid is not rebound
            // here, so the cleared boxes take effect on the next BindGrid.
            this.Toolbar2.Hidden = false;
            this.Toolbar3.Hidden = false;
            this.Toolbar4.Hidden = false;
            this.EmptyText();
        }

        /// <summary>
        /// 取消查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Hiding the toolbars clears the boxes too, so hidden filters cannot keep restricting
            // the list once a later rebind runs.
            this.Toolbar2.Hidden = true;
            this.Toolbar3.Hidden = true;
            this.Toolbar4.Hidden = true;
            this.EmptyText();
        }

        /// <summary>
        /// 清空内容
        /// </summary>
        private void EmptyText()
        {
            // This resets all twelve text boxes that BindGrid reads as filters.
            this.txtMaterialClass1.Text = string.Empty;
            this.txtMaterialGroup1.Text = string.Empty;
            this.txtSTE_Name1.Text = string.Empty;
            this.txtWME_Code.Text = string.Empty;
            this.txtSpecifications.Text = string.Empty;
            this.txtMaterialClass2.Text = string.Empty;
            this.txtMaterialGroup2.Text = string.Empty;
            this.txtSTE_Name2.Text = string.Empty;
            this.txtThickness.Text = string.Empty;
            this.txtDia.Text = string.Empty;
            this.txtIsHotTreatmentName.Text = string.Empty;
            this.txtWeldingProcedureCode.Text = string.Empty;
        }
        #endregion

        #region 状态
        /// <summary>
        /// Maps a record's numeric State to the name of that step in this menu's audit flow.
        /// Example: "2" becomes 2 and then the name of step 2. An empty value, or a step that is
        /// not found, returns null. A non-empty value must parse as Int32, or Convert.ToInt32
        /// throws.
        /// </summary>
        protected string ConvertState(object st)
        {
            if (!string.IsNullOrEmpty(st.ToString()))
            {
                var audiFlow = BLL.AudiFlowService.GetAuditFlow("F9F110BD-C417-4B4C-B61B-14046644521F", Convert.ToInt32(st));
                if (audiFlow != null)
                {
                    return audiFlow.AuditFlowName.ToString();
                }
            }
            return null;
        }
        #endregion

        #region 增加按钮
        protected void btnFinalAdd_Click(object sender, EventArgs e)
        {
            // Adding requires the "增加" button permission. The final-file page opens in Window2,
            // which this page does not rebind on close.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F9F110BD-C417-4B4C-B61B-14046644521F", "增加"))
            {
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("WeldingProcessCardFinalFile.aspx", "编辑 - ")));
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Handles the "finalFile" row command only. Other command names do nothing.
        /// </summary>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            if (e.CommandName == "finalFile")
            {
                // The record is looked up by the clicked row's data key, not by the grid
                // selection.
                string id = Grid1.DataKeys[e.RowIndex][0].ToString();
                var item = BLL.HJGL_MatchedProcedureMaterialService.GetMatchedProcedureMaterialById(id);
                // Only records whose Flag is "1" open the uploader. Any other Flag value shows an
                // alert instead.
                if (item.Flag == "1")
                {
                    // The uploader opens read-only (edit=0), with files keyed by the record id and
                    // this menu id under FileUpload/HJGL/WeldingProcessCard.
                    PageContext.RegisterStartupScript(WindowAtt.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGL/WeldingProcessCard&menuId={1}&edit=0", id, "F9F110BD-C417-4B4C-B61B-14046644521F")));
                }
                else
                {
                    Alert.ShowInTop("不是定稿文件！");
                }
            }

        }
    }
}
