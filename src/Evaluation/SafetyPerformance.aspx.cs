/*
 * Maintains yearly safety awards for contractors: a grid, filterable by year, lists the records,
 * and a side form edits one record at a time. The hidden field hfFormID holds the ID of the record
 * loaded into the form. When it is empty, Save inserts; otherwise Save updates that record and
 * Delete removes it. Before saving, the count of other records with the same year and prize is
 * checked against a quota of one, two or three per prize, and choosing a prize fills in its
 * default bonus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;
using Model;

namespace FineUIPro.Web.Evaluation
{
    public partial class SafetyPerformance : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The contractor list and the grid are loaded only on the first request; postbacks
            // keep their state.
            if (!IsPostBack)
            {
                BLL.ContractorService.InitDropDownList(this.drpContractor, true);
                BindGrid();
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The Contractor column is the English name, the Chinese name, or both joined without
            // a separator, depending on which are non-null; ISNULL turns a missing contractor into
            // an empty string.
            string strSql = @"select SafetyPerformanceId,Years,YearPrize,Bonus,sp.ContractorId,
                                    (CASE WHEN contractor.Contractor IS NULL THEN ISNULL(contractor.ContractorCN,'')
								      ELSE (CASE WHEN contractor.ContractorCN IS NULL THEN ISNULL(contractor.Contractor,'')
					                      ELSE (ISNULL(contractor.Contractor,'') + ISNULL(contractor.ContractorCN,'')) END) END)AS Contractor
                              from SafetyPerformance sp
                              left join Base_Contractor  contractor on contractor.ContractorId=sp.ContractorId
                              WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The year filter is an exact text match against Years; an empty box lists every year.
            if (this.txtYears.Text != "")
            {
                strSql += " AND sp.Years = @Years";
                listStr.Add(new SqlParameter("@Years", this.txtYears.Text.Trim()));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);

            // The total count is set first so the pager knows the full size; GetPagedDataTable
            // then returns the current page.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        /// <summary>
        /// 分页排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        /// <summary>
        /// 每页展示条数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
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
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 删除

        /// <summary>
        /// 删除按钮
        /// </summary> 
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the record whose ID is in hfFormID, which EditData sets. When no such record
            // exists nothing is deleted, but the grid is still rebound and the client function
            // onNewButtonClick still runs.
            Model.SafetyPerformance q = BLL.Funs.DB.SafetyPerformance.FirstOrDefault(x => x.SafetyPerformanceId == this.hfFormID.Text);
            if (q != null)
            {
                BLL.Funs.DB.SafetyPerformance.DeleteOnSubmit(q);
                BLL.Funs.DB.SubmitChanges();
            }
            BindGrid();

            PageContext.RegisterStartupScript("onNewButtonClick();");
        }

        /// <summary>
        /// 右键菜单-删除
        /// </summary> 
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // The context-menu delete passes no sender or args and so also acts on hfFormID, not
            // on the row that was right-clicked.
            btnDelete_Click(null, null);
        }
        #endregion  

        #region 编辑事件
        /// <summary>
        /// 右键菜单-编辑
        /// </summary> 
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }
        /// <summary>
        /// 编辑
        /// </summary>
        private void EditData()
        {
            // An empty SelectedRowIndexArray means no grid row is chosen; after this check only
            // SelectedRowID is used.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            string id = Grid1.SelectedRowID;
            Model.SafetyPerformance q = BLL.Funs.DB.SafetyPerformance.FirstOrDefault(e => e.SafetyPerformanceId == id);
            if (q != null)
            {
                this.dateYear.Text = q.Years;
                this.drpYearPrize.Text = q.YearPrize;
                // With a null bonus, numBonus keeps whatever text it had before.
                if (q.Bonus.HasValue)
                {
                    this.numBonus.Text = q.Bonus.ToString();
                }

                this.drpContractor.SelectedValue = q.ContractorId;
                // Storing the ID makes the next Save update this record and gives Delete its
                // target.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 获取年度奖项数量
        /// <summary>
        /// 获取年度奖项数量
        /// </summary>
        /// <param name="years">年度</param>
        /// <param name="price">奖项</param>
        /// <param name="safetyPerformanceId"></param>
        /// <returns>数量</returns>
        private int GetYearPriceNum(string years, string price, string safetyPerformanceId)
        {
            // Counts records with the same year and prize other than the given ID, so an edited
            // record never counts itself. For example, editing the only first-prize record of a
            // year gives 0, so the quota check passes.
            return BLL.Funs.DB.SafetyPerformance.Where(x => x.Years == years && x.YearPrize == price && x.SafetyPerformanceId != safetyPerformanceId).Count();
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (this.dateYear.Text == "")
            {
                Alert.ShowInTop("年度不能为空！", MessageBoxIcon.Warning);
                return;
            }

            // The text "null" is rejected along with an empty selection.
            if (this.drpContractor.SelectedValue == "" || this.drpContractor.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择承包商！", MessageBoxIcon.Warning);
                return;
            }

            // "0" is the prize list's no-choice value, also tested in
            // drpYearPrize_OnSelectedIndexChanged.
            if (this.drpYearPrize.SelectedValue == "0")
            {
                Alert.ShowInTop("请选择安全年度奖项！", MessageBoxIcon.Warning);
                return;
            }

            if (this.numBonus.Text == "")
            {
                Alert.ShowInTop("安全业绩加分值为空！", MessageBoxIcon.Warning);
                return;
            }

            string strRowID = this.hfFormID.Text;
            string msg = "";
            //获取年度奖项数量
            int yearPrice = GetYearPriceNum(this.dateYear.Text.Trim(), this.drpYearPrize.SelectedValue, strRowID);
            //一等奖年度只有一名
            if (this.drpYearPrize.SelectedValue == "一等奖" && yearPrice >= 1)
            {
                msg = "年度一等奖数量只有一名，已录入!";
            }
            //二等奖年度只有二名
            if (this.drpYearPrize.SelectedValue == "二等奖" && yearPrice >= 2)
            {
                msg = "年度二等奖数量只有二名，已录入!";
            }
            //三等奖年度只有三名
            if (this.drpYearPrize.SelectedValue == "三等奖" && yearPrice >= 3)
            {
                msg = "年度三等奖数量只有三名，已录入!";
            }
            // msg stays empty only when the chosen prize is under its yearly quota (one first, two
            // second, three third prize); e.g. two other second-prize records give yearPrice 2 and
            // block the save, while other prize values have no quota.
            if (msg == "")
            {
                // An empty hfFormID means a new record; GetNewID supplies its key before the
                // insert is queued.
                if (string.IsNullOrEmpty(strRowID))   //添加
                {
                    Model.SafetyPerformance q = new Model.SafetyPerformance
                    {
                        Years = this.dateYear.Text.Trim(),
                        YearPrize = this.drpYearPrize.SelectedValue,
                        Bonus = Convert.ToDecimal(this.numBonus.Text),
                        ContractorId = this.drpContractor.SelectedValue
                    };
                    strRowID = BLL.SQLHelper.GetNewID(typeof(Model.SafetyPerformance));
                    q.SafetyPerformanceId = strRowID;

                    BLL.Funs.DB.SafetyPerformance.InsertOnSubmit(q);
                    BLL.Funs.DB.SubmitChanges();
                }
                else  //修改
                {
                    // When no record has this ID the update is skipped and the method goes on to
                    // rebind.
                    Model.SafetyPerformance q = BLL.Funs.DB.SafetyPerformance.FirstOrDefault(x => x.SafetyPerformanceId == strRowID);
                    if (q != null)
                    {
                        q.Years = this.dateYear.Text.Trim();
                        q.YearPrize = this.drpYearPrize.SelectedValue;
                        q.Bonus = Convert.ToDecimal(this.numBonus.Text);
                        q.ContractorId = this.drpContractor.SelectedValue;

                        BLL.Funs.DB.SubmitChanges();
                    }
                }
            }
            else
            {
                Alert.ShowInTop(msg, MessageBoxIcon.Warning);
                return;
            }

            // After saving, the client function onNewButtonClick runs, as it does after a delete.
            BindGrid();
            ShowNotify("保存成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript("onNewButtonClick();");
        }
        #endregion

        /// <summary>
        /// 年度奖项选择发生改变事件  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpYearPrize_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Default bonus per prize: first 2, second 1.5, third 1. The user can still change
            // numBonus before saving.
            if (this.drpYearPrize.SelectedValue != "0")
            {
                if (this.drpYearPrize.SelectedValue == "一等奖")
                {
                    this.numBonus.Text = "2";
                }
                if (this.drpYearPrize.SelectedValue == "二等奖")
                {
                    this.numBonus.Text = "1.5";
                }
                if (this.drpYearPrize.SelectedValue == "三等奖")
                {
                    this.numBonus.Text = "1";
                }
            }
        }
        /// <summary>
        /// 年度文本框发生改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtYears_TextChanged(object sender, EventArgs e)
        {
            // Rebinds with the new year as filter; Grid1's page index is left unchanged.
            BindGrid();
        }
    }
}
