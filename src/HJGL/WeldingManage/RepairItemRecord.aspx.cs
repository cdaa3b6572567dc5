/*
 * Lists repair item records from the view HJGL_View_CH_RepairItemRecord for the current user's
 * projects, filtered by a project tree node, an ISO dropdown and a welded/not-welded choice. The
 * project dropdown limits which project nodes InitTreeMenu builds. Clicking a node reloads the ISO
 * list for that project and rebinds the grid. BindGrid queries and pages the rows, then walks each
 * displayed row to set flag columns from the linked trust or repair item, show or tick the
 * heat-treatment checkbox and tick the print checkbox, and last refills the cell-welder dropdown.
 * Row commands and the print checkbox write weld and print status back to the record, and
 * btnPrintNew opens one or two report windows depending on the project's row count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BLL;
using Model;
using System.Linq;
using System.Web;
using FineUIPro;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public class RepairItemRecord : PageBase
    {
        #region 控件
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Panel Panel1;
        protected Panel panelLeftRegion;
        protected Toolbar Toolbar1;
        protected DropDownList drpProjectId;
        protected Tree tvControlItem;
        protected Panel panelCenterRegion;
        protected Toolbar Toolbar2;
        protected DropDownList drpIsoNo;
        protected RadioButtonList rblIsWeld;
        protected ToolbarFill ToolbarFill1;
        protected Button btnSave;
        protected Button btnPrintNew;
        protected Grid Grid1;
        protected TemplateField CbxIsHotProess;
        protected System.Web.UI.WebControls.CheckBox cbIsHotProess;
        protected DropDownList drpCellWelder;
        protected DatePicker txtWeldDate;
        protected TextBox txtConstructionPerson;
        protected DatePicker txtConfirmDate;
        protected TemplateField TemplateField1;
        protected System.Web.UI.WebControls.CheckBox cbIsPrint;
        protected ToolbarSeparator ToolbarSeparator1;
        protected ToolbarText ToolbarText1;
        protected DropDownList ddlPageSize;
        protected Window Window1;
        protected Window Window2;
        protected Window Window6;
        protected Window Window7;
        #endregion

        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Dropdowns and the tree are built only on the first request; postbacks rely on their
            // event handlers.
            if (!IsPostBack)
            {
                // 绑定下拉框
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                // 绑定下拉框
                ///焊口号
                this.drpIsoNo.DataTextField = "ISO_IsoNo";
                // On first load the ISO dropdown gets only the please-select item; its ISO items
                // are filled when a project node is clicked. The string "null" is the value the
                // code tests everywhere to mean "nothing chosen".
                this.drpIsoNo.DataValueField = "ISO_ID";
                BLL.Funs.FineUIPleaseSelect(this.drpIsoNo);
                this.drpIsoNo.SelectedValue = "null";
                ///项目下拉框
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // This is the same user project list, with the same "1" argument, that
                // InitTreeMenu uses for its nodes.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpProjectId);

                InitTreeMenu();
            }
        }

        private void InitTreeMenu()
        {
            // Nodes are cleared first because InitTreeMenu runs again on every project-dropdown
            // change; without this the project nodes would be duplicated.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.ToolTip = "项目";
            // The root's NodeID "0" is the value the node handler tests to tell the root apart
            // from project nodes.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            List<Model.Base_Project> ProjectList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");
            // When a project is chosen in the dropdown, the tree shows only that project; with
            // "null" it shows every project in the list.
            if (drpProjectId.SelectedValue != "null")
            {
                ProjectList = ProjectList.Where(x => x.ProjectId == drpProjectId.SelectedValue).ToList();
            }
            foreach (var project in ProjectList)
            {
                TreeNode tn3 = new TreeNode();
                tn3.Text = project.ProjectCode;
                tn3.NodeID = project.ProjectId;
                // EnableClickEvent makes a click post back to tvControlItem_NodeCommand. The
                // CommandName "项目名称" is what BindGrid checks to take the welder list from the
                // selected node's project.
                tn3.EnableClickEvent = true;
                tn3.Expanded = true;
                tn3.ToolTip = project.ProjectName;
                tn3.CommandName = "项目名称";
                rootNode.Nodes.Add(tn3);
            }
        }

        /// <summary>
        /// 树点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            //选择部位
            if (tvControlItem.SelectedNodeID != "0")
            {
                // For a project node, the ISO list is replaced by that project's HJGL_PW_IsoInfo
                // rows and reset to "null", so an ISO chosen under another project is not carried
                // into the new filter.
                this.drpIsoNo.Items.Clear();
                this.drpIsoNo.DataSource = Funs.DB.HJGL_PW_IsoInfo.Where(x => x.ProjectId == tvControlItem.SelectedNodeID);
                this.drpIsoNo.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpIsoNo);
                this.drpIsoNo.SelectedValue = "null";
            }
            // The grid is rebound for the root node too; only the ISO reload depends on a project
            // node being selected.
            BindGrid();

            BindGrid();
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            string strSql = @"select * from HJGL_View_CH_RepairItemRecord where 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();

            //选择项目节点
            if (!string.IsNullOrEmpty(tvControlItem.SelectedNodeID))
            {
                // When a node is selected, rows are filtered on its id. With no node selected,
                // CHARINDEX keeps a row when its ProjectId appears anywhere in the string of the
                // user's project ids; e.g. string "A,B" and ProjectId "B" gives 3, which is
                // greater than 0.
                strSql += " AND ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", tvControlItem.SelectedNodeID));
            }
            else
            {
                strSql += " AND CHARINDEX(ProjectId,@ProjectId)>0 ";
                listStr.Add(new SqlParameter("@ProjectId", BLL.Base_ProjectService.GetStrOnProjectIds(this.CurrUser.UserId, "1")));
            }
            //焊口号
            if (this.drpIsoNo.SelectedValue != "null")
            {
                strSql += " AND ISO_ID = @ISO_ID";
                listStr.Add(new SqlParameter("@ISO_ID", drpIsoNo.SelectedValue));
            }

            //状态
            if (this.rblIsWeld.SelectedValue == "0")
            {
                strSql += " AND IsWeld is null ";
            }
            else if (this.rblIsWeld.SelectedValue == "1")
            {
                strSql += " AND IsWeld = 1 ";
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount comes from the full result, before the grid's filter and the paging are
            // applied.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                // Each displayed row's record is loaded again by its first data key; a row whose
                // record is not found keeps its bound values.
                var record = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(Grid1.Rows[i].DataKeys[0].ToString());

                if (record != null)
                {
                    // Both lookups use record.TrustItemID. The trust item wins when present, and
                    // the repair item is consulted only when there is none. A state other than "2"
                    // writes "True" into column 17; state "2" writes it into column 15.
                    Model.HJGL_CH_TrustItem trusItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(record.TrustItemID);
                    Model.HJGL_CH_RepairItem repairItem = BLL.HJGL_RepairItemService.GetRepairItemByID(record.TrustItemID); //发送前申请单
                    if (trusItem != null)
                    {
                        if (trusItem.States != "2")
                        {
                            Grid1.Rows[i].Values[17] = "True";
                        }
                        else
                        {
                            Grid1.Rows[i].Values[15] = "True";
                        }
                    }
                    else if (repairItem != null)
                    {
                        if (repairItem.States != BLL.Const.State_2)
                        {
                            Grid1.Rows[i].Values[17] = "True";
                        }
                        else
                        {
                            Grid1.Rows[i].Values[15] = "True";
                        }
                    }
                    //判断热处理监管人员是否有填写相关内容
                    Model.HJGL_PW_JointInfo joint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(record.JOT_ID);
                    // The heat-treatment checkbox is shown only when the joint has ProessTypes, a
                    // '|'-separated list. It is ticked when the number of matching heat-treatment
                    // trust items equals the number of types and is above zero; e.g. "A|B" needs
                    // exactly two items.
                    System.Web.UI.WebControls.CheckBox cbIsHotProess = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[i].FindControl("cbIsHotProess");
                    if (!string.IsNullOrEmpty(joint.ProessTypes))
                    {
                        cbIsHotProess.Visible = true;
                        // Heat-treatment trust items are joined to repair records where the item's
                        // TrustItemID equals RepairItemRecordId. Only items for this joint and
                        // this record's TrustItemID are kept, with the newest TrustDate first.
                        var trustInfo = Funs.DB.HJGL_CH_HotProessTrustItem.Join(Funs.DB.HJGL_CH_RepairItemRecord, x => x.TrustItemID, y => y.RepairItemRecordId, (x, y) => new
                        {
                            x,
                            y
                        }).Where(h => h.x.JOT_ID == record.JOT_ID && h.y.TrustItemID == record.TrustItemID).OrderByDescending(x => x.x.TrustDate).Select(x => x.x);
                        string[] proess = joint.ProessTypes.Split('|');
                        if (proess.Length == trustInfo.Count() && trustInfo.Count() > 0)
                        {
                            cbIsHotProess.Checked = true;
                            // Column 20 gets the newest TrustDate, formatted as yyyy-MM-dd,
                            // because the query is ordered descending.
                            Grid1.Rows[i].Values[20] = string.Format("{0:yyyy-MM-dd}", trustInfo.First().TrustDate);
                        }
                    }
                    else
                    {
                        cbIsHotProess.Visible = false;
                    }

                    // IsPrint is nullable; only true ticks the checkbox, and both null and false
                    // leave it unticked.
                    if (record.IsPrint == true)
                    {
                        var check = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[i].FindControl("cbIsPrint");
                        check.Checked = true;
                    }
                }
            }


            // The welder dropdown is cleared and refilled on every bind. It uses the selected
            // node's project when that node is a project node, and otherwise the user's
            // LoginProjectId.
            this.drpCellWelder.Items.Clear();
            this.drpCellWelder.DataTextField = "Text";
            this.drpCellWelder.DataValueField = "Value";
            if (this.tvControlItem.SelectedNode != null && this.tvControlItem.SelectedNode.CommandName == "项目名称")
            {
                this.drpCellWelder.DataSource = BLL.HJGL_PersonManageService.GetProjectWelderCodeList(this.tvControlItem.SelectedNodeID);
                this.drpCellWelder.DataBind();
            }
            else
            {
                this.drpCellWelder.DataSource = BLL.HJGL_PersonManageService.GetProjectWelderCodeList(this.CurrUser.LoginProjectId);
                this.drpCellWelder.DataBind();
            }
        }
        #endregion

        #region 分页、排序、下拉选择
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 改变每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size is stored on the grid before rebinding so the paging uses it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        /// <summary>
        /// 项目下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProjectId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A project change only rebuilds the tree; the grid is not rebound here.
            InitTreeMenu();
        }
        #endregion


        #region TextBox_TextChanged
        /// <summary>
        /// TextBox_TextChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region Grid行点击事件
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            // The record is loaded from the clicked row's data key before the command is checked,
            // so both commands below share it.
            string repairItemRecordId = Grid1.DataKeys[e.RowIndex][0].ToString();
            var repairRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(repairItemRecordId);
            // Ticking copies the cell and floor welders from the joint and stamps WeldDate and
            // ConfirmDate with the current time. Unticking sets all five fields to null, which
            // returns the record to the "0" status filter.
            if (e.CommandName == "CheckBox1")
            {
                CheckBoxField cbf = (CheckBoxField)Grid1.FindColumn(e.ColumnIndex);
                var jotInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(repairRecord.JOT_ID);
                bool state = cbf.GetCheckedState(e.RowIndex);
                if (state)
                {
                    repairRecord.IsWeld = true;
                    repairRecord.JOT_CellWelder = jotInfo.JOT_CellWelder;
                    repairRecord.JOT_FloorWelder = jotInfo.JOT_FloorWelder;
                    repairRecord.WeldDate = DateTime.Now;
                    repairRecord.ConfirmDate = DateTime.Now;
                }
                else
                {
                    repairRecord.IsWeld = null;
                    repairRecord.JOT_CellWelder = null;
                    repairRecord.JOT_FloorWelder = null;
                    repairRecord.WeldDate = null;
                    repairRecord.ConfirmDate = null;
                }
                // The record is saved through the service and the grid is rebound so the flag and
                // checkbox columns reflect the change.
                BLL.HJGL_CH_RepairItemRecordService.UpdateCH_RepairItemRecord(repairRecord);
                BindGrid();
            }
            // Printing marks the record as printed by the current user at the current time and
            // saves through Funs.DB before RepairNoticePrint opens in Window1 with the record id.
            if (e.CommandName == "print")
            {
                if (repairRecord != null)
                {
                    repairRecord.IsPrint = true;
                    repairRecord.PrintMan = this.CurrUser.UserId;
                    repairRecord.PrintDate = DateTime.Now;
                    Funs.DB.SubmitChanges();

                    PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../RepairManage/RepairNoticePrint.aspx?repairItemRecordId={0}", repairItemRecordId, "编辑 - ")));
                }
            }
        }
        #endregion

        #region 是否打印事件
        /// <summary>
        /// 是否打印事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbIsPrint_OnCheckedChanged(object sender, EventArgs e)
        {
            // The sender's ClientID is compared with each row's cbIsPrint to find which row's
            // record to update. Ticking sets IsPrint, PrintMan and PrintDate; unticking sets all
            // three to null.
            System.Web.UI.WebControls.CheckBox cb = sender as System.Web.UI.WebControls.CheckBox;

            // 遍历表格的所有行
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                // 得到每行中的控件
                System.Web.UI.WebControls.CheckBox cb1 = (System.Web.UI.WebControls.CheckBox)Grid1.Rows[i].FindControl("cbIsPrint");
                if (cb1.ClientID == cb.ClientID)
                {
                    string id = Grid1.DataKeys[i][0].ToString();
                    Model.HJGL_CH_RepairItemRecord repairItemRecord = BLL.HJGL_CH_RepairItemRecordService.GetRepairItemRecordById(id);
                    if (cb.Checked)
                    {
                        repairItemRecord.IsPrint = true;
                        repairItemRecord.PrintMan = this.CurrUser.UserId;
                        repairItemRecord.PrintDate = DateTime.Now;
                        Funs.DB.SubmitChanges();
                    }
                    else
                    {
                        repairItemRecord.IsPrint = null;
                        repairItemRecord.PrintMan = null;
                        repairItemRecord.PrintDate = null;
                        Funs.DB.SubmitChanges();
                    }
                }
            }
        }
        #endregion

        #region Grid行绑定事件
        /// <summary>
        ///Grid行绑定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {

        }
        #endregion

        #region 打印

        protected void btnPrintNew_Click(object sender, EventArgs e)
        {
            // The selected tree node's id is used as the project id for the report query and the
            // report URLs.
            string projectId = this.tvControlItem.SelectedNodeID;    //项目ID

            if (projectId != null)
            {
                string varValue = string.Empty;
                Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(projectId);
                if (project != null)
                {
                    // varValue is built as "ProjectName|管道" and then has the page count appended,
                    // e.g. "Name|管道|3", before it is URL-encoded for the query string.
                    varValue = project.ProjectName + "|管道";
                }
                //计算页数
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@ProjectId", projectId));
                listStr.Add(new SqlParameter("@Flag", "0"));
                SqlParameter[] parameter = listStr.ToArray();
                // The stored procedure is run for this project with @Flag "0", and its row count
                // drives both the page count and the choice of windows.
                DataTable totalTable = BLL.SQLHelper.GetDataTableRunProc("HJGL_spRepairJointWorkRecord", parameter);

                string pagesCount = Funs.GetPagesCountByPageSize(11, 16,totalTable.Rows.Count).ToString();
                varValue = varValue + "|" + pagesCount;

                if (!string.IsNullOrEmpty(varValue))
                {
                    varValue = HttpUtility.UrlEncodeUnicode(varValue);//转码
                }
                // With 11 rows or fewer, only Window6 opens, with report "241". With more, Window7
                // with report "251" is registered before Window6 with "241"; e.g. 12 rows opens
                // both windows.
                if (totalTable.Rows.Count <= 11)//只有一页
                {
                    PageContext.RegisterStartupScript(Window6.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "241", projectId, varValue)));//，计算分页
                }
                else//多页
                {
                    PageContext.RegisterStartupScript(Window7.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "251", projectId, varValue)));// 打印加页面，计算分页 
                    PageContext.RegisterStartupScript(Window6.GetShowReference(String.Format("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0", "241", projectId, varValue)));//，计算分页
                }
            }
            else
            {
                // Shown when no tree node is selected.
                ShowNotify("请选择项目！", MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
