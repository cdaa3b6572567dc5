/*
 * Lists welding methods in a paged, filterable grid and opens a pop-up window to add, edit or view
 * them, or deletes them in place. BindGrid is the one path that rebuilds the grid: it queries the
 * base table with the current filter text, sets the total row count and binds the paged result.
 * Query, paging, page-size, sort and window-close events all call it again. Each action except
 * viewing is gated by GetButtonPower against one menu id, which is also the id logged on delete.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;
using FineUIPro;
using Model;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class WeldingMethod : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request syncs the page-size dropdown with the grid's default and
            // binds; postbacks rebind through the event handlers instead.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion

        private void BindGrid()
        {                      
            // The 1=1 condition lets each optional filter below be appended with a plain AND,
            // whether or not an earlier one was added.
            string strSql = @"SELECT WeldingMethodId,WeldingMethodCode,WeldingMethodName,Remark,ConsumablesType FROM dbo.Base_WeldingMethod WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtWeldingMethodCode.Text.Trim()))
            {
                strSql += " AND WeldingMethodCode LIKE @WeldingMethodCode";
                // The trimmed text is wrapped in wildcards and sent as a parameter, so input GT
                // becomes %GT% and matches codes containing GT anywhere.
                listStr.Add(new SqlParameter("@WeldingMethodCode", "%" + this.txtWeldingMethodCode.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtWeldingMethodName.Text.Trim()))
            {
                strSql += " AND WeldingMethodName LIKE @WeldingMethodName";
                listStr.Add(new SqlParameter("@WeldingMethodName", "%" + this.txtWeldingMethodName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from all matching rows before GetPagedDataTable is given the grid
            // and the full table, and its result is what gets bound.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 分页下拉框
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
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 关闭弹出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding when the pop-up closes shows any record added or changed in the edit
            // window.
            this.BindGrid();
        }
        #endregion

        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("增加"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldingMethodEdit.aspx", "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        #region 保存  编辑
        protected void Grid1_RowDoubleClick(object sender, FineUIPro.GridRowClickEventArgs e)
        {
            EditData();
        }

        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        private void EditData()
        {
            // Selection is checked before permissions, so a user with no rights and no selection
            // sees the selection prompt first.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // The edit right opens the editable page for the selected row; a user with only the
            // view right falls back to the read-only view page, and one with neither is warned.
            if (GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldingMethodEdit.aspx?WeldingMethodId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else if (GetButtonPower("查看"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldingMethodView.aspx?WeldingMethodId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (GetButtonPower("删除"))
            {
                // An empty selection ends the handler without any message.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    return;
                }

                string tipStr = string.Empty;
                string id = string.Empty;
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row is the method id; rows whose record
                    // no longer exists are skipped silently.
                    id = Grid1.DataKeys[rowIndex][0].ToString();
                    var mod = BLL.Base_WeldingMethodService.GetWeldingMethodByWeldingMethodId(id);
                    if (mod != null)
                    {
                        // 如果存在关联数据，则不能删除
                        string ss = judgementDelete(id);
                        // An empty result from judgementDelete means no references, so the record
                        // is deleted and the deletion logged with its id.
                        if (string.IsNullOrEmpty(ss))
                        {
                            BLL.Base_WeldingMethodService.DeleteWeldingMethodByWeldingMethodId(id);
                            BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0010", "删除", id);
                        }
                        else
                        {
                            // Blocked rows are collected into one message, so with two referenced
                            // methods the warning lists both codes, each followed by the reason.
                            tipStr += Resources.Lan.WeldingMethod + "：" + mod.WeldingMethodCode + ss;
                        }
                    }
                }
                BindGrid();
                // The success notice appears only when no row was blocked; if any was, only the
                // warning is shown even though other rows may have been deleted.
                if (!string.IsNullOrEmpty(tipStr))
                {
                    Alert.ShowInTop(tipStr, MessageBoxIcon.Warning);
                }
                else
                {
                    ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 判断某一行是否被其他数据表引用
        /// <summary>
        /// 判断某一行是否被其他数据表引用
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns></returns>
        private string judgementDelete(string id)
        {
            string returnStr = string.Empty;
            // Only the weld joint table is checked, and a single matching joint is enough to block
            // deletion.
            if (Funs.DB.Pipeline_WeldJoint.FirstOrDefault(x => x.WeldingMethodId == id) != null)
            {
                returnStr += "已在【焊口信息】中使用，不能删除！";
            }
            return returnStr;
        }
        #endregion
        #region 查询
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion
        protected void btnView_Click(object sender, EventArgs e)
        {
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldingMethodView.aspx?WeldingMethodId={0}", Grid1.SelectedRowID, "查看 - ")));
        }

        /// <summary>
        /// Turns the stored comma-separated type codes into localized names for the grid's template
        /// column; code 1 maps to welding wire, 2 to electrode, and any other code is dropped.
        /// </summary>
        protected string ConvertConsumablesType(object consumablesType)
        {
            string strConsumablesType = string.Empty;
            if (consumablesType != null)
            {
                // A DBNull value gives an empty string here, so it produces no names.
                string[] consumablesTypes = consumablesType.ToString().Split(',');
                foreach (var strtypearr in consumablesTypes)
                {
                    if (strtypearr == "1")
                    {
                        strConsumablesType = strConsumablesType + Resources.Lan.WeldingWire + ",";
                    }
                    if (strtypearr == "2")
                    {
                        strConsumablesType = strConsumablesType + Resources.Lan.Electrode + ",";
                    }
                }
                if (!string.IsNullOrEmpty(strConsumablesType))
                {
                    // Cuts the trailing comma, so "1,2" ends as the wire name, a comma and the
                    // electrode name, and "2" as just the electrode name.
                    strConsumablesType = strConsumablesType.Substring(0, strConsumablesType.LastIndexOf(','));
                }
            }
            return strConsumablesType;
        }

        private bool GetButtonPower(string button)
        {
            // Asks the service whether the current user, in the current login project, holds the
            // named button right on this page's menu id.
            return BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0010", button);
        }
    }
}
