/*
 * Lets a user pick projects, shows them as a tree, lists heat-treatment result rows for the
 * selected tree node, and saves edited pass flags and result dates. Page_Load binds the project
 * picker and then builds the tree, which is filtered by the picker's values. Project changes, tree
 * clicks, text changes, paging and sorting all end in BindGrid. BindGrid re-queries the whole
 * filtered set from a database view and pages it in memory. Saving writes each edited row to its
 * result record and copies the flag and date onto the matching weld record.
 */
using BLL;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.YLRQ.HotProessManage
{
    public partial class HotProessResult : PageBase
    {
        /// <summary>
        /// Stored in ViewState so the value survives postbacks; the cast yields null until a value
        /// has been assigned.
        /// </summary>
        public string HardTrustId
        {
            get
            {
                return (string)ViewState["HardTrustId"];
            }
            set
            {
                ViewState["HardTrustId"] = value;
            }
        }
        #region 加载
        /// <summary>
        /// 页面数据初始化加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // First load only: the page-size dropdown mirrors the grid's configured size, and the
            // project picker is bound before InitTreeMenu because the tree is filtered by
            // drpProject.Values. The filter defaults to "0", which shows results not yet marked
            // OK.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BridProjectGrid();
                this.HardTrustId = string.Empty;
                this.InitTreeMenu();
                this.rblHotIsOK.SelectedValue = "0";
            }
        }
        #endregion

        #region 绑定项目信息列表
        /// <summary>
        /// 绑定项目信息列表
        /// </summary>
        public void BridProjectGrid()
        {
            this.GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(CurrUser.UserId,"2");
            this.GridProject.DataBind();
            // Preselects the login project, so when it is set the first tree holds only that
            // project.
            this.drpProject.Value = CurrUser.LoginProjectId;
        }

        /// <summary>
        /// 项目切换事件
        /// </summary>
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
            this.tvControlItem.SelectedNodeID = this.drpProject.Value;
            this.BindGrid();
        }
        #endregion
        /// <summary>
        /// 加载树形列表
        /// </summary>
        private void InitTreeMenu()
        {
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            // The root is clickable, and clicking it passes "0" as the project id to BindGrid's
            // query.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            rootNode.ToolTip = "红色表示施工号下存在未打印的硬度委托记录";
            rootNode.EnableClickEvent = true;
            this.tvControlItem.Nodes.Add(rootNode);
            var projectLists = BLL.Base_ProjectService.GetOnProjectListByUserId(CurrUser.UserId,"2");
            // With nothing picked, every project returned for the user becomes a node. Otherwise
            // only picked projects remain; for example, a user with projects A, B and C who picked
            // B gets one child node.
            if (drpProject.Values.Length > 0)
            {
                projectLists = projectLists.Where(x => drpProject.Values.Contains(x.ProjectId)).ToList();
            }
            foreach (var item in projectLists)
            {
                TreeNode newNode = new TreeNode();
                // Node text joins code, equipment name and product number with commas. The node id
                // is the project id that BindGrid sends as @ProjectId.
                newNode.Text = item.ProjectCode + "," + item.EquipmentName + "," + item.ProductNum;
                newNode.NodeID = item.ProjectId;
                newNode.EnableClickEvent = true;
                newNode.Expanded = true;
                newNode.ToolTip = item.ProjectName;
                rootNode.Nodes.Add(newNode);
            }
        }
        /// <summary>
        /// 根据树选择加载Grid列表
        /// </summary>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            this.BindGrid();
        }
        private void BindGrid()
        {
            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();
            var strProjectIds = BLL.Base_ProjectService.GetStrOnProjectIds(CurrUser.UserId,"2");
            // With no node selected the grid is emptied instead of queried.
            if (this.tvControlItem.SelectedNode != null)
            {
                strSql = @" SELECT *
      FROM dbo.PV_View_CH_HotResultItem AS Trust
      where Trust.ProjectId= @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));

                if (!String.IsNullOrEmpty(this.txtWeldingCode.Text.Trim()))
                {
                    // The wildcards are concatenated in SQL while the text travels as a parameter,
                    // so "W1" matches "AW12".
                    strSql += " and Trust.WeldingCode like '%'+@WeldingCode+'%' ";
                    listStr.Add(new SqlParameter("@WeldingCode", this.txtWeldingCode.Text.Trim()));
                }
                // "0" matches rows whose HotIsOK is null or 0; any other selection matches only
                // rows equal to 1.
                if (this.rblHotIsOK.SelectedValue == "0")
                {
                    strSql += " and ISNULL(Trust.HotIsOK,0)=0 ";
                }
                else
                {
                    strSql += " and Trust.HotIsOK=1 ";
                }
                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                // RecordCount is the full filtered count, set before GetPagedDataTable cuts out
                // the current page. Every page or sort event therefore reloads all matching rows.
                Grid1.RecordCount = tb.Rows.Count;
                var table = this.GetPagedDataTable(Grid1, tb);
                Grid1.DataSource = table;
                Grid1.DataBind();
            }
            else
            {
                Grid1.DataSource = null;
                Grid1.DataBind();
            }
        }
        #region 查询
        /// <summary>
        /// 查询文本改变事件
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion
        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws if the selected value is not numeric.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion
        #region 查询未打印的硬度委托单
        /// <summary>
        /// 查询转换事件
        /// </summary>
        protected void rblPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the tree is rebuilt here; the grid keeps its current rows until the next
            // BindGrid.
            this.InitTreeMenu();
        }
        #endregion

        #region 保存按钮操作
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Permission is checked against this menu id and the "提交" button; without it nothing
            // is saved and a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "37E54D47-A7B3-4B15-9AD7-5C8E5DD179A7", "提交"))
            {
                // Each merged row's index points into DataKeys of the current page. Key 0 is the
                // result id and key 1 is the welding code.
                JArray mergedData = Grid1.GetMergedData();
                foreach (JObject mergedRow in mergedData)
                {
                    string status = mergedRow.Value<string>("status");
                    JObject values = mergedRow.Value<JObject>("values");
                    int index = mergedRow.Value<int>("index");
                    string hotProessResultId = Grid1.DataKeys[index][0].ToString();
                    string weldingCode = Grid1.DataKeys[index][1].ToString();

                    Model.PV_CH_HotProessResult oldData = Funs.DB.PV_CH_HotProessResult.FirstOrDefault(p => p.HotProessResultId == hotProessResultId);
                    if (oldData != null)
                    {
                        // Only non-empty submitted values overwrite the record; an empty field
                        // keeps the stored flag or date.
                        if (!string.IsNullOrEmpty(values.Value<string>("HotIsOK")))
                        {
                            oldData.IsOK = values.Value<bool>("HotIsOK");
                        }
                        if (!string.IsNullOrEmpty(values.Value<string>("HotResultDate")))
                        {
                            oldData.ResultDate = values.Value<DateTime>("HotResultDate");
                        }
                        // The weld record is matched by welding code within the result's project,
                        // and receives the copied flag and date, including any value left
                        // unchanged above.
                        var new_WeldInformation = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingCode == weldingCode && p.ProjectId == oldData.ProjectId);
                        if (new_WeldInformation != null)
                        {
                            new_WeldInformation.HotProessResultOK = oldData.IsOK;
                            new_WeldInformation.HotResultDate = oldData.ResultDate;
                        }
                    }
                    // Changes are submitted once per row inside the loop, so rows processed before
                    // a failing row stay saved.
                    Funs.DB.SubmitChanges();
                }
                // Rebinding applies the current OK filter, so rows whose flag was just changed can
                // drop out of the list.
                this.BindGrid();
                ShowNotify("提交成功！", MessageBoxIcon.Success);
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 转换数据
        /// <summary>
        /// 转换焊接方法
        /// </summary>
        /// <param name="ProessTypes"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object ProessTypes)
        {
            string content = string.Empty;
            // A null value gives an empty string; otherwise the text form is converted by the
            // joint service.
            if (ProessTypes != null)
            {
                content = HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }

            return content;
        }
        #endregion
    }
}
