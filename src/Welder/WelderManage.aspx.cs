/*
 * Backs a page that lists welders by unit. A left tree holds one node for each unit that has at
 * least one welder flagged IsOAM and matching the unit, code and name boxes. Clicking a node fills
 * Grid1 through a parameterized SQL query for that unit. Toolbar and context-menu handlers open
 * the shared pop-up Window1 for add, edit, import and print, and closing it rebinds the grid. Two
 * sync handlers copy welder and qualification rows from OAM_User and OAM_UesrQualified into
 * HJGL_BS_Welder and HJGL_BS_WelderQualifiedProject, either for all unsynced rows or for the
 * selected welder only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;
using System.Data;
using Model;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

namespace FineUIPro.Web.Welder
{
    public partial class WelderManage : PageBase
    {
        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on first load only. InitTreeMenu clears and re-adds every node, so calling it
            // on each postback would rebuild the tree under the user's selection.
            if (!IsPostBack)
            {
                // Makes the page-size drop-down show the grid's configured page size before the
                // user picks one.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // The grid is not bound here. It fills once a unit node is clicked, a filter box
                // changes or the pop-up closes.
                this.InitTreeMenu();
            }
        }
        #endregion

        #region 绑定树
        /// <summary>
        /// 加载树控件
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first keeps the refresh from Tree_TextChanged from stacking duplicate
            // nodes.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "单位列表";
            // The root's id "0" is not a unit id. Only the unit children below set
            // EnableClickEvent, and those clicks drive BindGrid.
            rootNode.NodeID = "0";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            // The inner join drops welders whose WED_Unit matches no Base_Unit row, and IsOAM
            // limits the tree to synced welders. The query stays lazy, so the filters below fold
            // into one SQL statement.
            var source = from x in Funs.DB.HJGL_BS_Welder
                         join y in Funs.DB.Base_Unit
                         on x.WED_Unit equals y.UnitId
                         where x.IsOAM == true
                         select new { x.WED_Unit, x.WED_ID, x.WED_Name, x.WED_Code, y.UnitName, y.UnitCode };
            // Emptiness is tested on the raw text but Contains uses the trimmed text. A box
            // holding only spaces passes the test and then matches every unit through
            // Contains("").
            if (!string.IsNullOrEmpty(this.txtUnitName.Text))
            {
                source = source.Where(x => x.UnitName.Contains(this.txtUnitName.Text.Trim()));
            }
            // The code and name filters decide which units appear. A unit stays only if at least
            // one of its welders matches, so searching a name hides units with no such welder.
            if (!string.IsNullOrEmpty(this.txtWelderCodeS.Text.Trim()))
            {
                source = source.Where(x => x.WED_Code.Contains(this.txtWelderCodeS.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtWelderNameS.Text.Trim()))
            {
                source = source.Where(x => x.WED_Name.Contains(this.txtWelderNameS.Text.Trim()));
            }
            // Distinct collapses a unit's many welders into one entry, ordered by UnitCode. For
            // example, three welders in unit A and two in unit B give two nodes.
            var units = source.Select(y => new { y.WED_Unit, y.UnitCode, y.UnitName }).Distinct().OrderBy(x => x.UnitCode);
            // Count issues its own query. When nothing matches, the root is left with no children.
            if (units.Count() > 0)
            {
                foreach (var item in units)
                {
                    TreeNode newNode = new TreeNode();
                    // The unit id becomes the node id, which BindGrid reads back through
                    // SelectedNodeID as @unitId.
                    newNode.NodeID = item.WED_Unit;
                    newNode.Text = item.UnitName;
                    // The tooltip reads as name followed by the code in 【】 brackets.
                    newNode.ToolTip = item.UnitName + "【" + item.UnitCode + "】";
                    newNode.EnableClickEvent = true;
                    rootNode.Nodes.Add(newNode);
                }
            }
        }

        #endregion

        #region 树选择
        /// <summary>
        /// 树选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            // BindGrid reads the chosen unit from tvControlItem.SelectedNodeID, not from the event
            // arguments.
            BindGrid();
        }
        #endregion   

        #region 绑定Grid
        /// <summary>
        /// 绑定Grid
        /// </summary>
        private void BindGrid()
        {
            // The left joins keep welders that lack a unit or team group. WED_Sex '2' shows as 女
            // (female) and any other value as 男 (male). WED_IfOnGuard 1 shows as 是 (yes) and
            // anything else as 否 (no). Unlike the tree query, this one has no IsOAM condition.
            string strSql = @"SELECT Welder.WED_ID,Welder.WED_Code,Welder.WED_Name,Welder.WED_Unit,(Unit.UnitCode+'-'+Unit.UnitName) as UnitName,"
                    + @"Welder.EDU_ID,Education.TeamGroupName,(CASE WHEN Welder.WED_Sex = '2' THEN '女' ELSE '男' END) AS WED_Sex, "
                    + @"Welder.RecordDate,Welder.MaxWeldingWire,Welder.MaxHanTiao, "
                    + @"Welder.WED_Birthday,Welder.WED_WorkCode,Welder.WED_Class,(CASE WHEN Welder.WED_IfOnGuard = 1 THEN '是' ELSE '否' END) AS WED_IfOnGuard,Welder.WED_Remark "
                    + @" FROM HJGL_BS_Welder AS Welder "
                    + @" LEFT JOIN Base_Unit AS Unit ON Welder.WED_Unit = Unit.UnitId"
                    + @" LEFT JOIN Base_TeamGroup AS Education ON Welder.EDU_ID = Education.TeamGroupId"
                    + @" where Welder.WED_Unit=@unitId";
            // Each optional filter appends one AND clause plus its own parameter, so the typed
            // text is sent as a value and never spliced into the SQL string.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Clicking the root passes "0" here like any unit id.
            listStr.Add(new SqlParameter("@unitId", this.tvControlItem.SelectedNodeID));

            // The wildcard wraps both sides, so typing "12" becomes "%12%" and matches a code such
            // as "A120".
            if (!string.IsNullOrEmpty(this.txtWelderNameS.Text.Trim()))
            {
                strSql += " AND Welder.WED_Name LIKE @WED_Name";
                listStr.Add(new SqlParameter("@WED_Name", "%" + this.txtWelderNameS.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWelderCodeS.Text.Trim()))
            {
                strSql += " AND Welder.WED_Code LIKE @WED_Code";
                listStr.Add(new SqlParameter("@WED_Code", "%" + this.txtWelderCodeS.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWorkCodeS.Text.Trim()))
            {
                strSql += " AND Welder.WED_WorkCode LIKE @WED_WorkCode";
                listStr.Add(new SqlParameter("@WED_WorkCode", "%" + this.txtWorkCodeS.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtClassS.Text.Trim()))
            {
                strSql += " AND Welder.WED_Class LIKE @WED_Class";
                listStr.Add(new SqlParameter("@WED_Class", "%" + this.txtClassS.Text.Trim() + "%"));
            }
            // The parameter order does not matter because each parameter is matched by name.
            SqlParameter[] parameter = listStr.ToArray();
            // Every matching row is loaded into memory. Column filtering and paging happen on this
            // DataTable afterwards.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The total is taken from the query result before the grid's column filters narrow the
            // table.
            Grid1.RecordCount = tb.Rows.Count;
            // Applies the grid's header filters (Grid1.FilteredData) to the in-memory table.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // PageBase's GetPagedDataTable receives the grid and the filtered table, and only its
            // result is bound.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        #endregion

        #region 双击事件
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Checks the selection before the permission, the reverse of the edit menu's order.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            // Uses the same 修改 (modify) permission as the edit menu, so both routes into the save
            // page are guarded alike.
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A9CF951C-085F-469A-A969-F9086D69AFB8", "修改"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }

            // Only {0} is filled, giving ../common/WelderManage/WelderSave.aspx?WED_ID= followed
            // by the selected row's id.
            string url = string.Format("../common/WelderManage/WelderSave.aspx?WED_ID={0}", Grid1.SelectedRowID, "维护 - ");
            // When Window1 closes, Window1_Close rebinds the grid, so edits made in the pop-up
            // show up.
            PageContext.RegisterStartupScript(Window1.GetShowReference(url));
        }

        #endregion

        #region 同步
        /// <summary>
        /// Bulk sync in two passes: first welders, then qualifications. The qualification loop
        /// looks up each welder by code in its own query, so it runs after the welder loop has
        /// written its rows.
        /// </summary>
        protected void btnSync_Click(object sender, EventArgs e)
        {

            // Requires the 同步 (sync) permission for the current project and user.
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A9CF951C-085F-469A-A969-F9086D69AFB8", "同步"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }

            // Takes only welders never marked synced (IsSync null or false) that have a code,
            // because MID_Code is the key matched against WED_Code.
            var welders = Funs.DB.OAM_User.Where(x => (x.IsSync == null || x.IsSync == false) && x.MID_Code != null
                 && x.MID_Code != string.Empty);

            // No code filter here. Rows whose code matches no welder are skipped inside the loop.
            var qualifieds = Funs.DB.OAM_UesrQualified.Where(x => x.IsSync == null || x.IsSync == false);

            // Qualification counts are kept separately for single codes and split codes, then
            // summed for the message.
            int insertCount = 0;
            int updateCount = 0;
            int insertQCount = 0;
            int updateQCount = 0;
            int insertCountQ = 0;
            int updateCountQ = 0;
            foreach (var welder in welders)
            {
                // Matches on code, not id. The query is lazy, so Count and each First run it
                // again.
                var current = Funs.DB.HJGL_BS_Welder.Where(x => x.WED_Code == welder.MID_Code);

                var unit = Base_UnitService.GetUnit(welder.MID_Unit);
                // If the source unit is unknown, the row is neither written nor marked synced, so
                // it is picked up again on the next run.
                if (unit != null)
                {
                    Model.HJGL_BS_Welder newItem = new Model.HJGL_BS_Welder();
                    newItem.WED_Code = welder.MID_Code;
                    newItem.WED_Name = welder.MID_Name;
                    newItem.WED_Unit = welder.MID_Unit;
                    newItem.WED_Sex = welder.MID_Sex;
                    newItem.IdentityCard = welder.MID_IdentityCard;
                    newItem.WED_WorkCode = welder.MID_WordCode;
                    newItem.WED_IfOnGuard = welder.MID_IfOnGuard;
                    newItem.WED_Remark = welder.MID_Remark;
                    newItem.MaxHanTiao = welder.MID_HanTiao;
                    newItem.MaxWeldingWire = welder.MID_WeldingWire;
                    // Setting IsOAM makes the welder eligible for the unit tree.
                    newItem.IsOAM = true;
                    // An existing code reuses that row's WED_ID so the update hits it. A new
                    // welder goes to AddBSWelder without a WED_ID set here.
                    if (current.Count() > 0)
                    {
                        updateCount++;
                        newItem.WED_ID = current.First().WED_ID;
                        HJGL_PersonManageService.UpdateBSWelder(newItem);
                    }
                    else
                    {
                        insertCount++;
                        HJGL_PersonManageService.AddBSWelder(newItem);
                    }

                    // The source row is marked through its identity card, not its code, after
                    // either an insert or an update.
                    string identityCard = welder.MID_IdentityCard;
                    bool isSync = true;
                    HJGL_WelderQualifiedProjectService.UpdateOAWelder(identityCard, isSync);
                }
            }
            foreach (var qualified in qualifieds)
            {
                // A qualification whose welder code is not found writes nothing and is not marked,
                // so it is retried on the next run.
                var current = Funs.DB.HJGL_BS_Welder.Where(x => x.WED_Code == qualified.MIDWelder_Code);

                if (current.Count() > 0)
                {
                    // A row with an empty qualification code is skipped and stays unsynced.
                    if (!string.IsNullOrEmpty(qualified.MIDWelder_QualifiedProjectCode))
                    {
                        // Codes joined by a half-width '+' or a full-width '＋' become separate
                        // qualification rows. For example, "A+B" is checked as "A" and "B". If
                        // both signs are present, the full-width split runs second and its result
                        // is used.
                        if (qualified.MIDWelder_QualifiedProjectCode.Contains("+") || qualified.MIDWelder_QualifiedProjectCode.Contains("＋"))
                        {
                            string[] qualifiedCodes = null;
                            if (qualified.MIDWelder_QualifiedProjectCode.Contains("+"))
                            {
                                qualifiedCodes = qualified.MIDWelder_QualifiedProjectCode.Split('+');
                            }
                            if (qualified.MIDWelder_QualifiedProjectCode.Contains("＋"))
                            {
                                qualifiedCodes = qualified.MIDWelder_QualifiedProjectCode.Split('＋');
                            }
                            foreach (var qualifiedCode in qualifiedCodes)
                            {
                                // A record counts as existing when welder, code and the date part
                                // of the limit date all match. The same code with a different
                                // limit date is inserted as a new row.
                                var currentQ = Funs.DB.HJGL_BS_WelderQualifiedProject.Where(x =>
                                    x.WED_ID == current.First().WED_ID
                                    && x.QualifiedProjectCode == qualifiedCode
                                    && x.LimitDate.Value.Date == qualified.MIDWelder_LimitDate.Value.Date);
                                if (currentQ.Count() == 0)
                                {
                                    insertCountQ++;
                                    Model.HJGL_BS_WelderQualifiedProject newQItem = new Model.HJGL_BS_WelderQualifiedProject();
                                    // The primary key comes from SQLHelper.GetNewID for this
                                    // entity type.
                                    newQItem.WelderQualifiedProjectId = SQLHelper.GetNewID(typeof(Model.HJGL_BS_WelderQualifiedProject));
                                    newQItem.WED_ID = current.First().WED_ID;
                                    newQItem.QualifiedProjectCode = qualifiedCode;
                                    newQItem.LimitDate = qualified.MIDWelder_LimitDate;
                                    newQItem.IsSteelStru = qualified.MIDWelder_sfxgjgbl;
                                    newQItem.IsDemoteUse = qualified.MIDWelder_jjsybl;
                                    newQItem.DemoteUseSteelType = qualified.MIDWelder_jjsy;
                                    HJGL_WelderQualifiedProjectService.AddWelderQualifiedProject(newQItem);
                                }
                                else
                                {
                                    updateCountQ++;
                                    // For an existing record, only the limit date and the three
                                    // flags sfxgjgbl, jjsybl and jjsy are passed on.
                                    string Id = currentQ.First().WelderQualifiedProjectId;
                                    DateTime? LimitDate = qualified.MIDWelder_LimitDate;
                                    HJGL_WelderQualifiedProjectService.UpdateWelderQualifiedLimitDate(Id, LimitDate, qualified.MIDWelder_sfxgjgbl, qualified.MIDWelder_jjsybl, qualified.MIDWelder_jjsy);
                                }
                            }
                        }
                        else
                        {
                            var currentQ = Funs.DB.HJGL_BS_WelderQualifiedProject.Where(x =>
                                               x.WED_ID == current.First().WED_ID
                                               && x.QualifiedProjectCode == qualified.MIDWelder_QualifiedProjectCode
                                               && x.LimitDate.Value.Date == qualified.MIDWelder_LimitDate.Value.Date);
                            if (currentQ.Count() == 0)
                            {
                                insertQCount++;
                                Model.HJGL_BS_WelderQualifiedProject newQItem = new Model.HJGL_BS_WelderQualifiedProject();
                                newQItem.WelderQualifiedProjectId = SQLHelper.GetNewID(typeof(Model.HJGL_BS_WelderQualifiedProject));
                                newQItem.WED_ID = current.First().WED_ID;
                                newQItem.QualifiedProjectCode = qualified.MIDWelder_QualifiedProjectCode;
                                newQItem.LimitDate = qualified.MIDWelder_LimitDate;
                                newQItem.IsSteelStru = qualified.MIDWelder_sfxgjgbl;
                                newQItem.IsDemoteUse = qualified.MIDWelder_jjsybl;
                                newQItem.DemoteUseSteelType = qualified.MIDWelder_jjsy;
                                HJGL_WelderQualifiedProjectService.AddWelderQualifiedProject(newQItem);
                            }
                            else
                            {
                                updateQCount++;
                                string Id = currentQ.First().WelderQualifiedProjectId;
                                DateTime? LimitDate = qualified.MIDWelder_LimitDate;
                                HJGL_WelderQualifiedProjectService.UpdateWelderQualifiedLimitDate(Id, LimitDate, qualified.MIDWelder_sfxgjgbl, qualified.MIDWelder_jjsybl, qualified.MIDWelder_jjsy);
                            }
                        }
                        // The source row is marked once, by its MID ID, even when it was split
                        // into several codes.
                        long Id1 = qualified.MIDWelder_ID;
                        bool isSync1 = true;
                        HJGL_WelderQualifiedProjectService.UpdateOAWelderQue(Id1, isSync1);
                    }
                }
            }

            // Adds the single-code and split-code totals together. For example, 2 single inserts
            // plus 3 split inserts show as 插入焊工合格项5条.
            int countQ = insertQCount + insertCountQ;
            int countQ1 = updateQCount + updateCountQ;
            // Writes one log entry per run, whatever the counts.
            BLL.Sys_LogService.AddLog(Const.System_6, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "同步焊工及其合格项目信息");
            ShowNotify("插入焊工记录" + insertCount.ToString() + "条，更新焊工记录" + updateCount.ToString() + "条，插入焊工合格项" + countQ.ToString() + "条,更新焊工合格项" + countQ1.ToString() + "条", MessageBoxIcon.Success);

        }

        /// <summary>
        /// Re-syncs the selected welder only. It pulls that code's OAM rows whatever their IsSync
        /// value and does not mark them synced. It checks no permission and writes no log.
        /// </summary>
        protected void btnMenuSync_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
            }
            else
            {
                string wederId = this.Grid1.SelectedRowID;
                // If the selected id is not found, the code stays empty and the lookups below use
                // that empty value.
                string wederCode = string.Empty;
                var wederCodes = from x in Funs.DB.HJGL_BS_Welder where x.WED_ID == wederId select x;
                if (wederCodes.Count() > 0)
                {
                    wederCode = wederCodes.First().WED_Code;
                }
                // Only the first matching OAM_User row is used. Each welders.First() below reruns
                // the query.
                var welders = Funs.DB.OAM_User.Where(x => x.MID_Code == wederCode);
                if (welders.Count() > 0)
                {
                    var unit = Base_UnitService.GetUnit(welders.First().MID_Unit);
                    if (unit != null)
                    {
                        Model.HJGL_BS_Welder newItem = new Model.HJGL_BS_Welder();
                        // Keeps the selected WED_ID, so this path only updates and never inserts a
                        // welder.
                        newItem.WED_ID = wederId;
                        newItem.WED_Code = welders.First().MID_Code;
                        newItem.WED_Name = welders.First().MID_Name;
                        newItem.WED_Unit = welders.First().MID_Unit;
                        newItem.WED_Sex = welders.First().MID_Sex;
                        newItem.IdentityCard = welders.First().MID_IdentityCard;
                        newItem.WED_WorkCode = welders.First().MID_WordCode;
                        newItem.WED_IfOnGuard = welders.First().MID_IfOnGuard;
                        newItem.WED_Remark = welders.First().MID_Remark;
                        newItem.MaxHanTiao = welders.First().MID_HanTiao;
                        newItem.MaxWeldingWire = welders.First().MID_WeldingWire;
                        newItem.IsOAM = true;
                        HJGL_PersonManageService.UpdateBSWelder(newItem);
                    }
                }

                // Takes every qualification row for the code, synced or not.
                var qualifieds = Funs.DB.OAM_UesrQualified.Where(x => x.MIDWelder_Code == wederCode);
                if (qualifieds.Count() > 0)
                {
                    foreach (var qualified in qualifieds)
                    {
                        if (string.IsNullOrEmpty(qualified.MIDWelder_QualifiedProjectCode))
                        {
                            continue;
                        }
                        if (qualified.MIDWelder_QualifiedProjectCode.Contains("+") || qualified.MIDWelder_QualifiedProjectCode.Contains("＋"))
                        {
                            string[] qualifiedCodes = null;
                            if (qualified.MIDWelder_QualifiedProjectCode.Contains("+"))
                            {
                                qualifiedCodes = qualified.MIDWelder_QualifiedProjectCode.Split('+');
                            }
                            if (qualified.MIDWelder_QualifiedProjectCode.Contains("＋"))
                            {
                                qualifiedCodes = qualified.MIDWelder_QualifiedProjectCode.Split('＋');
                            }
                            foreach (var qualifiedCode in qualifiedCodes)
                            {
                                // Uses the same existing-record rule as the bulk sync (code plus
                                // limit date), keyed by the selected wederId instead of a lookup.
                                var currentQ = Funs.DB.HJGL_BS_WelderQualifiedProject.Where(x => x.WED_ID == wederId
                                   && x.QualifiedProjectCode == qualifiedCode
                                   && x.LimitDate.Value.Date == qualified.MIDWelder_LimitDate.Value.Date);
                                if (currentQ.Count() == 0)
                                {
                                    Model.HJGL_BS_WelderQualifiedProject newItem = new Model.HJGL_BS_WelderQualifiedProject();
                                    newItem.WelderQualifiedProjectId = SQLHelper.GetNewID(typeof(Model.HJGL_BS_WelderQualifiedProject));
                                    newItem.WED_ID = wederId;
                                    newItem.QualifiedProjectCode = qualifiedCode;
                                    newItem.LimitDate = qualified.MIDWelder_LimitDate;
                                    newItem.IsSteelStru = qualified.MIDWelder_sfxgjgbl;
                                    newItem.DemoteUseSteelType = qualified.MIDWelder_jjsy;
                                    newItem.IsDemoteUse = qualified.MIDWelder_jjsybl;
                                    HJGL_WelderQualifiedProjectService.AddWelderQualifiedProject(newItem);
                                }
                                else
                                {
                                    string Id = currentQ.First().WelderQualifiedProjectId;
                                    DateTime? LimitDate = qualified.MIDWelder_LimitDate;
                                    HJGL_WelderQualifiedProjectService.UpdateWelderQualifiedLimitDate(Id, LimitDate, qualified.MIDWelder_sfxgjgbl, qualified.MIDWelder_jjsybl, qualified.MIDWelder_jjsy);
                                }
                            }
                        }
                        else
                        {
                            var currentQ = Funs.DB.HJGL_BS_WelderQualifiedProject.Where(x => x.WED_ID == wederId
                                && x.QualifiedProjectCode == qualified.MIDWelder_QualifiedProjectCode
                                && x.LimitDate.Value.Date == qualified.MIDWelder_LimitDate.Value.Date);
                            if (currentQ.Count() == 0)
                            {
                                Model.HJGL_BS_WelderQualifiedProject newItem = new Model.HJGL_BS_WelderQualifiedProject();
                                newItem.WelderQualifiedProjectId = SQLHelper.GetNewID(typeof(Model.HJGL_BS_WelderQualifiedProject));
                                newItem.WED_ID = wederId;
                                newItem.QualifiedProjectCode = qualified.MIDWelder_QualifiedProjectCode;
                                newItem.LimitDate = qualified.MIDWelder_LimitDate;
                                newItem.IsSteelStru = qualified.MIDWelder_sfxgjgbl;
                                newItem.DemoteUseSteelType = qualified.MIDWelder_jjsy;
                                newItem.IsDemoteUse = qualified.MIDWelder_jjsybl;
                                HJGL_WelderQualifiedProjectService.AddWelderQualifiedProject(newItem);
                            }
                            else
                            {
                                string Id = currentQ.First().WelderQualifiedProjectId;
                                DateTime? LimitDate = qualified.MIDWelder_LimitDate;
                                HJGL_WelderQualifiedProjectService.UpdateWelderQualifiedLimitDate(Id, LimitDate, qualified.MIDWelder_sfxgjgbl, qualified.MIDWelder_jjsybl, qualified.MIDWelder_jjsy);
                            }
                        }
                    }
                }
                // The success notice appears even when nothing matched, and it gives no counts.
                ShowNotify("同步成功！", MessageBoxIcon.Success);
            }

        }
        #endregion       
        
        #region 添加
        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Requires the 增加 (add) permission.
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A9CF951C-085F-469A-A969-F9086D69AFB8", "增加"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }

            // The empty id leaves the URL ending in "WED_ID=", which opens the save page with no
            // welder loaded.
            string url = string.Format("../common/WelderManage/WelderSave.aspx?WED_ID={0}", "", "新增 - ");
            PageContext.RegisterStartupScript(Window1.GetShowReference(url));
        }
        #endregion

        #region 编辑
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // The permission is checked before the selection here.
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A9CF951C-085F-469A-A969-F9086D69AFB8", "修改"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }

            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            string url = string.Format("../common/WelderManage/WelderSave.aspx?WED_ID={0}", Grid1.SelectedRowID, "维护 - ");
            PageContext.RegisterStartupScript(Window1.GetShowReference(url));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除数据
        /// </summary>      
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Requires the 删除 (delete) permission.
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A9CF951C-085F-469A-A969-F9086D69AFB8", "删除"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }

            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            // With one row selected, judgementDelete shows its own alert. With several selected,
            // per-row alerts are suppressed and one summary alert follows the loop.
            bool isShow = true;
            bool isDeleted = false;
            bool isFailed = false;
            if (this.Grid1.SelectedRowIndexArray.Length > 1)
            {
                isShow = false;
            }
            foreach (int rowIndex in Grid1.SelectedRowIndexArray)
            {
                // The welder id is read from the row's first data key.
                string id = Grid1.DataKeys[rowIndex][0].ToString();
                if (judgementDelete(id, isShow))
                {
                    // Qualification rows are removed before the welder, so none are left pointing
                    // at a deleted WED_ID.
                    HJGL_WelderQualifiedProjectService.DeleteWelderQualifiedProjectByWED_ID(id);
                    HJGL_PersonManageService.DeleteBSWelder(id);
                    // One log entry is written per deleted welder.
                    BLL.Sys_LogService.AddLog(Const.System_6, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊工信息");
                    isDeleted = true;
                }
                else
                {
                    isFailed = true;
                }
            }

            // Outcomes can mix. For example, with three rows selected and two deletable, both the
            // success notice and the error alert appear.
            if (isDeleted)
            {
                ShowNotify("删除成功！", MessageBoxIcon.Success);
            }
            if (isFailed && !isShow)
            {
                Alert.ShowInTop("焊口中已使用了该人员，不能删除！", MessageBoxIcon.Error);
            }
            // Rebinds so deleted rows disappear. The tree is not rebuilt.
            BindGrid();
        }

        /// <summary>
        /// 判定是否可以删除
        /// </summary>
        /// <param name="welderId"></param>
        /// <param name="isShow">是否页面提示</param>
        private bool judgementDelete(string welderId, bool isShow)
        {
            string strMessage = string.Empty;

            // Deletion is refused if any weld joint uses the welder as either the cell welder or
            // the floor welder (count above zero).
            if (HJGL_PW_JointInfoService.GetJointInfoByCellWelder(welderId) > 0 || HJGL_PW_JointInfoService.GetJointInfoByFloorWelder(welderId) > 0)
            {
                strMessage = "焊口中已使用了该人员，不能删除！";
            }
            if (string.IsNullOrEmpty(strMessage))
            {
                return true;
            }

            // The message is shown only in single-row mode. In multi-row mode the caller reports
            // one combined error.
            if (isShow)
            {
                Alert.ShowInTop(strMessage, MessageBoxIcon.Error);
            }
            return false;
        }
        #endregion

        #region 打印
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Print has no permission check and does nothing when the login project is not found.
            var project = BLL.Base_ProjectService.GetProjectByProjectId(this.CurrUser.LoginProjectId);
            if (project != null)
            {
                string projectName = project.ProjectName;
                if (!string.IsNullOrEmpty(projectName))
                {
                    // Slashes become commas before the name is escaped with JScript escape for the
                    // query string. For example, "A/B" is sent escaped as "A,B".
                    projectName = Microsoft.JScript.GlobalObject.escape(projectName.Replace("/", ","));
                }
                // Opens report "7", with the login project id as replaceParameter and the escaped
                // name as varValue. The fourth argument has no placeholder, and projectId is the
                // literal 0.
                PageContext.RegisterStartupScript(Window1.GetShowReference(string.Format("../common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId={0}&replaceParameter={1}&varValue={2}&projectId=0",
                   "7", this.CurrUser.LoginProjectId, projectName, "打印 - ")));
            }
        }
        #endregion

        #region 导入
        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnIn_Click(object sender, EventArgs e)
        {
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "A9CF951C-085F-469A-A969-F9086D69AFB8", "导入"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }

            // The format has no placeholder, so the URL is fixed.
            string url = string.Format("../common/WelderManage/WelderIn.aspx", "导入 - ");
            PageContext.RegisterStartupScript(Window1.GetShowReference(url));
        }
        #endregion

        #region 关闭弹出窗体
        /// <summary>
        /// 关闭弹出窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinds only the grid. A welder saved under a unit not yet in the tree shows up
            // there after a filter change rebuilds it.
            this.BindGrid();
        }
        #endregion

        #region 刷新
        /// <summary>
        /// Tree filters change which units exist, so the tree is rebuilt before the grid is
        /// rebound.
        /// </summary>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
            this.BindGrid();
        }

        /// <summary>
        /// Grid-only filters (work code, class) leave the tree as it is.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void drpUnitS_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index must be set before BindGrid, which pages from Grid1's current state.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Applies the chosen page size, then rebinds so the new page size takes effect.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on the grid before rebinding, so they take
            // effect in the rebuilt page.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion
    }
}
