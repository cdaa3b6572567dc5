/*
 * Runs the weld material maintenance screen: a searchable, paged grid of weld records next to an
 * edit form that is filled from the selected row. Page_Load fills the weld type and steel type
 * dropdowns once. After that, every grid event (paging, page size, column filter, sort, search
 * text, import window close) goes back through BindGrid, which queries the database again each
 * time. The hidden field hfFormID carries the id of the record being edited across postbacks.
 * EditData sets it, btnSave_Click reads it to choose between update and insert, and
 * btnDelete_Click reads it to find the delete target. Every delete path first asks
 * judgementDelete, which refuses records still referenced by plans, stock or usage data.
 */
using System;
using System.Web.UI;
using BLL;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;
using Model;

namespace FineUIPro.Web.WeldMat.BaseInfo
{
    public partial class WeldInfo : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The dropdowns are bound only on the first request; on postbacks they keep their
            // items and selection, and binding again would wipe the user's choices.
            if (!IsPostBack)
            {
                // Sets the page size selector to the grid's configured PageSize so the two agree
                // before the first bind.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpWeldTypeId.DataTextField = "WeldTypeName";
                this.drpWeldTypeId.DataValueField = "WeldTypeId";
                this.drpWeldTypeId.DataSource = WeldTypeService.GetWeldTypeList();
                this.drpWeldTypeId.DataBind();
                // The placeholder is added after DataBind; the save handler treats the selected
                // value "null" as no choice made.
                Funs.FineUIPleaseSelect(this.drpWeldTypeId);
                this.ddlSteelType.DataTextField = "Text";
                this.ddlSteelType.DataValueField = "Value";
                this.ddlSteelType.DataSource = DropListService.HJGL_GetSteTypeList();
                this.ddlSteelType.DataBind();
                Funs.FineUIPleaseSelect(this.ddlSteelType);
                // The spec dropdown gets only the placeholder here; its real items depend on the
                // weld type and are loaded in drpWeldTypeId_SelectedIndexChanged and EditData.
                Funs.FineUIPleaseSelect(this.drpWeldSpec);
                this.BindGrid();
            }
        }

        #endregion

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The left joins keep weld rows that have no matching type or user, and they turn the
            // CreateMan and ModifyMan ids into user names. "WHERE 1=1" lets each optional filter
            // below be appended as " AND ..." without tracking whether it is the first one.
            string strSql = @"SELECT WeldInfo.WeldId, WeldInfo.WeldCode, WeldInfo.WeldName, WeldInfo.WeldSpec,WeldInfo.SteelType,
                                     WeldInfo.ConvertValue, WeldInfo.WarnAmount,WeldInfo.WeldTypeId,WeldType.WeldTypeName,
									 WeldType.WeldUnit, c.UserName AS CreateMan,m.UserName AS ModifyMan
                              FROM Weld_WeldInfo AS WeldInfo
                              LEFT JOIN Weld_WeldType AS WeldType ON WeldType.WeldTypeId =WeldInfo.WeldTypeId 
							  LEFT JOIN dbo.Sys_User c ON c.UserId=WeldInfo.CreateMan
							  LEFT JOIN dbo.Sys_User m ON m.UserId=WeldInfo.ModifyMan
                              WHERE 1=1 ";

            // Search text is sent as parameters wrapped in % for a contains match; for example,
            // typing "E43" gives "%E43%", which matches any code containing E43.
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
            {
                strSql += " AND WeldCode LIKE @WeldCode";
                listStr.Add(new SqlParameter("@WeldCode", "%" + this.txtCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                strSql += " AND WeldName LIKE @WeldName";
                listStr.Add(new SqlParameter("@WeldName", "%" + this.txtName.Text.Trim() + "%"));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable source = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the full query result, before the column filter and paging
            // are applied, so the pager counts every row matching the search boxes.
            Grid1.RecordCount = source.Rows.Count;
            // The grid's column filters are applied in memory to the queried table, and then only
            // the current page's rows are cut out and bound.
            source = GetFilteredTable(Grid1.FilteredData, source);
            var table = this.GetPagedDataTable(Grid1, source);
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();
        }

        /// <summary>
        /// 分页功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new index is stored on the grid before rebinding, because BindGrid reads the
            // paging state from Grid1.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        /// <summary>
        /// 改变每页显示的行数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size is stored on the grid, and the rebind pages the data with it.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 列筛选发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 列排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // The sort field and direction are kept on Grid1 before rebinding, so the paging step
            // in BindGrid sees them.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }

        #region 删除
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Every action on this page is checked against the same menu id, with a different
            // button name each time; this one is the delete right.
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "6556BA03-2560-435D-B9CE-FC29BC06DBF5", "删除"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // hfFormID holds the id loaded by EditData. isShow is true, so the user sees why a
            // blocked delete was refused.
            if (this.judgementDelete(this.hfFormID.Text, true))
            {
                WeldInfoService.DeleteWeldInfoById(this.hfFormID.Text);
                Sys_LogService.AddLog(Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId,"删除焊材信息设置");
                this.BindGrid();
                // Registers the client function onNewButtonClick to run after this response.
                PageContext.RegisterStartupScript("onNewButtonClick();");              
            }
        }

        /// <summary>
        /// 菜单删除事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "6556BA03-2560-435D-B9CE-FC29BC06DBF5", "删除"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                // With several rows selected, refusal messages are suppressed so there is not one
                // alert per row. For example, if three rows are selected and the second is used in
                // a stock-in, rows one and three are deleted and row two is skipped silently.
                bool isShow = true;     //每次只触:单个删除提示
                if (Grid1.SelectedRowIndexArray.Length > 1)     //置false：多个删除
                {
                    isShow = false;
                }
                foreach (int index in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of the row is the record id passed to the delete check
                    // and the service.
                    string rowID = Grid1.DataKeys[index][0].ToString();
                    if (this.judgementDelete(rowID, isShow))
                    {
                        BLL.WeldInfoService.DeleteWeldInfoById(rowID);
                        BLL.Sys_LogService.AddLog(Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊材信息设置");
                        // A success notification is raised for each row actually deleted.
                        ShowNotify("删除完成！", MessageBoxIcon.Success);
                    }
                }
                this.BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 菜单修改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "6556BA03-2560-435D-B9CE-FC29BC06DBF5", "修改"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            this.EditData();
        }

        /// <summary>
        /// 编辑数据方法
        /// </summary>
        private void EditData()
        {
            // Editing needs a selection, because both the menu edit and the row click read the
            // selected row id.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            // SelectedRowID is the key of the selected row; for a row click, that is the clicked
            // row.
            string id = Grid1.SelectedRowID;
            Weld_WeldInfo weld = WeldInfoService.GetWeldInfoById(id);
            if (weld != null)
            {
                this.txtWeldCode.Text = weld.WeldCode;
                this.txtWeldName.Text = weld.WeldName;
                // The unit text and the spec list both depend on the weld type, so they are filled
                // only when the record has a type. The spec list is rebuilt for that type before
                // any spec can be selected.
                if (!string.IsNullOrEmpty(weld.WeldTypeId))
                {
                    this.drpWeldTypeId.SelectedValue = weld.WeldTypeId;
                    Model.Weld_WeldType weldTypeName = BLL.WeldTypeService.GetWeldTypeById(drpWeldTypeId.SelectedValue);
                    if (weldTypeName != null)
                    {
                        this.txtWeldUnit.Text = weldTypeName.WeldUnit;
                    }
                    this.drpWeldSpec.Items.Clear();
                    this.drpWeldSpec.DataTextField = "Specifications";
                    this.drpWeldSpec.DataValueField = "SpecificationsId";
                    this.drpWeldSpec.DataSource = BLL.SpecificationsService.GetSpecificationsByWeldTypeId(weld.WeldTypeId);
                    this.drpWeldSpec.DataBind();
                    Funs.FineUIPleaseSelect(this.drpWeldSpec);
                    if (!string.IsNullOrEmpty(weld.WeldSpec))
                    {
                        // WeldSpec stores the spec text, not its id, so the matching
                        // SpecificationsId is found by type plus text; if nothing matches, the
                        // placeholder stays selected.
                        Model.Weld_Specifications Col = BLL.SpecificationsService.GetSpecificationsByWeldTypeIdSpec(weld.WeldTypeId, weld.WeldSpec);
                        if (Col != null)
                        {
                            this.drpWeldSpec.SelectedValue = Col.SpecificationsId;
                        }
                    }
                }
                // The steel type is stored as the dropdown value itself, so it can be selected
                // directly.
                if (!string.IsNullOrEmpty(weld.SteelType))
                {
                    this.ddlSteelType.SelectedValue = weld.SteelType;
                }

                // Empty nullable numbers clear their text boxes explicitly; otherwise values from
                // a previously selected row would remain.
                if (weld.ConvertValue.HasValue)
                {
                    this.txtConvertValue.Text = weld.ConvertValue.ToString();
                }
                else
                {
                    this.txtConvertValue.Text = string.Empty;
                }
                if (weld.WarnAmount.HasValue)
                {
                    this.txtWarnAmount.Text = weld.WarnAmount.ToString();
                }
                else
                {
                    this.txtWarnAmount.Text = string.Empty;
                }
                // Setting hfFormID marks the form as editing this id, so Save updates it and
                // Delete targets it.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }

        /// <summary>
        /// 单击行事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            this.EditData();
        }
        #endregion

        #region 保存方法
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving needs the submit right on the same menu id.
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "6556BA03-2560-435D-B9CE-FC29BC06DBF5", "提交"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            string weldId = this.hfFormID.Text;
            // The duplicate check uses the brand name and the spec text, and the current id is
            // passed with them; for a new record that id is empty.
            if (WeldInfoService.IsExitWeld(this.txtWeldName.Text.Trim(), this.drpWeldSpec.SelectedText, weldId))
            {
                Alert.ShowInTop("此焊材的牌号和规格已存在！", MessageBoxIcon.Warning);
                return;
            }

            // "null" is the placeholder value, so this means no weld type was chosen.
            if (this.drpWeldTypeId.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择焊材类型！", MessageBoxIcon.Warning);
                return;
            }

            if (this.drpWeldSpec.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择焊材规格！", MessageBoxIcon.Warning);
                return;
            }

            if (this.ddlSteelType.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择钢材类型！", MessageBoxIcon.Warning);
                return;
            }

            Weld_WeldInfo newWeld = new Weld_WeldInfo();
            newWeld.WeldCode = this.txtWeldCode.Text.Trim();
            newWeld.WeldName = this.txtWeldName.Text.Trim();
            // The spec is saved as its display text, which is what EditData later matches back to
            // a SpecificationsId.
            newWeld.WeldSpec = this.drpWeldSpec.SelectedText;
            if (this.drpWeldTypeId.SelectedValue != "null")
            {
                newWeld.WeldTypeId = this.drpWeldTypeId.SelectedValue;
            }
            if (this.ddlSteelType.SelectedValue != "null")
            {
                newWeld.SteelType = this.ddlSteelType.SelectedValue;
            }
            // The optional numeric fields are converted from text by Funs.GetNewDecimal; EditData
            // shows them again through ToString.
            newWeld.ConvertValue = Funs.GetNewDecimal(this.txtConvertValue.Text.Trim());
            newWeld.WarnAmount = Funs.GetNewDecimal(this.txtWarnAmount.Text.Trim());
            // An empty hfFormID means a new record: a new id is generated and CreateMan is set.
            // Otherwise the existing id is updated and ModifyMan is recorded; the grid query shows
            // both as user names.
            if (string.IsNullOrEmpty(weldId))
            {
                weldId = BLL.SQLHelper.GetNewID(typeof(Model.Weld_WeldInfo));
                newWeld.WeldId = weldId;
                newWeld.CreateMan = CurrUser.UserId;
                BLL.WeldInfoService.AddWeldInfo(newWeld);
                BLL.Sys_LogService.AddLog(Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId,"添加焊材信息");
            }
            else
            {
                newWeld.WeldId = weldId;
                newWeld.ModifyMan = CurrUser.UserId;
                WeldInfoService.UpdateWeldInfo(newWeld);
                Sys_LogService.AddLog(Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊材信息");
            }
            // Rebinds so the saved row appears with its joined type and user names.
            this.BindGrid();
            ShowNotify("保存成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript("onNewButtonClick();");
        }
        #endregion

        #region 判断能否删除
        /// <summary>
        /// 判断是能否删除
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns>可以删除为True</returns>
        private bool judgementDelete(string id, bool isShow)
        {
            // Each check below overwrites the message, so when a record is used in several places
            // only the last match is shown. For example, a weld used in both a project plan and a
            // stock-in reports the stock-in message.
            string errorInfos = string.Empty;
            if (BLL.ProjectPlanService.GetProjectPlanNumByWeldId(id) > 0)
            {
                errorInfos = "项目计划中已经使用了该焊材，不能删除！";
            }
            if (BLL.StockInitService.GetStockInitByWeldId(id) > 0)
            {
                errorInfos = "库存初始化中已经使用了该焊材，不能删除！";
            }
            if (BLL.StockInService.GetStockInByWeldId(id) > 0)
            {
                errorInfos = "焊材入库录入中已经使用了该焊材，不能删除！";
            }
            if (BLL.UsingPlanService.GetUsingPlanByWeldId(id) > 0)
            {
                errorInfos = "领料计划录入中已经使用了该焊材，不能删除！";
            }
            // An empty message means no referencing data was found, so the delete may go ahead.
            if (string.IsNullOrEmpty(errorInfos))
            {
                return true;
            }
            else
            {
                // isShow is false only for multi-row deletes from the menu.
                if (isShow)
                {
                    Alert.ShowInTop(errorInfos, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Each change of search text queries and binds the grid again with the new LIKE
            // filters.
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 下拉框绑定时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpWeldTypeId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The spec list is cleared first so that specs of the previous type do not linger.
            // Both branches end with only a placeholder selected or with a fresh list, so changing
            // the type always resets the spec choice.
            this.drpWeldSpec.Items.Clear();
            if (this.drpWeldTypeId.SelectedValue != "null")
            {
                Model.Weld_WeldType weldType = BLL.WeldTypeService.GetWeldTypeById(drpWeldTypeId.SelectedValue);
                if (weldType != null)
                {
                    this.txtWeldUnit.Text = weldType.WeldUnit;
                }
                else
                {
                    this.txtWeldUnit.Text = string.Empty;
                }
                this.drpWeldSpec.DataTextField = "Specifications";
                this.drpWeldSpec.DataValueField = "SpecificationsId";
                this.drpWeldSpec.DataSource = BLL.SpecificationsService.GetSpecificationsByWeldTypeId(drpWeldTypeId.SelectedValue);
                this.drpWeldSpec.DataBind();
                Funs.FineUIPleaseSelect(this.drpWeldSpec);
                // Index 0 is the placeholder just added, so the user must choose a spec for the
                // new type.
                this.drpWeldSpec.SelectedIndex = 0;
            }
            else
            {
                this.txtWeldUnit.Text = string.Empty;
                BLL.Funs.FineUIPleaseSelect(this.drpWeldSpec);
                this.drpWeldSpec.SelectedIndex = 0;
            }
        }
        
        /// <summary>
        /// 导入按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnIn_Click(object sender, EventArgs e)
        {
            // The import right is checked; this handler reports a refusal as a notification rather
            // than an alert.
            if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "6556BA03-2560-435D-B9CE-FC29BC06DBF5", "导入"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // Opens the import page in Window1; when that window closes, Window1_Close rebinds the
            // grid.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("WeldInfoIn.aspx", "导入 - ")));
        }

        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Rebinds after the import window closes so that newly imported rows are listed.
            this.BindGrid();
        }
    }
}
