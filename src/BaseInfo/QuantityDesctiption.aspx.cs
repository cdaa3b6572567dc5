/*
 * Maintains quantity description records through a filtered, paged grid of
 * Base_QuantityDesctiption rows joined to their discipline, plus a side form to add, edit and
 * delete them. Page_Load fills the type and discipline lists and binds the grid once. After that,
 * every filter, paging, save or delete handler calls BindGrid, which rebuilds the query from the
 * current filter choices. EditData writes the loaded record's key into hfFormID, and btnSave_Click
 * inserts when that field is empty and updates otherwise, so hfFormID is the state linking the
 * grid to the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using BLL;
using FineUIPro;
using System.Data;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace FineUIPro.Web.BaseInfo
{
    public partial class QuantityDesctiption : PageBase
    {
        #region 定义变量
        #endregion

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists, page size and the first grid load are set only on the first request, so a
            // postback does not rebind the drop-downs under the user's current choices.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // Starts the page-size list on the grid's configured PageSize so the two agree
                // before any change event fires.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // Both lists read the same constant group. drpTypes is the grid filter and drpType
                // is the form field, and the two calls differ only in the third argument.
                BLL.ConstValue.InitSysConstDropDownList(this.drpTypes, "KeyQuantityType", true);
                BLL.ConstValue.InitSysConstDropDownList(this.drpType, "KeyQuantityType", false);

                // The filter list drpDescipline and the form list drpDisciplinesWBSId are each
                // bound to every Base_DisciplinesWBS row. Each shows the name and stores the id
                // that BindGrid and btnSave_Click read.
                this.drpDescipline.DataTextField = "DisciplinesWBSName";
                this.drpDescipline.DataValueField = "DisciplinesWBSId";
                this.drpDescipline.DataSource = from x in BLL.Funs.DB.Base_DisciplinesWBS select x;
                this.drpDescipline.DataBind();
                Funs.FineUIPleaseSelect(this.drpDescipline);
                this.drpDisciplinesWBSId.DataTextField = "DisciplinesWBSName";
                this.drpDisciplinesWBSId.DataValueField = "DisciplinesWBSId";
                this.drpDisciplinesWBSId.DataSource = from x in BLL.Funs.DB.Base_DisciplinesWBS select x;
                this.drpDisciplinesWBSId.DataBind();
                Funs.FineUIPleaseSelect(this.drpDisciplinesWBSId);
                // Runs last because BindGrid reads SelectedValue from the filter lists filled
                // above.
                this.BindGrid();
            }
            
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The left join keeps quantity rows whose DisciplinesWBSId has no matching discipline,
            // showing them with an empty code and name. The trailing where 1=1 lets each filter
            // below be appended with a plain AND.
            string strSql = @"SELECT qua.KeyId, 
                                     qua.DepartId, 
                                     qua.DisciplinesWBSId, 
                                     qua.QuantityDesctiption, 
                                     qua.PlanMHRsUnit,
                                     wbs.DisciplinesWBSCode,
                                     wbs.DisciplinesWBSName
                            FROM Base_QuantityDesctiption as qua
                            left join Base_DisciplinesWBS as wbs on wbs.DisciplinesWBSId = qua.DisciplinesWBSId where 1=1";
            // Filters go in as SQL parameters, not concatenated text. Example: type "A" chosen and
            // discipline left on "null" gives a single AND clause on DepartId and a one-element
            // parameter array.
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The string "null" and an empty value both mean no filter for that list.
            if (this.drpTypes.SelectedValue!= "null" && !string.IsNullOrEmpty(this.drpTypes.SelectedValue))
            {
                strSql += " AND qua.DepartId=@DepartId ";
                listStr.Add(new SqlParameter("@DepartId", this.drpTypes.SelectedValue));
            }
            if (this.drpDescipline.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpDescipline.SelectedValue))
            {
                strSql += " AND qua.DisciplinesWBSId=@disciplinesWBSId ";
                listStr.Add(new SqlParameter("@disciplinesWBSId", this.drpDescipline.SelectedValue));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount takes the count of the whole unpaged result, while only the table
            // returned by GetPagedDataTable is bound. With 45 matching rows and a page size of 20,
            // the pager knows of 45 records, which is three pages.
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }


        /// <summary>
        /// 分页选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // Stores the requested page first so the rebind below runs with the new index.
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list value is parsed as the new page size, so "50" becomes 50, and the grid is
            // rebound at that size. PageIndex is left as it was.
            this.Grid1.PageSize = Convert.ToInt32(this.ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 新增按钮
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Prepares the form for a new record by clearing it.
            this.EmptyText();
        }

        /// <summary>
        /// 清空文本
        /// </summary>
        private void EmptyText()
        {
            // Clearing hfFormID makes the next save insert rather than update the last record
            // edited. The lists go back to their "null" item, and Delete is disabled because no
            // record is loaded.
            this.hfFormID.Text = string.Empty;
            this.drpType.SelectedValue = "null";
            this.drpDisciplinesWBSId.SelectedValue = "null";
            this.txtDisciplinesWBSCode.Text = string.Empty;
            this.txtQuantityDesctiption.Text = string.Empty;
            this.txtPlanMHRsUnit.Text = string.Empty;

            this.btnDelete.Enabled = false;
        }
        #endregion

        #region 表格事件
        /// <summary>
        /// 行选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Selecting a row loads it straight into the form, the same as the edit menu does.
            this.EditData();
        }
        #endregion

        #region 删除按钮
        /// <summary>
        /// 删除按钮事件
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the record whose key EditData stored in hfFormID and logs it under the
            // current user. It then clears hfFormID so a following save adds a new record instead
            // of targeting the deleted key.
            BLL.QuantityDesctiptionService.DeleteQuantityDesctiptionById(this.hfFormID.Text);
            BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the Key Quantity-QuantityDesctiption");
            this.hfFormID.Text = string.Empty;
            this.BindGrid();
        }

        /// <summary>
        /// 菜单删除按钮事件
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            this.DeleteData();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        private void DeleteData()
        {
            // With no selected rows nothing happens and no warning is shown.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Each selected row's first data key is its record id, and one log entry is
                    // written per deleted row.
                    BLL.QuantityDesctiptionService.DeleteQuantityDesctiptionById(Grid1.DataKeys[rowIndex][0].ToString());
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the Key Quantity-QuantityDesctiption");
                }
                // The grid is rebound only after the loop, so the row indexes still match DataKeys
                // while deleting. The form is then cleared in case it held one of the removed
                // records.
                this.BindGrid();
                this.EmptyText();
            }
        }
        #endregion

        #region 编辑数据
        /// <summary>
        ///  菜单修改事件
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 编辑数据
        /// </summary> 
        private void EditData()
        {
            // Warns and stops when nothing is selected. Otherwise it loads the record of
            // Grid1.SelectedRowID, and a missing record leaves the form unchanged.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }

            string id = Grid1.SelectedRowID;
            Model.Base_QuantityDesctiption quantityDesctiption = BLL.QuantityDesctiptionService.GetQuantityDesctiptionById(id);
            if (quantityDesctiption != null)
            {
                // An empty DepartId leaves the type list on its current item.
                if (!string.IsNullOrEmpty(quantityDesctiption.DepartId))
                {
                    this.drpType.SelectedValue = quantityDesctiption.DepartId;
                }
                if (!string.IsNullOrEmpty(quantityDesctiption.DisciplinesWBSId))
                {
                    this.drpDisciplinesWBSId.SelectedValue = quantityDesctiption.DisciplinesWBSId;
                    // The code box is filled from a separate lookup of the discipline record, not
                    // from the grid row's columns.
                    Model.Base_DisciplinesWBS disciplinesWBS = BLL.DisciplinesWBSService.GetDisciplinesWBSById(quantityDesctiption.DisciplinesWBSId);
                    if (disciplinesWBS!=null)
                    {
                        this.txtDisciplinesWBSCode.Text = disciplinesWBS.DisciplinesWBSCode;
                    }
                    // The description and hours boxes are set inside the discipline branch, so
                    // only records with a DisciplinesWBSId refill them. A PlanMHRsUnit of 1.5
                    // shows as "1.5", and a null value shows as an empty box.
                    this.txtQuantityDesctiption.Text = quantityDesctiption.QuantityDesctiption;
                    txtPlanMHRsUnit.Text = quantityDesctiption.PlanMHRsUnit.HasValue ? quantityDesctiption.PlanMHRsUnit.ToString() : ""; ;
                }
                // Storing the key here makes save and delete act on this record, and Delete
                // becomes usable.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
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
            // An empty id means a new record; any other value is the key loaded by EditData.
            string id = this.hfFormID.Text;
            // Only the form's discipline is required. The type may stay on "null", and DepartId is
            // then left unset below.
            if (drpDisciplinesWBSId.SelectedValue == "null")
            {
                this.ShowNotify("Please select Descipline！", MessageBoxIcon.Warning);
                return;
            }
            // The existence check receives the type, the discipline, the trimmed description and
            // the current id. The record is written only when it reports no match; otherwise only
            // a warning is shown.
            if (!BLL.QuantityDesctiptionService.IsExitQuantityDesctiption(drpType.SelectedValue, drpDisciplinesWBSId.SelectedValue, this.txtQuantityDesctiption.Text.Trim(), id))
            {
                // PlanMHRsUnit is converted from the raw hours text by Funs.GetNewDecimal.
                Model.Base_QuantityDesctiption quantityDesctiption = new Model.Base_QuantityDesctiption
                {
                    QuantityDesctiption = this.txtQuantityDesctiption.Text.Trim(),
                    PlanMHRsUnit = Funs.GetNewDecimal(this.txtPlanMHRsUnit.Text)
                };

                if (this.drpType.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpType.SelectedValue))
                {
                    quantityDesctiption.DepartId = this.drpType.SelectedValue;
                }
                if (this.drpDisciplinesWBSId.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpDisciplinesWBSId.SelectedValue))
                {
                    quantityDesctiption.DisciplinesWBSId = this.drpDisciplinesWBSId.SelectedValue;
                }
                if (string.IsNullOrEmpty(id))
                {
                    // A new record gets its key from SQLHelper.GetNewID for the model type before
                    // it is added.
                    quantityDesctiption.KeyId = SQLHelper.GetNewID(typeof(Model.Base_QuantityDesctiption));
                    BLL.QuantityDesctiptionService.AddQuantityDesctiption(quantityDesctiption);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Key Quantity-QuantityDesctiption");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    quantityDesctiption.KeyId = id;
                    BLL.QuantityDesctiptionService.UpdateQuantityDesctiption(quantityDesctiption);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Key Quantity-QuantityDesctiption");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                // After either path the form is reset, the grid is rebound, and the browser is
                // told to run the page script onNewButtonClick when the response arrives.
                this.SimpleForm1.Reset();
                BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();"); 
            }
            else
            {
                Alert.ShowInTop("The Quantity Desctiption already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Text_TextChanged(object sender, EventArgs e)
        {
            // Rebinds the grid with whatever filter values are currently selected.
            BindGrid();
        }

        #region 按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the action names the current user may use for the fixed identifier given
            // here. A found name only un-hides its buttons, so an empty list leaves every button
            // as the markup set it.
            List<string> strList = CommonService.GetAllButtonList(CurrUser.UserId, "17E4B346-13C4-4751-8C8A-8F8A3C7CF9DD");
            if (strList.Count() > 0)
            {
                if (strList.Contains("Add"))
                {
                    this.btnAdd.Hidden = false;
                }
                if (strList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }
                if (strList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
                if (strList.Contains("Delete"))
                {
                    // "Delete" reveals both the form button and the grid menu entry.
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows the code of the discipline chosen in the form's list.
        /// </summary>
        protected void drpDisciplinesWBSId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The code box is cleared first, so choosing the "null" item, or an id with no record,
            // leaves it empty.
            this.txtDisciplinesWBSCode.Text = string.Empty;
            if (drpDisciplinesWBSId.SelectedValue!="null" && !string.IsNullOrEmpty(drpDisciplinesWBSId.SelectedValue))
            {
                Model.Base_DisciplinesWBS disciplinesWBS = BLL.DisciplinesWBSService.GetDisciplinesWBSById(drpDisciplinesWBSId.SelectedValue);
                if (disciplinesWBS!=null)
                {
                    this.txtDisciplinesWBSCode.Text = disciplinesWBS.DisciplinesWBSCode;
                }
            }
        }
}
}
