/*
 * Manages welding material specifications on one page: a filterable, paged grid of specifications
 * with their weld type, creator and modifier names, plus a side form for adding, editing and
 * deleting them. BindGrid is the single path that queries the database and refills the grid. Every
 * paging, sorting, header-filter, search and write handler ends by calling it. The hidden field
 * hfFormID carries the id of the record loaded into the form: EditData fills it, btnSave_Click
 * inserts when it is empty and updates otherwise, and btnDelete_Click deletes the record it names.
 */
using BLL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using FineUIPro;

namespace FineUIPro.Web.WeldMat.BaseInfo
{
    public partial class Specifications : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, so the dropdown lists are filled once and the user's
            // filter and form selections survive later postbacks.
            if (!IsPostBack)
            {
                // Makes the page-size dropdown show the grid's configured PageSize, so the two
                // agree before the first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                // The search-bar weld type list; BindGrid reads its SelectedValue as an optional
                // filter on every rebind.
                this.drpWeldTypeIdS.DataTextField = "WeldTypeName";
                this.drpWeldTypeIdS.DataValueField = "WeldTypeId";
                this.drpWeldTypeIdS.DataSource = WeldTypeService.GetWeldTypeList();
                this.drpWeldTypeIdS.DataBind();
                Funs.FineUIPleaseSelect(this.drpWeldTypeIdS);

                // The form's weld type list, filled from a separate call to the same service;
                // btnSave_Click refuses to save while its value is "null".
                this.drpWeldTypeId.DataTextField = "WeldTypeName";
                this.drpWeldTypeId.DataValueField = "WeldTypeId";
                this.drpWeldTypeId.DataSource = WeldTypeService.GetWeldTypeList();
                this.drpWeldTypeId.DataBind();
                Funs.FineUIPleaseSelect(this.drpWeldTypeId);
                // Bound last, after drpWeldTypeIdS has its items, because BindGrid reads that
                // dropdown's SelectedValue.
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定表格
        /// <summary>        
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // LEFT JOINs keep a specification in the result even when its weld type or creator or
            // modifier user row is missing; those name columns then come back null. WHERE 1=1 lets
            // each optional filter below be appended as a plain AND clause.
            string strSql = @"SELECT spec.SpecificationsId, spec.Specifications, spec.WeldTypeId,WeldType.WeldTypeName,spec.Remark, 
                                     spec.MaxUsingNum,c.UserName AS CreateMan,m.UserName AS ModifyMan
                                FROM Weld_Specifications AS spec 
                                LEFT JOIN Weld_WeldType AS WeldType ON WeldType.WeldTypeId = spec.WeldTypeId 
                                LEFT JOIN dbo.Sys_User c ON c.UserId=spec.CreateMan
							    LEFT JOIN dbo.Sys_User m ON m.UserId=spec.ModifyMan
                                WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The value "null" means no weld type chosen and adds no clause; any other value is
            // matched exactly through the @WeldTypeId parameter.
            if (this.drpWeldTypeIdS.SelectedValue != "null")
            {
                strSql += " AND spec.WeldTypeId = @WeldTypeId";
                listStr.Add(new SqlParameter("@WeldTypeId", this.drpWeldTypeIdS.SelectedValue));
            }
          
            if (!string.IsNullOrEmpty(this.txtSpecificationsS.Text.Trim()))
            {
                strSql += " AND spec.Specifications LIKE @Specifications";
                // Partial match on the trimmed search text, e.g. "  E43 " becomes the parameter
                // value "%E43%"; the text travels as a parameter rather than inside the SQL
                // string.
                listStr.Add(new SqlParameter("@Specifications", "%" + this.txtSpecificationsS.Text.Trim() + "%"));
            }


            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is the row count of the SQL result before the grid's header filters
            // narrow it on the next line.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // GetPagedDataTable receives Grid1 itself, so the page index, page size and sort field
            // that the handlers below set on the grid are read at this point.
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
            // The new index is stored on the grid before rebinding because BindGrid reads paging
            // state from Grid1.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 分页条数下拉框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is parsed as an int; Convert.ToInt32 throws if it is not a whole
            // number.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }

        /// <summary>
        /// 表头过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 数据表的列排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Sort direction and field must be on Grid1 before BindGrid so the rebind picks them
            // up.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Each action checks the user's permission by action name against the same id string;
            // on refusal the user only gets a warning and nothing is deleted.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B898DC9D-37BE-4EF9-B4B3-4EB9E8C06C38", "删除"))
            {
                // Deletes the record loaded into the form through hfFormID; isShow is true so a
                // refusal would show an alert.
                if (judgementDelete(this.hfFormID.Text, true))
                {
                    BLL.SpecificationsService.DeleteSpecificationsById(this.hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除规格");
                    this.BindGrid();
                    // Calls the page's client-side onNewButtonClick function once the response is
                    // rendered.
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除菜单按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B898DC9D-37BE-4EF9-B4B3-4EB9E8C06C38", "删除"))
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
            // With no selected rows the method does nothing, not even a rebind.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                // When more than one row is selected, per-row refusal alerts are suppressed so a
                // batch does not raise one alert per row.
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }

                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Reads the first data key of each selected row from the grid as currently
                    // bound; rows are deleted one by one and a success notice is shown for each.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    if (this.judgementDelete(rowID, isShow))
                    {
                        BLL.SpecificationsService.DeleteSpecificationsById(rowID);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除规格设置");
                        ShowNotify("删除完成！", MessageBoxIcon.Success);
                    }
                }

                // Rebinding only after the loop keeps the selected indexes pointing at the rows
                // that were on screen when the loop started.
                this.BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion

        #region 单条表格记录修改、删除
        /// <summary>
        /// 修改菜单按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B898DC9D-37BE-4EF9-B4B3-4EB9E8C06C38", "修改"))
            {
                this.EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 修改表格数据
        /// </summary>
        private void EditData()
        {
            // Reached from the edit menu and from a row click; with no selection it warns and
            // leaves the form unchanged.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            // If no record exists for this id, the form is left exactly as it was and hfFormID
            // keeps its previous value.
            string id = Grid1.SelectedRowID;
            Model.Weld_Specifications txt = BLL.SpecificationsService.GetSpecificationsById(id);
            if (txt != null)
            {
                // An empty weld type leaves the dropdown on whatever it showed before.
                if (!string.IsNullOrEmpty(txt.WeldTypeId) )
                {
                    this.drpWeldTypeId.SelectedValue = txt.WeldTypeId;
                }
                this.txtSpecifications.Text = txt.Specifications;
                // A null maximum clears the box so a value from a previously loaded record does
                // not carry over into the next save.
                if (txt.MaxUsingNum != null)
                {
                    this.numMaxUsingNum.Text = txt.MaxUsingNum.ToString();
                }
                else
                {
                    this.numMaxUsingNum.Text = string.Empty;
                }
                this.txtRemark.Text = txt.Remark;
                // Storing the id here switches btnSave_Click from insert to update and gives
                // btnDelete_Click its target.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "B898DC9D-37BE-4EF9-B4B3-4EB9E8C06C38", "提交"))
            {
                string id = this.hfFormID.Text;
                // Rejects the unselected "null" entry before any check or write.
                if (this.drpWeldTypeId.SelectedValue == "null")
                {
                    Alert.ShowInTop("焊材类型不能为空！", MessageBoxIcon.Warning);
                    return;
                }

                // The duplicate check gets the weld type, the trimmed name and the current id,
                // which is empty for a new record; when it returns true nothing is saved.
                if (BLL.SpecificationsService.IsExitSpecifications(this.drpWeldTypeId.SelectedValue, this.txtSpecifications.Text.Trim(), id))
                {
                    Alert.ShowInTop("此规格已存在！", MessageBoxIcon.Warning);
                    return;
                }


                Model.Weld_Specifications newSpecifications = new Model.Weld_Specifications();
                newSpecifications.WeldTypeId = this.drpWeldTypeId.SelectedValue;
                newSpecifications.Specifications = this.txtSpecifications.Text.Trim();
                // An empty box leaves MaxUsingNum unset on the new object.
                if (!string.IsNullOrEmpty(this.numMaxUsingNum.Text))
                {
                    newSpecifications.MaxUsingNum = Funs.GetNewDecimal(this.numMaxUsingNum.Text);
                }
                newSpecifications.Remark = this.txtRemark.Text.Trim();

                // An empty hfFormID means a new record: a fresh id is generated and only CreateMan
                // is set. Otherwise the existing id is reused and only ModifyMan is set.
                if (string.IsNullOrEmpty(id))
                {
                    id = SQLHelper.GetNewID(typeof(Model.Weld_Specifications));
                    newSpecifications.SpecificationsId = id;
                    newSpecifications.CreateMan = this.CurrUser.UserId;
                    BLL.SpecificationsService.AddSpecifications(newSpecifications);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加规格设置");
                }
                else
                {
                    newSpecifications.SpecificationsId = id;
                    newSpecifications.ModifyMan = this.CurrUser.UserId;
                    BLL.SpecificationsService.UpdateSpecifications(newSpecifications);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改规格设置");
                }

                // Refreshes the grid after either write so the saved row shows.
                this.BindGrid();
                ShowNotify("保存成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 判断删除权限
        /// <summary>
        /// 判断删除权限
        /// </summary>
        /// <param name="id">主键</param>
        /// <param name="isShow">如果删除失败，是否需要提示框</param>
        /// <returns>是否可以删除</returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string mess = string.Empty;

            // mess is never assigned in this method, so it returns true for every id and the
            // removal goes ahead.
            if (string.IsNullOrEmpty(mess))
            {
                return true;
            }

            else  //各自系统添加使用判断方式、提示语
            {
                if (isShow)
                {
                    Alert.ShowInTop(mess, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        #region 文本框内容变更事件
        /// <summary>
        /// 文本框内容变更事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 表格双击事件
        /// <summary>
        /// 表格双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // A row click goes straight to EditData, whereas the edit menu first checks the 修改
            // permission.
            this.EditData();
        }
        #endregion
    }
}
