/*
 * Lets a user pick heat-treatment results and group them into a new hardness request. A tree on
 * the left lists the user's projects, with the heat-treatment requests under each one. The tree
 * node selected there decides which rows BindGrid loads into Grid1. BindGrid only ever shows rows
 * with IsOK=1 and ProessTypes=4, and the rblIsNeedHardTest filter then picks those with or without
 * a HardProessTrustId. The HotProessTrustId value is kept in ViewState and shared between the
 * tree, the header fields and the grid. btnSave checks the selected rows, inserts the hardness
 * request header, and then links and commits each row one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using AspNet = System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using BLL;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;

namespace FineUIPro.Web.YLRQ.HotProessManage
{
    public partial class HardProessTrustConfirm : PageBase
    {
        /// <summary>
        /// 热处理委托主键
        /// </summary>
        public string HotProessTrustId
        {
            get
            {
                // Returns null until a value is stored; Page_Load stores an empty string on the
                // first request, so PageInfoLoad then matches no request.
                return (string)ViewState["HotProessTrustId"];
            }
            set
            {
                ViewState["HotProessTrustId"] = value;
            }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on the first request only. The project picker is set before InitTreeMenu
            // because InitTreeMenu filters projects by drpProject.Values. The grid stays empty
            // until a tree node is selected or the project changes.
            if (!IsPostBack)
            {
                // Makes the page-size dropdown show the grid's current page size, so the two start
                // out in step.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BridProjectGrid();
                this.HotProessTrustId = string.Empty;
                this.InitTreeMenu(); //菜单树初始化
                this.rblIsNeedHardTest.SelectedValue = "0";

            }
        }

        public void BridProjectGrid()
        {
            // The projects bound here are the ones the user can pick in drpProject; the login
            // project is then preselected.
            GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId,"2");
            GridProject.DataBind();
            drpProject.Value = this.CurrUser.LoginProjectId;
        }
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree for the new project choice and then selects the node whose id
            // equals the project id, since project nodes use ProjectId as NodeID. BindGrid then
            // takes the project-node branch.
            InitTreeMenu();
            this.tvControlItem.SelectedNodeID = drpProject.Value;
            this.BindGrid();
        }

        /// <summary>
        /// 加载公共数据信息
        /// </summary>
        public void BridHardTrust(string projectId)
        {
            // The unit list is rebound only when the service returns a list; on null, drpUnit
            // keeps whatever items it had before.
            List<Model.Base_Unit> units = BLL.Base_UnitService.GetUnitsByProjectUnitType(projectId, Const.ProjectUnitType_4);
            if (units != null)
            {
                drpUnit.DataTextField = "UnitName";
                drpUnit.DataValueField = "UnitId";
                drpUnit.DataSource = units;
                drpUnit.DataBind();
            }

            drpTrustMan.DataTextField = "UserName";
            drpTrustMan.DataValueField = "UserId";
            // Lists the users attached to the project. The selection is set back to the current
            // user every time BindGrid calls this method.
            drpTrustMan.DataSource = from x in Funs.DB.View_Common_Project_UserList
                                     where x.ProjectId == projectId
                                     select x;
            drpTrustMan.DataBind();
            drpTrustMan.SelectedValue = this.CurrUser.UserId;
        }

        #region 菜单加载
        /// <summary>
        /// 菜单树加载
        /// </summary>
        private void InitTreeMenu()
        {
            //菜单树
            this.tvControlItem.Nodes.Clear();
            // The root node has NodeID "0" and no CommandName. When it is selected, BindGrid falls
            // to its last branch and searches every project in the user's project id string.
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "项目";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            rootNode.ToolTip = "红色表示施工号下存在未打印的热处理委托记录";
            rootNode.EnableClickEvent = true;
            this.tvControlItem.Nodes.Add(rootNode);

            // When projects are picked in drpProject, the tree shows only those; with nothing
            // picked, it shows every project returned for the user.
            List<Model.Base_Project> projectList = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId,"2");
            if (this.drpProject.Values.Length > 0)
            {
                projectList = projectList.Where(x => drpProject.Values.Contains(x.ProjectId)).ToList();
            }

            // rblPrint "2" takes all requests, "1" only printed ones, "0" those with IsPrint null
            // or false. Each is also matched on a code containing the search text, so empty text
            // matches every code. Any other value leaves the list empty.
            List<Model.PV_CH_HotProessTrust> needPrintInfoList = new List<Model.PV_CH_HotProessTrust>();
            if (rblPrint.SelectedValue == "2")
            {
                needPrintInfoList = Funs.DB.PV_CH_HotProessTrust.Where(p => p.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim())).ToList();
            }
            else if (rblPrint.SelectedValue == "1")
            {
                needPrintInfoList = Funs.DB.PV_CH_HotProessTrust.Where(p => p.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && p.IsPrint == true).ToList();
            }
            else if (rblPrint.SelectedValue == "0")
            {
                needPrintInfoList = Funs.DB.PV_CH_HotProessTrust.Where(p => p.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && (p.IsPrint == null || p.IsPrint == false)).ToList();
            }
            foreach (var item in projectList)
            {
                TreeNode tn = new TreeNode();
                tn.NodeID = item.ProjectId;
                // A project is shown in red when the loaded list holds an unprinted request for
                // it. With rblPrint on "1" the list holds only printed requests, so no project
                // node turns red.
                if (needPrintInfoList.Where(x => x.ProjectId == item.ProjectId && (x.IsPrint == null || x.IsPrint == false)).Count() > 0)//存在未打印
                {
                    tn.Text ="<font color='#FF7575'>"+ item.ProjectCode + "," + item.EquipmentName+","+ item.ProductNum+"</font>";
                }
                else
                {
                    tn.Text = item.ProjectCode + "," + item.EquipmentName + "," + item.ProductNum;
                }
                tn.ToolTip = item.ProjectName;
                tn.CommandName = "项目名称";
                tn.EnableClickEvent = true;
                tn.EnableExpandEvent = true;
                rootNode.Nodes.Add(tn);
                // With search text entered, only projects that have matching requests get
                // children, listed newest first, and those nodes open already expanded. Projects
                // with no match get no children and cannot be expanded into.
                if (!string.IsNullOrEmpty(this.txtSearchNo.Text.Trim()))
                {
                    List<Model.PV_CH_HotProessTrust> jointInfoList = needPrintInfoList.Where(x => x.ProjectId == item.ProjectId).OrderByDescending(p=>p.CreateDate).ToList();
                    if (jointInfoList.Count > 0)
                    {
                        tn.Expanded = true;
                        this.BindNodes(tn, jointInfoList);
                    }
                }
                else
                {
                    // With no search text, a placeholder child makes the node expandable.
                    // tvControlItem_NodeExpand then replaces it with the real requests on demand.
                    TreeNode tnL = new TreeNode();
                    tnL.NodeID = "temp";
                    tnL.Text = "正在加载...";
                    tn.Nodes.Add(tnL);
                }
            }

        }



        /// <summary>
        /// 绑定节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="trustList"></param>
        private void BindNodes(TreeNode node, List<Model.PV_CH_HotProessTrust> trustList)
        {

            foreach (var item in trustList)
            {
                TreeNode tn = new TreeNode();
                // IsPrint null and false are both treated as unprinted and shown in red.
                if (item.IsPrint==true)
                {
                    tn.Text = item.HotProessTrustCode; 
                }
                else
                {
                    tn.Text = "<font color='#FF7575'>"+item.HotProessTrustCode+"</font>"; 
                }
                tn.NodeID = item.HotProessTrustId;
                tn.ToolTip = item.HotProessTrustCode;
                // This CommandName is what BindGrid and btnSave test to tell a request node from a
                // project node.
                tn.CommandName = "委托单号";
                tn.EnableClickEvent = true;
                node.Nodes.Add(tn);
            }
        }

        /// <summary>
        /// 加载子节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeExpand(object sender, TreeNodeEventArgs e)
        {
            // Clears the placeholder, or children built earlier, so each expand rebuilds the list
            // and never doubles it.
            if (e.Node.Nodes != null)
            {
                e.Node.Nodes.Clear();
            }
            List<Model.PV_CH_HotProessTrust> trustList = new List<Model.PV_CH_HotProessTrust>();
            // Uses the same print and search filters as InitTreeMenu, limited to the expanded
            // project. These children are sorted oldest first, while the search path in
            // InitTreeMenu sorts newest first.
            if (rblPrint.SelectedValue == "2")
            {
                trustList = Funs.DB.PV_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && x.ProjectId == e.Node.NodeID).OrderBy(p => p.CreateDate).ToList();
            }
            else if (rblPrint.SelectedValue == "1")
            {
                trustList = Funs.DB.PV_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && x.ProjectId == e.Node.NodeID && x.IsPrint == true).OrderBy(p => p.CreateDate).ToList();
            }
            else if (rblPrint.SelectedValue == "0")
            {
                trustList = Funs.DB.PV_CH_HotProessTrust.Where(x => x.HotProessTrustCode.Contains(this.txtSearchNo.Text.Trim()) && x.ProjectId == e.Node.NodeID && (x.IsPrint == null || x.IsPrint == false)).OrderBy(p => p.CreateDate).ToList();
            }
            this.BindNodes(e.Node, trustList);
        }

        /// <summary>
        /// 菜单点击事件，加载相应的控制按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // For a project node, this stores a project id in HotProessTrustId. The request lookups
            // that use it then find no request; the project branch reads the node id instead.
            this.HotProessTrustId = this.tvControlItem.SelectedNodeID;
            this.BindGrid();
        }
        #endregion

        #region 数据绑定
        /// <summary>
        ///  绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Rebinds the unit and trust-man dropdowns for drpProject.Value on every grid load,
            // not for the project of the selected tree node.
            this.BridHardTrust(this.drpProject.Value);
            string strSql = string.Empty;
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Clears the header fields first, so a selection that matches no request leaves them
            // empty rather than showing stale data.
            this.SetTextTemp();
            this.PageInfoLoad(); //加载
            string otherPValues = BLL.Base_ProjectService.GetStrOnProjectIds(this.CurrUser.UserId,"2");
            // When no node is selected, nothing below runs and Grid1 keeps its previous rows.
            if (tvControlItem.SelectedNode != null)
            {
                if (tvControlItem.SelectedNode.CommandName == "委托单号")
                {
                    strSql = @"SELECT * FROM dbo.PV_View_CH_HotProessTrustItem AS Trust WHERE Trust.ProjectId= @ProjectId and Trust.IsOK=1 and ProessTypes=4 AND Trust.HotProessTrustId=@HotProessTrustId ";
                    var pv = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(e => e.HotProessTrustId == HotProessTrustId);
                    // Takes the project from the request record when it exists. Otherwise it falls
                    // back to the login project, and the request-id condition then limits the
                    // rows.
                    listStr.Add(new SqlParameter("@ProjectId", pv != null ? pv.ProjectId : this.CurrUser.LoginProjectId));
                    listStr.Add(new SqlParameter("@HotProessTrustId", HotProessTrustId));
                }
                else if (tvControlItem.SelectedNode.CommandName == "项目名称")
                {
                    strSql = @"SELECT * FROM dbo.PV_View_CH_HotProessTrustItem AS Trust WHERE Trust.ProjectId= @ProjectId and Trust.IsOK=1 and ProessTypes=4 and Trust.HotProessTrustId is not null  ";
                    listStr.Add(new SqlParameter("@ProjectId", tvControlItem.SelectedNodeID));
                }
                else
                {
                    // The root node's branch. CHARINDEX matches any project whose id appears
                    // anywhere inside the joined project id string that GetStrOnProjectIds returns
                    // for the user.
                    strSql = @"SELECT * FROM dbo.PV_View_CH_HotProessTrustItem AS Trust WHERE Trust.HotProessTrustId is not null and Trust.IsOK=1 and ProessTypes=4 AND CHARINDEX(Trust.ProjectId,@ProjectId)>0  ";
                    listStr.Add(new SqlParameter("@ProjectId", otherPValues));
                }

                if (!string.IsNullOrEmpty(txtWeldingCode.Text.Trim()))
                {
                    // The text is passed as a parameter, so the user's input is never pasted into
                    // the SQL. The wildcards turn it into a contains match on the welding code.
                    strSql += " and Trust.WeldingCode like '%'+@WeldingCode+'%' ";
                    listStr.Add(new SqlParameter("@WeldingCode", this.txtWeldingCode.Text.Trim()));
                }
                // "0" keeps rows that have no hardness request yet, so those are the ones that can
                // be submitted. Any other value shows only rows that already have one.
                if (rblIsNeedHardTest.SelectedValue == "0")
                {
                    strSql += " and ISNULL(HardProessTrustId,'')='' ";
                }
                else
                {
                    strSql += " and ISNULL(HardProessTrustId,'')!='' ";
                }

                SqlParameter[] parameter = listStr.ToArray();
                DataTable db = SQLHelper.GetDataTableRunText(strSql, parameter);
                // RecordCount takes the full row count before the table goes to GetPagedDataTable,
                // so the pager can show the total across all pages.
                Grid1.RecordCount = db.Rows.Count;
                var table = this.GetPagedDataTable(Grid1, db);
                Grid1.DataSource = table;
                Grid1.DataBind();
            }
        }

        /// <summary>
        /// 段落加载
        /// </summary>
        private void PageInfoLoad()
        {
            // When HotProessTrustId holds a project id or an empty string, no request is found, so
            // the header fields stay blank and cbIsPrint keeps its state.
            Model.PV_CH_HotProessTrust hotProess = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(e => e.HotProessTrustId == HotProessTrustId);
            if (hotProess != null)
            {
                this.txtHotProessTrustCode.Text = hotProess.HotProessTrustCode;
                if (!string.IsNullOrEmpty(hotProess.TrustUnitId))
                {
                    Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(hotProess.TrustUnitId);
                    if (unit != null)
                    {
                        this.drpCH_TrustUnit.Text = unit.UnitName;
                    }
                }
                this.txtProjectName.Text = hotProess.ProjectName;
                this.txtConstructionNo.Text = hotProess.ConstructionNo;
                if (!string.IsNullOrEmpty(hotProess.TrstManId))
                {
                    Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(hotProess.TrstManId);
                    if (user != null)
                    {
                        this.drpCH_TrustMan.Text = user.UserName;
                    }
                }
                // A null IsPrint shows as unchecked. The checkbox is made visible only when a
                // request has been found.
                this.cbIsPrint.Checked = hotProess.IsPrint.HasValue ? hotProess.IsPrint.Value : false;
                cbIsPrint.Hidden = false;
            }
        }

        /// <summary>
        /// 置空
        /// </summary>
        private void SetTextTemp()
        {
            // Clears the read-only header fields that PageInfoLoad fills. btnSave later reads
            // txtProjectName and txtConstructionNo, so these end up as empty strings unless a
            // request node is selected.
            this.txtHotProessTrustCode.Text = string.Empty;
            this.drpCH_TrustUnit.Text = string.Empty;
            this.txtProjectName.Text = string.Empty;
            this.txtConstructionNo.Text = string.Empty;
            this.drpCH_TrustMan.Text = string.Empty;
            this.cbIsPrint.Checked = false;
        }

        #region 分页排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Re-runs the whole query and relies on GetPagedDataTable to pick the rows for the new
            // page index.
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort arguments are not read here. The query is re-run, and GetPagedDataTable
            // works from Grid1's own state.
            this.BindGrid();
        }
        #endregion


        #endregion

        #region 页面事件
        /// <summary>
        /// 下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The values come from the dropdown's own items, so each one is expected to parse as
            // an integer.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds only the tree for the new search text; the grid is left as it is until a
            // node is selected.
            this.InitTreeMenu();
        }

        protected void rblPrint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tree rebuild loses the old selection, so the header fields are cleared too. The
            // grid itself is not rebound here.
            this.InitTreeMenu();
            this.SetTextTemp();
        }


        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Re-runs the query whenever the welding-code filter or another bound text box
            // changes.
            this.BindGrid();
        }



        #endregion

        #region 工具条模块
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The button is allowed only when the user has the "提交" right on this page's button id
            // within the login project.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "5BA486B8-B4ED-45F8-BB86-CD74E2B7DCDD", "提交"))//保存权限
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("最少选中一行！", MessageBoxIcon.Warning);
                    return;
                }

                if (string.IsNullOrWhiteSpace(this.drpUnit.SelectedValue))
                {
                    Alert.ShowInTop("请选择委托单位！", MessageBoxIcon.Warning);
                    return;
                }
                if (string.IsNullOrWhiteSpace(this.drpTrustMan.SelectedValue))
                {
                    Alert.ShowInTop("请选择委托人！", MessageBoxIcon.Warning);
                    return;
                }

                // Every selected row is checked before anything is written. One row whose heat
                // treatment is still open stops the whole save.
                foreach (int checkIndex in Grid1.SelectedRowIndexArray)
                {
                    if (this.HasUnhandledHotProess(Grid1.DataKeys[checkIndex][2].ToString()))
                    {
                        this.ShowNotify("存在未处理的热处理单据！", MessageBoxIcon.Warning);
                        return;
                    }
                }

                // The selected tree node is used as the project id. If a request node is
                // selected, the project id of that request is used.
                string projectId = tvControlItem.SelectedNodeID;
                // A project node or the root node leaves the node id as it is, so the root gives
                // the id "0".
                if (tvControlItem.SelectedNode != null && tvControlItem.SelectedNode.CommandName == "委托单号")
                {
                    var selectedTrust = Funs.DB.PV_CH_HotProessTrust.FirstOrDefault(p => p.HotProessTrustId == projectId);
                    if (selectedTrust != null)
                    {
                        projectId = selectedTrust.ProjectId;
                    }
                }
                Model.PV_CH_HardProessTrust newHotInfo = new Model.PV_CH_HardProessTrust
                {
                    HardProessTrustId = SQLHelper.GetNewID(typeof(Model.PV_CH_HardProessTrust)),
                    ProjectId = projectId,
                    HardProessTrustCode = SQLHelper.RunProcNewIdByProjectId("SpGetNewCode2ByProjectIdNoR", "dbo.PV_CH_HardProessTrust",
                        "HardProessTrustCode", projectId, Base_ProjectService.GetProjectCode(projectId) + "-" + string.Format("{0:MMdd}", DateTime.Now) + "-"),
                    ProjectName = this.txtProjectName.Text.Trim(),
                    ConstructionNo = this.txtConstructionNo.Text.Trim()                   
                };

                #region 数据判空
                // The dropdown's literal text "null" is not copied, which leaves the field unset
                // on the new record.
                if (this.drpUnit.SelectedValue != "null")
                {
                    newHotInfo.TrustUnitId = this.drpUnit.SelectedValue;
                }
                if (this.drpTrustMan.SelectedValue != "null")
                {
                    newHotInfo.TrstManId = this.drpTrustMan.SelectedValue;
                }
                newHotInfo.TrustType = "1";
                #endregion 
                // CreateDate and CreateTime get the same instant.
                newHotInfo.CreateDate=newHotInfo.CreateTime = DateTime.Now;
                // The header is inserted and committed after every selected row has passed the
                // heat-treatment check.
                Funs.DB.PV_CH_HardProessTrust.InsertOnSubmit(newHotInfo);
                Funs.DB.SubmitChanges();
                BLL.Sys_LogService.AddLog(Const.System_4, projectId, this.CurrUser.UserId, "添加硬度委托信息");

                // Each selected index is used both in the merged client data and in DataKeys, so
                // both have to follow the row order of the current page.
                int[] rowIndexs = Grid1.SelectedRowIndexArray;
                foreach (int rowIndex in rowIndexs)
                {
                    JArray mergedData = Grid1.GetMergedData();
                    JToken row = mergedData[rowIndex];
                    string status = row.Value<string>("status");
                    JObject values = row.Value<JObject>("values");
                    // DataKeys positions used here: 0 is the trust item id, 1 the heat-treatment
                    // result id, 2 the HotId, 3 the welding id and 5 the welding code.
                    string hotProessTrustItemId = Grid1.DataKeys[rowIndex][0].ToString();
                    string hotProessResultId = Grid1.DataKeys[rowIndex][1].ToString();
                    string hotId = Grid1.DataKeys[rowIndex][2].ToString();
                    string weldingId = Grid1.DataKeys[rowIndex][3].ToString();
                    string weldingCode = Grid1.DataKeys[rowIndex][5].ToString();

                    if (!string.IsNullOrEmpty(weldingId))
                    {
                        // Sets IsHotProessTrust to true on every record for this weld that still
                        // had it false, saving after each record.
                        List<Model.PV_CH_AgainHotInfo> againHotInfo = Funs.DB.PV_CH_AgainHotInfo.Where(p => p.WeldingId == weldingId && p.IsHotProessTrust == false).ToList();//是否已施工
                        if (againHotInfo.Count > 0)
                        {
                            foreach (var ag in againHotInfo)
                            {
                                ag.IsHotProessTrust = true;
                                Funs.DB.SubmitChanges();
                            }
                        }
                    }



                    // When the result row exists, it is linked to the new header and takes the
                    // values edited in the grid. A blank completion date clears the stored date to
                    // null.
                    Model.PV_CH_HotProessResult hotReult = Funs.DB.PV_CH_HotProessResult.FirstOrDefault(p => p.HotProessResultId == hotProessResultId);
                    if (hotReult != null)
                    {
                        hotReult.HardProessTrustId = newHotInfo.HardProessTrustId;
                        if (!string.IsNullOrEmpty(values.Value<string>("IsNeedHardTest").ToString()))
                        {
                            hotReult.IsNeedHardTest = values.Value<bool>("IsNeedHardTest");
                        }

                        if (!string.IsNullOrEmpty(values.Value<string>("CompleteDate")))
                        {
                            hotReult.CompleteDate = values.Value<DateTime>("CompleteDate");
                        }
                        else
                        {
                            hotReult.CompleteDate = null;
                        }

                    }
                    Funs.DB.SubmitChanges();
                    // The result id is made up front so the item and the result row can point to
                    // each other. With no heat-treatment result found, HotProessTrustId is left
                    // null.
                    Model.PV_HardProessItem hardItem = new Model.PV_HardProessItem
                    {
                        HardProessItemId = SQLHelper.GetNewID(typeof(Model.PV_HardProessItem)),
                        HardProessTrustId = newHotInfo.HardProessTrustId,
                        ProjectId = projectId,
                        HotId = hotId,
                        TrustDate = DateTime.Now,
                        HotProessTrustId = hotReult != null ? hotReult.HotProessTrustId : null,
                        HotProessTrustItemId = hotProessTrustItemId,
                        WeldingCode =weldingCode,
                        HardProessResultId = Guid.NewGuid().ToString()
                    };
                    Funs.DB.PV_HardProessItem.InsertOnSubmit(hardItem);
                    // The weld gets the same trust date as the new item, so the two always agree.
                    var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(s => s.WeldingId == weldingId);
                    if (weld != null)
                    {
                        weld.HardProessTrustDate = hardItem.TrustDate;
                    }
                    // Checks for an existing result for this HotId under the new header. If two
                    // selected rows share a HotId, the second finds the result the first one
                    // committed and inserts none.
                    if (Funs.DB.PV_CH_HardProessResult.Where(x => x.HotId == hardItem.HotId&&x.HardProessTrustId==hardItem.HardProessTrustId).Count() == 0)
                    {
                        Model.PV_CH_HardProessResult hard = new Model.PV_CH_HardProessResult
                        {
                            HardProessResultId = hardItem.HardProessResultId,
                            ProjectId = projectId,
                            HotId = hardItem.HotId,
                            HardProessTrustId = hardItem.HardProessTrustId,
                            HardProessItemId = hardItem.HardProessItemId,
                            HotProessTrustId = hotReult != null ? hotReult.HotProessTrustId : null,
                            HotProessTrustItemId = hotProessTrustItemId
                        };
                        Funs.DB.PV_CH_HardProessResult.InsertOnSubmit(hard);
                    }
                    // Commits the item, the weld date and the result row for this row. If a later
                    // row fails, the header and all rows before it stay saved.
                    Funs.DB.SubmitChanges();
                }

                // Points HotProessTrustId back at the selected node before reloading, so the grid
                // and header show that node's data again.
                this.HotProessTrustId = tvControlItem.SelectedNodeID;
                this.BindGrid();
                this.ShowNotify("提交成功！", MessageBoxIcon.Success);
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion      

        private bool HasUnhandledHotProess(string hotId)
        {
            // A blank HotId, a HotId with no heat-weld record, or one with no trust items all
            // count as having nothing open.
            if (string.IsNullOrEmpty(hotId))
            {
                return false;
            }
            Model.PV_View_HotWeldInformation hotInfo = Funs.DB.PV_View_HotWeldInformation.FirstOrDefault(p => p.HotId == hotId);
            if (hotInfo == null) //判断是否有热处理记录
            {
                return false;
            }
            List<Model.PV_CH_HotProessTrustItem> trustItem = Funs.DB.PV_CH_HotProessTrustItem.Where(p => p.HotId == hotId).ToList(); //判断是否有热处理委托
            if (trustItem.Count == 0)
            {
                return false;
            }
            // Joins the ProessTypes of every trust item for this HotId into one string of the
            // types already requested.
            string getTrustStr = string.Join("", trustItem.ConvertAll(p => p.ProessTypes)); //已有委托
            // Removes the "|" separators and the characters "1" and "2" from the required types.
            // For example, "1|3|4" becomes "34".
            string needStr = hotInfo.HeatTreatmentType.Replace("|", "").Replace("1", "").Replace("2", "").Trim();//需要委托
            // Only the lengths are compared, not which types they are. With "34" required, one
            // item "3" gives 2 > 1, so the row is open; items "3" and "4" give 2 > 2, which is
            // false.
            return needStr.Length > getTrustStr.Length;
        }

        protected string ConvertProessTypes(object ProessTypes)
        {
            string showResult = string.Empty;
            if (ProessTypes != null)
            {
                // Called from the grid markup. A null value shows as an empty string, and anything
                // else goes through the shared converter.
                showResult = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return showResult;
        }

        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            // Rows whose seventh data key is not blank cannot be selected, so btnSave never
            // receives them.
            string IsHard = Grid1.DataKeys[e.RowIndex][6].ToString();
            if (!string.IsNullOrWhiteSpace(IsHard))
            {
                e.RowSelectable = false;
            }
        }

    }

}
