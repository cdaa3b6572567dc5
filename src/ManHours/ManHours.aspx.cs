/*
 * Shows a paged grid of man-hour plan rows, scoped by a tree of departments and their users. Tree
 * node ids carry a prefix: "D@" for a department and "U@" for a user. The last clicked node id is
 * kept in hidpersonnel, so the paging, sorting and filter handlers can call BindGrid again with
 * the same scope. BindGrid sends the filters, the scope and the page to a stored procedure that
 * returns the rows and a total count. A user is privileged when the account is "gly" or the role
 * or department id matches fixed values; everyone else sees only their own department node and
 * their own data.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.ManHours
{
    public partial class ManHours : PageBase
    {

        /// <summary>
        /// Setup runs only on the first request; postbacks rely on the controls' saved state and
        /// the event handlers below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Reveals menu buttons from the user's button permissions before the rest of the
                // page is set up.
                this.GetButtonPower();
                this.drpJobType.DataTextField = "ConstText";
                this.drpJobType.DataValueField = "ConstValue";
                this.drpJobType.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobType");
                this.drpJobType.DataBind();
                // Adds a please-select entry after data binding; BindGrid treats a selected value
                // of "null" as no job type filter, and likewise for job status.
                Funs.FineUIPleaseSelectJobType(this.drpJobType);

                this.drpJobStatus.DataTextField = "ConstText";
                this.drpJobStatus.DataValueField = "ConstValue";
                this.drpJobStatus.DataSource = BLL.ConstService.GetConstListByGroupId("ProjectPlanner-JobStatus");
                this.drpJobStatus.DataBind();
                Funs.FineUIPleaseSelectJobStatus(this.drpJobStatus);

                // 绑定树
                BindDeptTree("");

                // 绑定表格
                if (CurrUser.Account != "gly" && CurrUser.RoleId != "39be6729-aecc-46cb-bfe2-08e6974c557f" && CurrUser.DepartId != "01ED3DA9-589A-494C-9188-94BFD6DC761E")
                {
                    // For non-privileged users the name search is hidden and their own user node
                    // is preselected and stored in hidpersonnel, so every later rebind uses that
                    // scope; a user id "42" gives "U@42".
                    txtUserName.Hidden = true;
                    tvUser.SelectedNodeID = "U@" + CurrUser.UserId;
                    this.hidpersonnel.Text = tvUser.SelectedNodeID;
                    BindGrid(this.hidpersonnel.Text);
                }
                else
                {
                    // Privileged users start with no tree scope, which BindGrid maps to layer 0
                    // and an empty id.
                    BindGrid("");
                }

                Model.Sys_User user = BLL.Sys_UserService.GetUsersByUserId(CurrUser.UserId);
                // This check reads the stored user record and also accepts Const.sysglyUserId;
                // only users who pass it get the add and delete menu items and the row
                // double-click that opens the disable dialog.
                if (user.RoleId == "39be6729-aecc-46cb-bfe2-08e6974c557f" || user.DepartId == "01ED3DA9-589A-494C-9188-94BFD6DC761E" || CurrUser.UserId == BLL.Const.sysglyUserId)
                {
                    this.MenuAdd.Hidden = false;
                    this.btnMenuDel.Hidden = false;
                    this.Grid1.EnableRowDoubleClickEvent = true;
                }
                else
                {
                    this.MenuAdd.Hidden = true;
                    this.btnMenuDel.Hidden = true;
                    this.Grid1.EnableRowDoubleClickEvent = false;
                }
            }
        }
        #region 人员查询
        /// <summary>
        /// 人员查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree with only the users whose names contain the typed text; the grid
            // is not rebound here.
            string UserName = this.txtUserName.Text;
            this.BindDeptTree(UserName);
        }
        #endregion

        #region 主页面栏点击
        /// <summary>
        /// 主页面栏点击
        /// <param name="e"></param>
        protected void rblAutoPostBack_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The radio list supplies the status value that BindGrid parses as an integer, so
            // changing it reloads the grid with the current tree scope.
            BindGrid(this.hidpersonnel.Text);
        }
        #endregion   

        #region 绑定页面数据
        /// <summary>
        /// 绑定页面数据
        /// </summary>
        /// <param name="sId"></param>
        private void BindGrid(string sId)
        { 
            // An empty string means no filter for each text parameter passed to the procedure.
            string JobNo = string.Empty;// 项目编号
            string JobType = string.Empty;  // 项目类型
            string JobStatus = string.Empty;  // 项目状态
            int Status = 1;
            if (this.drpJobType.SelectedValue != "null")
            {
                JobType = this.drpJobType.SelectedValue;
            }            
            if (this.drpJobStatus.SelectedValue != "null"&&this.drpJobStatus.SelectedValue!=null)
            {
                JobStatus = this.drpJobStatus.SelectedValue;
            }
            //判断是否传入项目编号
            if (!string.IsNullOrEmpty(this.txtJobNo.Text.Trim()))
            {
                JobNo = this.txtJobNo.Text.Trim();
            }

            // SelectedValue must parse as an int, so every radio item needs a numeric value.
            Status = int.Parse(this.rblAutoPostBack.SelectedValue);
            // Splits the node id on "@": "U@abc" gives layer 1 and id "abc", and "D@xyz" gives
            // layer 2 and id "xyz". An empty string yields one element "" that matches neither, so
            // the layer stays 0 and the id stays empty.
            string[] RolesTree = sId.Split('@');

            int Layer = 0;
            string deptId = "";
            if (RolesTree[0].ToString() == "U")
            {
                Layer = 1;
                deptId = RolesTree[1].ToString();
            }
            if (RolesTree[0].ToString() == "D")
            {
                Layer = 2;
                deptId = RolesTree[1].ToString();
            }
            string personId = string.Empty;// Id
            string deptAndChildId = CurrUser.DepartId; // DepartId
            string roleId = CurrUser.RoleId;    // RoleId
            // Non-privileged users are always scoped to themselves: the id becomes their own user
            // id and the layer is forced to 1, whatever node value was passed in.
            if (CurrUser.Account != "gly" && deptAndChildId != "01ED3DA9-589A-494C-9188-94BFD6DC761E" && roleId != "39be6729-aecc-46cb-bfe2-08e6974c557f")
            {
                personId = CurrUser.UserId;
                Layer = 1;
            }
            else
            {
                // Privileged users get the id parsed from the node, or an empty id when no node
                // applies.
                personId = deptId;
            }

            // 页面大小
            int PageSize = Grid1.PageSize;

            // 当前页码
            int PageIndex = Grid1.PageIndex + 1;

            // Grid pages are zero-based but the procedure receives a one-based index, so the
            // second grid page is sent as 2.
            SqlParameter[] parameter = new SqlParameter[] {
                new SqlParameter("@JobNo", JobNo),
                new SqlParameter("@JobType", JobType),
                new SqlParameter("@JobStatus", JobStatus),
                new SqlParameter("@sId", personId),
                new SqlParameter("@pageSize",PageSize),
                new SqlParameter("@pageIndex", PageIndex),
                new SqlParameter("@Layer", Layer),
                new SqlParameter("@Status",Status),
            };

            string sql = "Proc_NewManHours_Plan";
            // The procedure must return two result sets: first the page of rows, then a one-row
            // table whose recordsTotal column gives the total count the grid uses to work out its
            // page count.
            DataSet ds = SQLHelper.RunProcedure(sql, parameter, "t");
            DataTable Table = ds.Tables[0];
            Grid1.RecordCount =int.Parse(ds.Tables[1].Rows[0]["recordsTotal"].ToString());
            Grid1.DataSource = Table;
            Grid1.DataBind();
        }
        #endregion

        #region 状态分类
        /// <summary>
        /// 状态分类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJobType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status list is rebuilt whenever the job type changes, with a different argument
            // when the type's text is "Other". Because it is rebuilt before BindGrid runs, the
            // grid is filtered by whatever status the rebuilt list has selected.
            this.drpJobStatus.Items.Clear();
            if (this.drpJobType.SelectedText == "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "3", true);
            }

            if (this.drpJobType.SelectedText != "Other")
            {
                BLL.ConstService.InitConstValueProjectStatus(this.drpJobStatus, "ProjectPlanner-JobStatus", "2", true);
            }

            // The root node id maps to an empty scope, so BindGrid applies no department or user
            // filter; any other stored node id is passed through.
            if (this.hidpersonnel.Text == "D@770DF268-7955-4E8E-9A47-95595B3E614C")
            {
                this.BindGrid("");
            }
            else
            {
                this.BindGrid(this.hidpersonnel.Text);
            }
        }

        /// <summary>
        /// 状态分类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpJobStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // As in the job type handler, the root node is treated as no scope.
            if (this.hidpersonnel.Text == "D@770DF268-7955-4E8E-9A47-95595B3E614C")
            {
                this.BindGrid("");
            }
            else
            {
                this.BindGrid(this.hidpersonnel.Text);
            }
        }
        #endregion     

        #region 绑定部门树
        /// <summary>
        /// 绑定部门树
        /// </summary>
        /// <param name="UserName">人员姓名</param>
        private void BindDeptTree(string UserName)
        {
            // Clears the tree and adds a fixed root node, whose id the click and filter handlers
            // recognise as the whole tree.
            this.tvUser.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "Northwind";
            rootNode.ToolTip = "Northwind";
            rootNode.NodeID = "D@770DF268-7955-4E8E-9A47-95595B3E614C";
            rootNode.Expanded = true;
            rootNode.EnableClickEvent = true;
            this.tvUser.Nodes.Add(rootNode);
            // If the user record can't be found, only the root node is shown.
            var user = BLL.Sys_UserService.GetUsersByUserId(CurrUser.UserId);
            if (user != null)
            {
                // Privileged users get every department returned for Sys_UserService.CTEDepartId,
                // each with its users beneath. The name filter is passed down, so a department
                // with no matching user still appears, just empty.
                if (CurrUser.Account == "gly" || user.RoleId == "39be6729-aecc-46cb-bfe2-08e6974c557f" || user.DepartId == "01ED3DA9-589A-494C-9188-94BFD6DC761E")
                {
                    var departs = BLL.DepartService.GetDepartListBySupCheckItem(BLL.Sys_UserService.CTEDepartId);
                    foreach (var item in departs)
                    {
                        TreeNode rootTN = new TreeNode();
                        rootTN.Text = item.DepartName;
                        rootTN.NodeID = "D@" + item.DepartId;
                        rootTN.ToolTip = item.DepartName;
                        rootTN.EnableClickEvent = true;
                        rootNode.Nodes.Add(rootTN);
                        BindDeptNode(rootTN, item.DepartId, UserName);
                    }
                }
                else
                {
                    // Others get only their own department, expanded, and BindDeptNode limits its
                    // children to the current user.
                    if (!string.IsNullOrEmpty(user.DepartId))
                    {
                        var depart = BLL.DepartService.GetDepartById(user.DepartId);
                        if (depart != null)
                        {
                            TreeNode rootTN = new TreeNode();
                            rootTN.Text = depart.DepartName;
                            rootTN.NodeID = "D@" + depart.DepartId;
                            rootTN.ToolTip = depart.DepartName;
                            rootTN.EnableClickEvent = true;
                            rootTN.Expanded = true;
                            rootNode.Nodes.Add(rootTN);
                            BindDeptNode(rootTN, depart.DepartId, UserName);
                        }
                    }
                }
            }
        }
        #endregion

        #region 绑定部门节点
        /// <summary>
        /// 绑定部门节点
        /// </summary>
        /// <param name="DTnode">部门节点</param>
        /// <param name="DepartId">部门Id</param>
        /// <param name="UserName">人员姓名</param>
        private void BindDeptNode(TreeNode DTnode, string DepartId, string UserName)
        {
            try
            {
                // Lists only users with IsPost set to 1 and an account other than "gly"; more
                // conditions are appended below, before the ORDER BY is added.
                string sqlPerson = @"SELECT UserId,UserName,DepartId FROM dbo.Sys_User 
                                  WHERE IsPost=1 AND  Account <> 'gly' 
                                       AND DepartId=@DepartId ";
                var listStr = new List<SqlParameter>();
                var user = BLL.Sys_UserService.GetUsersByUserId(CurrUser.UserId);
                if (user != null)
                {
                    if (CurrUser.Account == "gly" || user.RoleId == "39be6729-aecc-46cb-bfe2-08e6974c557f" || user.DepartId == "01ED3DA9-589A-494C-9188-94BFD6DC761E")
                    {
                        // Privileged users list the given department's users, with an optional
                        // substring match on the name; the "%" wrapping lets "an" match "Dan" and
                        // "Jane".
                        listStr.Add(new SqlParameter("@DepartId", DepartId));
                        if (!string.IsNullOrEmpty(UserName))
                        {
                            sqlPerson += @" AND UserName LIKE @UserName ";
                            listStr.Add(new SqlParameter("@UserName", "%" + UserName + "%"));
                        }
                    }
                    else
                    {
                        // Non-privileged users get their own department id and are restricted to
                        // their own user id; the name text is ignored in this branch.
                        if (!string.IsNullOrEmpty(user.DepartId))
                        {
                            listStr.Add(new SqlParameter("@DepartId", user.DepartId));
                        }
                        sqlPerson += @" AND UserId =@userId ";
                        listStr.Add(new SqlParameter("@userId", CurrUser.UserId));
                    }
                }
                sqlPerson += @" ORDER BY UserName";
                SqlParameter[] personParameter = listStr.ToArray();
                DataTable personTable = SQLHelper.GetDataTableRunText(sqlPerson, personParameter);
                // Each row becomes a clickable user node with id "U@" + UserId, the form that
                // BindGrid and the edit buttons parse.
                for (int i = 0; i < personTable.Rows.Count; i++)
                {
                    TreeNode DTchildNode1 = new TreeNode();
                    DTchildNode1.Text = personTable.Rows[i]["UserName"].ToString();
                    DTchildNode1.NodeID = "U@" + personTable.Rows[i]["UserId"].ToString();
                    DTchildNode1.Expanded = true;
                    DTchildNode1.EnableClickEvent = true;

                    DTnode.Nodes.Add(DTchildNode1);
                }


            }
            catch (Exception ex)
            {
                // Any failure while querying or building nodes is shown as an alert in the parent
                // page instead of being thrown.
                Alert.ShowInParent(ex.ToString());
            }
        }
        #endregion

        #region 树点击事件
        /// <summary>
        /// 树点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvUser_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // The root node rebinds with no scope and every other node with its own id; either way
            // the clicked id is stored, so later paging and filtering keep the same scope.
            string sId = e.Node.NodeID.ToString();
            if (sId == "D@770DF268-7955-4E8E-9A47-95595B3E614C")
            {
                this.BindGrid("");
            }
            else
            {
                this.BindGrid(sId);
            }
            this.hidpersonnel.Text = sId;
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
            // Paging rebinds with the stored node id so the current scope is kept.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid(this.hidpersonnel.Text);
        }

        /// <summary>
        /// 分页下拉框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size is stored on the grid, where BindGrid reads it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid(this.hidpersonnel.Text);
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
            // Stores the sort state on the grid, then rebinds with the current scope.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid(this.hidpersonnel.Text);
        }
        #endregion

        #region 编辑状态按钮
        /// <summary>
        /// 编辑状态按钮
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            string sId = "";
            // Privileged users must have a user node selected; a department node, the root node or
            // no selection is rejected with a message. Others always open their own record, so
            // "U@42" or a non-privileged user 42 opens ManHoursActual.aspx?UserId=42.
            if (CurrUser.Account == "gly" || CurrUser.RoleId == "39be6729-aecc-46cb-bfe2-08e6974c557f" || CurrUser.DepartId == "01ED3DA9-589A-494C-9188-94BFD6DC761E")
            {
                if (string.IsNullOrEmpty(this.hidpersonnel.Text))
                {
                    Alert.ShowInParent("Please select personnel!");
                    return;
                }
                string[] RolesTree = this.hidpersonnel.Text.Split('@');
                if (RolesTree[0].ToString() == "U")
                {
                    sId = RolesTree[1].ToString();
                }
                else
                {
                    Alert.ShowInParent("Please select personnel!");
                    return;
                }
            }
            else
            {
                sId = CurrUser.UserId;
            }
            // The dialog is opened by a script registered to run when this response reaches the
            // browser.
            PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("ManHoursActual.aspx?UserId={0}", sId, "编辑 - ")));
        }


        /// <summary>
        /// 编辑状态按钮
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            string sId = "";
            // Uses the same selection rules as btnEdit_Click, but opens the plan editing page in
            // Window1, whose close handler reloads the grid.
            if (CurrUser.Account == "gly" || CurrUser.RoleId == "39be6729-aecc-46cb-bfe2-08e6974c557f" || CurrUser.DepartId == "01ED3DA9-589A-494C-9188-94BFD6DC761E")
            {
                if (string.IsNullOrEmpty(this.hidpersonnel.Text))
                {
                    Alert.ShowInParent("Please select personnel!");
                    return;
                }
                string[] RolesTree = this.hidpersonnel.Text.Split('@');
                if (RolesTree[0].ToString() == "U")
                {
                    sId = RolesTree[1].ToString();
                }
                else
                {
                    Alert.ShowInParent("Please select personnel!");
                    return;
                }
            }
            else
            {
                sId = CurrUser.UserId;
            }
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ManHoursPlanEditNew.aspx?UserId={0}", sId, "编辑 - ")));
        }

        /// <summary>
        /// 账户禁用     
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, System.EventArgs e)
        {
            // The selected row's id is passed as ManHoursPlanId to open the disable dialog in
            // Window3.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string sId = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window3.GetShowReference(String.Format("AccountDisabled.aspx?ManHoursPlanId={0}", sId, "人工时 - ")));
        }

        /// <summary>
        /// 添加人工信息     
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuAdd_Click(object sender, System.EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one project!");
                return;
            }

            string Id = this.Grid1.SelectedRowID;


            // Looks up the plan for the selected row and opens the add-hours dialog with its
            // EProjectId; if no plan has that id, nothing is opened.
            var personnel = from x in Funs.DB.ManHours_Plan
                            where x.ManHoursPlanId == Id
                            select x;
            if (personnel.Count() > 0)
            {
                PageContext.RegisterStartupScript(Window4.GetShowReference(String.Format("AddManHours.aspx?eprojectId={0}", personnel.First().EProjectId, "人工时 - ")));
            }
        }

        /// <summary>
        /// 行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Does the same as the disable menu item; Page_Load turns this event on only for
            // privileged users.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string sId = Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(Window3.GetShowReference(String.Format("AccountDisabled.aspx?ManHoursPlanId={0}", sId, "人工时 - ")));
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDel_Click(object sender, EventArgs e)
        {
            // Deletes every selected row with a non-empty id, then writes one log entry for the
            // whole batch and reloads the grid. BindGrid("") drops the tree scope for privileged
            // users, while others stay scoped to themselves.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (string Id in Grid1.SelectedRowIDArray)
                {
                    if(!string.IsNullOrEmpty(Id))
                    {
                        BLL.PlanService.DeletePlanById(Id);
                    }
                }
                ShowNotify("Deleted successfully!");
                BLL.Sys_LogService.AddLog(CurrUser.UserId, "Delete ManHours information");
                BindGrid("");
            }
        }
        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// Closing Window1 or Window3 reloads the grid with no tree scope, which for non-privileged
        /// users still means their own rows.
        /// </summary>
        protected void Window1_Close(object sender, EventArgs e)
        {
            BindGrid("");
        }
        protected void Window3_Close(object sender, EventArgs e)
        {
            BindGrid("");
        }
        #endregion

        #region 获取管理员权限
        /// <summary>
        /// 获取管理员权限
        /// </summary>
        private void GetButtonPower()
        {

            // Gets the button names the user may use on a fixed menu id. Each expected name that
            // is found reveals its button; nothing is hidden here.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(CurrUser.UserId, "A6779FAA-36CE-4134-B7A1-8FA00D1493BF");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Account Disabled"))
                {
                    this.btnMenuEdit.Hidden = false;
                }
                if (buttonList.Contains("OtherPlanEdit"))
                {
                    this.btnAddOther.Hidden = false;

                }
            }
        }
        #endregion

        /// <summary>
        /// 添加人工信息按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAddOther_Click(object sender, EventArgs e)
        {
            // Opens the add-hours dialog with no project id, unlike the menu item, which passes
            // the selected plan's project.
            PageContext.RegisterStartupScript(Window4.GetShowReference(String.Format("AddManHours.aspx", "人工时 - ")));
          
        }
    }
}
