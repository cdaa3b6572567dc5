/*
 * Lets a user pick welds that need a hardness test for one project and sends the picks back to the
 * window that opened this page. On first load the query string supplies the project, unit and
 * trust ids, which are kept in ViewState, and a tree with a single project node is built. Clicking
 * that node fills the grid with rows that have no hardness trust yet, minus the ids the caller
 * already passed in. Node commands add the selected grid rows to ItemsString. Accept merges the
 * incoming ids, the current selection and ItemsString into one pipe-separated string for the
 * opener, where each entry is a trust item id optionally followed by comma-joined extra keys.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using BLL;
using Model;

namespace FineUIPro.Web.YLRQ.HardProessManage
{
    public partial class HardProessTrustItemEdit : PageBase
    {
        #region 定义变量
        /// <summary>
        /// 项目Id
        /// </summary>
        public string ProjectId
        {
            get
            {
                // Held in ViewState so the value read from the query string on first load is still
                // there on later postbacks; it is null until Page_Load sets it.
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }

        /// <summary>
        /// 建设单位Id
        /// </summary>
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

        /// <summary>
        /// 硬度委托单Id
        /// </summary>
        public string HardProessTrustId
        {
            get
            {
                return (string)ViewState["HardProessTrustId"];
            }
            set
            {
                ViewState["HardProessTrustId"] = value;
            }
        }

        /// <summary>
        /// 选中结果
        /// </summary>
        public string ItemsString
        {
            get
            {
                // Collects "id,key,key|" entries across node-command postbacks; btnAccept appends
                // it after the entries it builds itself.
                return (string)ViewState["ItemsString"];
            }
            set
            {
                ViewState["ItemsString"] = value;
            }
        }
        #endregion

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Starts empty so the Contains checks and concatenation in later handlers never
                // work on null.
                this.ItemsString = string.Empty;
                string strList = Request.Params["strList"];
                // strList is expected as three pipe-separated parts in the order unit id, hardness
                // trust id, project id; with any other count nothing is stored and the tree stays
                // empty.
                List<string> strs = BLL.Funs.GetStrListByStr(strList, '|');
                if (strs.Count() == 3)
                {
                    this.UnitId = strs[0];
                    this.HardProessTrustId = strs[1];
                    this.ProjectId = strs[2];
                    this.InitTreeMenu();
                }
            }
        }
        /// <summary>
        /// 加载树节点
        /// </summary>
        private void InitTreeMenu()
        {
            // Clearing first lets Tree_TextChanged call this again without duplicating nodes.
            this.tvControlItem.Nodes.Clear();
            TreeNode rootNode = new TreeNode();
            rootNode.Text = "施工号";
            rootNode.NodeID = "0";
            rootNode.ToolTip = "绿色表示焊缝编号下有已焊接的焊口未委托硬度";
            rootNode.Expanded = true;
            this.tvControlItem.Nodes.Add(rootNode);
            IQueryable<Model.PV_HardProessItem> names = from x in Funs.DB.PV_HardProessItem select x;
            Base_Project pro = Funs.DB.Base_Project.FirstOrDefault(p => p.ProjectId == this.ProjectId);
            // Only rows of this project flagged as needing a hardness test decide whether the
            // project node is shown at all.
            var hardItems = from x in Funs.DB.PV_View_CH_HardProessTrustItem where x.ProjectId == this.ProjectId && x.IsNeedHardTest == true select x;
            if (hardItems.Count() > 0)
            {
                TreeNode pjNode = new TreeNode();
                pjNode.NodeID = this.ProjectId;
                // isFlag stays true only if none of the rows carries a hardness trust id; a single
                // entrusted row makes the project code green.
                bool isFlag = true;
                foreach (var item in hardItems)
                {
                    if (!string.IsNullOrEmpty(item.HardProessTrustId))
                    {
                        isFlag = false;
                        break;
                    }
                }
                if (isFlag)
                {
                    pjNode.Text = pro.ProjectCode;
                }
                else
                {
                    pjNode.Text = "<font color='#009966'>" + pro.ProjectCode + "</font>";
                }
                // The click raises tvControlItem_NodeCommand, which records the current selection
                // and rebinds the grid.
                pjNode.EnableClickEvent = true;
                rootNode.Nodes.Add(pjNode);
            }
        }

        protected void Tree_TextChanged(object sender, EventArgs e)
        {
            // The tree is rebuilt before the grid so the project node colour matches the data
            // being shown.
            this.InitTreeMenu();
            this.BindGrid();
        }
        #endregion

        #region 明细
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // Rows that already have a HardProessTrustId are left out, so only welds not yet in
            // any hardness trust can be chosen.
            List<Model.PV_View_CH_HardProessTrustItem> dailyItems = Funs.DB.PV_View_CH_HardProessTrustItem.Where(p => p.ProjectId == this.ProjectId
                && p.IsNeedHardTest == true && p.HardProessTrustId == null).ToList();

            string hotProessTrustItemIds = Request.Params["hotProessTrustItemIds"];
            if (!string.IsNullOrEmpty(hotProessTrustItemIds))
            {
                // The id in each pipe-separated entry is its last comma-separated segment; for
                // "a,b,c|d", rows with ids c and d are dropped as already picked by the caller.
                var strs1 = hotProessTrustItemIds.Split('|');
                foreach (var jotId in strs1)
                {
                    var hotProessTrustItem = dailyItems.FirstOrDefault(e => e.HotProessTrustItemId == jotId.Split(',').Last());
                    if (hotProessTrustItem != null)
                    {
                        dailyItems.Remove(hotProessTrustItem);
                    }
                }
            }
            var q = this.LINQToDataTable(dailyItems);

            // RecordCount is the unfiltered total; filtering and paging are then applied to the
            // DataTable before binding.
            Grid1.RecordCount = q.Rows.Count;
            var table = this.GetFilteredTable(Grid1.FilteredData, q);
            var filteredTable = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = filteredTable;
            Grid1.DataBind();
        }

        protected void tvControlItem_NodeCommand(object sender, TreeCommandEventArgs e)
        {
            string[] SelectedRow = Grid1.SelectedRowIDArray;
            int count = 0;
            int rowCount = 0;
            // There is one slot per selected id; the loop fills the slots with the indexes of grid
            // rows whose first data key is among the selected ids, in row order.
            int[] rowList = new int[SelectedRow.Count()];
            foreach (GridRow row in Grid1.Rows)
            {
                if (SelectedRow.Contains(row.DataKeys[0]))
                {
                    rowList[count] = rowCount;
                    count++;
                }
                rowCount++;
            }
            // Distinct removes repeated indexes so each row is handled once.
            IEnumerable<int> distinctRows = rowList.Distinct();
            foreach (int rowIndex in distinctRows)
            {
                string hotProessTrustItem_Id = Grid1.DataKeys[rowIndex][0].ToString();
                string weldingDaily_Id = Grid1.DataKeys[rowIndex][1].ToString();
                string pipeLines_Id = Grid1.DataKeys[rowIndex][2].ToString();
                // An entry is the trust item id, then the second and third data keys when they are
                // non-empty, joined by commas; keys "x", "y", "" give "x,y".
                string nodeCodes = hotProessTrustItem_Id;

                if (!string.IsNullOrEmpty(weldingDaily_Id))
                {
                    nodeCodes += "," + weldingDaily_Id;
                }
                if (!string.IsNullOrEmpty(pipeLines_Id))
                {
                    nodeCodes += "," + pipeLines_Id;
                }
                // The test is a substring search over the whole string, so a row whose id already
                // appears anywhere in it is not added again.
                if (!this.ItemsString.Contains(hotProessTrustItem_Id))
                {
                    this.ItemsString = this.ItemsString + nodeCodes + "|";
                }
            }
            // Rebinding applies the same exclusion filter that the first load used.
            this.BindGrid();
        }

        protected void btnAccept_Click(object sender, EventArgs e)
        {
            string newItemsString = "";
            //施工号
            string[] SelectedRow = Grid1.SelectedRowIDArray;
            int count = 0;
            int rowCount = 0;
            int[] rowList = new int[SelectedRow.Count()];
            foreach (GridRow row in Grid1.Rows)
            {
                if (SelectedRow.Contains(row.DataKeys[0]))
                {
                    rowList[count] = rowCount;
                    count++;
                }
                rowCount++;
            }
            IEnumerable<int> distinctRows = rowList.Distinct();

            // The ids the caller already holds are copied first, each followed by "|", so they
            // stay at the front of the returned value.
            string hotProessTrustItemIds = Request.Params["hotProessTrustItemIds"];
            if (!string.IsNullOrEmpty(hotProessTrustItemIds))
            {
                var strs1 = hotProessTrustItemIds.Split('|');
                foreach (var item in strs1)
                {
                    newItemsString = newItemsString + item + "|";
                }
            }
            // Entries are built as in tvControlItem_NodeCommand, but duplicates are checked
            // against newItemsString rather than ItemsString.
            foreach (int rowIndex in distinctRows)
            {
                string hotProessTrustItem_Id = Grid1.DataKeys[rowIndex][0].ToString();
                string weldingDaily_Id = Grid1.DataKeys[rowIndex][1].ToString();
                string pipeConnectMonitorId = Grid1.DataKeys[rowIndex][2].ToString();
                string dailyHeatTreatId = Grid1.DataKeys[rowIndex][3].ToString();
                string nodeCodes = hotProessTrustItem_Id;

                if (!string.IsNullOrEmpty(weldingDaily_Id))
                {
                    nodeCodes += "," + weldingDaily_Id;
                }
                if (!string.IsNullOrEmpty(pipeConnectMonitorId))
                {
                    nodeCodes += "," + pipeConnectMonitorId;
                }
                if (!newItemsString.Contains(hotProessTrustItem_Id))
                {
                    newItemsString = newItemsString + nodeCodes + "|";
                }
            }
            // For example, incoming "a,b" and a selected row with keys x, y, "" give "a,b|x,y|"
            // followed by ItemsString; the script writes this back to the opener, hides this
            // window and posts back.
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(newItemsString + this.ItemsString) + ActiveWindow.GetHidePostBackReference());
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Rebinds through BindGrid so sorting works on the same filtered, paged rows.
            BindGrid();
        }

        /// <summary>
        /// 硬度委托状态
        /// </summary>
        /// <param name="hotProessTrustItemId"></param>
        /// <returns></returns>
        protected string ConvertHartProessState(object hotProessTrustItemId)
        {
            string rtnHardState = string.Empty;
            if (hotProessTrustItemId!=null)
            {
                string hotProessTrustItem_Id = hotProessTrustItemId.ToString();
                // Looks up every view row for this trust item; each row that has a hardness trust
                // adds its trust date in parentheses, or nothing when the date is null, followed
                // by ";".
                var dailyItems = Funs.DB.PV_View_CH_HardProessTrustItem.Where(x => x.HotProessTrustItemId == hotProessTrustItem_Id);
                foreach (var item in dailyItems)
                {
                    if (!string.IsNullOrEmpty(item.HardProessTrustId))
                    {
                        string date = string.Empty;
                        if (item.TrustDate != null)
                        {
                            date = "(" + string.Format("{0:yyyy-MM-dd}", item.TrustDate) + ")";
                        }
                        rtnHardState = rtnHardState + date + ";";
                    }
                }
                if (!string.IsNullOrEmpty(rtnHardState))
                {
                    // Drops the trailing separator: "(D1);(D2);" becomes "(D1);(D2)", and a single
                    // undated trust ";" becomes empty.
                    rtnHardState = rtnHardState.Substring(0, rtnHardState.LastIndexOf(";"));
                }
            }
            return rtnHardState;
        }
        /// <summary>
        /// 转换工艺类型
        /// </summary>
        /// <param name="proessTypes"></param>
        /// <returns></returns>
        protected string ConvertProessTypes(object proessTypes)
        {
            // The argument is turned into a string with ToString, and the conversion itself is
            // left to HJGL_PW_JointInfoService.
            string proessType = proessTypes.ToString();
            return BLL.HJGL_PW_JointInfoService.ConvertProessTypes(proessType);
        }
        #endregion
    }
}
