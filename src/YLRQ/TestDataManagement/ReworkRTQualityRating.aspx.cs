/*
 * Lists RT rework entrusts so that quality ratings can be registered against them. The left side
 * binds a project grid and a project tree from the current user's projects. The list is filtered
 * by the selected tree node, or otherwise the cookie or login project, and by entrust code and the
 * show-all box. Tree clicks, the project dropdown, search, paging, sorting, page size and closing
 * the edit window all call BindGrid, so the list always reflects current filters and data. Edit
 * opens the rating page in Window1 for the selected row after checking the selection and the
 * button permission.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Linq;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class ReworkRTQualityRating : PageBase
	{
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Makes the page-size dropdown match the grid's markup page size, so the first
                // selection agrees with the grid.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                BridProjectGrid();
                InitTreeMenu();
                // On first load no tree node is selected yet, so BindGrid falls back to the cookie
                // or login project.
                BindGrid();
            }
        }

        #region 左边绑定
        /// <summary>
        /// 加载项目树所有项目
        /// </summary>
        public void BridProjectGrid()
        {
            GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            GridProject.DataBind();
        }

        /// <summary>
        /// 加载项目树下级菜单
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
            // The tree gets its projects from a different service call than the project grid
            // above.
            List<Model.Base_Project> projects = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "2");
            // When a project is picked in the dropdown, only that project stays under the root; an
            // id that is not in the user's list leaves only the root node.
            if (!string.IsNullOrEmpty(this.drpProject.Value))
            {
                projects = projects.Where(e => e.ProjectId == drpProject.Value).ToList();
            }
            foreach (var x in projects)
            {
                TreeNode tn = new TreeNode();
                // The node text joins project code, equipment name and product number with commas,
                // and NodeID carries the ProjectId that BindGrid filters on.
                tn.Text = x.ProjectCode + "," + x.EquipmentName + "," + x.ProductNum;
                tn.NodeID = x.ProjectId;
                tn.EnableClickEvent = true;
                tn.Expanded = true;
                tn.ToolTip = "项目名称";
                rootNode.Nodes.Add(tn);
            }
        }
        #endregion

        #region 树点击事件
        /// <summary>
        /// 加载点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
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
            // The inner query excludes rework methods with an empty entrust code. IsShow is 1 when
            // no PV_BO_QualityRating row exists for the rework id, otherwise 0. GROUP BY over
            // every column collapses duplicate rows that the joins produce. Clauses appended later
            // go to the outer WHERE on v, and ROW_NUMBER is computed after WHERE, so Number counts
            // only the filtered rows, ordered by EntrustCode descending.
            string strSql = @"SELECT v.* ,ROW_NUMBER() OVER(ORDER BY v.EntrustCode DESC) AS Number FROM(SELECT x.* FROM(select b.RepairItemRecordId,b.FilmNum,b.RepairMark,b.DefectNature,
b.WeldingId,b.ProjectId,d.ProjectCode,a.EntrustCode,a.EntrustData,a.NdtCode,a.NdtId,h.WME_Code,f.JST_Name,g.Ndt_TestStandardCode,a.EntrustId,e.UnitName,
(CASE WHEN (SELECT COUNT(*) FROM PV_BO_QualityRating q WHERE q.MethodId=a.ReworkId)>0 THEN 0 ELSE 1 END) IsShow,i.WeldingCode,b.SerialNumber from 
PV_ReworkManagementMethod as a left join 
PV_CH_RepairItemRecord as b on b.RepairItemRecordId=a.RepairItemRecordId left join PV_EntrustRecord as c on c.Id=a.EntrustId left JOIN dbo.Base_Project AS d ON d.ProjectId = b.ProjectId
left join PV_WeldInformation as i on i.WeldingId=a.WeldingId left join View_Common_Project_UnitList as e on e.UnitId=i.UnitId and e.ProjectId=b.ProjectId  
left join HJGL_BS_SlopeType as f on f.JST_ID=i.GrooveType left join PV_TestMethod as g on g.Ndt_TestStandardId=c.TestStandardId and g.Ndt_Id=a.NdtId
left join HJGL_BS_WeldMethod as h on h.WME_ID=i.WmeId  where ISNULL(a.EntrustCode,'')!='') as x GROUP BY x.RepairItemRecordId,x.FilmNum,x.RepairMark,x.DefectNature,
x.WeldingId,x.ProjectId,x.ProjectCode,x.EntrustCode,x.EntrustData,x.NdtCode,x.NdtId,x.WME_Code,x.JST_Name,x.Ndt_TestStandardCode,x.EntrustId,x.EntrustCode,
x.UnitName,x.IsShow,x.WeldingCode,x.SerialNumber) as v where 1=1 and v.NdtCode like '%RT%' ";

            // When the box is unchecked, only rework entrusts with no rating entered yet are
            // listed.
            if (!this.ckbShowAll.Checked)//只显示未录入评定结果
            {
                strSql += " and v.IsShow=1 ";
            }
            //查询参数值
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A project filter is always added: the selected tree node first, then the cookie
            // project, then the login project.
            if (!string.IsNullOrEmpty(tvControlItem.SelectedNodeID))
            {
                strSql += " AND ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", tvControlItem.SelectedNodeID));
            }
            else
            {
                if (this.GetCookiesProjectId != string.Empty)
                {
                    strSql += " AND ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", this.GetCookiesProjectId));
                }
                else
                {
                    strSql += " AND ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", this.CurrUser.LoginProjectId));
                }
            }
            if (!string.IsNullOrEmpty(this.txtEntrustCode.Text.Trim()))
            {
                strSql += " AND EntrustCode LIKE @EntrustCode";
                // The input is wrapped in % for a substring match, so "123" also finds "WT-1234".
                listStr.Add(new SqlParameter("@EntrustCode", "%" + this.txtEntrustCode.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable source = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the full result before the table is handed to
            // GetPagedDataTable.
            this.Grid1.RecordCount = source.Rows.Count;
            var table = GetPagedDataTable(Grid1, source);
            Grid1.DataSource = table;
            this.Grid1.DataBind();
        }
        #endregion

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        #region 排序
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 每页显示条数下拉选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is parsed with Convert.ToInt32, so every dropdown value must be
            // numeric.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            // The tree is rebuilt first so that the dropdown project exists as a node before it is
            // selected, and BindGrid then filters on it.
            this.InitTreeMenu();
            this.tvControlItem.SelectedNodeID = this.drpProject.Value;
            this.BindGrid();
        }

        /// <summary>
        /// 搜索按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 关闭窗口事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding after the edit window closes refreshes IsShow, so a newly rated entrust
            // drops out of the unrated-only list.
            this.BindGrid();
        }

        #region 编辑按钮
        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // At least one row must be selected, since SelectedRow is read below.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                ShowNotify("请选择一条信息", MessageBoxIcon.Warning);
                return;
            }
            // The permission is checked for the login project, by menu id and button name, before
            // the edit window opens.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "002B4754-FBAC-4DB3-B1A0-86ADF91EF7C4", "编辑登记评定"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }

            // The selected row's first three data keys are passed to the rating page as
            // EntrustCode, RepairItemRecordId and NdtId.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ReworkQualityRating.aspx?EntrustCode={0}&RepairItemRecordId={1}&NdtId={2}", Grid1.SelectedRow.DataKeys[0].ToString(), Grid1.SelectedRow.DataKeys[1].ToString(), Grid1.SelectedRow.DataKeys[2].ToString(), "编辑 - ")));
        }
        /// <summary>
        /// 行双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // A double click takes the same path as the Edit button, including the selection and
            // permission checks; null arguments are passed because btnEdit_Click does not read
            // them.
            btnEdit_Click(null, null);
        }

        #endregion
    }
}
