/*
 * Maintains the HJGL_BS_WeldControl table, where each row ties an execution standard and an iso
 * class to three pairs of NDT rate and level. Eight form dropdowns are filled once on first load,
 * and the code treats the string "null" as a dropdown's unselected value: EditData resets them to
 * it before loading a record, and btnSave_Click skips any field still on it. Search, filter, sort
 * and paging all rebuild the list through BindGrid, and the hidden hfFormID carries the edited
 * record's id from EditData to save and delete. Delete, edit and save each check the user's button
 * permission for this page's menu id first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class WeldControl : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // The dropdowns are bound only on the first request; on postbacks they keep their
            // items and selected values.
            if (!IsPostBack)
            {
                // Matches the page-size dropdown to the grid's configured PageSize before any
                // paging event.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                this.drpExecStandardId.DataTextField = "ExecStandardName";
                this.drpExecStandardId.DataValueField = "ExecStandardId";
                // Execution standards are listed by name and keyed by ExecStandardId, the same key
                // the grid query joins on.
                this.drpExecStandardId.DataSource = BLL.HJGL_ExecStandardService.GetExecStandardNameList();
                this.drpExecStandardId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpExecStandardId);

                this.drpISC_ID.DataTextField = "ISC_IsoName";
                this.drpISC_ID.DataValueField = "ISC_ID";
                // Iso classes show ISC_IsoName and store ISC_ID, the key the grid query joins to
                // HJGL_BS_IsoClass.
                this.drpISC_ID.DataSource = BLL.HJGL_PipingClassService.GetIsoClassNameList();
                this.drpISC_ID.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpISC_ID);

                this.drpJoty_Rate.DataTextField = "NDTR_Rate";
                this.drpJoty_Rate.DataValueField = "NDTR_ID";
                // Each of the three rate dropdowns gets its own call to GetNDTRateNameList; each
                // shows NDTR_Rate while storing NDTR_ID, whereas the grid shows NDTR_Name joined
                // on that same id.
                this.drpJoty_Rate.DataSource = BLL.HJGL_DetectionService.GetNDTRateNameList();
                this.drpJoty_Rate.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpJoty_Rate);

                this.drpJoty_C_Rate.DataTextField = "NDTR_Rate";
                this.drpJoty_C_Rate.DataValueField = "NDTR_ID";
                // Same source and fields as drpJoty_Rate, here for the C rate column.
                this.drpJoty_C_Rate.DataSource = BLL.HJGL_DetectionService.GetNDTRateNameList();
                this.drpJoty_C_Rate.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpJoty_C_Rate);

                this.drpJoty_D_Rate.DataTextField = "NDTR_Rate";
                this.drpJoty_D_Rate.DataValueField = "NDTR_ID";
                // Same source and fields as drpJoty_Rate, here for the D rate column.
                this.drpJoty_D_Rate.DataSource = BLL.HJGL_DetectionService.GetNDTRateNameList();
                this.drpJoty_D_Rate.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpJoty_D_Rate);

                this.drpJoty_Level.DataTextField = "Text";
                this.drpJoty_Level.DataValueField = "Value";
                // The three level dropdowns share the Text/Value items from HJGL_Joty_LevelItem;
                // the stored level is the Value, which the grid query returns without a join.
                this.drpJoty_Level.DataSource = BLL.DropListService.HJGL_Joty_LevelItem();
                this.drpJoty_Level.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpJoty_Level);

                this.drpJoty_C_Level.DataTextField = "Text";
                this.drpJoty_C_Level.DataValueField = "Value";
                this.drpJoty_C_Level.DataSource = BLL.DropListService.HJGL_Joty_LevelItem();
                this.drpJoty_C_Level.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpJoty_C_Level);

                this.drpJoty_D_Level.DataTextField = "Text";
                this.drpJoty_D_Level.DataValueField = "Value";
                this.drpJoty_D_Level.DataSource = BLL.DropListService.HJGL_Joty_LevelItem();
                this.drpJoty_D_Level.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpJoty_D_Level);
                
                // The grid is bound last, after every dropdown is ready for EditData.
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定GRID
        private void BindGrid()
        {
            // LEFT JOINs keep a control row even when its standard, iso class or any rate id has
            // no match; the missing names come back NULL. HJGL_BS_NDTRate is joined three times as
            // Rate1, Rate2 and Rate3 so the main, C and D rates are named separately. WHERE 1=1
            // lets later conditions start with AND.
            string strSql = @"SELECT WeldControl.WeldControlId
                                    , WeldControl.ExecStandardId
                                    , WeldControl.ISC_ID
                                    , WeldControl.JotyId
                                    , WeldControl.Joty_Rate
                                    , Rate1.NDTR_Name AS Joty_RateName
                                    , WeldControl.Joty_Level
                                    , WeldControl.JotyId_C
                                    , WeldControl.Joty_C_Rate
                                    , Rate2.NDTR_Name AS Joty_C_RateName
                                    , WeldControl.Joty_C_Level
                                    , WeldControl.JotyId_D
                                    , WeldControl.Joty_D_Rate
                                    , Rate3.NDTR_Name AS Joty_D_RateName
                                    , WeldControl.Joty_D_Level
                                    , ExecStandard.ExecStandardName
                                    , IsoClass.ISC_IsoName
                                FROM  HJGL_BS_WeldControl AS WeldControl
                                 LEFT JOIN HJGL_BS_ExecStandard AS ExecStandard ON ExecStandard.ExecStandardId = WeldControl.ExecStandardId
                                 LEFT JOIN HJGL_BS_IsoClass AS IsoClass ON IsoClass.ISC_ID = WeldControl.ISC_ID
                                 LEFT JOIN HJGL_BS_NDTRate AS Rate1 ON Rate1.NDTR_ID = WeldControl.Joty_Rate
                                 LEFT JOIN HJGL_BS_NDTRate AS Rate2 ON Rate2.NDTR_ID = WeldControl.Joty_C_Rate
                                 LEFT JOIN HJGL_BS_NDTRate AS Rate3 ON Rate3.NDTR_ID = WeldControl.Joty_D_Rate
                          WHERE 1=1";

            List<SqlParameter> listStr = new List<SqlParameter>();
            // Search filters apply to the joined names, not the ids: typing "A" keeps rows whose
            // standard name contains A, and a row with no matching standard has a NULL name, which
            // LIKE does not match, so it drops out while this filter is set.
            if (!string.IsNullOrEmpty(this.txtExecStandardNameS.Text.Trim()))
            {
                strSql += " AND ExecStandard.ExecStandardName LIKE @ExecStandardName";
                listStr.Add(new SqlParameter("@ExecStandardName", "%" + this.txtExecStandardNameS.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtISC_IsoNameS.Text.Trim()))
            {
                // The iso-class filter works the same way and combines with the standard filter by
                // AND.
                strSql += " AND IsoClass.ISC_IsoName LIKE @ISC_IsoName";
                listStr.Add(new SqlParameter("@ISC_IsoName", "%" + this.txtISC_IsoNameS.Text.Trim() + "%"));
            }
            // No login-system condition is added here; only the two search boxes narrow the query.
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            this.Grid1.RecordCount = tb.Rows.Count;
            // RecordCount is taken from the query result; grid header filters from FilteredData
            // are then applied in memory before GetPagedDataTable, given Grid1, produces the rows
            // to bind.
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页选择下拉改变
        /// <summary>
        ///  分页
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored on the grid before rebinding.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉改变
        /// </summary>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown's value is parsed as an integer and the grid rebinds with the new size.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 筛选/过滤
        /// </summary>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 排序
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort direction and field are stored on the grid before rebinding.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletion needs the delete action on this page's menu id; the target is the record
            // EditData loaded into hfFormID, and that load is also what enables this button.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7BF4C0C9-C7B9-4925-9C9B-D6AACB067AC9", "删除"))
            {
                if (judgementDelete(hfFormID.Text, true))
                {
                    BLL.HJGL_WeldControlService.DeleteWeldControlById(hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊缝检测比例对照表");
                    this.BindGrid();
                    // After the grid refresh, the client-side onNewButtonClick script is
                    // registered to run.
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 菜单删除事件
        /// </summary>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7BF4C0C9-C7B9-4925-9C9B-D6AACB067AC9", "删除"))
            {
                this.DeleteData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                // isShow, passed to judgementDelete, is true only for a single selection, so with
                // several rows a refused row is skipped without a message and the rest are still
                // deleted.
                bool returnflag = true;
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    returnflag = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first data key of each selected row is used as its WeldControlId.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(id, returnflag))
                    {
                        BLL.HJGL_WeldControlService.DeleteWeldControlById(id);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊缝检测比例对照表");
                        // This alert is raised once for each deleted row.
                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }
                }

                // One rebind after the loop shows all deletions together.
                this.BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 菜单编辑事件
        /// </summary>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7BF4C0C9-C7B9-4925-9C9B-D6AACB067AC9", "修改"))
            {
                this.EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 编辑方法
        /// </summary>
        private void EditData()
        {
            // Editing needs a selection; the record loaded is the one in SelectedRowID.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            string id = Grid1.SelectedRowID;
            Model.HJGL_BS_WeldControl weldControl = BLL.HJGL_WeldControlService.GetWeldControlById(id);
            // A null result leaves the form fields and hfFormID unchanged.
            if (weldControl != null)
            {
                // Each dropdown starts on its placeholder, and a field is set only when the stored
                // value is non-empty.
                this.drpExecStandardId.SelectedValue = "null";
                this.drpISC_ID.SelectedValue = "null";
                this.drpJoty_Rate.SelectedValue = "null";
                this.drpJoty_Level.SelectedValue = "null";
                this.drpJoty_C_Rate.SelectedValue = "null";
                this.drpJoty_C_Level.SelectedValue = "null";
                this.drpJoty_D_Rate.SelectedValue = "null";
                this.drpJoty_D_Level.SelectedValue = "null";
                // Example: a record with ExecStandardId set and Joty_C_Rate empty shows its
                // standard in drpExecStandardId, while drpJoty_C_Rate stays on "null", so saving
                // it unchanged leaves Joty_C_Rate unassigned again.
                if (!string.IsNullOrEmpty(weldControl.ExecStandardId))
                {
                    this.drpExecStandardId.SelectedValue = weldControl.ExecStandardId;
                }
                if (!string.IsNullOrEmpty(weldControl.ISC_ID))
                {
                    this.drpISC_ID.SelectedValue = weldControl.ISC_ID;
                }
                if (!string.IsNullOrEmpty(weldControl.Joty_Rate))
                {
                    this.drpJoty_Rate.SelectedValue = weldControl.Joty_Rate;
                }
                if (!string.IsNullOrEmpty(weldControl.Joty_Level))
                {
                    this.drpJoty_Level.SelectedValue = weldControl.Joty_Level;
                }
                if (!string.IsNullOrEmpty(weldControl.Joty_C_Rate))
                {
                    this.drpJoty_C_Rate.SelectedValue = weldControl.Joty_C_Rate;
                }
                if (!string.IsNullOrEmpty(weldControl.Joty_C_Level))
                {
                    this.drpJoty_C_Level.SelectedValue = weldControl.Joty_C_Level;
                }
                if (!string.IsNullOrEmpty(weldControl.Joty_D_Rate))
                {
                    this.drpJoty_D_Rate.SelectedValue = weldControl.Joty_D_Rate;
                }
                if (!string.IsNullOrEmpty(weldControl.Joty_D_Level))
                {
                    this.drpJoty_D_Level.SelectedValue = weldControl.Joty_D_Level;
                }
                // hfFormID now names this record, so btnSave_Click updates it and btnDelete
                // deletes it.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving needs the submit action on this page's menu id.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "7BF4C0C9-C7B9-4925-9C9B-D6AACB067AC9", "提交"))
            {
                string id = hfFormID.Text;
                // A fresh model is built from the form alone, each field taken only from a
                // dropdown not on "null".
                Model.HJGL_BS_WeldControl weldControl = new Model.HJGL_BS_WeldControl();
                // The execution standard is the only required field: if it is still on "null", the
                // method warns and returns before anything is written.
                if (this.drpExecStandardId.SelectedValue != "null")
                {
                    weldControl.ExecStandardId = this.drpExecStandardId.SelectedValue;
                }
                else
                {
                    Alert.ShowInTop("请选择执行标准", MessageBoxIcon.Warning);
                    return;
                }

                // The other seven dropdowns are optional; one left on "null" leaves its property
                // unassigned on the model.
                if (this.drpISC_ID.SelectedValue != "null")
                {
                    weldControl.ISC_ID = this.drpISC_ID.SelectedValue;
                }
                if (this.drpJoty_Rate.SelectedValue != "null")
                {
                    weldControl.Joty_Rate = this.drpJoty_Rate.SelectedValue;
                }
                if (this.drpJoty_Level.SelectedValue != "null")
                {
                    weldControl.Joty_Level = this.drpJoty_Level.SelectedValue;
                }
                if (this.drpJoty_C_Rate.SelectedValue != "null")
                {
                    weldControl.Joty_C_Rate = this.drpJoty_C_Rate.SelectedValue;
                }
                if (this.drpJoty_C_Level.SelectedValue != "null")
                {
                    weldControl.Joty_C_Level = this.drpJoty_C_Level.SelectedValue;
                }
                if (this.drpJoty_D_Rate.SelectedValue != "null")
                {
                    weldControl.Joty_D_Rate = this.drpJoty_D_Rate.SelectedValue;
                }
                if (this.drpJoty_D_Level.SelectedValue != "null")
                {
                    weldControl.Joty_D_Level = this.drpJoty_D_Level.SelectedValue;
                }
                // A non-empty hfFormID means EditData loaded a record, so its id is reused and
                // that row is updated.
                if (!string.IsNullOrEmpty(id))
                {
                    weldControl.WeldControlId = id;
                    BLL.HJGL_WeldControlService.UpdateWeldControl(weldControl);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊缝检测比例对照表");
                }
                else
                {
                    // A new record gets its WeldControlId from SQLHelper.GetNewID for this model
                    // type before AddWeldControl is called, so the id is already on the model at
                    // insert.
                    weldControl.WeldControlId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_BS_WeldControl));
                    BLL.HJGL_WeldControlService.AddWeldControl(weldControl);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊缝检测比例对照表");
                }
                // The grid is rebound after either path so the saved row appears at once.
                BindGrid();

                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除判断
        /// <summary>
        /// 删除判断
        /// </summary>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string content = string.Empty;

            // content starts empty; the method returns true while content is empty, and otherwise
            // returns false, showing content as an error only when isShow is true.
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

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Any change in the search boxes re-runs BindGrid with their current text.
            BindGrid();
        }
    }
}
