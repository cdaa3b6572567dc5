/*
 * Shows man-hours statistics for a tree made of one root, its departments and their users, with
 * two grids and a JSON series for a chart. Each node click stores the second part of the node's
 * '@'-split ID in hdId. BindGrid1, BindGrid2 and WorkLoadData then look that value up as a
 * department and as a user, and pass whatever matches as optional parameters to
 * Proc_ManHoursStatisticsGrid1 or Proc_ManHoursStatisticsGrid2. Selecting a Grid1 row rebinds
 * Grid2 with the row's ID as a possible project filter, while the department and user filters
 * still come from hdId. On first load, month-set rows reach the client through hidchildJson and
 * ActualManHour.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using BLL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.ManHours
{
    public partial class ManHoursStatisticsNew : PageBase
    {
        #region Load
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Month-set rows for the two previous years, this year and the next, for one fixed
                // DepartId and ordered by Years. hidchildJson is set only when rows exist.
                DataTable dtchil = SQLHelper.GetDataTableRunText(" SELECT * FROM Sys_ActualManHourMonthSet where Years in ('"
                + (DateTime.Now.Year - 1).ToString() + "','" + (DateTime.Now.Year - 2).ToString() + "','" + DateTime.Now.Year.ToString()+ "','"+(DateTime.Now.Year+1).ToString() + 
                "')  and DepartId='770DF268-7955-4E8E-9A47-95595B3E614C' order by Years");
                if (dtchil != null && dtchil.Rows.Count > 0)
                {

                    string jsonSet = JsonHelper.DataTableToJSON(dtchil);
                    this.hidchildJson.Value = jsonSet;

                }
                // The same four years, but for rows whose DepartId is null, feed ActualManHour.
                DataTable SetDt = SQLHelper.GetDataTableRunText(" SELECT * FROM Sys_ActualManHourMonthSet where Years in ('" 
                    + (DateTime.Now.Year - 1).ToString() + "','" + (DateTime.Now.Year - 2).ToString() + "','" 
                    + DateTime.Now.Year.ToString()+ "','"+(DateTime.Now.Year+1).ToString() 
                    + "') and DepartId is null order by Years");
                if (SetDt != null && SetDt.Rows.Count > 0)
                {

                        string jsonSet = JsonHelper.DataTableToJSON(SetDt);
                    this.ActualManHour.Value = jsonSet;

                }
                InitTreeMenu();
                // hdId has not been set by a click yet. BindGrid2 and WorkLoadData read hdId, so
                // they build their department and user filters from an empty id, while BindGrid1
                // uses CTEDepartId.
                BindGrid1(Sys_UserService.CTEDepartId);
                BindGrid2(Sys_UserService.CTEDepartId);
                WorkLoadData(Sys_UserService.CTEDepartId);
            }
        }
        #endregion

        #region 初始化树
        /// <summary>
        /// 初始化树
        /// </summary>
        private void InitTreeMenu()
        {
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "CTE";
            rootNode.ToolTip = "CTE";
            // The root ID has the D1@id form, so a click on it puts that id into hdId just like a
            // department node.
            rootNode.NodeID = "D1@770DF268-7955-4E8E-9A47-95595B3E614C";
            rootNode.EnableClickEvent = true;
            this.tvControlItem.Nodes.Add(rootNode);
            // Departments whose SupCheckItem equals CTEDepartId become D2 children, and each is
            // filled with its users.
            List<Model.Base_Depart> departs = BLL.DepartService.GetDepartListBySupCheckItem(Sys_UserService.CTEDepartId);
            foreach (var item in departs)
            {
                TreeNode tn = new TreeNode();
                tn.Text = item.DepartName;
                tn.NodeID = "D2" + "@" + item.DepartId;
                tn.ToolTip = item.DepartName;
                tn.EnableClickEvent = true;
                rootNode.Nodes.Add(tn);
                BindNodes(tn, item.DepartId);
            }
        }

        /// <summary>
        /// 获取部门下的人员节点
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="departId"></param>
        private void BindNodes(TreeNode rootNode, string departId)
        {
            List<Model.Sys_User> users = BLL.Sys_UserService.GetUserListByDepartId(departId);
            foreach (var item in users)
            {
                // This is a substring match on the trimmed search text. An empty box matches every
                // user, and departments with no match stay in the tree with no children.
                if (item.UserName.Contains(this.txtUserName.Text.Trim()))
                {
                    TreeNode tn = new TreeNode();
                    tn.Text = item.UserName;
                    // The UD ID also carries the department, but the click handler keeps only the
                    // user id.
                    tn.NodeID = "UD" + "@" + item.UserId + "@" + item.DepartId;
                    tn.ToolTip = item.UserName;
                    tn.EnableClickEvent = true;
                    rootNode.Nodes.Add(tn);
                }
            }
        }
        #endregion

        protected void txtUserName_TextChanged(object sender, EventArgs e)
        {
            // The tree is rebuilt from scratch with the new filter; the grids and hdId keep the
            // earlier selection.
            this.InitTreeMenu();
        }

      

        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // ids[1] is a DepartId for D1 and D2 nodes and a UserId for UD nodes. hdId keeps it so
            // that paging and row selection reuse it.
            string[] ids = tvControlItem.SelectedNode.NodeID.Split('@');
            this.hdId.Text = ids[1];
            this.BindGrid1(this.hdId.Text);
            this.BindGrid2(this.hdId.Text);

            this.WorkLoadData(this.hdId.Text);

        }
        #region BindGrid1
        private void BindGrid1(string id)
        {
            // The id is tried both as a department and as a user. A department named CTE adds no
            // @departId, and when neither lookup matches the procedure is called with no
            // parameters.
            Model.Base_Depart Depart = DepartService.GetDepartById(id);
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (Depart != null&&Depart.DepartName!= "CTE")
            {
                listStr.Add(new SqlParameter("@departId", Depart.DepartId));
            }
            Model.View_Sys_Users user = Sys_UserService.GetCTEUserByUserId(id);
            if (user != null)
            {
                listStr.Add(new SqlParameter("@userId", user.UserId));
            }
            SqlParameter[] strSqlParameter = listStr.ToArray();
            DataTable dt = SQLHelper.GetDataTableRunProc("Proc_ManHoursStatisticsGrid1", strSqlParameter);

            // RecordCount is set from the full table before paging, and the totals cover every
            // row, not just the shown page.
            Grid1.RecordCount = dt.Rows.Count;
            DataTable tabletSource = GetPagedDataTable(Grid1, dt);
            Grid1.DataSource = tabletSource;
            Grid1.DataBind();
            OutputSummaryData1(dt);
        }
        /// <summary>
        /// Convert.ToSingle throws on DBNull. Fractional values are kept in the totals, shown
        /// with two decimals.
        /// </summary>
        private void OutputSummaryData1(DataTable tb)
        {
            float ManhoursPlan = 0;
            float ManhoursActual = 0;
            for (int i = 0; i < tb.Rows.Count; i++)
            {

                ManhoursPlan += Convert.ToSingle(tb.Rows[i]["ManhoursPlan"]);
                ManhoursActual += Convert.ToSingle(tb.Rows[i]["ManhoursActual"]);

            }
            JObject summary = new JObject();
            summary.Add("ManhoursPlan", ManhoursPlan.ToString("F2"));
            summary.Add("ManhoursActual", ManhoursActual.ToString("F2"));
       
            Grid1.SummaryData = summary;
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            // When no node has been clicked this passes an empty id, not the CTEDepartId used on
            // first load.
            if (!string.IsNullOrEmpty(this.hdId.Text))
            {
                this.BindGrid1(this.hdId.Text);
            }
            else
            {
                this.BindGrid1("");
            }
        }
        #endregion

        #region BindGrid2
        private void BindGrid2(string id)
        {
            // The department and user come from hdId, not from id; id only feeds the project
            // lookup. A Grid1 row ID therefore narrows Grid2 while the tree selection still
            // applies.
            Model.Base_Depart Depart = DepartService.GetDepartById(this.hdId.Text.Trim());
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (Depart != null&& Depart.DepartName != "CTE")
            {
                listStr.Add(new SqlParameter("@departId", Depart.DepartId));
            }
            Model.View_Sys_Users user = Sys_UserService.GetCTEUserByUserId(this.hdId.Text.Trim());
            if (user != null)
            {
                listStr.Add(new SqlParameter("@userId", user.UserId));
            }
            Model.Editor_EProject eproject = EProjectService.GeteProjectById(id);
            if (eproject != null)
            {
                listStr.Add(new SqlParameter("@eprojectId", eproject.EProjectId));
            }
            SqlParameter[] strSqlParameter = listStr.ToArray();
            // Grid2 is bound unpaged and without RecordCount.
            DataTable dt = SQLHelper.GetDataTableRunProc("Proc_ManHoursStatisticsGrid2", strSqlParameter);
            Grid2.DataSource = dt;
            Grid2.DataBind();
            OutputSummaryData2(dt);
        }
        /// <summary>
        /// Each column is summed as a float over all rows and printed with two decimals, so 2.5 and
        /// 4 give "6.50". A DBNull cell throws in Convert.ToSingle.
        /// </summary>
        private void OutputSummaryData2(DataTable tb)
        {
            float PlanHours = 0;
            float ActualHours = 0;
            float NoPlanHours = 0;
            for (int i = 0; i < tb.Rows.Count; i++)
            {
                PlanHours += Convert.ToSingle(tb.Rows[i]["PlanHours"]);
                ActualHours += Convert.ToSingle(tb.Rows[i]["ActualHours"]);
                NoPlanHours += Convert.ToSingle(tb.Rows[i]["NoPlanHours"]);
            }
            JObject summary = new JObject();
            summary.Add("PlanHours", PlanHours.ToString("F2"));
            summary.Add("ActualHours", ActualHours.ToString("F2"));
            summary.Add("NoPlanHours", NoPlanHours.ToString("F2"));
            Grid2.SummaryData = summary;
        }

        #endregion
        /// <summary>
        /// 柱状图
        /// </summary>
        /// <param name="id"></param>
        private void WorkLoadData(string id)
        {
            // Like BindGrid2, the filters here come from hdId, so the chart follows the tree
            // selection only.
            Model.Base_Depart Depart = DepartService.GetDepartById(this.hdId.Text.Trim());
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (Depart != null&& Depart.DepartName != "CTE")
            {
                listStr.Add(new SqlParameter("@departId", Depart.DepartId));
            }
            Model.View_Sys_Users user = Sys_UserService.GetCTEUserByUserId(this.hdId.Text.Trim());
            if (user != null)
            {
                listStr.Add(new SqlParameter("@userId", user.UserId));
            }
            // The start date is two years and one month before now.
            listStr.Add(new SqlParameter("@startDate", DateTime.Now.AddYears(-2).AddMonths(-1)));
            SqlParameter[] strSqlParameter0 = listStr.ToArray();
            // The table is serialized with Json.NET directly, not through JsonHelper, and the
            // client reads it from hidjson.
            string strJson0 = Newtonsoft.Json.JsonConvert.SerializeObject(SQLHelper.GetDataTableRunProc("Proc_ManHoursStatisticsGrid2", strSqlParameter0));
            this.hidjson.Value = strJson0;
        }
        #region Grid2行选事件
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // The selected row's ID is tried as a project id, while the department and user
            // filters stay those of the tree node.
            this.BindGrid2(Grid1.SelectedRowID);
        }
        #endregion Grid2行选事件
    }
}
