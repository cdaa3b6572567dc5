/*
 * Lists rework inspection commissions (rows of PV_ReworkManagementMethod with EntrustStatus=1) for
 * one project. Each row's detection state and unable-to-check flag can be edited in the grid and
 * saved. Page_Load fills the filter dropdowns and the project tree once and then calls BindGrid.
 * BindGrid builds a parameterized query from the project choice and the text and dropdown filters,
 * pages the result, and pre-selects each row's state radio list. The filter, paging and sort
 * handlers just call BindGrid again. btnSave_Click writes the grid edits back through the shared
 * Funs.DB context and rebinds, and btnSee_Click opens a rating view window for the selected row.
 */
using BLL;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class ReworkInputTestResults : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs on the first request only, so postback handlers read the user's current
            // filter and tree choices instead of freshly reset controls.
            if (!IsPostBack)
            {
                // Makes the page-size dropdown show the grid's configured PageSize before the
                // first bind.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();

                this.BridProjectGrid();
                // Text and value are both the method code, because BindGrid compares a.NdtCode
                // directly with the selected value.
                this.drpNdtType.DataTextField = "Ndt_NdtCode";
                this.drpNdtType.DataValueField = "Ndt_NdtCode";
                this.drpNdtType.DataSource = BLL.Funs.DB.PV_TestMethod;
                this.drpNdtType.DataBind();
                // BindGrid skips the NDT filter only while the selected value is the string
                // "null".
                BLL.Funs.FineUIPleaseSelect(this.drpNdtType);

                this.drpState.DataTextField = "Text";
                this.drpState.DataValueField = "Value";
                // The same states list later fills every row's radio list in BindGrid, so the
                // filter values and the row states share one value set.
                this.drpState.DataSource = BLL.DropListService.PvCheckStatesList();
                this.drpState.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpState);

                //控件项
                this.InitTreeMenu();
                // No tree node is selected yet on first load, so this bind uses the cookie project
                // or the login project.
                BindGrid();
            }
        }
        #endregion

        #region 绑定项目
        /// <summary>
        /// 绑定项目
        /// </summary>
        public void BridProjectGrid()
        {
            GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            GridProject.DataBind();
        }
        #endregion

        #region 绑定TreeMenu
        /// <summary>
        /// 绑定项目树
        /// </summary>
        private void InitTreeMenu()
        {
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.ToolTip = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);

            var unitList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "2");
            // A chosen project narrows the tree to that one project; an empty value lists every
            // project returned for the user.
            if (!string.IsNullOrEmpty(this.drpProject.Value))
            {
                unitList = unitList.Where(e => e.ProjectId == this.drpProject.Value).ToList();
            }
            foreach (var item in unitList)
            {
                TreeNode node = new TreeNode();
                // The label joins project code, equipment name and product number with commas;
                // NodeID carries ProjectId, which BindGrid uses as the filter value.
                node.Text = item.ProjectCode + "," + item.EquipmentName + "," + item.ProductNum;
                node.NodeID = item.ProjectId;
                node.EnableClickEvent = true;
                node.Expanded = true;
                node.ToolTip = item.ProjectName;
                rootNode.Nodes.Add(node);
            }
        }
        #endregion

        #region 单线图选择节点触发事件
        /// <summary>
        /// 项目节点被选中触发此方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Stores the selected project in a "SelectedProject" cookie that lasts one month; when
            // no node is selected, BindGrid falls back to GetCookiesProjectId.
            HttpCookie cookieProject = new HttpCookie("SelectedProject");
            cookieProject.Values["projectId"] = this.tvControlItem.SelectedNodeID;
            cookieProject.Expires = DateTime.Now.AddMonths(1);
            Response.Cookies.Add(cookieProject);

            BindGrid();
        }
        #endregion

        #region BindGrid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // Joins each rework method row to its repair record, project, entrusting user,
            // equipment, weld and unit, keeping only EntrustStatus=1. PV_CH_RepairItemRecord is
            // joined twice (b and h) on the same key. FilmNums is filled only for DetectionStatus
            // 3 or 4: FOR XML PATH chains the film numbers of this rework's quality ratings that
            // have Remake=1 or IsPass='不合格', and STUFF drops the leading comma, so films A1 and A3
            // give "A1,A3". Rows in other states get an empty string.
            string strSql = @"select a.ReworkId,c.ProjectId,a.RepairItemRecordId,e.UnitName,c.ProjectCode,a.EntrustCode,b.FilmNum,h.RepairMark,h.DefectNature,g.WeldingCode,a.NdtCode,a.DetectionStatus,a.EntrustPeople,d.UserName as EntrustPeopleName,a.EntrustData,a.FeedbackPeople,a.FeedbackData,f.EquipmentName,(CASE WHEN a.DetectionStatus='3' OR a.DetectionStatus='4' then (SELECT STUFF(( SELECT  ',' + qua.FilmNum FROM  dbo.PV_BO_QualityRating qua WHERE (qua.Remake=1 OR qua.IsPass='不合格') AND qua.MethodId=a.ReworkId ORDER BY qua.FilmNum FOR XML PATH('')), 1, 1, '')) ELSE '' END) AS FilmNums,a.ShootMan,UnableCheck,UnableCheckReason,b.SerialNumber from PV_ReworkManagementMethod as a left join PV_CH_RepairItemRecord as b on a.RepairItemRecordId=b.RepairItemRecordId left join Base_Project as c on c.ProjectId=b.ProjectId left join Sys_User as d on d.UserId=a.EntrustPeople left join dbo.HJGL_BS_Equipment AS f ON f.EquipmentId=a.EquipmentId left join PV_WeldInformation as g on g.WeldingId=a.WeldingId left join View_Common_Project_UnitList as e on e.UnitId=g.UnitId and e.ProjectId=b.ProjectId left join PV_CH_RepairItemRecord as h on h.RepairItemRecordId=a.RepairItemRecordId where a.EntrustStatus=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();

            // A project condition is always added, taken from the tree selection, else the cookie
            // project, else the login project, so rows from several projects never appear
            // together.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += " AND c.ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else
            {
                if (GetCookiesProjectId != string.Empty)
                {
                    strSql += " AND c.ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", GetCookiesProjectId));
                }
                else
                {
                    strSql += " AND c.ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", CurrUser.LoginProjectId));
                }
            }
            if (!string.IsNullOrEmpty(this.txtEntrustCode.Text.Trim()))
            {
                strSql += " AND a.EntrustCode LIKE @EntrustCode";
                // The trimmed text is wrapped in % signs so LIKE matches it anywhere in the code;
                // it goes in as a parameter, not spliced into the SQL.
                listStr.Add(new SqlParameter("@EntrustCode", "%" + this.txtEntrustCode.Text.Trim() + "%"));
            }
            if (this.drpNdtType.SelectedValue != "null")
            {
                strSql += " AND a.NdtCode = @NdtType";
                listStr.Add(new SqlParameter("@NdtType", this.drpNdtType.SelectedValue));
            }
            // A chosen state shows only that state, including '2'. With no state chosen, every row
            // except state '2' is shown.
            if (this.drpState.SelectedValue != "null")
            {
                strSql += " AND a.DetectionStatus = @DetectionStatus";
                listStr.Add(new SqlParameter("@DetectionStatus", this.drpState.SelectedValue));
            }
            else
            {
                strSql += " AND a.DetectionStatus <> '2' ";
            }
            if (!string.IsNullOrEmpty(this.txtWeldingCode.Text.Trim()))
            {
                strSql += " AND g.WeldingCode LIKE @WeldingCode";
                listStr.Add(new SqlParameter("@WeldingCode", "%" + this.txtWeldingCode.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();

            // RecordCount is the full query row count. GetFilteredTable then applies the grid's
            // column filters, and GetPagedDataTable cuts out the current page.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            this.Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();

            // Each radio list on the current page gets the state items and then selects the item
            // whose value equals the row's DetectionStatus.
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                // The first data key of grid row i is the ReworkId used to find the matching row
                // in tb.
                string ReworkId = Grid1.DataKeys[i][0].ToString();
                System.Web.UI.WebControls.RadioButtonList rblState = (System.Web.UI.WebControls.RadioButtonList)Grid1.Rows[i].FindControl("cblCheckState");
                rblState.Items.AddRange(BLL.DropListService.PvCheckStatesList());

                // If no row in tb has this ReworkId, the radio list is left with nothing selected.
                DataRow[] rows = tb.Select("ReworkId='" + ReworkId + "'");
                if (rows.Count() > 0)
                {
                    for (int j = 0; j < rblState.Items.Count; j++)
                    {
                        if (rblState.Items[j].Value == rows[0]["DetectionStatus"].ToString())
                        {
                            rblState.Items[j].Selected = true;
                        }
                    }
                }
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
            BindGrid();
        }

        /// <summary>
        /// 排序．
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 改变每页显示的记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is set before rebinding so GetPagedDataTable cuts pages at that size.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 查询
        /// <summary>
        /// 工程下拉框查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree filtered to the chosen project and selects its node so BindGrid
            // filters by it. An empty value clears the selection, and BindGrid falls back to the
            // cookie or login project.
            this.InitTreeMenu();
            this.tvControlItem.SelectedNodeID = this.drpProject.Value;
            BindGrid();
        }

        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpNdtType_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpState_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtWeldingCode_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 提交
        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Nothing is saved unless the user has the "提交" button right for this menu id.
            if (!BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "F187E33D-2552-4401-912D-B257F16B8960", "提交"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // Each merged entry carries the row index and its current, client-edited values. The
            // index points to the DataKeys and server-side rows of the page that was bound.
            Newtonsoft.Json.Linq.JArray mergedData = Grid1.GetMergedData();
            foreach (Newtonsoft.Json.Linq.JObject jo in mergedData)
            {
                int rowIndex = jo.Value<int>("index");
                Newtonsoft.Json.Linq.JObject values = jo.Value<Newtonsoft.Json.Linq.JObject>("values");
                string FeedbackPeople = values.Value<string>("FeedbackPeople");   //反馈人
                string FeedbackData = values.Value<string>("FeedbackData");   //反馈时间
                string itemReworkId = Grid1.DataKeys[rowIndex][0].ToString();
                // A missing UnableCheck value converts to false.
                bool unableCheck = Convert.ToBoolean(values.Value<string>("UnableCheck"));
                string unableCheckReason = values.Value<string>("UnableCheckReason");
                // The state comes from the server-side radio list of that row, not from the merged
                // JSON values.
                System.Web.UI.WebControls.RadioButtonList rblState = (System.Web.UI.WebControls.RadioButtonList)Grid1.Rows[rowIndex].FindControl("cblCheckState");

                Model.PV_ReworkManagementMethod detectionManagementMethodModel = BLL.Funs.DB.PV_ReworkManagementMethod.FirstOrDefault(p => p.ReworkId == itemReworkId);
                if (detectionManagementMethodModel != null)
                {
                    // Choosing state "1" resets the row by clearing the feedback date and feedback
                    // person. Any other state records feedback.
                    if (rblState.SelectedValue.Trim() != "1")
                    {
                        // If the stored state is not 1 and differs from the choice, the change is
                        // stamped with the current user and the current time, ignoring the grid's
                        // feedback cells; for example, stored 3 changed to 4 is stamped now.
                        // Otherwise (stored 1, or unchanged), the grid's feedback person and date
                        // are kept when given, else the current user and time are used.
                        if (detectionManagementMethodModel.DetectionStatus != 1 && detectionManagementMethodModel.DetectionStatus.ToString() != rblState.SelectedValue)
                        {
                            // int.Parse needs a selected radio item; an empty SelectedValue throws
                            // FormatException.
                            detectionManagementMethodModel.DetectionStatus = int.Parse(rblState.SelectedValue);
                            detectionManagementMethodModel.FeedbackPeople = CurrUser.UserName;
                            detectionManagementMethodModel.FeedbackData = DateTime.Now;
                        }
                        else
                        {
                            detectionManagementMethodModel.DetectionStatus = int.Parse(rblState.SelectedValue);
                            detectionManagementMethodModel.FeedbackPeople = !string.IsNullOrEmpty(FeedbackPeople) ? FeedbackPeople : CurrUser.UserName;
                            detectionManagementMethodModel.FeedbackData = !string.IsNullOrEmpty(FeedbackData) ? Convert.ToDateTime(FeedbackData) : DateTime.Now;
                        }
                    }
                    else
                    {
                        detectionManagementMethodModel.DetectionStatus = 1;
                        detectionManagementMethodModel.FeedbackData = null;
                        detectionManagementMethodModel.FeedbackPeople = string.Empty;
                    }
                    // UnableCheck is always overwritten, but the reason only when non-empty, so
                    // clearing the reason cell keeps the stored reason.
                    detectionManagementMethodModel.UnableCheck = unableCheck;
                    if (!string.IsNullOrEmpty(unableCheckReason))
                    {
                        detectionManagementMethodModel.UnableCheckReason = unableCheckReason;
                    }
                    // Changes are submitted per row, so rows saved before a row that throws stay
                    // saved.
                    Funs.DB.SubmitChanges();
                }
            }
            // Rebinding shows the saved states and the FilmNums recomputed for them.
            BindGrid();
        }
        #endregion

        #region 查看
        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSee_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条信息", MessageBoxIcon.Information);
                return;
            }
            string reworkId = Grid1.SelectedRowID;
            if (!string.IsNullOrEmpty(reworkId))
            {
                var methodModel = BLL.Funs.DB.PV_ReworkManagementMethod.FirstOrDefault(p => p.ReworkId == reworkId);
                if (methodModel != null)
                {
                    // Follows the rework row to its entrust record through EntrustId. The window
                    // opens only when that record exists and has an NdtId; otherwise the click
                    // does nothing.
                    var entrust = BLL.Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == methodModel.EntrustId);
                    if (entrust != null)
                    {
                        if (!string.IsNullOrEmpty(entrust.NdtId))
                        {
                            // The view URL carries the selected reworkId and the entrust record's
                            // NdtId.
                            PageContext.RegisterStartupScript(this.Window1.GetShowReference(String.Format("ReworkQualityRatingView.aspx?reworkId={0}&ndtId={1}", reworkId, entrust.NdtId, "编辑 - ")));
                        }
                    }
                }
            }
        }
        #endregion
    }
}
