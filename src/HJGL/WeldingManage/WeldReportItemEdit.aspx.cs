/*
 * Lets a user pick weld joints for a daily report and assign a cell welder and a floor welder to
 * them. On first load it reads the project, unit and report ids from the strList query parameter,
 * fills both welder lists and binds the grid. It also builds a tree of line numbers for that unit,
 * and clicking a line rebinds the grid to that line's eligible joints. btnAdd records each picked
 * joint with the chosen welders in ViewState, and btnAccept joins these records with '#' and
 * writes them back to the calling window before closing it.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldReportItemEdit : PageBase
    {
        /// <summary>
        /// 单位id
        /// </summary>
        public string UnitId
        {
            get { return (string)ViewState["UnitId"]; }
            set { ViewState["UnitId"] = value; }
        }
        /// <summary>
        /// 装置id
        /// </summary>
        public string InstallationId
        {
            get { return (string)ViewState["InstallationId"]; }
            set { ViewState["InstallationId"] = value; }
        }
        /// <summary>
        /// 焊口id
        /// </summary>
        public string Jot_ID
        {
            get { return (string)ViewState["Jot_ID"]; }
            set { ViewState["Jot_ID"] = value; }
        }
        /// <summary>
        /// 选中信息（焊口ID+焊工）
        /// </summary>
        public List<string> SelectInfo
        {
            // Each entry has the form "jotId|cellWelder|floorWelder", as built in btnAdd_Click.
            // Entries may also arrive as-is from the jointList parameter. The list is null until
            // the first non-postback load creates it.
            get { return (List<string>)ViewState["SelectInfo"]; }
            set { ViewState["SelectInfo"] = value; }
        }

        /// <summary>
        /// 已选中的焊接ID列表
        /// </summary>
        public string JointIdList
        {
            // Holds ids that each end in '|', for example "J1|J2|". btnAdd_Click tests membership
            // with a substring Contains check against this string.
            get { return (string)ViewState["JointIdList"]; }
            set { ViewState["JointIdList"] = value; }
        }
        /// <summary>
        /// 日报ID
        /// </summary>
        public string DReportID
        {
            get { return (string)ViewState["DReportID"]; }
            set { ViewState["DReportID"] = value; }
        }
        /// <summary>
        /// 项目ID
        /// </summary>
        public string ProjectId
        {
            get { return (string)ViewState["ProjectId"]; }
            set { ViewState["ProjectId"] = value; }
        }
        /// <summary>
        /// 选中的焊口ID列表
        /// </summary>
        public List<string> SelectedList
        {
            // Created empty on first load. tvControlItem_NodeCommand appends to it the grid rows
            // that are still checked when another line is clicked.
            get { return (List<string>)ViewState["SelectedList"]; }
            set { ViewState["SelectedList"] = value; }
        }

        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.SelectedList = new List<string>();
                SelectInfo = new List<string>();
                string strList = Request.Params["strList"];
                // strList is expected to be "ProjectId|UnitId|DReportID". When it does not split
                // into exactly three parts, the ids stay null and neither welder list nor the grid
                // is bound, but the tree is still built at the end of the method.
                List<string> listStr = BLL.Funs.GetStrListByStr(strList, '|');
                if (listStr.Count() == 3)
                {
                    this.ProjectId = listStr[0];
                    this.UnitId = listStr[1];
                    this.DReportID = listStr[2];
                    //焊工                
                    this.drpCellWelder.DataTextField = "Text";
                    this.drpCellWelder.DataValueField = "Value";
                    drpCellWelder.DataSource = BLL.HJGL_PersonManageService.GetProjectWelderList(ProjectId);
                    this.drpCellWelder.DataBind();
                    BLL.Funs.FineUIPleaseSelect(this.drpCellWelder);
                    this.drpFloorWelder.DataTextField = "Text";
                    this.drpFloorWelder.DataValueField = "Value";
                    drpFloorWelder.DataSource = BLL.HJGL_PersonManageService.GetProjectWelderList(ProjectId);
                    this.drpFloorWelder.DataBind();
                    this.BindGrid();
                    BLL.Funs.FineUIPleaseSelect(this.drpFloorWelder);
                }
                this.InitTreeMenu();
            }
        }
        #endregion

        #region 树菜单
        /// <summary>
        /// 加载树形菜单
        /// </summary>
        private void InitTreeMenu()
        {
            this.tvControlItem.Nodes.Clear();
            //绑定管线号
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "管线号";
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            // All lines of the project and unit are loaded first. The optional filter from
            // txtIsono is then applied in memory as a substring match on the trimmed text.
            var q = from x in BLL.Funs.DB.HJGL_PW_IsoInfo
                    where x.ProjectId == ProjectId && x.BSU_ID == UnitId
                    orderby x.ISO_IsoNo
                    select x;
            List<Model.HJGL_PW_IsoInfo> pNum1sInfo = q.ToList();
            if (!string.IsNullOrEmpty(this.txtIsono.Text))
            {
                pNum1sInfo = pNum1sInfo.Where(x => x.ISO_IsoNo.Contains(this.txtIsono.Text.Trim())).OrderBy(x => x.ISO_IsoNo).ToList();
            }
            foreach (var pNum1 in pNum1sInfo)
            {
                TreeNode tn = new TreeNode();
                tn.Text = pNum1.ISO_IsoNo;
                // The node id is the line's ISO_ID, which BindGrid reads back through
                // SelectedNodeID as the @ISO_ID parameter.
                tn.NodeID = pNum1.ISO_ID;
                tn.ToolTip = pNum1.ISO_IsoNo;
                tn.EnableClickEvent = true;
                rootNode.Nodes.Add(tn);
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            string selectIds = this.tvControlItem.SelectedNodeID;//选中的管线号
            // Selects joints of the selected line where InstallationId, JOTY_ID, NDTR_ID and
            // IsSpecial are filled. The line itself must have ISC_ID, SER_ID, STE_ID and
            // ISO_Executive set. A joint is dropped once it has a row in
            // HJGL_BO_PreWeldReportMain. It is shown only if it has no daily report yet or already
            // belongs to this one. STE_Code shows "code1/code2" when the two steel ids differ, and
            // a single code otherwise.
            string strSql = @"SELECT jot.JOT_ID,jot.JOT_JointNo,jot.JOT_JointAttribute,jot.InstallationId,ins.InstallationName,jot.STE_ID,
                                     (CASE WHEN jot.STE_ID!=jot.STE_ID2 THEN ste1.STE_Code+'/'+ste2.STE_Code ELSE ste1.STE_Code END) AS STE_Code,
								 jot.JOT_Dia,jot.JOT_Sch,mat.WMT_MatCode AS JOT_WeldMat,silk.WMT_MatCode AS JOT_WeldSilk,
	                                 method.WME_Code AS WME_Name,jot.IS_Proess,jot.ProessTypes
                              FROM dbo.HJGL_PW_JointInfo jot
                              LEFT JOIN dbo.HJGL_PW_IsoInfo iso ON iso.ISO_ID = jot.ISO_ID
                              LEFT JOIN dbo.HJGL_BO_PreWeldReportMain preJot ON preJot.JOT_ID = jot.JOT_ID
                              LEFT JOIN dbo.Project_Installation ins ON ins.InstallationId = jot.InstallationId
                              LEFT JOIN dbo.HJGL_BS_Steel ste1 ON ste1.STE_ID = jot.STE_ID
							  LEFT JOIN dbo.HJGL_BS_Steel ste2 ON ste2.STE_ID = jot.STE_ID2
                              LEFT JOIN dbo.HJGL_BS_WeldMaterial mat ON mat.WMT_ID = jot.JOT_WeldMat
                              LEFT JOIN dbo.HJGL_BS_WeldMaterial silk ON silk.WMT_ID = jot.JOT_WeldSilk
                              LEFT JOIN dbo.HJGL_BS_WeldMethod method ON method.WME_ID = jot.WME_ID
                              WHERE jot.InstallationId IS NOT NULL AND jot.JOTY_ID IS NOT NULL
                                    AND jot.NDTR_ID IS NOT NULL AND jot.IsSpecial IS NOT NULL
	                                AND iso.ISC_ID IS NOT NULL AND iso.SER_ID IS NOT NULL
	                                AND iso.STE_ID IS NOT NULL AND iso.ISO_Executive IS NOT NULL
	                                AND preJot.PreWeldReportId IS NULL
	                                AND (jot.DReportID IS NULL OR jot.DReportID=@DReportID)
	                                AND jot.ProjectId=@ProjectId AND jot.ISO_ID=@ISO_ID";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@DReportID", this.DReportID));
            listStr.Add(new SqlParameter("@ProjectId", this.ProjectId));
            listStr.Add(new SqlParameter("@ISO_ID", selectIds));

            // Sorts by the joint number after passing it through dbo.Fun_GetParseInt and
            // converting the result to INT, not by the raw text.
            strSql += " ORDER BY CONVERT(INT,dbo.Fun_GetParseInt(jot.JOT_JointNo))";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            //排除本页面已选中的焊口
            string jotIds = Request.Params["jotIds"];
            if (!string.IsNullOrEmpty(jotIds))
            {
                var jotIdList = jotIds.Split('|');
                foreach (var jotId in jotIdList)
                {
                    var dr = tb.Select("JOT_ID='" + jotId.Replace("'", "''") + "'").FirstOrDefault();
                    if (dr != null)
                    {
                        tb.Rows.Remove(dr);
                    }
                }
            }

            // The record count is taken after the exclusions, so it reflects only the rows shown.
            Grid1.RecordCount = tb.Rows.Count;
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        /// <summary>
        /// TreeView ITEM 选择
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the tree with the current txtIsono filter before rebinding the grid.
            this.InitTreeMenu();
            this.BindGrid();
        }
        /// <summary>
        /// TreeView 选择
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Rows still checked are saved before BindGrid replaces the grid with the new line's
            // joints. SelectedList.Add does not check for duplicates, so the same id can be added
            // on repeated clicks.
            string[] rowSelectedID = Grid1.SelectedRowIDArray; //选中行的id
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                // The row id is read from the first data key of each row.
                string id = ((Object[])Grid1.Rows[i].DataKeys)[0].ToString();
                if (rowSelectedID.Contains(id))
                {
                    this.SelectedList.Add(id);
                }
            }
            this.BindGrid();
        }
        /// <summary>
        /// 焊工同步
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void drpCellWelder_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the cell welder choice into the floor welder list as a default. The floor
            // welder can still be changed on its own afterwards.
            this.drpFloorWelder.SelectedValue = this.drpCellWelder.SelectedValue;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 选择列表点击
        /// <summary>
        /// 选中按钮点击
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Both lists must hold a value other than "null". If either does not, the click does
            // nothing and shows no message.
            if (drpCellWelder.SelectedValue != "null" && drpFloorWelder.SelectedValue != "null")
            {
                string welderInfo = string.Empty;
                welderInfo = drpCellWelder.SelectedValue + "|" + drpFloorWelder.SelectedValue;
                string[] jotIds = Grid1.SelectedRowIDArray; //选中行的id
                for (int i = 0; i < jotIds.Count(); i++)
                {
                    string jotId = jotIds[i];
                    // Skips joints that were recorded earlier, so SelectInfo gets no duplicate
                    // records. For example, with JointIdList "J1|" and J1 and J2 selected, only J2
                    // is added and the list becomes "J1|J2|".
                    if (string.IsNullOrEmpty(this.JointIdList) || !this.JointIdList.Contains(jotId))
                    {
                        this.JointIdList += jotId + "|";
                        //记录焊口及其焊工信息
                        this.SelectInfo.Add(jotId + "|" + welderInfo);
                    }
                }
               
                // Removes the recorded rows from the displayed grid so they cannot be picked again
                // in this view.
                this.Grid1.DeleteSelectedRows();
            }
        }

        /// <summary>
        /// 保存按钮点击
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected void btnAccept_Click(object sender, EventArgs e)
        {
            if (drpCellWelder.SelectedValue != "null" && drpFloorWelder.SelectedValue != "null")
            {
                string selectIds = string.Empty;
                //每日人员配置已选中的数据
                string jointList = Request.Params["jointList"];
                if (!string.IsNullOrEmpty(jointList))
                {
                    var jointLists = jointList.Split(',');
                    foreach (var jojnt in jointLists)
                    {
                        SelectInfo.Add(jojnt);
                    }
                }

                foreach (var item in SelectInfo)
                {
                    // Every entry is followed by '#'. For example, "J1|W1|W2" and "J2|W3|W3" give
                    // "J1|W1|W2#J2|W3|W3#". An empty SelectInfo gives an empty string.
                    selectIds = selectIds + item + "#";
                }
                // Passes the joined string back to the parent window, then hides this window and
                // triggers a postback there.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(selectIds) + ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("请选择焊工！",MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Turns the ProessTypes column into display text for a grid row. Null gives an empty
        /// string. A DBNull value is not null, so its empty string form is passed on to
        /// HJGL_PW_JointInfoService.ConvertProessTypes.
        /// </summary>
        protected string ConvertProessTypes(object ProessTypes)
        {
            string result = string.Empty;
            if (ProessTypes != null)
            {
                result = HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return result;
        }

        #endregion
    }
}
