/*
 * Manages steel material entries through a searchable, paged grid and a side form. BindGrid builds
 * the query from the code, name and steel type filters and joins the class and group names; the
 * filter, paging, sort and save handlers all rebind through it. EditData loads a row and puts its
 * id in hfFormID, and btnSave_Click inserts when that field is empty or updates otherwise, after
 * rejecting a code that already exists. After each successful save deleteDoule removes
 * unreferenced extra rows sharing a code, while judgementDelete blocks deleting a material that is
 * still referenced elsewhere.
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
    public partial class Material : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only the account "gly" may change the in-use checkbox; for every other user it
                // is disabled, yet btnSave_Click still writes cbIsUse.Checked into IsUse.
                if (this.CurrUser.Account == "gly")
                {
                    this.cbIsUse.Enabled = true;
                }
                else
                {
                    this.cbIsUse.Enabled = false;
                }

                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();  

                // Two dropdowns take the same steel-type list: ddlSteType belongs to the edit form
                // and drpSteType to the search toolbar, and the code treats the value "null" as no
                // choice in both.
                ddlSteType.DataTextField = "Text";
                ddlSteType.DataValueField = "Value";
                ddlSteType.DataSource = BLL.DropListService.HJGL_GetSteTypeList();    //钢材类型
                ddlSteType.DataBind();
                Funs.FineUIPleaseSelect(ddlSteType);

                drpSteType.DataTextField = "Text";
                drpSteType.DataValueField = "Value";
                drpSteType.DataSource = BLL.DropListService.HJGL_GetSteTypeList();    //钢材类型
                drpSteType.DataBind();
                Funs.FineUIPleaseSelect(drpSteType);

                // Material classes are listed in full; the group list below starts with every
                // group ordered by MaterialGroupCode and is narrowed only when a class is picked,
                // in drpMaterialClass_SelectedIndexChanged.
                this.drpMaterialClass.DataTextField = "MaterialClass";
                this.drpMaterialClass.DataValueField = "MaterialClassId";
                this.drpMaterialClass.DataSource = BLL.HJGL_MaterialClassService.GetMaterialClassList();
                this.drpMaterialClass.DataBind();
                Funs.FineUIPleaseSelect(this.drpMaterialClass);

                //材料组
                this.drpMaterialGroup.DataTextField = "MaterialGroup";
                this.drpMaterialGroup.DataValueField = "MaterialGroupId";
                this.drpMaterialGroup.DataSource = (from x in Funs.DB.HJGL_BS_MaterialGroup  orderby x.MaterialGroupCode select x ).ToList();
                this.drpMaterialGroup.DataBind();
                Funs.FineUIPleaseSelect(this.drpMaterialGroup);

                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // The two LEFT JOINs turn the MaterialType and MaterialGroup ids into display names
            // and keep steels whose class or group has no match, giving them null names. WHERE 1=1
            // lets each filter below start with AND.
            string strSql = @"SELECT Steel.STE_ID,Steel.STE_Code,Steel.STE_Name,Steel.STE_SteelType,Steel.STE_Remark,
                                     Steel.MaterialType,Steel.MaterialGroup,MaterialClas.MaterialClass as MaterialClassName,
						             MaterialGroup.MaterialGroup as MaterialGroupName,Steel.HardQuaStandard,Steel.IsUse
                               FROM HJGL_BS_Steel AS  Steel
                               LEFT JOIN HJGL_BS_MaterialClass AS MaterialClas ON Steel.MaterialType=MaterialClas.MaterialClassId
                               LEFT JOIN HJGL_BS_MaterialGroup AS MaterialGroup ON Steel.MaterialGroup=MaterialGroup.MaterialGroupId
                               WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Code and name filters are trimmed and wrapped in % on both sides, so typing 304
            // matches any code that contains 304 anywhere; the values go in as parameters, not
            // into the SQL text.
            if (!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
            {
                strSql += " AND STE_Code LIKE @STE_Code";
                listStr.Add(new SqlParameter("@STE_Code", "%" + this.txtCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                strSql += " AND STE_Name LIKE @STE_Name";
                listStr.Add(new SqlParameter("@STE_Name", "%" + this.txtName.Text.Trim() + "%"));
            }
            // The steel type filter is an exact match and is skipped while the toolbar dropdown
            // holds the "null" value.
            if (this.drpSteType.SelectedValue != "null")
            {
                strSql += " AND STE_SteelType = @STE_SteelType";
                listStr.Add(new SqlParameter("@STE_SteelType", this.drpSteType.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the query result before the grid's column filters and paging
            // are applied by the two helpers.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // The first data key of the clicked row is read as the steel id. The click only
            // updates cbIsUse, and an IsUse that is anything but true leaves it unchecked.
            object[] keys = Grid1.DataKeys[e.RowIndex];
            var steel = BLL.HJGL_MaterialService.GetSteelBySteID(keys[0].ToString());
            if (steel.IsUse == true)
            {
                this.cbIsUse.Checked = true;
            }
            else
            {
                this.cbIsUse.Checked = false;
            }
        }

        #region
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Only the page index changes; BindGrid re-runs the query with the current toolbar
            // filters.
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
            // The chosen size is parsed as an integer and applies from the rebind onward.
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
            // Direction and field are stored on the grid before the rebind so it sees the new
            // order.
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
            // Deletes the material held in hfFormID under the "删除" right of this page's menu id,
            // and only when judgementDelete finds no reference.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0013", "删除"))
            {
                // isShow is true, so a blocking reference is reported in an error alert.
                if (judgementDelete(this.hfFormID.Text, true))
                {
                    BLL.HJGL_MaterialService.DeleteSteel(this.hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除材质信息");

                    this.BindGrid();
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
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0013", "删除"))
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
            // Does nothing when no row is selected. With several rows selected judgementDelete
            // stays silent: selecting three rows where one is used by a pipeline deletes the other
            // two, raises the success alert twice and says nothing about the third.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                if (this.Grid1.SelectedRowIndexArray.Length > 1)
                {
                    isShow = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(rowID, isShow))
                    {
                        BLL.HJGL_MaterialService.DeleteSteel(rowID);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除材质信息");

                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }
                }
                // The grid is rebound once after the loop, and the client script is queued as
                // after a single delete.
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
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0013", "修改"))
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
            // Editing needs a selected row; SelectedRowID names the record to load.
            if (Grid1.SelectedRowIndexArray.Length <= 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            string rowID = Grid1.SelectedRowID;
            var steel = BLL.HJGL_MaterialService.GetSteelBySteID(rowID);
            if (steel != null)
            {
                this.txtSte_Code.Text = steel.STE_Code;
                this.txtSte_Name.Text = steel.STE_Name;
                this.txtRemark.Text = steel.STE_Remark;
                // An empty steel type puts the form dropdown back on the "null" choice, while
                // class and group are assigned straight from the record.
                if (!string.IsNullOrEmpty(steel.STE_SteelType))
                {
                    this.ddlSteType.SelectedValue = steel.STE_SteelType;
                }
                else
                {
                    this.ddlSteType.SelectedValue = "null";
                }
                this.drpMaterialClass.SelectedValue = steel.MaterialType;
                this.drpMaterialGroup.SelectedValue = steel.MaterialGroup;
                this.txtHardQuaStandard.Text = steel.HardQuaStandard;
                // Storing the id in hfFormID turns the next save into an update, and the delete
                // button is enabled because it acts on that id.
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
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0013", "提交"))
            {
                // Empty for a new material, otherwise the id set by EditData.
                string newKeyId = this.hfFormID.Text;

                // The code check runs before anything is built, with newKeyId passed alongside the
                // code; a duplicate ends the method with a warning, so nothing is written and
                // deleteDoule does not run.
                if (BLL.HJGL_MaterialService.IsExitSteelCode(this.txtSte_Code.Text.Trim(), newKeyId))
                {
                    Alert.ShowInTop("此材质代号已存在！", MessageBoxIcon.Warning);
                    return;
                }
                Model.HJGL_BS_Steel steel = new Model.HJGL_BS_Steel();
                steel.STE_Code = this.txtSte_Code.Text.Trim();
                steel.STE_Name = this.txtSte_Name.Text.Trim();
                steel.STE_Remark = this.txtRemark.Text.Trim();
                steel.HardQuaStandard = this.txtHardQuaStandard.Text.Trim();
                // Each dropdown still on "null" leaves its field unset on the model instead of
                // storing the string "null".
                if (this.ddlSteType.SelectedValue != "null")
                {
                    steel.STE_SteelType = this.ddlSteType.SelectedValue;
                }
                if (drpMaterialClass.SelectedValue != "null")
                {
                    steel.MaterialType = this.drpMaterialClass.SelectedValue;
                }
                if (drpMaterialGroup.SelectedValue != "null")
                {
                    steel.MaterialGroup = this.drpMaterialGroup.SelectedValue;
                }
                // IsUse always gets an explicit true or false from the checkbox, whether or not
                // the current user could change it.
                if (this.cbIsUse.Checked)
                {
                    steel.IsUse = true;
                }
                else
                {
                    steel.IsUse = false;
                }
                // No STE_ID is set on the insert path; the update path writes back to the id from
                // hfFormID.
                if (string.IsNullOrEmpty(newKeyId))
                {
                    BLL.HJGL_MaterialService.AddSteel(steel);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加材质信息");
                }
                else
                {
                    steel.STE_ID = newKeyId;
                    BLL.HJGL_MaterialService.UpdateSteel(steel);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改材质信息");
                }

                // Rebinding, the success alert and the client script all happen before
                // deleteDoule, so rows it removes still show until the next bind.
                this.BindGrid();
                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            // Reached only after a successful save, since both the duplicate-code branch and the
            // missing-right branch return first.
            deleteDoule();
        }

        /// <summary>
        /// 删除材质重复数据
        /// </summary>
        private void deleteDoule()
        {
            // Collects the ids of extra copies to delete, each at most once.
            List<string> listSteId = new List<string>();
            var steelS = from x in Funs.DB.HJGL_BS_Steel select x;
            foreach (var item in steelS)
            {
                // One query per row makes this N+1 against the database, and each row of a
                // duplicated code is visited once per copy; the list check keeps each id only
                // once. The first copy of each code by id is never listed, so one row is kept.
                var steels = from x in Funs.DB.HJGL_BS_Steel where x.STE_Code == item.STE_Code orderby x.STE_ID select x;
                if (steels.Count() > 1)
                {
                    // For example, a code held by ids a, b and c in that order yields b and c on
                    // each of its three visits, and the Contains check keeps the list at b, c.
                    foreach (var steel in steels.Skip(1))
                    {
                        if (!listSteId.Contains(steel.STE_ID))
                        {
                            listSteId.Add(steel.STE_ID);
                        }
                    }
                }
            }
            // Each listed id is removed only when nothing references it; any single reference
            // keeps that copy.
            if (listSteId.Count() > 0)
            {
                foreach (var item in listSteId)
                {
                    // The same references as in judgementDelete are checked here, including both
                    // steel columns of the joint info table.
                    var mc = Funs.DB.HJGL_BS_MaterialCompare.FirstOrDefault(x => x.STE_ID == item);
                    var isoInfo = Funs.DB.HJGL_PW_IsoInfo.FirstOrDefault(x => x.STE_ID == item);
                    // A welding procedure that uses the id as either STE_ID1 or STE_ID2 counts as
                    // a reference.
                    var wp = Funs.DB.HJGL_WeldingProcedure_WeldingProcedure.FirstOrDefault(x => x.STE_ID1 == item || x.STE_ID2 == item);
                    if (mc == null && isoInfo == null && wp == null
                        && BLL.HJGL_PW_JointInfoService.GetJointInfoBySTEID(item) == 0
                        && BLL.HJGL_PW_JointInfoService.GetJointInfoBySTEID2(item) == 0)
                    {
                        // Listed copies that nobody references are deleted; the first copy of each
                        // code was not listed and stays.
                        BLL.HJGL_MaterialService.DeleteSteel(item);
                    }
                }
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
            // The checks run in sequence and a later match overwrites content, so a material used
            // by both a pipeline and the material compare table reports only the compare-table
            // message.
            if (BLL.HJGL_PW_IsoInfoService.GetIsoInfoBySteId(id) > 0)
            {
                content = "管线中已经使用了该材质，不能删除！";
            }
            // Both joint lookups set the same message, so a reference from either steel column of
            // a joint blocks deletion.
            if (BLL.HJGL_PW_JointInfoService.GetJointInfoBySTEID(id) > 0)
            {
                content = "焊口中已经使用了该材质，不能删除！";
            }
            if (BLL.HJGL_PW_JointInfoService.GetJointInfoBySTEID2(id) > 0)
            {
                content = "焊口中已经使用了该材质，不能删除！";
            }
            if (BLL.HJGL_MaterialCompareService.GetMaterialCompareCountByste(id) > 0)
            {
                content = "材质对照表已经使用了该材质，不能删除！";
            }
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                // With isShow false the method still returns false but raises no alert.
                if (isShow)
                {
                    Alert.ShowInTop(content, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// 文本框内容改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Any search box change rebinds with all three toolbar filters applied together.
            this.BindGrid();
        }

        /// <summary>
        /// 材料类别
        /// </summary>
        /// <param name="MaterialType"></param>
        /// <returns></returns>
        protected string ConvertMaterialType(object MaterialType)
        {
            // Returns an empty string for a null value or an id with no matching class, otherwise
            // that class's name.
            string str = string.Empty;
            if (MaterialType != null)
            {
                var nty = BLL.HJGL_MaterialClassService.GetMaterialClassById(MaterialType.ToString());
                if (nty != null)
                {
                    str = nty.MaterialClass;
                }
            }
            return str;
        }

        /// <summary>
        /// 材料组
        /// </summary>
        /// <param name="MaterialType"></param>
        /// <returns></returns>
        protected string ConvertMaterialGroup(object MaterialType)
        {
            // The same rule for groups: empty for a null value or an unknown id, otherwise the
            // group name.
            string str = string.Empty;
            if (MaterialType != null)
            {
                var nty = BLL.HJGL_MaterialGroupService.GetMaterialGroupById(MaterialType.ToString());
                if (nty != null)
                {
                    str = nty.MaterialGroup;
                }
            }
            return str;
        }

        #region 材料类别选择事件
        /// <summary>
        /// 材料类别选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpMaterialClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are cleared before rebinding so only groups of the chosen class remain, and
            // the please-select item is added again after the bind.
            this.drpMaterialGroup.Items.Clear();
            this.drpMaterialGroup.DataTextField = "MaterialGroup";
            this.drpMaterialGroup.DataValueField = "MaterialGroupId";
            this.drpMaterialGroup.DataSource = HJGL_MaterialGroupService.GetMaterialGroupByMaterialClassId(this.drpMaterialClass.SelectedValue);
            this.drpMaterialGroup.DataBind();
            Funs.FineUIPleaseSelect(this.drpMaterialGroup);
        }
        #endregion
        #endregion
    }
}
