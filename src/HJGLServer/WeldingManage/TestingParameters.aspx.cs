/*
 * Lists testing parameter records in a FineUIPro grid with search, filtering, sorting, paging and
 * add, edit and delete actions. The filter, paging, sort, page-size, search-text and window-close
 * handlers each end by calling BindGrid. BindGrid re-runs the SQL query with the current weld
 * specification and steel code search text, then filters the result and cuts out one page of it.
 * Adding and editing open TestingParametersEdit.aspx in Window1. Deletion checks permission,
 * removes rows through HJGL_TestingParametersService and writes one log entry per removed row.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace FineUIPro.Web.HJGLServer.WeldingManage
{
    public partial class TestingParameters : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 主页面Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request syncs the page-size dropdown with the grid's starting size
            // and loads data; postbacks rebind through the event handlers instead.
            if (!IsPostBack)
            {

                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }


        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The CASE expressions turn stored codes into display text. IsHot 1 becomes '是' and
            // any other value becomes '否'. TestingEquipment '1', '2' and '3' map to three labels,
            // and any other code yields NULL. The LEFT JOIN keeps rows whose STE_ID has no steel
            // record, with STE_Code left NULL. WHERE 1=1 lets each optional condition be appended
            // with AND.
            string strSql = @"SELECT TestingParameters.TestingParametersId
                            ,TestingParameters.WeldSpecification
                            ,TestingParameters.STE_ID
                            ,TestingParameters.TestingTime
                            ,(CASE TestingParameters.IsHot WHEN 1 THEN '是' ELSE '否' END) as IsHotName
                            ,TestingParameters.ImageQualityModel
                            ,TestingParameters.WireDiameterCode
                            ,(CASE TestingParameters.TestingEquipment WHEN '1' THEN '分Se75' WHEN '2' THEN 'lr192' WHEN '3' THEN '射线机' END) AS TestingEquipment
                            ,TestingParameters.FilmModel
                            ,TestingParameters.IntensifyingWay
                            ,TestingParameters.TubeVoltage
                            ,TestingParameters.SourceActivity
                            ,TestingParameters.ExposureTime
                            ,TestingParameters.TransilluminationMode
                            ,TestingParameters.FocalLength
                            ,TestingParameters.TransilluminationNum
                            ,TestingParameters.EffectiveLength
                            ,Steel.STE_Code
                              FROM HJGL_WeldingManage_TestingParameters AS TestingParameters 
                              LEFT JOIN HJGL_BS_Steel AS Steel ON TestingParameters.STE_ID=Steel.STE_ID
                              WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Search text is trimmed and wrapped in % wildcards, so typing 20 matches any
            // specification containing 20. The value goes in as a parameter rather than being
            // joined into the SQL text.
            if (!string.IsNullOrEmpty(this.txtWeldSpecification.Text.Trim()))
            {
                strSql += " AND TestingParameters.WeldSpecification LIKE @WeldSpecification";
                listStr.Add(new SqlParameter("@WeldSpecification", "%" + this.txtWeldSpecification.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtSteelCode.Text.Trim()))
            {
                // Because this condition is on the joined steel table, entering a steel code
                // leaves out rows that have no matching steel record.
                strSql += " AND Steel.STE_Code LIKE @STE_Code";
                listStr.Add(new SqlParameter("@STE_Code", "%" + this.txtSteelCode.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount comes from the raw query result, before GetFilteredTable applies the
            // grid's column filters. The current page is then cut from the filtered table using
            // Grid1.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页、排序
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();

        }
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored before BindGrid, because the paging step reads it from
            // Grid1.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort settings are stored on Grid1 before rebinding, so the rebind sees them through
            // the grid passed to GetPagedDataTable.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected dropdown value becomes the page size. For example, choosing 20 shows 20
            // rows per page from this bind onward.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 关闭（编辑和新增）窗口后触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 文本框内容改变时触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        #endregion
        #region 增加事件
        protected void btnNew_Click(object sender, EventArgs e)//新增
        {
            // Permission is checked with the page's identifier string and the action 增加. If
            // permission is missing, nothing happens and no message is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C3D3402A-B7B2-4887-97B0-6211D21469DC", "增加"))
            {
                // An empty TestingParametersId is sent for a new record. Window1_Close rebinds the
                // grid when the window closes.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("TestingParametersEdit.aspx?TestingParametersId={0}", string.Empty, "编辑 - ")));
            }
        }
        #endregion

        #region 双击事件
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            EditData();
        }
        #endregion

        #region 编辑事件
        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)//编辑
        {
            EditData();
        }

        /// <summary>
        /// 编辑数据方法
        /// </summary>
        private void EditData()
        {
            // An empty selection gets a warning. Otherwise only the single id from SelectedRowID
            // is opened for editing.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            String id = Grid1.SelectedRowID;
            if (!String.IsNullOrEmpty(id))
            {
                //转到另外页面修改的写法
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("TestingParametersEdit.aspx?TestingParametersId={0}", id, "编辑 - ")));
            }

        }
        #endregion

        #region 删除事件
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // Deleting needs permission for the action 删除; without it a warning alert is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C3D3402A-B7B2-4887-97B0-6211D21469DC", "删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    return;
                }
                bool isShow = false;
                // isShow is true only when exactly one row is selected. A refusal from
                // judgementDelete is therefore shown as an alert only in that case; in a multi-row
                // delete, refused rows are skipped without a message.
                if (Grid1.SelectedRowIndexArray.Length == 1)
                {
                    isShow = true;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // DataKeys[rowIndex][0] is the record id. Each row that passes is deleted and
                    // logged on its own, so three selected rows give three deletes and three log
                    // entries.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(rowID, isShow))
                    {
                        BLL.HJGL_TestingParametersService.DeleteTestingParametersById(rowID);
                        ////删除操作日志
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除检测工艺参数");
                    }
                }
                // The grid is rebound once after the loop, and the success notice follows.
                BindGrid();
                ShowNotify("删除数据成功!", MessageBoxIcon.Success);
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// 验证是否可以删除
        /// </summary>
        /// <param name="rowID"></param>
        /// <returns></returns>
        private bool judgementDelete(string rowID, bool isShow)
        {
            string content = string.Empty;

            // Returns true when content is empty. If content is not empty, it is shown as an alert
            // (only when isShow is set) and false blocks the delete.
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content);
                }
                return false;
            }
        }
        #endregion




    }
}
