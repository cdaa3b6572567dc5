/*
 * Builds a man-hours statistics page with a department and user tree on the left and two grids
 * filled by stored procedures chosen by the clicked node. BindDeptTree, BindDeptNodeTwo and
 * BindDeptNodeThree build the tree in three levels. Each node ID is a prefix (D1, D2 or UD)
 * followed by ids joined with '@'. BindGrid splits that ID into a layer number and ids, runs
 * Proc_NewManHoursStatistics, fills Grid1 from the first result table, and fills Grid2 and hidjson
 * from the second. Selecting a Grid1 row reloads only Grid2 through BindGrid2. The dis view-state
 * value keeps the last clicked node ID so that paging and search rebind the same selection, and
 * hidden fields carry month-set rows to the client as JSON.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;

using BLL;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.ManHours
{
    public partial class ManHoursStatistics : PageBase
    {
        /// <summary>
        /// Node ID of the last clicked tree node, kept in ViewState so it survives postbacks. Until
        /// a node is clicked it reads as an empty string, so BindGrid("") runs with layer 0 and an
        /// empty sId.
        /// </summary>
        private string dis { get { return (ViewState["dis"] as string) ?? ""; } set { ViewState["dis"] = value; } }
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
                // Month-set rows for the current year whose DepartId is null and Person is 0.
                // ActualManHour gets them as JSON only when at least one row exists; otherwise the
                // field is not set here.
                DataTable SetDt = SQLHelper.GetDataTableRunText(" SELECT * FROM Sys_ActualManHourMonthSet  where CONVERT(INT,Years)=" + DateTime.Now.Year.ToString()+"  and DepartId is null and Person=0");
                if (SetDt != null && SetDt.Rows.Count > 0)
                {
                    string jsonSet = JsonHelper.DataTableToJSON(SetDt);
                    ActualManHour.Value = jsonSet;
                }
                // An empty name means no user filter, so every user of each department is listed.
                BindDeptTree("");
                // The first load binds a fixed D1-form node ID. dis is not set here, so a page
                // change or search before any node click rebinds with an empty ID instead.
                BindGrid("D1@770DF268-7955-4E8E-9A47-95595B3E614C");
            }
        }
        #endregion

        #region 加载树节点
        /// <summary>
        /// 加载Dept树
        /// </summary>
        private void BindDeptTree(string UserName)
        {
            // Clearing first lets TextBox_TextChanged rebuild the tree without duplicating nodes.
            this.tvUser.Nodes.Clear();
            try
            {
                // Only rows with SupCheckItem '0' and code CTE become roots, and each root gets
                // the D1 prefix.
                String sqlrole = @"SELECT  [DepartId]
                                          ,[DepartCode]
                                          ,[DepartName]
                                          ,SupCheckItem
                                      FROM [Base_Depart] where SupCheckItem='0' and DepartCode='CTE' order by DepartCode";
                DataTable dt = SQLHelper.GetDataTableRunText(sqlrole);
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    TreeNode node = new TreeNode();
                    node.Text = dt.Rows[i]["DepartName"].ToString();
                    node.NodeID = "D1@" + dt.Rows[i]["DepartId"].ToString();
                    node.Expanded = true;
                    node.EnableClickEvent = true;
                    tvUser.Nodes.Add(node);
                    // Each method fills one level: departments under this root, then users under
                    // each of those. BindDeptNodeTwo has no handler of its own, so an exception
                    // from it lands in the catch below and stops the remaining roots.
                    BindDeptNodeTwo(node, dt.Rows[i]["DepartId"].ToString(), UserName);
                }
            }
            catch (Exception ex)
            {
                Alert.ShowInParent(ex.ToString());
            }
        }
        #endregion

        #region 加载Dept树子节点
        /// <summary>
        /// 加载Dept树子节点
        /// </summary>
        /// <param name="DTnode"></param>
        /// <param name="DepartId"></param>
        private void BindDeptNodeTwo(TreeNode DTnode, string DepartId, string UserName)
        {
            // Child departments are the rows whose SupCheckItem holds the parent's DepartId; each
            // becomes a D2 node.
            String sqlrole = @"SELECT  [DepartId]
                                          ,[DepartCode]
                                          ,[DepartName]
                                          ,[SupCheckItem]
                                  FROM [Base_Depart] where SupCheckItem=@SupCheckItem";
            SqlParameter[] parameterrole = new List<SqlParameter>
                { new SqlParameter("@SupCheckItem",DepartId) }.ToArray();
            DataTable dt = SQLHelper.GetDataTableRunText(sqlrole, parameterrole);
                 
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                TreeNode node = new TreeNode();
                node.Text = dt.Rows[i]["DepartName"].ToString();
                node.NodeID = "D2@" + dt.Rows[i]["DepartId"].ToString();
                node.Expanded = true;
                node.EnableClickEvent = true;
                DTnode.Nodes.Add(node);
                BindDeptNodeThree(node, dt.Rows[i]["DepartId"].ToString(), UserName);
            }
        }
        #endregion

        #region 加载Dept树3级子节点
        /// <summary>
        /// 加载Dept树3级子节点
        /// </summary>
        /// <param name="DTnode"></param>
        /// <param name="DepartId"></param>
        private void BindDeptNodeThree(TreeNode DTnode, string DepartId, string UserName)
        {
            try
            {
                String sqlrole = @"SELECT  UserId,UserCode,UserName,DepartId,DepartCode,DepartName,RoleId,RoleName,IsPost FROM View_Sys_Users WHERE DepartId=@DepartId";
                List<SqlParameter> listr = new List<SqlParameter>();
                listr.Add(new SqlParameter("@DepartId", DepartId));

                // The name filter is an exact match, not a substring. Departments with no matching
                // user still appear, just without children.
                if (!string.IsNullOrEmpty(UserName))
                {
                    sqlrole += " AND UserName=@UserName ";
                    listr.Add(new SqlParameter("@UserName", UserName));
                }
                SqlParameter[] parameterrole = listr.ToArray();
                DataTable dt = SQLHelper.GetDataTableRunText(sqlrole, parameterrole);               
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    TreeNode node = new TreeNode();
                    node.Text = dt.Rows[i]["UserName"].ToString();
                    // User nodes carry two ids, UD@userId@departId, which BindGrid reads as parts
                    // 1 and 2.
                    node.NodeID = "UD@" + dt.Rows[i]["UserId"].ToString() + "@" + dt.Rows[i]["DepartId"].ToString();
                    node.Expanded = true;
                    node.EnableClickEvent = true;
                    DTnode.Nodes.Add(node);
                }
            }
            catch (Exception ex)
            {
                // Errors here are reported and swallowed per department, so the loop in
                // BindDeptNodeTwo goes on with the next department.
                Alert.ShowInParent(ex.ToString());
            }
        }
        #endregion
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;

            // Rebinding from dis keeps the clicked node's filter while the page changes.
            BindGrid(dis);
        }
        protected void Grid2_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid2.PageIndex = e.NewPageIndex;
            // BindGrid reloads both grids, and Grid2 is bound there from the whole second result
            // table, not from one page of it.
            BindGrid(dis);
        }
        #region Events
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // The search button does not read txtUserName; it only re-runs the grids for the
            // stored node.
            BindGrid(dis);
        }


        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion 

        #region TextBox_TextChanged
        /// <summary>
        /// 用户名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            string UserName = this.txtUserName.Text;
            // Only the tree is rebuilt; the grids and dis keep the earlier selection.
            BindDeptTree(UserName);
        }
        #endregion
        
        protected void tvUser_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Stored before binding so that later paging and search reuse this node.
            dis = e.Node.NodeID.ToString();
            BindGrid(e.Node.NodeID.ToString());

        }

        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            string id = Grid1.SelectedRowID;
            // With no selected row, Grid2 keeps what it already shows.
            if (!string.IsNullOrEmpty(id))
            {
                BindGrid2(id);
            }
        }
        #region  name
        public void BindGrid2(string paramet)
        {

            try
            {
                string sId = "";
                int layer = 0;

                // A non-empty row ID gives layer 1; an empty one gives layer 0 with an empty sId.
                if (!string.IsNullOrEmpty(paramet))
                {
                    layer = 1;
                    sId = paramet;
                }
                // Unlike BindGrid, this sends Start and End as empty strings and passes no
                // @DepartId.
                SqlParameter[] parameter ={
                                              new SqlParameter("@Layer",layer),
                                              new SqlParameter("@sId",sId),
                                          new SqlParameter("@Start",""),
                                          new SqlParameter("@End","")
                                          };
                string Proc_Name = "Proc_NewManHoursStatisticsChild";
                DataTable dt = SQLHelper.RunProcedure(Proc_Name, parameter, "t").Tables[0];
                // RecordCount comes from the full table before GetPagedDataTable gets it, so the
                // pager counts every row. The summary also totals the full table, not just the
                // shown page.
                Grid2.RecordCount = dt.Rows.Count;
                DataTable tabletSource = GetPagedDataTable(Grid2, dt);
                Grid2.DataSource = tabletSource;
                Grid2.DataBind();
                OutputSummaryData2(dt);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void BindGrid(string paramet)
        {
            // Cleared first so a failed procedure call leaves no chart data from the previous
            // node.
            this.hidjson.Value = "";
            int layer = 0;
            string sId = "";
            string Depart = "";
            // Node IDs look like D1@id, D2@id or UD@userId@departId. An ID without '@' yields one
            // part, which matches no prefix below and keeps layer 0.
            string[] yuan = paramet.Split('@');
            DateTime year = DateTime.Now;
            year = year.AddYears(-3);
            // Start is three years back in yyyyMM form: in month 06 of year Y it is year Y-3
            // followed by 06, and End is year Y followed by 06.
            string Start = year.ToString("yyyyMM");
            year = DateTime.Now;
            string End = year.ToString("yyyyMM"); ;


            // Month-set rows for this year and the two before, for one fixed DepartId, go to
            // hidchildJson. With no rows the field keeps whatever value it had.
            DataTable dtchil = SQLHelper.GetDataTableRunText(" SELECT * FROM Sys_ActualManHourMonthSet  where Years  in ('"
                + (DateTime.Now.Year - 1).ToString() + "','" + (DateTime.Now.Year - 2).ToString() + "','" + DateTime.Now.Year.ToString()
                + "')  and DepartId='770DF268-7955-4E8E-9A47-95595B3E614C'");
            if (dtchil != null && dtchil.Rows.Count > 0)
            {

                string jsonSet = JsonHelper.DataTableToJSON(dtchil);
                hidchildJson.Value = jsonSet;

            }
          
            try
            {

                // The layer encodes the node level: UD (a user) is 1 and also fills Depart from
                // the third part, D1 is 2, and D2 is 3. Any other prefix leaves layer 0 and empty
                // ids.
                if (yuan[0].ToString() == "UD")
                {
                    layer = 1;
                    sId = yuan[1].ToString();
                    Depart = yuan[2].ToString();
                }
                if (yuan[0].ToString() == "D1")
                {
                    layer = 2;
                    sId = yuan[1].ToString();
                }
                  if (yuan[0].ToString() == "D2")
                {
                    layer = 3;
                    sId = yuan[1].ToString();
                }


                // Depart is an empty string for every layer except 1.
                SqlParameter[] parameter ={
                                              new SqlParameter("@Layer",layer),
                                              new SqlParameter("@sId",sId),
                                          new SqlParameter("@Start",Start),
                                          new SqlParameter("@End",End),
                                          new SqlParameter("@DepartId",Depart)
                                          };


                string Proc_Name = "Proc_NewManHoursStatistics";
                // The procedure has to return at least two tables, since Tables[1] is read without
                // a check.
                DataSet ds = SQLHelper.RunProcedure(Proc_Name, parameter, "t");
                DataTable dt = ds.Tables[0];
                DataTable dt2 = ds.Tables[1];
                Grid1.RecordCount = dt.Rows.Count;
                DataTable tabletSource = GetPagedDataTable(Grid1, dt);
                Grid1.DataSource = tabletSource;
                Grid1.DataBind();
                OutputSummaryData(dt);



                // The second table is used twice: as JSON in hidjson for the client, and as
                // Grid2's unpaged source with its totals.
                string json = JsonHelper.DataTableToJSON(dt2);
                hidjson.Value = json;
                Grid2.DataSource = dt2;
                Grid2.DataBind();
                OutputSummaryData2(dt2);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Each cell goes through Convert.ToSingle, so a DBNull cell throws. Fractions are kept
        /// in the totals, printed with two decimals, e.g. 120.50.
        /// </summary>
        private void OutputSummaryData(DataTable table)
        {
            var data = table;
            float ManHours = 0;
            float Hours = 0;


            foreach (DataRow str in data.Rows)
            {

                ManHours += Convert.ToSingle(str["ManHours"]);
                Hours += Convert.ToSingle(str["Hours"]);


            }
            JObject summary = new JObject();
            summary.Add("ManHours", ManHours.ToString("F2"));
            summary.Add("Hours", Hours.ToString("F2"));

            Grid1.SummaryData = summary;
        }
        /// <summary>
        /// Works like OutputSummaryData for the three task columns. Each column is summed as a
        /// float over every row and shown with two decimals, so rows of 1.5 and 2.25 give "3.75". A
        /// DBNull cell throws.
        /// </summary>
        private void OutputSummaryData2(DataTable table)
        {
            var data = table;
            float TaskPlan = 0;
            float TaskActual = 0;
            float NoPlanned = 0;

            foreach (DataRow str in data.Rows)
            {

                TaskPlan += Convert.ToSingle(str["TaskPlan"]);
                TaskActual += Convert.ToSingle(str["TaskActual"]);
                NoPlanned += Convert.ToSingle(str["NoPlanned"]);

            }
            JObject summary = new JObject();
            summary.Add("TaskPlan", TaskPlan.ToString("F2"));
            summary.Add("TaskActual", TaskActual.ToString("F2"));
            summary.Add("NoPlanned", NoPlanned.ToString("F2"));

            Grid2.SummaryData = summary;
        }
        #endregion
    }
}
