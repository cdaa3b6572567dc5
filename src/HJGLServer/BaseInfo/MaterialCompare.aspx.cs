/*
 * Maintains records that pair a steel with a welding method and two welding materials. They are
 * shown in a paged grid that joins the steel, method and material tables to display names.
 * Page_Load fills five dropdowns once: drpName searches by steel, and drpSteel, drpWME, drpWMT1
 * and drpWMT2 serve the edit form, each with a placeholder entry. BindGrid filters only on drpName
 * and then applies grid column filters and paging; every grid event and every finished write calls
 * it. hfFormID holds the id that EditData loaded, btnSave_Click adds a record when it is empty and
 * updates otherwise, and deletes pass through judgementDelete.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Data.SqlClient;
using BLL;
using Model;
namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class MaterialCompare : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // The dropdowns are filled only on the first request; on postbacks they keep their
            // items and selections.
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                // drpName and drpSteel both list the steels returned by GetSteelList; drpName
                // drives the search and drpSteel the edit form.
                this.drpName.DataTextField = "STE_Name";
                this.drpName.DataValueField = "STE_ID";

                this.drpName.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.drpName.DataBind();
                // The placeholder added here is what later comparisons with Const._Null treat as
                // "nothing chosen".
                Funs.FineUIPleaseSelect(this.drpName);

                this.drpSteel.DataTextField = "STE_Name";
                this.drpSteel.DataValueField = "STE_ID";

                this.drpSteel.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.drpSteel.DataBind();
                Funs.FineUIPleaseSelect(this.drpSteel);

                this.drpWME.DataTextField = "WME_Name";
                this.drpWME.DataValueField = "WME_ID";

                this.drpWME.DataSource = BLL.HJGL_WeldingMethodService.GetWeldMethodNameList();
                this.drpWME.DataBind();
                Funs.FineUIPleaseSelect(this.drpWME);

                this.drpWMT1.DataTextField = "WMT_MatCode";
                this.drpWMT1.DataValueField = "WMT_ID";

                // drpWMT1 and drpWMT2 are filled from GetMaterialList called with different
                // arguments, so each dropdown holds only its own set of materials.
                this.drpWMT1.DataSource = BLL.HJGL_ConsumablesService.GetMaterialList("1");
                this.drpWMT1.DataBind();
                Funs.FineUIPleaseSelect(this.drpWMT1);

                this.drpWMT2.DataTextField = "WMT_MatCode";
                this.drpWMT2.DataValueField = "WMT_ID";

                this.drpWMT2.DataSource = BLL.HJGL_ConsumablesService.GetMaterialList("2");
                this.drpWMT2.DataBind();
                Funs.FineUIPleaseSelect(this.drpWMT2);

                this.BindGrid();
            }
        }
        #endregion
        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Four LEFT JOINs keep a pairing row even when a referenced steel, method or material
            // row is missing; the matching name columns then come back null. The welding-materials
            // table is joined twice under two aliases, once for each material id, and the names
            // are returned as WeldMaterial1 and WeldMaterial2.
            string strSql = @"SELECT MaterialCompare.MaterialCompareId,MaterialCompare.STE_ID,Steel.STE_Name,MaterialCompare.WME_ID,WeldMethod .WME_Name,MaterialCompare.WMT_ID1,WeldMaterial1.WMT_MatName as WeldMaterial1,MaterialCompare.WMT_ID2,WeldMaterial2.WMT_MatName as WeldMaterial2,MaterialCompare.Remark FROM dbo.HJGL_BS_MaterialCompare AS MaterialCompare LEFT JOIN dbo.HJGL_BS_Steel AS Steel ON Steel.STE_ID = MaterialCompare.STE_ID LEFT JOIN dbo.HJGL_BS_WeldMethod AS WeldMethod  ON WeldMethod .WME_ID=MaterialCompare.WME_ID LEFT JOIN dbo.HJGL_BS_WeldMaterial AS WeldMaterial1 ON WeldMaterial1.WMT_ID=MaterialCompare.WMT_ID1 LEFT JOIN dbo.HJGL_BS_WeldMaterial AS WeldMaterial2 ON WeldMaterial2.WMT_ID=MaterialCompare.WMT_ID2 WHERE 1=1";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The steel filter is added only when the search dropdown is off its placeholder. The
            // selected id is matched exactly, not with LIKE.
            if (this.drpName.SelectedValue != Const._Null)
            {
                strSql += " AND MaterialCompare.STE_ID = @STE_ID";
                listStr.Add(new SqlParameter("@STE_ID", this.drpName.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The pager total is taken from the query result before grid filters and paging trim
            // it.
            Grid1.RecordCount = tb.Rows.Count;
            // Header filters are applied in memory, and then only the current page's rows are
            // bound.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion
        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The page index is stored on the grid before rebinding because BindGrid reads it from
            // there.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        /// <summary>
        /// 改变每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every page-size value must parse as an integer, or Convert.ToInt32 throws.
            Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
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
        /// 列头排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort settings are stored on the grid first so the rebind uses them.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion
        #region 删除数据
        /// <summary>
        /// Deletes the record loaded in the form, identified by hfFormID, after the permission
        /// check for this page's fixed id.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "671B079F-5576-42D7-BEDE-16C6E496BA67", BLL.Const.BtnDelete))
            {
                // The single-record path passes isShow as true, so any refusal would appear in an
                // alert.
                if (judgementDelete(hfFormID.Text, true))
                {
                    HJGL_MaterialCompareService.DeleteMaterialCompare(hfFormID.Text);
                    BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "删除材质焊材对照信息");
                    BindGrid();
                    // Queues the client-side function onNewButtonClick for when the response
                    // arrives.
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 删除菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "671B079F-5576-42D7-BEDE-16C6E496BA67", BLL.Const.BtnDelete))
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
            // Nothing happens when no rows are selected.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                bool isShow = true;
                // With several rows selected, isShow becomes false so refusals do not each raise
                // an alert.
                if (Grid1.SelectedRowIndexArray.Length > 1) { isShow = false; }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The row index refers to the current page, and the first data key holds the
                    // pairing id.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(rowID, isShow))
                    {
                        BLL.HJGL_MaterialCompareService.DeleteMaterialCompare(rowID);
                        BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "删除材质焊材对照信息");
                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }
                }
                // The grid is rebound once after the whole batch.
                BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion
        #region 编辑事件
        /// <summary>
        /// 编辑菜单事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "671B079F-5576-42D7-BEDE-16C6E496BA67", Const.BtnModify))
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
            // Editing needs a selection; only SelectedRowID is loaded, however many rows are
            // selected.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            string id = Grid1.SelectedRowID;
            // If no record is found for the id, the form is left as it was.
            Model.HJGL_BS_MaterialCompare mainItem = BLL.HJGL_MaterialCompareService.getMaterialCompare(id);
            if (mainItem != null)
            {
                // Each dropdown starts on its placeholder, and an id is set only when it is
                // non-empty.
                this.drpSteel.SelectedValue = Const._Null;
                this.drpWME.SelectedValue = Const._Null;
                this.drpWMT1.SelectedValue = Const._Null;
                this.drpWMT2.SelectedValue = Const._Null;
                if (!string.IsNullOrEmpty(mainItem.STE_ID))
                {
                    this.drpSteel.SelectedValue = mainItem.STE_ID;
                }
                if (!string.IsNullOrEmpty( mainItem.WME_ID))
                {
                    this.drpWME.SelectedValue = mainItem.WME_ID;
                }
                if (!string.IsNullOrEmpty(mainItem.WMT_ID1))
                {
                    this.drpWMT1.SelectedValue = mainItem.WMT_ID1;
                }
                if (!string.IsNullOrEmpty(mainItem.WMT_ID2))
                {
                    this.drpWMT2.SelectedValue = mainItem.WMT_ID2;
                }
                this.txtRemark.Text = mainItem.Remark;
                // Storing the id makes the next save an update, and enabling btnDelete allows this
                // record to be deleted.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }

        #endregion
        #region 保存事件
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, this.CurrUser.UserId, "671B079F-5576-42D7-BEDE-16C6E496BA67", Const.BtnSubmit))
            {
                string id = this.hfFormID.Text;
                // The duplicate check receives the steel and method values exactly as selected,
                // placeholder included, plus the current id. A clash stops the save before
                // anything is written.
                if (BLL.HJGL_MaterialCompareService.IsExistMaterialCompare(drpSteel.SelectedValue,drpWME.SelectedValue, id))
                {
                    Alert.ShowInTop("此材质焊材对照代号已存在！", MessageBoxIcon.Warning);
                    return;
                }

                // A dropdown left on its placeholder leaves the matching property unset, so the
                // placeholder value is never stored as an id.
                Model.HJGL_BS_MaterialCompare mainItem = new Model.HJGL_BS_MaterialCompare();
                if (drpSteel.SelectedValue != Const._Null)
                {
                    mainItem.STE_ID = drpSteel.SelectedValue;
                }
                if (drpWME.SelectedValue != Const._Null)
                {
                    mainItem.WME_ID = drpWME.SelectedValue;
                }
                if (this.drpWMT1.SelectedValue != Const._Null)
                {
                    mainItem.WMT_ID1 = drpWMT1.SelectedValue;
                }
                if (this.drpWMT2.SelectedValue != Const._Null)
                {
                    mainItem.WMT_ID2 = drpWMT2.SelectedValue;
                }
                mainItem.Remark = this.txtRemark.Text.Trim();
                // An empty hfFormID means add; otherwise the loaded id is copied in so that
                // updateMaterialCompare targets that row.
                if (string.IsNullOrEmpty(id))
                {
                    BLL.HJGL_MaterialCompareService.AddMaterialCompare(mainItem);
                    BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "添加材质焊材对照信息");
                }
                else
                {
                    mainItem.MaterialCompareId = id;
                    BLL.HJGL_MaterialCompareService.updateMaterialCompare(mainItem);
                    BLL.Sys_LogService.AddLog(Const.System_2, CurrUser.LoginProjectId, CurrUser.UserId, "修改材质焊材对照信息");
                }
                // After a write the grid is rebound, a confirmation is shown, and onNewButtonClick
                // is queued for the client.
                BindGrid();
                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 删除判断
        /// </summary>
        /// <param name="id"></param>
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
                // The isShow flag decides whether a refusal is shown; DeleteData clears it for
                // multi-row deletes.
                if (isShow)
                {
                    Alert.ShowInTop(content, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Handler for search inputs: any change reruns BindGrid with the current selections.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
    }
}
