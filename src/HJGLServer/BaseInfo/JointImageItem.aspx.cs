/*
 * Maintains the detail rows of one joint image, whose id comes from the JointImageId query
 * parameter. BindGrid queries those rows with their weld method name, applies the grid filter and
 * pages the result, and every paging, sort, filter, save and delete handler ends by calling it
 * again. A side form edits one row: EditData copies the chosen row into the fields and puts its id
 * in hfFormID, and btnSave_Click inserts when hfFormID is empty or updates that id otherwise. Each
 * action first checks a button right against one fixed menu id and shows a warning when the check
 * fails.
 */
using BLL;
using FineUIPro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class JointImageItem : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Weld methods are bound once on first load, with WME_Name shown and WME_ID as the
                // value. FineUIPleaseSelect is called after DataBind, and elsewhere on this page
                // the string "null" stands for that unselected state.
                this.drpWME_ID.DataTextField = "WME_Name";
                this.drpWME_ID.DataValueField = "WME_ID";
                this.drpWME_ID.DataSource = HJGL_WeldingMethodService.GetWeldMethodNameList();
                this.drpWME_ID.DataBind();
                Funs.FineUIPleaseSelect(this.drpWME_ID);

                // The page-size dropdown is set from the grid's own PageSize so the two agree
                // before the first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets each optional condition be appended with a leading AND. The LEFT JOIN
            // keeps items that have no matching weld method, leaving WME_Name null for them.
            string strSql = @"SELECT Item.JointImageItemId,Item.JointImageId,Item.Code,Item.WME_ID,Item.WeldCurrent,Item.WeldVoltage,Item.WeldSpeed,WeldMethod.WME_Name FROM HJGL_WeldingProcedure_JointImageItem AS Item LEFT JOIN HJGL_BS_WeldMethod AS WeldMethod ON WeldMethod.WME_ID = Item.WME_ID WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Without a JointImageId parameter no condition is added, and every item row of every
            // joint image is listed. The id goes in as a SqlParameter rather than into the SQL
            // text.
            if (!string.IsNullOrEmpty(Request.Params["JointImageId"]))
            {
                strSql += " AND Item.JointImageId = @JointImageId";
                listStr.Add(new SqlParameter("@JointImageId", Request.Params["JointImageId"]));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the query result; GetFilteredTable then applies the grid's
            // column filters, and GetPagedDataTable cuts out the rows for the current PageIndex
            // and PageSize.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Only the index changes here; BindGrid re-runs the query and rebuilds the page.
            Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 改变页数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is parsed as an integer, and the new size takes effect in the
            // rebind that follows.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 过滤数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Direction and field are stored on the grid before BindGrid runs, so the rebind sees
            // the new order.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 增删改操作
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the row held in hfFormID, which EditData filled; the right checked is "删除"
            // on the same menu id.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D43D24E2-2A7F-4DB2-8725-FB4317A98A13", "删除"))
            {
                // isShow is true here, so a blocking message from judgementDelete would be shown
                // to the user.
                if (judgementDelete(this.hfFormID.Text, true))
                {
                    BLL.HJGL_JointImageItemService.DeleteJointImageItemById(this.hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊接接头简图明细");

                    this.BindGrid();
                    // The client-side onNewButtonClick function is queued to run in the browser
                    // after the postback returns.
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 菜单删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D43D24E2-2A7F-4DB2-8725-FB4317A98A13", "删除"))
            {
                this.DeleteData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // With nothing selected the method does nothing and shows no message.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                // When more than one row is selected, judgementDelete's message is suppressed, so
                // a blocked row is skipped quietly instead of raising one alert per row.
                if (this.Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row is taken as the item id passed to
                    // the delete service.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(rowID, isShow))
                    {
                        BLL.HJGL_JointImageItemService.DeleteJointImageItemById(rowID);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊接接头简图明细");

                        // The success alert is raised inside the loop, once for each row actually
                        // deleted.
                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }
                }
                // The grid is rebound once after the loop, not after each delete.
                this.BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }

        /// <summary>
        /// 菜单修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D43D24E2-2A7F-4DB2-8725-FB4317A98A13", "修改"))
            {
                this.EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        private void EditData()
        {
            // Editing needs at least one selected row; SelectedRowID then names the row to load.
            if (Grid1.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            string rowID = Grid1.SelectedRowID;
            var jointImageItem = BLL.HJGL_JointImageItemService.GetJointImageItemById(rowID);
            if (jointImageItem != null)
            {
                this.txtCode.Text = jointImageItem.Code;
                // An empty method id puts the dropdown back on the please-select item.
                if(!string.IsNullOrEmpty(jointImageItem.WME_ID))
                {
                    this.drpWME_ID.SelectedValue = jointImageItem.WME_ID;
                }
                else
                {
                    this.drpWME_ID.SelectedValue = "null";
                }
                this.txtWeldCurrent.Text = jointImageItem.WeldCurrent;
                this.txtWeldVoltage.Text = jointImageItem.WeldVoltage;
                this.txtWeldSpeed.Text = jointImageItem.WeldSpeed;
                // Putting the id in hfFormID switches the next save from insert to update, and
                // btnDelete is enabled because it acts on the id held there.
                this.hfFormID.Text = rowID;
                this.btnDelete.Enabled = true;
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D43D24E2-2A7F-4DB2-8725-FB4317A98A13", "提交"))
            {
                // hfFormID is empty for a new row and holds the id set by EditData when editing.
                string newKeyId = this.hfFormID.Text;
                Model.HJGL_WeldingProcedure_JointImageItem jointImageItem = new Model.HJGL_WeldingProcedure_JointImageItem();
                jointImageItem.Code = this.txtCode.Text.Trim();
                // The "null" value means no method was chosen, and WME_ID is then left unset on
                // the new model.
                if (this.drpWME_ID.SelectedValue != "null")
                {
                    jointImageItem.WME_ID = drpWME_ID.SelectedValue;
                }
                jointImageItem.WeldCurrent = this.txtWeldCurrent.Text.Trim();
                jointImageItem.WeldVoltage = this.txtWeldVoltage.Text.Trim();
                jointImageItem.WeldSpeed = this.txtWeldSpeed.Text.Trim();
                // The parent link is read from the query string on every save, so each saved item
                // is tied to the joint image this page was opened for.
                jointImageItem.JointImageId = Request.Params["JointImageId"];
                if (string.IsNullOrEmpty(newKeyId))
                {
                    // A new key is generated only on insert; on update the existing id from
                    // hfFormID is reused.
                    newKeyId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_JointImageItem));
                    jointImageItem.JointImageItemId = newKeyId;
                    BLL.HJGL_JointImageItemService.AddJointImageItem(jointImageItem);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊接接头简图明细");
                }
                else
                {
                    jointImageItem.JointImageItemId = newKeyId;
                    BLL.HJGL_JointImageItemService.UpdateJointImageItem(jointImageItem);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊接接头简图明细");
                }

                // After either branch the grid is rebound, a success alert is shown and the same
                // client script as after a delete is queued.
                this.BindGrid();
                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 判断是否可删除--已引用的不允许删除
        /// <summary>
        /// 判断是否可删除--已引用的不允许删除
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isShow"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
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
    }
}
