/*
 * Lists rework commissions whose method code does not contain RT, for one project, and opens a
 * rating window for the selected row. Page_Load fills the NDT dropdown (RT left out) and the
 * project tree once, then calls BindGrid. BindGrid runs a grouped query that numbers rows, filters
 * by project, commission code, method id and, by default, only rows with no rating yet, then pages
 * the result. The tree, search, paging, sort and window-close handlers all rebind, and a double
 * click goes through the same edit path as the edit button.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class ReworkNonRTQualityRating : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                //绑定工程
                this.BridProjectGrid();
                // Unlike the input-results page, the value is Ndt_Id, because BindGrid filters on
                // NdtId. RT methods are excluded to match the query's NdtCode not like '%RT%'
                // condition.
                this.drpNdtType.DataTextField = "Ndt_NdtCode";
                this.drpNdtType.DataValueField = "Ndt_Id";
                var list = BLL.Funs.DB.PV_TestMethod.Where(p => p.Ndt_NdtCode != "RT").ToList();
                this.drpNdtType.DataSource = list;
                this.drpNdtType.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpNdtType);

                //控件项
                this.InitTreeMenu();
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
            if (!string.IsNullOrEmpty(this.drpProject.Value))
            {
                // A chosen project narrows the tree to that single project; an empty value lists
                // every project returned for the user.
                unitList = unitList.Where(e => e.ProjectId == this.drpProject.Value).ToList();
            }
            foreach (var item in unitList)
            {
                TreeNode node = new TreeNode();
                node.Text = item.ProjectCode + "," + item.EquipmentName + "," + item.ProductNum;
                node.NodeID = item.ProjectId;
                node.EnableClickEvent = true;
                node.Expanded = true;
                node.ToolTip = "项目名称";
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
            // No cookie is written here; BindGrid reads the tree's selected node directly.
            BindGrid();
        }
        #endregion

        #region BindGrid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // Inner query x takes rework rows with a non-empty EntrustCode and joins repair
            // record, entrust record, project, weld, unit, groove type, test standard and weld
            // method. IsShow is 1 while no PV_BO_QualityRating row references the rework and 0
            // once one does. GROUP BY over every selected column merges identical rows, and Number
            // ranks rows by EntrustCode descending. The outer filter drops any method code
            // containing RT as a substring.
            string strSql = @"SELECT v.* ,ROW_NUMBER() OVER(ORDER BY v.EntrustCode DESC) AS Number
  FROM(SELECT x.* FROM(select b.RepairItemRecordId,b.FilmNum,b.RepairMark,b.DefectNature,b.WeldingId,b.ProjectId,d.ProjectCode,a.EntrustCode,a.EntrustData,a.NdtCode,a.NdtId,h.WME_Code,f.JST_Name,g.Ndt_TestStandardCode,a.EntrustId,e.UnitName,(CASE WHEN (SELECT COUNT(*) FROM PV_BO_QualityRating q WHERE q.MethodId=a.ReworkId)>0 THEN 0 ELSE 1 END) IsShow,i.WeldingCode,b.SerialNumber from PV_ReworkManagementMethod as a left join PV_CH_RepairItemRecord as b on b.RepairItemRecordId=a.RepairItemRecordId left join PV_EntrustRecord as c on c.Id=a.EntrustId left JOIN dbo.Base_Project AS d ON d.ProjectId = b.ProjectId left join PV_WeldInformation as i on i.WeldingId=a.WeldingId left join View_Common_Project_UnitList as e on e.UnitId=i.UnitId and e.ProjectId=b.ProjectId left join HJGL_BS_SlopeType as f on f.JST_ID=i.GrooveType left join PV_TestMethod as g on g.Ndt_TestStandardId=c.TestStandardId and g.Ndt_Id=a.NdtId left join HJGL_BS_WeldMethod as h on h.WME_ID=i.WmeId where ISNULL(a.EntrustCode,'')!='') as x GROUP BY x.RepairItemRecordId,x.FilmNum,x.RepairMark,x.DefectNature,x.WeldingId,x.ProjectId,x.ProjectCode,x.EntrustCode,x.EntrustData,x.NdtCode,x.NdtId,x.WME_Code,x.JST_Name,x.Ndt_TestStandardCode,x.EntrustId,x.EntrustCode,x.UnitName,x.IsShow,x.WeldingCode,x.SerialNumber) as v where 1=1 and v.NdtCode not like '%RT%' ";
            // Unless "show all" is checked, only rows still waiting for a rating are listed.
            if (!this.ckbShowAll.Checked)
            {
                strSql += " and v.IsShow=1 ";
            }
            List<SqlParameter> listStr = new List<SqlParameter>();

            // Same fallback order as the input page: tree node, then cookie project, then login
            // project. ProjectId is unqualified because it refers to the outer v column.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                strSql += " AND ProjectId = @ProjectId";
                listStr.Add(new SqlParameter("@ProjectId", this.tvControlItem.SelectedNodeID));
            }
            else
            {
                if(GetCookiesProjectId != string.Empty)
                {
                    strSql += " AND ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", GetCookiesProjectId));
                }
                else
                {
                    strSql += " AND ProjectId = @ProjectId";
                    listStr.Add(new SqlParameter("@ProjectId", CurrUser.LoginProjectId));
                }
            }
            if (!string.IsNullOrEmpty(this.txtEntrustCode.Text.Trim()))
            {
                strSql += " AND EntrustCode LIKE @EntrustCode";
                listStr.Add(new SqlParameter("@EntrustCode", "%" + this.txtEntrustCode.Text.Trim() + "%"));
            }
            if (this.drpNdtType.SelectedValue != "null")
            {
                // Compares the method id because the dropdown values are Ndt_Id.
                strSql += " AND NdtId = @NdtType";
                listStr.Add(new SqlParameter("@NdtType", this.drpNdtType.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the total before paging; GetPagedDataTable then takes the current
            // page.
            this.Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();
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
            this.InitTreeMenu();
            this.tvControlItem.SelectedNodeID = this.drpProject.Value;
            BindGrid();
        }
        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 关闭弹出窗口
        /// <summary>
        /// 弹出窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinding after the rating window closes drops newly rated rows while the IsShow
            // filter is active.
            BindGrid();
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The selection is checked before the permission, so an empty selection warns without
            // a permission lookup.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                ShowNotify("请选择一条信息", MessageBoxIcon.Warning);
                return;
            }
            if (!BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "6C07D9AC-54ED-4C69-B93E-46E601EAB959", "编辑登记评定"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // The first three data keys of the selected row go out as EntrustCode,
            // RepairItemRecordId and NdtId in that order, so the grid's data key order must match.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("ReworkQualityRating.aspx?EntrustCode={0}&RepairItemRecordId={1}&NdtId={2}", Grid1.SelectedRow.DataKeys[0].ToString(), Grid1.SelectedRow.DataKeys[1].ToString(), Grid1.SelectedRow.DataKeys[2].ToString(), "编辑 - ")));
        }
        #endregion

        #region 编辑数据
        /// <summary>
        /// 编辑数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Reuses the edit handler with null arguments; it reads only the grid selection, so
            // the same selection and permission checks apply.
            btnEdit_Click(null, null);
        }
        #endregion
    }
}
