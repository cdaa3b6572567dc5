/*
 * Lets the user pick heat-treatment joints of one project that still lack trust items for their
 * required treatment types, and passes their ids back to the window that opened the page. On first
 * load, Page_Load splits a three-part request parameter into view-state properties and builds a
 * tree with the project node. A node click or a filter change calls BindGrid, which gets candidate
 * rows from GetHotProessTrustFind, narrows them by weld-report state and joint number, then
 * filters, sorts and pages them into Grid1. btnAccept_Click appends the selected rows' HotIds to
 * the incoming "hotids" value and writes the result back to the parent window. The Convert*
 * helpers format per-row text for the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
namespace FineUIPro.Web.YLRQ.HotProessManage
{
    public partial class HotProessTrustItemEdit : PageBase
    {
        /// <summary>
        /// The four properties are kept in ViewState so the values read on first load survive later
        /// postbacks; Page_Load sets them only when IsPostBack is false.
        /// </summary>
        public string ProjectId
        {
            get
            {
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }
        public string UnitId
        {
            get
            {
                return (string)ViewState["UnitId"];
            }
            set
            {
                ViewState["UnitId"] = value;
            }
        }
        public string HotProessTrustId
        {
            get
            {
                return (string)ViewState["HotProessTrustId"];
            }
            set
            {
                ViewState["HotProessTrustId"] = value;
            }
        }
        /// <summary>
        /// Starts empty on first load and is appended after the collected ids in the value written
        /// back by btnAccept_Click.
        /// </summary>
        public string ItemsString
        {
            get
            {
                return (string)ViewState["ItemsString"];
            }
            set
            {
                ViewState["ItemsString"] = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ItemsString = string.Empty;
                string strListKey = Request.Params["strList"];
                // The parameter is expected as "unitId|trustId|projectId", for example "U1|T1|P1"
                // gives UnitId "U1", HotProessTrustId "T1" and ProjectId "P1"; any other part
                // count leaves the properties null and builds no tree.
                List<string> strList = Funs.GetStrListByStr(strListKey, '|');
                if (strList.Count() == 3)
                {
                    this.UnitId = strList[0];
                    this.HotProessTrustId = strList[1];
                    this.ProjectId = strList[2];
                    this.InitTreeMenu();
                }
            }
        }
        /// <summary>
        /// Rebuilds the tree as a fixed root with NodeID "0", plus one child keyed by ProjectId,
        /// added only when the project has joints whose HeatTreatmentType is not null.
        /// </summary>
        private void InitTreeMenu()
        {
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "施工号";
            rootNode.NodeID = "0";
            rootNode.ToolTip = "绿色表示焊缝编号下有已焊接的焊口未委托热处理";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            // This query is not materialized, so each Count call in the loop below runs its own
            // database query.
            var hotProessTrustItems = Funs.DB.PV_CH_HotProessTrustItem.Select(x => x);
            // Must find the project whenever jotMs is non-empty, because its ProjectCode becomes
            // the child node text.
            var project = Funs.DB.Base_Project.FirstOrDefault(p => p.ProjectId == this.ProjectId);
            var jotMs = from x in Funs.DB.PV_View_HotWeldInformation
                        where x.ProjectId == this.ProjectId && x.HeatTreatmentType != null
                        select x;
            if (jotMs.Count() > 0)
            {
                TreeNode childNode = new TreeNode();
                childNode.NodeID = this.ProjectId;
                // isAll stays true only if every joint has a trust item for each of the codes 3, 4
                // and 5 that its type string lists; the first gap stops the scan. Example: type
                // "3|5" with only a type "3" item sets isAll to false, so the node turns green.
                bool isAll = true;
                foreach (var item in jotMs)
                {
                    // Only codes 3, 4 and 5 are checked here, so other codes in the type string
                    // never affect the node colour.
                    var heatType = item.HeatTreatmentType.Split('|');
                    if (heatType.Contains("3"))
                    {
                        if (hotProessTrustItems.Count(x => x.HotId == item.HotId && x.ProessTypes == "3") == 0)
                        {
                            isAll = false;
                            break;
                        }
                    }
                    if (heatType.Contains("4"))
                    {
                        if (hotProessTrustItems.Count(x => x.HotId == item.HotId && x.ProessTypes == "4") == 0)
                        {
                            isAll = false;
                            break;
                        }
                    }
                    if (heatType.Contains("5"))
                    {
                        if (hotProessTrustItems.Count(x => x.HotId == item.HotId && x.ProessTypes == "5") == 0)
                        {
                            isAll = false;
                            break;
                        }
                    }
                }
                if (isAll)
                {
                    childNode.Text = project.ProjectCode;
                }
                else
                {
                    // The green font is the marking that the root tooltip describes.
                    childNode.Text = "<font color='#009966'>" + project.ProjectCode + "</font>";
                }
                // The project node must raise click events so the node command handler can load
                // the grid.
                childNode.EnableClickEvent = true;
                rootNode.Nodes.Add(childNode);
            }
        }
        /// <summary>
        /// Rebuilds the tree first so the project colour reflects current trust items, then reloads
        /// the grid.
        /// </summary>
        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            this.InitTreeMenu();
            this.BindGrid();
        }
        /// <summary>
        /// Value "0" of rblIsWeld keeps rows without a DReportID and "1" keeps rows with one; any
        /// other value keeps all rows. DReportID is only filled when a weld report with a
        /// ReportDate was found.
        /// </summary>
        private void BindGrid()
        {
            List<Model.PV_View_CH_HotProessTrustItem> jotInfos = GetHotProessTrustFind(ProjectId, HotProessTrustId, this.tvControlItem.SelectedNodeID);
            if (this.rblIsWeld.SelectedValue == "0")
            {
                jotInfos = jotInfos.Where(x => x.DReportID == null).ToList();
            }
            if (this.rblIsWeld.SelectedValue == "1")
            {
                jotInfos = jotInfos.Where(x => x.DReportID != null).ToList();
            }
            if (this.txtJointNo.Text.Trim() != string.Empty)
            {
                // Plain substring match on the trimmed text, for example "12" matches "J12" and
                // "120".
                jotInfos = jotInfos.Where(x => x.JOT_JointNo.Contains(this.txtJointNo.Text.Trim())).ToList();
            }
            var table = this.LINQToDataTable(jotInfos);
            // RecordCount is taken before paging so the pager counts every matching row, not just
            // one page.
            Grid1.RecordCount = table.Rows.Count;
            //排序和过滤
            table = GetFilteredTable(Grid1.FilteredData, table);
            DataTable pagedTable = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = pagedTable;
            Grid1.DataBind();
        }
        /// <summary>
        /// 获取查询项-HotProessTrustItem
        /// </summary>
        /// <returns></returns>
        private static List<Model.PV_View_CH_HotProessTrustItem> GetHotProessTrustFind(string projectId, string trustId, string weldingId)
        {
            // Only joints of the project with IsHotProessTrust equal to 0 are candidates; the list
            // is loaded once and searched in memory below.
            var hots = (from x in Funs.DB.PV_View_HotWeldInformation where x.ProjectId == projectId && x.IsHotProessTrust == 0 select x).ToList();
            List<Model.PV_View_CH_HotProessTrustItem> list = new List<Model.PV_View_CH_HotProessTrustItem>();
            // Trust items for joints of this project; this stays a query and runs again for each
            // joint through the Where below.
            var hotProessTrustItems = from x in Funs.DB.PV_CH_HotProessTrustItem
                                      join z in Funs.DB.PV_View_HotWeldInformation
                                     on x.HotId equals z.HotId
                                      where z.ProjectId == projectId
                                      select x;
            var hotProessResults = from x in Funs.DB.PV_CH_HotProessResult
                                   join y in Funs.DB.PV_View_HotWeldInformation
                                   on x.HotId equals y.HotId
                                   select x;
            if (hots.Count() > 0)
            {
                foreach (var item in hots)
                {
                    var hotProessTrustItem = hotProessTrustItems.Where(x => x.HotId == item.HotId);
                    bool isCh = false;
                    // A joint with an empty HeatTreatmentType is never listed, and one with no
                    // trust items at all is always listed.
                    if (!string.IsNullOrEmpty(item.HeatTreatmentType))
                    {
                        if (hotProessTrustItem.Count() == 0)
                        {
                            isCh = true;
                        }
                        else
                        {
                            var jotTrustHeats = item.HeatTreatmentType.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            string s = string.Empty;
                            // Item types are joined with '|' and split again, so items "3" and "4"
                            // give "3|4|" and then ["3","4"], and one item holding "3|4" counts as
                            // both codes.
                            foreach (var item2 in hotProessTrustItem)
                            {
                                s += item2.ProessTypes + "|";
                            }
                            var trustTypes = s.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            // This compares which type codes are ordered. For example,
                            // HeatTreatmentType "3|4" needs both "3" and "4" among the existing
                            // items' ProessTypes. If any required code is missing, the joint is
                            // still listed. Once every required code is present, the joint is
                            // dropped.
                            if (jotTrustHeats.Any(x => !trustTypes.Contains(x)))
                            {
                                isCh = true;
                            }
                        }
                        if (isCh)
                        {
                            // Looks the joint up again in hots by HotId; this returns the current
                            // item unless HotIds repeat.
                            var jotInfo = hots.FirstOrDefault(x => x.HotId == item.HotId);
                            if (jotInfo != null)
                            {
                                // The weld report is matched on the joint's DReportID. Its date
                                // and id are copied only when ReportDate is set, which is what the
                                // rblIsWeld filter later tests.
                                var jot = Funs.DB.PV_BO_WeldReportMain.FirstOrDefault(x => x.DReportID == jotInfo.DReportID);
                                var jotTrustItem = new Model.PV_View_CH_HotProessTrustItem
                                {
                                    HotId = jotInfo.HotId,
                                    JOT_JointNo = jotInfo.JOT_JointNo,
                                    WeldingId = jotInfo.WeldingId,
                                    WeldingCode = jotInfo.WeldingCode,
                                };
                                if (jot != null && jot.ReportDate != null)
                                {
                                    jotTrustItem.ReportDate = jot.ReportDate;
                                    jotTrustItem.DReportID = jot.DReportID;
                                }
                                jotTrustItem.JointDesc = jotInfo.JointDesc;
                                jotTrustItem.STE_Code = jotInfo.STE_Code;
                                jotTrustItem.RepairFalg = jotInfo.RepairFalg;
                                jotTrustItem.RepairNum = jotInfo.RepairNum;
                                jotTrustItem.AgainId = jotInfo.AgainId;
                                jotTrustItem.TrustType = jotInfo.TrustType;
                                list.Add(jotTrustItem);
                            }
                        }
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Works out the row indices of the selected rows and then rebinds the grid for the clicked
        /// node.
        /// </summary>
        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            string[] hotProessTrustItemsId = Grid1.SelectedRowIDArray;
            int countRow = 0;
            int rowCount = 0;
            int[] rowList = new int[hotProessTrustItemsId.Count()];
            foreach (GridRow rowItem in Grid1.Rows)  //获取选中行的行号
            {
                if (hotProessTrustItemsId.Contains(rowItem.DataKeys[0]))
                {
                    rowList[countRow] = rowCount;
                    countRow++;
                }
                rowCount++;
            }
            var getRows = rowList.Distinct();
            this.BindGrid();
        }
        protected void btnAccept_Click(object sender, EventArgs e)
        {
            string hotids = "";
            string[] hotProessTrustItemsId = Grid1.SelectedRowIDArray;
            int countRow = 0;
            int rowCount = 0;
            // One slot for each selected id; each grid row whose first data key is among the
            // selected ids stores its row index in the next slot.
            int[] rowList = new int[hotProessTrustItemsId.Count()];
            foreach (GridRow rowItem in Grid1.Rows)  //获取选中行的行号
            {
                if (hotProessTrustItemsId.Contains(rowItem.DataKeys[0]))
                {
                    rowList[countRow] = rowCount;
                    countRow++;
                }
                rowCount++;
            }
            // Distinct removes repeated indices, so each row's HotId is appended once.
            var getRows = rowList.Distinct();
            // The ids already chosen by the caller come in through "hotids", and the new ids are
            // added after them.
            hotids = Request.Params["hotids"];
            foreach (var i in getRows)
            {
                string hotId = this.Grid1.DataKeys[i][0].ToString();
                string weldingId = this.Grid1.DataKeys[i][1].ToString();
                string DReportID = this.Grid1.DataKeys[i][2].ToString();
                string hotid = hotId + ",";               
                // Each id is added as "|" + id + ",", so an incoming "A," with rows B and C
                // selected gives "A,|B,|C,". A missing parameter acts as an empty string in the
                // concatenation.
                hotids = hotids + "|" + hotid;
            }
            // Writes the built string, followed by ItemsString, into the parent window's target,
            // then hides this window with a postback.
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(hotids + this.ItemsString)
                                                              + ActiveWindow.GetHidePostBackReference());
        }
        /// <summary>
        /// Rebinding runs the new sort through the same filtering and paging steps in BindGrid.
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// Joins weld reports to the joint through DReportID and formats the first match's
        /// ReportDate as yyyy-MM-dd; returns empty when the id is null, nothing matches or the date
        /// is missing.
        /// </summary>
        protected string ConvertWeldDate(object hotids)
        {
            string weldDate = string.Empty;
            if (hotids != null)
            {
                string hotId = hotids.ToString();
                var db = (from x in Funs.DB.PV_BO_WeldReportMain
                          join y in Funs.DB.PV_View_HotWeldInformation
                          on x.DReportID equals y.DReportID
                          where y.HotId == hotId
                          select x).FirstOrDefault();
                if (db != null && db.ReportDate != null)
                {
                    weldDate = string.Format("{0:yyyy-MM-dd}", db.ReportDate);
                }
            }
            return weldDate;
        }
        /// <summary>
        /// Builds "typeName:(date);" for each trust-item view row of the joint that has a
        /// HotProessTrustId, with an empty date part when TrustDate is null, for example
        /// "Name1:(yyyy-MM-dd);Name2:;".
        /// </summary>
        protected string ConvertHotProessState(object hotId)
        {
            string str = string.Empty;
            if (hotId != null)
            {
                string hot_id = hotId.ToString();
                var heatResults= Funs.DB.PV_View_CH_HotProessTrustItem.Where(p => p.HotId ==hot_id);
                foreach (var item in heatResults)
                {
                    if (!string.IsNullOrEmpty(item.HotProessTrustId))
                    {
                        string date = string.Empty;
                        if (item.TrustDate != null)
                        {
                            date = "("+string.Format("{0:yyyy-MM-dd}", item.TrustDate)+")";
                        }
                        str = str + BLL.HJGL_CH_HotProessTrustService.GetProessTypesName(item.ProessTypes) + ":" + date + ";";
                    }
                }
                if (!string.IsNullOrEmpty(str))
                {
                    // Cuts the string at its last ';', removing only the final separator.
                    str = str.Substring(0, str.LastIndexOf(";"));
                }
            }
            return str;
        }

        protected void rblIsWeld_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 转换热处理方式 
        /// </summary>
        /// <param name="hotids"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object hotids)
        {
            string heatTreatmentType = string.Empty;
            if (hotids != null)
            {
                string hotId = hotids.ToString();
                var jot = (from x in Funs.DB.PV_View_HotWeldInformation
                           where x.HotId == hotId
                           select x).FirstOrDefault();
                if (jot != null)
                {
                    if (!string.IsNullOrEmpty(jot.HeatTreatmentType))
                    {
                        heatTreatmentType = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(jot.HeatTreatmentType);
                    }
                }
            }
            return heatTreatmentType;
        }
    }
}
