/*
 * Lists and edits one welder's performance records: project, unit, total and qualified joints,
 * weld range and remark. The welder id comes from the request on first load and is kept in
 * ViewState. BindGrid queries that welder's rows, narrows them by the project and unit search
 * boxes when these hold text, and pages the result into Grid1. Paging, sorting, filtering,
 * searching and saving all rebind through BindGrid. Right-click edit copies a row into the side
 * form and stores its id in hfFormID, which decides whether Save inserts or updates and which row
 * the Delete button removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using FineUIPro;
 

namespace FineUIPro.Web.HJGL.PersonManage
{
    public partial class WelderScoreEdit : PageBase
    {
        #region 定义变量
        /// <summary>
        /// Stored in ViewState because every later postback queries and saves against this welder.
        /// </summary>
        public string WED_ID
        {
            get
            {
                return (string)ViewState["WED_ID"];
            }
            set
            {
                ViewState["WED_ID"] = value;
            }
        }
        #endregion
        #region  加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.WED_ID = Request.Params["WED_ID"];
                // Starts the page-size dropdown at the grid's configured size so the two agree
                // before the user changes it.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(this.WED_ID);
                if (welder != null)
                {
                    // The caption shows only when the welder exists; the grid is bound either way.
                    this.lbWelder.Text = welder.WED_Name + "的焊工业绩";
                }
                BindGrid();
            }
        }
        #endregion


        #region 加载Grid
        /// <summary>
        /// 个人业绩信息
        /// </summary>
        private void BindGrid()
        {
            // The LEFT JOIN keeps score rows even when no matching welder row exists, leaving
            // WED_Name null for them. The welder id is passed as a parameter, not spliced into the
            // SQL.
            string strSql = @"SELECT Score.WelderScoreId,Score.WED_ID,Welder.WED_Name,Score.ProjectName,Score.UnitName,Score.TotalJot,Score.QualifiedJot,Score.WeldRange,Score.Remark FROM HJGL_BS_WelderScore AS Score LEFT JOIN HJGL_BS_Welder AS Welder ON Score.WED_ID = Welder.WED_ID WHERE Score.WED_ID=@WED_ID ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@WED_ID", this.WED_ID));
            // Each non-blank search box appends one AND condition with a wildcard parameter. For
            // example, typing " pipe " gives ProjectName LIKE '%pipe%'.
            if (!string.IsNullOrEmpty(this.txtProjectS.Text.Trim()))
            {
                strSql += " AND ProjectName LIKE @ProjectName";
                listStr.Add(new SqlParameter("@ProjectName", "%" + this.txtProjectS.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtUnitS.Text.Trim()))
            {
                strSql += " AND UnitName LIKE @UnitName";
                listStr.Add(new SqlParameter("@UnitName", "%" + this.txtUnitS.Text.Trim() + "%"));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // The record count is taken from the query result before the grid's column filters and
            // paging are applied.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // Grid1 is passed in, carrying the page index, page size and sort settings that the
            // event handlers below set before each rebind.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;           
            Grid1.DataBind();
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
            // The new page index must be stored on the grid before rebinding, because BindGrid
            // reads the page from Grid1.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }


        /// <summary>
        /// 改变显示行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Page sizes come from the dropdown values; the next rebind uses the new size.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }


        /// <summary>
        /// 过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }


        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort direction and field are stored on the grid first, so the rebind that
            // follows can use them.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 删除

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Every action handler checks the user's button permission for the same menu id, using
            // an action name; here it is the delete action.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "删除"))
            {
                // The toolbar Delete removes only the record whose id is in hfFormID, which
                // EditData fills. The ownership check is called with its message shown.
                if (judgementDelete(this.hfFormID.Text, true))
                {
                    BLL.HJGL_WelderScoreService.DeleteWelderScore(this.hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊工业绩信息");
                    BindGrid();
                    // After rebinding, asks the client to run the page's onNewButtonClick script
                    // function.
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// 右键删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "删除"))
            {
                this.DeleteData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            // With no row selected, nothing is deleted and no message is shown.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                // When several rows are selected, isShow is false, so per-row refusal messages are
                // suppressed and rows that fail the check are simply skipped.
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }

                foreach (int index in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row is its WelderScoreId.
                    string rowID = Grid1.DataKeys[index][0].ToString();
                    if (judgementDelete(rowID, isShow))
                    {
                        BLL.HJGL_WelderScoreService.DeleteWelderScore(rowID);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊工业绩信息");
                        // This runs inside the loop, so the success alert is raised once for each
                        // deleted row.
                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }

                }
                // Rebinds once after the whole loop, not after each deletion.
                this.BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion

        #region 右键修改事件
        /// <summary>
        /// 右键修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "修改"))
            {
                this.EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        /// <summary>
        /// 右键修改方法
        /// </summary>
        private void EditData()
        {
            // Editing needs at least one selected row; otherwise the user is warned and the form
            // is left as it is.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            // Only the grid's SelectedRowID is loaded into the form, even if several rows are
            // selected.
            string tempId = this.Grid1.SelectedRowID;
            Model.HJGL_BS_WelderScore welderScore = BLL.HJGL_WelderScoreService.GetWelderScoreByWelderScoreId(tempId);
            if (welderScore != null)
            {
                this.txtProjectName.Text = welderScore.ProjectName;
                this.txtUnitName.Text = welderScore.UnitName;
                this.txtTotalJot.Text = Convert.ToString(welderScore.TotalJot);
                this.txtQualifiedJot.Text = Convert.ToString(welderScore.QualifiedJot);
                this.txtWeldRange.Text = welderScore.WeldRange;
                this.txtRemark.Text = welderScore.Remark;
                // Storing the id in hfFormID switches Save to update mode and makes it the target
                // of the Delete button, which is enabled here.
                this.hfFormID.Text = tempId;
                this.btnDelete.Enabled = true;
            }
        }

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "提交"))
            {
                // An empty hfFormID means a new record. A filled one, set by EditData, means the
                // save updates that record.
                string id = this.hfFormID.Text;
                // Text fields are trimmed, and the two joint counts are converted from the number
                // boxes' text through Funs.GetNewInt.
                Model.HJGL_BS_WelderScore welderScore = new Model.HJGL_BS_WelderScore
                {
                    WED_ID = this.WED_ID,
                    ProjectName = this.txtProjectName.Text.Trim(),
                    UnitName = this.txtUnitName.Text.Trim(),
                    TotalJot = BLL.Funs.GetNewInt(this.txtTotalJot.Text),
                    QualifiedJot = BLL.Funs.GetNewInt(this.txtQualifiedJot.Text),
                    WeldRange = this.txtWeldRange.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim()
                };
                if (string.IsNullOrEmpty(id))
                {
                    // New records get an id from SQLHelper.GetNewID based on the model type before
                    // insertion.
                    welderScore.WelderScoreId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_BS_WelderScore));
                    BLL.HJGL_WelderScoreService.AddWelderScore(welderScore);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊工业绩信息");
                }
                else
                {
                    welderScore.WelderScoreId = id;
                    BLL.HJGL_WelderScoreService.UpdateWelderScore(welderScore);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊工业绩信息");
                }
                // Rebinds so the saved row appears, then confirms the save and runs the
                // client-side onNewButtonClick script.
                BindGrid();
                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion

        #region 判断是否可以删除
        /// <summary>
        /// 判断是否可以删除
        /// </summary>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // Returns true when content is empty, which permits the deletion. Otherwise it shows
            // content as an error, but only when isShow is true, and returns false.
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
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Both search boxes use this handler, and BindGrid reads their current text when it
            // builds the query.
            this.BindGrid();
        }
    }
}
