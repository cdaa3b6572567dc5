/*
 * Lists hardness-test result rows for one project and saves the outcomes entered for them. On
 * first load the project picker, the project tree and the pending-only filter are set up.
 * Selecting a project, clicking a tree node, editing the weld-code filter, paging, sorting and
 * changing the page size all call BindGrid. BindGrid reads the tree's selected node and both
 * filters, then pages the query result in memory. Saving walks the grid's edited rows by index.
 * Each row updates its result, opens or closes a re-treatment record and copies the outcome to the
 * matching weld record.
 */
using FineUIPro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using BLL;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.HPSF;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.YLRQ.HardProessManage
{
    public partial class HardProessResult : PageBase
    {
        #region 页面加载

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                // The page-size dropdown is set to the grid's own size first, so the first page
                // and the dropdown agree.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BridProjectGrid();
                this.InitTreeMenu();   
                // "0" starts the grid on rows that have no outcome yet; see the filter in
                // BindGrid.
                this.rblIsOk.SelectedValue = "0";
            }
        }
        //绑定项目列表
        public void BridProjectGrid()
        {
            this.GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            this.GridProject.DataBind();

            //项目自动定位
            drpProject.Value = this.CurrUser.LoginProjectId;
        }

        //选项目
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // The tree is rebuilt before the project is selected in it, so the node for the picked
            // project exists when SelectedNodeID is set.
            this.InitTreeMenu();
            tvControlItem.SelectedNodeID = this.drpProject.Value;

            BindGrid();
        }

        #endregion

        #region 选择树节点
        /// <summary>
        /// 初始化树菜单
        /// </summary>
        private void InitTreeMenu()
        {
            // The tree is cleared first, so calling this again on each project change never stacks
            // duplicate nodes.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            rootNode.ToolTip = "红色表示施工号下存在未打印的硬度委托记录";
            rootNode.EnableClickEvent = true;
            this.tvControlItem.Nodes.Add(rootNode);

            List<Model.Base_Project> projects = Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "2");
            // When projects are picked in the dropdown, the tree shows only those. When nothing is
            // picked, it shows every project returned for the user.
            if (this.drpProject.Values.Length > 0)
            {
                projects = projects.Where(x => this.drpProject.Values.Contains(x.ProjectId)).ToList();
            }

            foreach (var project in projects)
            {
                TreeNode node = new TreeNode();
                node.Text = project.ProjectCode;
                // The project id is the node id, and BindGrid passes the selected node id to the
                // query as @ProjectId.
                node.NodeID = project.ProjectId;
                node.EnableClickEvent = true;
                node.Expanded = true;
                node.ToolTip = project.ProjectName;
                rootNode.Nodes.Add(node);
            }
        }

        //点击树节点加载右侧数据
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            BindGrid();
        }

        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();
           string proId=BLL.Base_ProjectService.GetStrOnProjectIds(this.CurrUser.UserId, "2");
            // With no node selected, nothing is queried and the grid keeps whatever it showed
            // before.
            if (this.tvControlItem.SelectedNode != null)
            {
                strSql = @"SELECT * FROM dbo.PV_View_CH_HardResultItem AS Trust WHERE Trust.ProjectId= @ProjectId ";
                listStr.Add(new SqlParameter("@ProjectId", tvControlItem.SelectedNodeID));
                if (!string.IsNullOrEmpty(this.txtWeldingCode.Text.Trim()))
                {
                    // The user's text is passed as a parameter and wrapped in wildcards, so any
                    // code containing it matches. For example, "W1" matches "AW12".
                    strSql += " and Trust.WeldingCode like '%'+@WeldingCode+'%' ";
                    listStr.Add(new SqlParameter("@WeldingCode", this.txtWeldingCode.Text.Trim()));
                }
                
                // The value "0" keeps rows whose IsOK is null, meaning no outcome yet. Any other
                // value keeps rows that already have an outcome.
                if (this.rblIsOk.SelectedValue == "0")
                {
                    strSql += " and IsOK is null ";
                }
                else
                {
                    strSql += " and IsOK is not null ";
                }
                
                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                //分页
                Grid1.RecordCount = tb.Rows.Count;
                DataTable table = this.GetPagedDataTable(Grid1, tb);
                Grid1.DataSource = table;
                Grid1.DataBind();
            }
        }
        #endregion

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #region 分页

        #region 索引改变事件
        /// <summary>
        /// 索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 每页记录数
        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size must be on Grid1 before BindGrid runs, because paging reads it from the
            // grid.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #endregion

        #region 保存

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The save goes ahead only if the current user holds the "提交" button right for this
            // page id in the login project.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7F735820-1B02-44C6-89E5-1123B9A4CEED", "提交"))
            {
                // GetMergedData gives only the edited rows. Each row's "index" is its position on
                // the current page and selects the matching DataKeys entry.
                JArray mergedData = this.Grid1.GetMergedData();
                foreach (JObject values in mergedData)
                {
                    string type = values.Value<string>("status");
                    JObject mergedRow = values.Value<JObject>("values");
                    int deviceOrder = values.Value<int>("index");
                    // DataKeys hold the result id, the hot id and the weld code, in that order.
                    string HardProessResultId = this.Grid1.DataKeys[deviceOrder][0].ToString();
                    string HotId = this.Grid1.DataKeys[deviceOrder][1].ToString();
                    string weldingCode = this.Grid1.DataKeys[deviceOrder][2].ToString();
                    var hardResult = Funs.DB.PV_CH_HardProessResult.FirstOrDefault(p => p.HardProessResultId == HardProessResultId);
                    if (hardResult != null)
                    {
                        // The hot-treatment record is found from the stored result's HotId. When
                        // it is missing, continue also skips the submit at the end of this row.
                        var hotWeld = Funs.DB.PV_View_HotWeldInformation.FirstOrDefault(p => p.HotId == hardResult.HotId);
                        if (hotWeld == null)
                        {
                            continue;
                        }
                        // A new re-treatment record is added only when the weld has no open one
                        // (IsHotProessTrust false). When one is already open, IsOK is not set to 0
                        // either.
                        if (mergedRow.Value<bool>("IsOK2"))
                        {
                            if (Funs.DB.PV_CH_AgainHotInfo.Count(p => p.WeldingId == hotWeld.WeldingId && p.IsHotProessTrust == false) == 0)
                            {
                                hardResult.IsOK = 0;
                                Model.PV_CH_AgainHotInfo newA = new Model.PV_CH_AgainHotInfo();
                                newA.AgainId = Guid.NewGuid().ToString();
                                newA.ProjectId = tvControlItem.SelectedNodeID;
                                newA.WeldingId = hotWeld.WeldingId;
                                newA.TrustType = 2;
                                // The repair number counts all earlier records for the weld, open
                                // or closed. A weld with two closed records gets RepairNum 3.
                                newA.RepairNum = Funs.DB.PV_CH_AgainHotInfo.Count(p => p.WeldingId == hotWeld.WeldingId) + 1;
                                newA.IsHotProessTrust = false;
                                Funs.DB.PV_CH_AgainHotInfo.InsertOnSubmit(newA);
                                Funs.DB.SubmitChanges();
                            }
                        }
                        // The flags are checked in order IsOK2, IsOK1, IsOK3, so the last true
                        // flag sets IsOK. With IsOK2 and IsOK3 both true, a record is opened and
                        // then closed again, and IsOK ends as 2.
                        if (mergedRow.Value<bool>("IsOK1"))
                        {
                            hardResult.IsOK = 1;
                            // Outcomes 1 and 2 close the weld's open re-treatment record, if it
                            // has one, by marking it as trusted.
                            var ag = Funs.DB.PV_CH_AgainHotInfo.FirstOrDefault(p => p.WeldingId == hotWeld.WeldingId && p.IsHotProessTrust == false);
                            if (ag!=null)
                            {
                                ag.IsHotProessTrust = true;
                                Funs.DB.SubmitChanges();
                            }
                        }
                        if (mergedRow.Value<bool>("IsOK3"))
                        {
                            hardResult.IsOK = 2;
                            var ag = Funs.DB.PV_CH_AgainHotInfo.FirstOrDefault(p => p.WeldingId == hotWeld.WeldingId && p.IsHotProessTrust == false);
                            if (ag != null)
                            {
                                ag.IsHotProessTrust = true;
                                Funs.DB.SubmitChanges();
                            }
                        }
                        // Blank date and remark cells leave the stored values as they are, so a
                        // cell cannot be cleared from the grid.
                        if (!string.IsNullOrEmpty(mergedRow.Value<string>("ResultDate")))
                        {
                            hardResult.ResultDate = mergedRow.Value<DateTime>("ResultDate");
                        }
                        if (!string.IsNullOrEmpty(mergedRow.Value<string>("Remark")))
                        {
                            hardResult.Remark = mergedRow.Value<string>("Remark");
                        }
                        // The weld is looked up by code within the result's project. It is flagged
                        // OK only when IsOK is 1, and outcomes 0, 2 and null all give false.
                        var weld = BLL.Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingCode == weldingCode && p.ProjectId == hardResult.ProjectId);
                        if (weld != null)
                        {
                            weld.HardProessResultOK = hardResult.IsOK == 1 ? true : false;
                            // The weld's result date is copied even when no date was entered, so
                            // it takes the stored value.
                            weld.HardResultDate = hardResult.ResultDate;
                        }
                    }
                    // Changes are submitted once per edited row, so rows saved before an error in
                    // a later row stay saved.
                    Funs.DB.SubmitChanges();
                }
                ShowNotify("提交成功！", MessageBoxIcon.Success);
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

    }
}
