/*
 * Lists OAM-flagged welders in a unit-to-welder tree and shows, in Grid1, the qualified-project
 * records of the welder picked in the tree. It also derives each record's coverage fields (method,
 * material classes, positions, weld type, thickness and size limits) by parsing its
 * QualifiedProjectCode. Clicking a welder node writes those derived fields back for that welder's
 * records, then rebinds the grid. The admin button does the same for every record in the table.
 * Grid paging, sorting, the validity checkbox and the popup windows all reload through BindGrid,
 * which always reads the welder from tvControlItem.SelectedNodeID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.Welder
{
    public partial class QualifiedProject : PageBase
    {
        #region 加载方法
        /// <summary>
        /// 页面加载方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are bound only on the first request; postbacks keep their state so the
            // selected unit, page size and tree survive.
            if (!IsPostBack)
            {
                // Keeps the page-size dropdown in step with the grid's configured PageSize so the
                // first selection matches what is shown.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                ///部门
                this.drpUnitId.DataTextField = "UnitName";
                this.drpUnitId.DataValueField = "UnitId";
                this.drpUnitId.DataSource = (from x in Funs.DB.Base_Unit select x).ToList();
                this.drpUnitId.DataBind();
                // Adds the please-select entry; the code later treats a SelectedValue of the
                // string "null" as "no unit chosen".
                Funs.FineUIPleaseSelect(this.drpUnitId);

                ///打印类型
                this.drpType.DataTextField = "Text";
                this.drpType.DataValueField = "Value";
                this.drpType.DataSource = BLL.DropListService.HJGL_Welder_PrintTypeItem();
                this.drpType.DataBind();
                // Same placeholder convention for the print type; btnPrint_Click refuses to print
                // while "null" is selected.
                Funs.FineUIPleaseSelect(this.drpType);

                // Must run after drpUnitId is bound, because InitTreeMenu reads
                // drpUnitId.SelectedValue to filter the units.
                InitTreeMenu();
            }
        }

        /// <summary>
        /// 加载树
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first lets the tree be rebuilt on every search change without duplicating
            // nodes.
            this.tvControlItem.Nodes.Clear();
            TreeNode root = new TreeNode();
            root.Text = "单位-焊工";
            root.ToolTip = "单位";
            // The root uses NodeID "0", unit nodes use the unit id and welder leaves use the
            // welder id, so SelectedNodeID holds a welder id only when a leaf is chosen.
            root.NodeID = "0";
            root.Expanded = true;
            this.tvControlItem.Nodes.Add(root);
            // Deferred query: only welders with IsOAM set to true and a matching Base_Unit row
            // take part, and the filters below are appended before it runs.
            var getUnitLists = from x in Funs.DB.HJGL_BS_Welder
                               join y in Funs.DB.Base_Unit on x.WED_Unit equals y.UnitId
                               where x.IsOAM == true
                               select new { x.WED_Unit, y.UnitName, x.WED_ID, x.WED_Name, x.WED_Code };
            // With the placeholder selected, welders of every unit are listed.
            if (this.drpUnitId.SelectedValue !="null")
            {
                getUnitLists = getUnitLists.Where(x => x.WED_Unit == this.drpUnitId.SelectedValue);
            }
            if (!string.IsNullOrEmpty(this.txtWelderCodeS.Text.Trim()))
            {
                // Code and name filters are substring matches on the trimmed text; an empty box
                // adds no condition.
                getUnitLists = getUnitLists.Where(x => x.WED_Code.Contains(this.txtWelderCodeS.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtWelderNameS.Text.Trim()))
            {
                getUnitLists = getUnitLists.Where(x => x.WED_Name.Contains(this.txtWelderNameS.Text.Trim()));
            }
            // One entry per distinct unit that still has a matching welder, so units without
            // welders never get a node.
            var getUnit = getUnitLists.Select(x => new { x.WED_Unit, x.UnitName }).Distinct();
            foreach (var unit in getUnit)
            {
                TreeNode tn = new TreeNode();
                tn.Text = unit.UnitName;
                tn.NodeID = unit.WED_Unit;
                root.Nodes.Add(tn);
                // Re-filters the same deferred query for this unit, so one welder query runs per
                // unit node.
                var getWelders = getUnitLists.Where(e => e.WED_Unit == unit.WED_Unit);
                foreach (var wlder in getWelders)
                {
                    TreeNode tn1 = new TreeNode();
                    // A welder named Zhang with code W01 is shown as "Zhang【W01】".
                    tn1.Text = wlder.WED_Name +"【"+ wlder.WED_Code+"】";
                    tn1.NodeID = wlder.WED_ID;
                    // Only welder leaves raise the click event, so tvControlItem_NodeCommand runs
                    // only for a welder.
                    tn1.EnableClickEvent = true;
                    tn.Nodes.Add(tn1);
                }
            }
        }
        #endregion

        #region 树节点命令事件
        /// <summary>
        /// 树节点命令事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // Picking a welder first rewrites that welder's derived qualification fields;
            // QualificationAnalysis then calls BindGrid to show them.
            this.QualificationAnalysis();
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // 1.设置总项数 
            Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(this.tvControlItem.SelectedNodeID);
            // When no welder matches the selected node, the code and name labels keep their
            // previous text.
            if (welder != null)
            {
                this.lblCode.Text = welder.WED_Code;
                this.lblName.Text = welder.WED_Name;
            }
            // The CASE columns turn stored limits into display text: ThicknessMax 20 becomes "≤20"
            // and SizesMin 25 becomes "≥25", while 0 in either column shows "不限" and NULL shows an
            // empty string. The boolean flags become 是 or 否. The welder id is passed as a
            // parameter rather than concatenated into the SQL.
            string strSql = @"SELECT que.WelderQualifiedProjectId, 
                                     que.WED_ID, 
                                     que.QualifiedProjectCode, 
                                     que.LimitDate, 
                                     que.CheckDate, 
                                     que.CertificateNo,
                                     que.WeldingMethodId,
                                     que.MaterialType,
                                     que.WeldingLocationId,
                                     (CASE WHEN que.ThicknessMax >0 THEN '≤'+ CONVERT(VARCHAR(5),CAST(que.ThicknessMax AS REAL))
									       WHEN que.ThicknessMax=0 THEN '不限'
										   WHEN que.ThicknessMax IS NULL THEN '' END) AS ThicknessMax,
								     (CASE WHEN que.SizesMin >0 THEN '≥'+ CONVERT(VARCHAR(5),CAST(que.SizesMin AS REAL))
									       WHEN que.SizesMin=0 THEN '不限'
										   WHEN que.SizesMin IS NULL THEN '' END) AS SizesMin,
                                     (CASE WHEN que.IsSteelStru=1 THEN '是' ELSE '否' END) AS IsSteelStru,
									 (CASE WHEN que.IsDemoteUse=1 THEN '是' ELSE '否' END) AS IsDemoteUse
                                FROM HJGL_BS_WelderQualifiedProject AS que 
                                WHERE que.WED_ID=@WED_ID";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@WED_ID", this.tvControlItem.SelectedNodeID));
            // Checked shows records whose LimitDate is today or later, unchecked shows
            // already-expired ones. A record with a NULL LimitDate satisfies neither comparison,
            // so it never appears.
            if (this.drpIsLimit.Checked)
            {
                strSql += " AND que.LimitDate >=GETDATE() ";
            }
            else
            {
                strSql += " AND que.LimitDate < GETDATE() ";
            }
            SqlParameter[] parameter = listStr.ToArray();
            // The parameter array holds only @WED_ID, which matches the one placeholder in the
            // text.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the rows the query returned, before GetFilteredTable
            // applies the grid's column filters.
            Grid1.RecordCount = tb.Rows.Count;
            // Column filtering and paging happen in memory on the DataTable after the database
            // query.
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            // 2.获取当前分页数据
            DataTable table = this.GetPagedDataTable(Grid1, tb);

            //3.绑定数据
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 行双击事件
        /// <summary>
        /// 编辑数据
        /// </summary>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // A double-click with no selected row stops here, before the permission check runs.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            // Opening the edit window on double-click checks the "修改" right, as the edit menu
            // does.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EE32CADB-1F07-4B1A-932E-D62B053295F3", "修改"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // Opens the edit page in Window1 for the selected row; when that window closes,
            // Window1_Close rebinds the grid.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualifiedProjectEdit.aspx?WelderQualifiedProjectId={0}", Grid1.SelectedRowID, "维护 - ")));
        }
        #endregion

        #region 右键菜单事件

        /// <summary>
        /// 编辑按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The permission check comes before the selection check here, and it uses the same
            // menu identifier and 修改 right as the double-click path.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EE32CADB-1F07-4B1A-932E-D62B053295F3", "修改"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            // SelectedRowID is the grid's key for the first selected row, so only one record is
            // edited even if several are selected.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualifiedProjectEdit.aspx?WelderQualifiedProjectId={0}", Grid1.SelectedRowID, "维护 - ")));
        }

        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Delete requires the 删除 right on the same menu identifier before anything else is
            // checked.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EE32CADB-1F07-4B1A-932E-D62B053295F3", "删除"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            // With several rows selected, per-row refusal messages are suppressed so the user is
            // not shown a series of alerts.
            bool isShow = true;
            if (Grid1.SelectedRowIndexArray.Length > 1)
            {
                isShow = false;
            }
            foreach (int rowIndex in Grid1.SelectedRowIndexArray)
            {
                // The first data key of each selected row is the WelderQualifiedProjectId used by
                // the delete service.
                string id = Grid1.DataKeys[rowIndex][0].ToString();
                if (judgementDelete(id, isShow))
                {
                    // Each allowed row is deleted on its own and logged on its own, so a partly
                    // refused selection still deletes the rest.
                    BLL.HJGL_WelderQualifiedProjectService.DeleteWelderQualifiedProjectByWelderQualifiedProjectId(id);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_6, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除合格项目焊工");
                }
            }
            // The success notice and the grid reload follow the loop whether or not any row was
            // actually deleted.
            ShowNotify("删除成功！", MessageBoxIcon.Success);
            this.BindGrid();
        }

        /// <summary>
        /// 删除验证
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // Returns true when content is empty. A non-empty content blocks the delete and is
            // shown as an error only when isShow is true.
            string content = string.Empty;         
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content, MessageBoxIcon.Error); 
                }
                return false;
            }
        }
        #endregion
        /// <summary>
        /// Runs when the add or edit popup closes, so changes saved there show up in the grid.
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }
     
        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The grid shows the requested page because BindGrid slices the reloaded table with
            // GetPagedDataTable.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 分页选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the page size reloads the data so the new slice size takes effect at once.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort field and direction are stored on the grid before rebinding, so the reload
            // sees the new order.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 查询条件改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // A search change rebuilds the tree with the new unit, code and name filters and then
            // reloads the grid for whatever node is selected.
            InitTreeMenu();
            this.BindGrid();
        }

        protected void drpIsLimit_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling between valid and expired records only needs a reload, because BindGrid
            // reads the checkbox itself.
            this.BindGrid();
        }

        /// <summary>
        /// 增加焊工合格项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Adding requires the 增加 right on the same menu identifier that the edit and delete
            // paths use.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EE32CADB-1F07-4B1A-932E-D62B053295F3", "增加"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                // The new record is tied to the selected tree node through the WED_ID query
                // parameter of the edit page.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("QualifiedProjectEdit.aspx?WED_ID={0}", this.tvControlItem.SelectedNodeID, "新增 - ")));
            }
            else
            {
                Alert.ShowInTop("请选择一名焊工!", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 资质分析
        /// </summary>
        private void QualificationAnalysis()
        {
            // Does nothing when no tree node is selected, not even a grid reload.
            if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
            {
                // Loads every qualified-project record of the selected welder; each one is
                // re-derived and written back.
                var querData = Funs.DB.HJGL_BS_WelderQualifiedProject.Where(x=>x.WED_ID==this.tvControlItem.SelectedNodeID);
                if (querData.Count() > 0)
                {
                    foreach (var q in querData)
                    {
                        //焊接方式
                        string weldMethod = string.Empty;
                        //材料类别
                        string texture = string.Empty;
                        //焊接位置
                        string weldLocation = string.Empty;
                        //焊接方法
                       string weldType = string.Empty;
                        //板管厚度
                       decimal maxThickness = 0;
                        //管/
                        decimal minSize = 0;
                        //材质名称
                       string materialTypeName = string.Empty;
                        // QualifiedProjectCode is read as dash-separated parts:
                        // method-material-position-thickness/size. Each field below is set only
                        // when its part exists, and the code must not be null.
                        string[] arr = q.QualifiedProjectCode.Split('-');
                        // The first part is always taken as the welding method, even when the code
                        // has no dashes.
                        weldMethod = arr[0].Trim();                        
                        if (arr.Count() > 1)
                        {
                            // For records marked for demoted use, the covered materials come from
                            // DemoteUseSteelType rather than from the second code part, and that
                            // field must then be non-null.
                            if (q.IsDemoteUse == true)
                            {
                                string[] arrWelderTypes = q.DemoteUseSteelType.Split(',');
                                if (arrWelderTypes.Count() > 0)
                                {
                                    foreach (var w in arrWelderTypes)
                                    {
                                        // Roman-numeral classes are accepted in ASCII or Unicode
                                        // form and stored in Unicode form. Tokens are matched
                                        // exactly without trimming, so " FeII" with a space is
                                        // ignored.
                                        if (w == "FeIV" || w == "FeⅣ")
                                        {
                                            texture += "FeⅣ,";
                                            materialTypeName += "铬钼钢,";
                                        }
                                        if (w == "FeIII" || w == "FeⅢ")
                                        {
                                            texture += "FeⅢ,";
                                            materialTypeName += "合金钢,";
                                        }
                                        if (w == "FeII" || w == "FeⅡ")
                                        {
                                            texture += "FeⅡ,";
                                            materialTypeName += "不锈钢,";
                                        }
                                        if (w == "FeI" || w == "FeⅠ")
                                        {
                                            texture += "FeⅠ,";
                                            materialTypeName += "碳钢,";
                                        }
                                    }
                                    // Drops the trailing comma: the input "FeII,FeI" gives
                                    // "FeⅡ,FeⅠ" and "不锈钢,碳钢". If no token matched, both stay
                                    // empty.
                                    if (texture.Length > 0 && materialTypeName.Length > 0)
                                    {
                                        texture = texture.Substring(0, texture.Length - 1);
                                        materialTypeName = materialTypeName.Substring(0, materialTypeName.Length - 1);
                                    }
                                }
                            }
                            else
                            {
                                // The method check is a substring test, so a code such as
                                // "GTAW/SMAW" takes the GTAW branch.
                                if (weldMethod.Contains("GTAW"))
                                {
                                    if (arr[1].Trim() == "FeI" || arr[1].Trim() == "FeⅠ")
                                    {
                                        texture = "FeⅠ";
                                        materialTypeName = "碳钢";
                                    }
                                    else if (arr[1].Trim() == "FeII" || arr[1].Trim() == "FeⅡ")
                                    {
                                        // A stated class can cover lower classes too: for GTAW,
                                        // FeII also covers FeI, while FeIII and FeIV cover only
                                        // themselves.
                                        texture = "FeⅡ,FeⅠ";
                                        materialTypeName = "不锈钢,碳钢";
                                    }
                                    else if (arr[1].Trim() == "FeIII" || arr[1].Trim() == "FeⅢ")
                                    {
                                        texture = "FeⅢ";
                                        materialTypeName = "合金钢";
                                    }
                                    else if (arr[1].Trim() == "FeIV" || arr[1].Trim() == "FeⅣ")
                                    {
                                        texture = "FeⅣ";
                                        materialTypeName = "铬钼钢";
                                    }
                                    else
                                    {
                                        // An unknown material class is kept as written and given
                                        // the name 其它.
                                        texture = arr[1].Trim();
                                        materialTypeName = "其它";
                                    }
                                }
                                else if (weldMethod.Contains("SMAW"))
                                {
                                    if (arr[1].Trim() == "FeI" || arr[1].Trim() == "FeⅠ")
                                    {
                                        texture = "FeⅠ";
                                        materialTypeName = "碳钢";
                                    }
                                    else if (arr[1].Trim() == "FeII" || arr[1].Trim() == "FeⅡ")
                                    {
                                        texture = "FeⅡ,FeⅠ";
                                        materialTypeName = "不锈钢,碳钢";
                                    }
                                    else if (arr[1].Trim() == "FeIII" || arr[1].Trim() == "FeⅢ")
                                    {
                                        // For SMAW, FeIII covers FeIII, FeII and FeI, which is
                                        // wider than the GTAW mapping above.
                                        texture = "FeⅢ,FeⅡ,FeⅠ";
                                        materialTypeName = "合金钢,不锈钢,碳钢";
                                    }
                                    else if (arr[1].Trim() == "FeIV" || arr[1].Trim() == "FeⅣ")
                                    {
                                        texture = "FeⅣ";
                                        materialTypeName = "铬钼钢";
                                    }
                                    else
                                    {
                                        texture = arr[1].Trim();
                                        materialTypeName = "其它";
                                    }
                                }
                                else //火焰切割
                                {
                                    // Any method other than GTAW or SMAW keeps the material part
                                    // unchanged and names it 其它.
                                    texture = arr[1].Trim();
                                    materialTypeName = "其它";
                                }
                            }
                        }
                        if (arr.Count() > 2)
                        {
                          
                            // The branches are tested in order and use substring matches. "6FG"
                            // does not contain "6G", so fillet codes reach their own branches;
                            // "2FG" matches none and is kept as written.
                            if (arr[2].Contains("6G"))
                            {
                                weldLocation = "ALL";
                            }

                            else if (arr[2].Contains("2G"))
                            {
                                weldLocation = "1G,2G";
                            }
                            else if (arr[2].Contains("3G"))
                            {
                                weldLocation = "1G,2G,3G";
                            }
                            else if (arr[2].Contains("4G"))
                            {
                                weldLocation = "1G,3G,4G";
                            }
                            else if (arr[2].Contains("5G"))
                            {
                                weldLocation = "1G,2G,3G,5G";
                            }
                            else if (arr[2].Contains("6FG"))
                            {
                                weldLocation = "ALL";
                            }
                            else if (arr[2].Contains("5FG"))
                            {
                                weldLocation = "2FG,5FG";
                            }
                            else if (arr[2].Contains("4FG"))
                            {
                                weldLocation = "2FG,4FG";
                            }
                            else
                            {
                                weldLocation = arr[2];
                            }
                            // Any position containing "FG" gets weld type "2,3", and every other
                            // position gets "1,2", regardless of which branch above matched.
                            if (arr[2].Contains("FG"))
                            {
                                weldType = "2,3";
                            }
                            else
                            {
                                weldType = "1,2";
                            }
                        }
                        // The fourth part is "thickness/size". For "10/60", thickness 10 is under
                        // 12, so maxThickness = 20; size 60 falls in [25, 76), so minSize = 25.
                        if (arr.Count() > 3)
                        {
                            string[] arrMaterial = arr[3].Split('/');
                            if (arrMaterial.Count() == 2)
                            {
                                double d = 0, d2 = 0;
                                // A part that does not parse leaves its value at 0, and the grid
                                // later shows 0 as 不限.
                                if (double.TryParse(arrMaterial[0], out d))
                                {
                                    decimal thickness = Convert.ToDecimal(d);
                                    if (thickness < 12)
                                    {
                                        maxThickness = thickness * 2;
                                    }
                                    else
                                    {
                                        // A thickness of 12 or more stores 0, which the grid shows
                                        // as 不限 (unlimited).
                                        maxThickness = 0;
                                    }
                                }
                                if (double.TryParse(arrMaterial[1], out d2))
                                {
                                    decimal thickness = Convert.ToDecimal(d2);
                                    if (thickness < 25)
                                    {
                                        minSize = thickness;
                                    }
                                    else if (thickness >= 25 && thickness < 76)
                                    {
                                        minSize = 25;
                                    }
                                    else
                                    {
                                        // A size of 76 or more stores the cap 76, so the shown
                                        // lower limit never goes above ≥76.
                                        minSize = 76;
                                    }
                                }
                            }
                            else if (arrMaterial.Count() == 1)
                            {
                                // With no slash in the fourth part, the record gets no thickness
                                // limit (0) and a minimum size of 76.
                                maxThickness = 0;
                                minSize = 76;
                            }

                        }
                        // Builds a new entity carrying the id, the original code and LimitDate,
                        // plus the freshly derived fields; the service call writes it over the
                        // stored record.
                        Model.HJGL_BS_WelderQualifiedProject newProject = new Model.HJGL_BS_WelderQualifiedProject
                        {
                            WelderQualifiedProjectId = q.WelderQualifiedProjectId,
                            WED_ID = q.WED_ID,
                            QualifiedProjectCode = q.QualifiedProjectCode,
                            LimitDate = q.LimitDate,
                            WeldingMethodId = weldMethod,
                            MaterialType = texture,
                            WeldingLocationId = weldLocation,
                            WeldType = weldType,
                            ThicknessMax = maxThickness,
                            SizesMin = minSize,
                            MaterialTypeName = materialTypeName
                        };
                        BLL.HJGL_WelderQualifiedProjectService.UpdateWelderQualifiedProject(newProject);
                    }
                }
                // The reload happens even when the welder has no records, which clears the grid
                // for that welder.
                this.BindGrid();
            }
        }

        protected void btnQualificationAnalysis_Click(object sender, EventArgs e)
        {
            // Bulk analysis runs only for one fixed account name; any other user gets the warning
            // below.
            if (this.CurrUser.Account == "gly")
            {
                // Loads every qualified-project record into memory and applies the same parsing as
                // QualificationAnalysis to each, so both places must be kept in step when the
                // rules change.
                var querData = Funs.DB.HJGL_BS_WelderQualifiedProject.Select(x => x).ToList();
                if (querData.Count() > 0)
                {
                    foreach (var q in querData)
                    {
                        //焊接方式
                        string weldMethod = string.Empty;
                        //材料类别
                        string texture = string.Empty;
                        //焊接位置
                        string weldLocation = string.Empty;
                        //焊接方法
                        string weldType = string.Empty;
                        //板管厚度
                        decimal maxThickness = 0;
                        //管/
                        decimal minSize = 0;
                        //材质名称
                        string materialTypeName = string.Empty;
                        // Same dash-separated parsing as in QualificationAnalysis; a null
                        // QualifiedProjectCode would stop the whole batch at this record.
                        string[] arr = q.QualifiedProjectCode.Split('-');
                        weldMethod = arr[0].Trim();
                        if (arr.Count() > 1)
                        {
                            if (q.IsDemoteUse == true)
                            {
                                string[] arrWelderTypes = q.DemoteUseSteelType.Split(',');
                                if (arrWelderTypes.Count() > 0)
                                {
                                    foreach (var w in arrWelderTypes)
                                    {
                                        if (w == "FeIV" || w == "FeⅣ")
                                        {
                                            texture += "FeⅣ,";
                                            materialTypeName += "铬钼钢,";
                                        }
                                        if (w == "FeIII" || w == "FeⅢ")
                                        {
                                            texture += "FeⅢ,";
                                            materialTypeName += "合金钢,";
                                        }
                                        if (w == "FeII" || w == "FeⅡ")
                                        {
                                            texture += "FeⅡ,";
                                            materialTypeName += "不锈钢,";
                                        }
                                        if (w == "FeI" || w == "FeⅠ")
                                        {
                                            texture += "FeⅠ,";
                                            materialTypeName += "碳钢,";
                                        }
                                    }
                                    if (texture.Length > 0 && materialTypeName.Length > 0)
                                    {
                                        texture = texture.Substring(0, texture.Length - 1);
                                        materialTypeName = materialTypeName.Substring(0, materialTypeName.Length - 1);
                                    }
                                }
                            }
                            else
                            {
                                if (weldMethod.Contains("GTAW"))
                                {
                                    if (arr[1].Trim() == "FeI" || arr[1].Trim() == "FeⅠ")
                                    {
                                        texture = "FeⅠ";
                                        materialTypeName = "碳钢";
                                    }
                                    else if (arr[1].Trim() == "FeII" || arr[1].Trim() == "FeⅡ")
                                    {
                                        texture = "FeⅡ,FeⅠ";
                                        materialTypeName = "不锈钢,碳钢";
                                    }
                                    else if (arr[1].Trim() == "FeIII" || arr[1].Trim() == "FeⅢ")
                                    {
                                        texture = "FeⅢ";
                                        materialTypeName = "合金钢";
                                    }
                                    else if (arr[1].Trim() == "FeIV" || arr[1].Trim() == "FeⅣ")
                                    {
                                        texture = "FeⅣ";
                                        materialTypeName = "铬钼钢";
                                    }
                                    else
                                    {
                                        texture = arr[1];
                                        materialTypeName = "其它";
                                    }
                                }
                                else if (weldMethod.Contains("SMAW"))
                                {
                                    if (arr[1].Trim() == "FeI" || arr[1].Trim() == "FeⅠ")
                                    {
                                        texture = "FeⅠ";
                                        materialTypeName = "碳钢";
                                    }
                                    else if (arr[1].Trim() == "FeII" || arr[1].Trim() == "FeⅡ")
                                    {
                                        texture = "FeⅡ,FeⅠ";
                                        materialTypeName = "不锈钢,碳钢";
                                    }
                                    else if (arr[1].Trim() == "FeIII" || arr[1].Trim() == "FeⅢ")
                                    {
                                        texture = "FeⅢ,FeⅡ,FeⅠ";
                                        materialTypeName = "合金钢,不锈钢,碳钢";
                                    }
                                    else if (arr[1].Trim() == "FeIV" || arr[1].Trim() == "FeⅣ")
                                    {
                                        texture = "FeⅣ";
                                        materialTypeName = "铬钼钢";
                                    }
                                    else
                                    {
                                        texture = arr[1].Trim();
                                        materialTypeName = "其它";
                                    }
                                }
                                else //火焰切割
                                {
                                    texture = arr[1].Trim();
                                    materialTypeName = "其它";
                                }
                            }
                        }
                        if (arr.Count() > 2)
                        {
                            if (arr[2].Contains("6G"))
                            {
                                weldLocation = "ALL";
                            }
                            else if (arr[2].Contains("2G"))
                            {
                                weldLocation = "1G,2G";
                            }
                            else if (arr[2].Contains("3G"))
                            {
                                weldLocation = "1G,2G,3G";
                            }
                            else if (arr[2].Contains("4G"))
                            {
                                weldLocation = "1G,3G,4G";
                            }
                            else if (arr[2].Contains("5G"))
                            {
                                weldLocation = "1G,2G,3G,5G";
                            }
                            else if (arr[2].Contains("6FG"))
                            {
                                weldLocation = "ALL";
                            }
                            else if (arr[2].Contains("5FG"))
                            {
                                weldLocation = "2FG,5FG";
                            }
                            else if (arr[2].Contains("4FG"))
                            {
                                weldLocation = "2FG,4FG";
                            }
                            else
                            {
                                weldLocation = arr[2];
                            }
                            if (arr[2].Contains("FG"))
                            {
                                weldType = "2,3";
                            }
                            else
                            {
                                weldType = "1,2";
                            }
                        }
                        if (arr.Count() > 3)
                        {
                            string[] arrMaterial = arr[3].Split('/');
                            if (arrMaterial.Count() == 2)
                            {
                                double d = 0, d2 = 0;
                                if (double.TryParse(arrMaterial[0], out d))
                                {
                                    decimal thickness = Convert.ToDecimal(d);
                                    if (thickness < 12)
                                    {
                                        maxThickness = thickness * 2;
                                    }
                                    else
                                    {
                                        maxThickness = 0;
                                    }
                                }
                                if (double.TryParse(arrMaterial[1], out d2))
                                {
                                    decimal thickness = Convert.ToDecimal(d2);
                                    if (thickness < 25)
                                    {
                                        minSize = thickness;
                                    }
                                    else if (thickness >= 25 && thickness < 76)
                                    {
                                        minSize = 25;
                                    }
                                    else
                                    {
                                        minSize = 76;
                                    }
                                }
                            }
                            else if (arrMaterial.Count() == 1)
                            {
                                maxThickness = 0;
                                minSize = 76;
                            }

                        }
                        Model.HJGL_BS_WelderQualifiedProject newProject = new Model.HJGL_BS_WelderQualifiedProject
                        {
                            WelderQualifiedProjectId = q.WelderQualifiedProjectId,
                            WED_ID = q.WED_ID,
                            QualifiedProjectCode = q.QualifiedProjectCode,
                            LimitDate = q.LimitDate,
                            WeldingMethodId = weldMethod,
                            MaterialType = texture,
                            WeldType = weldType,
                            WeldingLocationId = weldLocation,
                            ThicknessMax = maxThickness,
                            SizesMin = minSize,
                            MaterialTypeName = materialTypeName
                        };
                        BLL.HJGL_WelderQualifiedProjectService.UpdateWelderQualifiedProject(newProject);
                    }
                }
                // Unlike the per-welder path, the grid is not reloaded here; the user sees the new
                // values on the next bind.
                Alert.ShowInTop("资质分析完成!", MessageBoxIcon.Success);
            }
            else
            {
                Alert.ShowInTop("只有管理员有权限!", MessageBoxIcon.Warning);
            }
        }
        #region 打印
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // A print type must be chosen first, then a tree node; each missing choice gets its
            // own warning.
            if (this.drpType.SelectedValue != "null")
            {
                if (!string.IsNullOrEmpty(this.tvControlItem.SelectedNodeID))
                {
                    // Type "1" prints with WelderCardPrint1, and any other selected type falls
                    // through to WelderCardPrint2.
                    if (this.drpType.SelectedValue == "1")
                    {
                        // The print page opens in Window2, which has no close handler here, so
                        // closing it does not reload the grid.
                        PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("WelderCardPrint1.aspx?WED_ID={0}", this.tvControlItem.SelectedNodeID, "编辑 - ")));
                    }
                    else
                    {
                        PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("WelderCardPrint2.aspx?WED_ID={0}", this.tvControlItem.SelectedNodeID, "编辑 - ")));
                    }
                }
                else
                {
                    ShowNotify("请选择焊工！", MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {
                ShowNotify("请选择打印类型！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion
    }
}
