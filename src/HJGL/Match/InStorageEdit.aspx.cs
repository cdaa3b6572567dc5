/*
 * Edits one material receipt, made of a header (code, unit, date) and a grid of item rows, where
 * each row names a material by code and gives a quantity. Page_Load fills the header from the
 * stored record or from defaults, and wires client-side add and delete on Grid1. BindGrid then
 * loads the stored items into Grid1 and the material list into Grid2. Save and Submit both run
 * SaveData, which writes the header and rewrites every item from the grid. On Submit it also adds
 * each row's quantity to the per-material storage total.
 */
using BLL;
using Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.Match
{
    public partial class InStorageEdit : PageBase
    {
        /// <summary>
        /// Passed to GetAddNewRecordReference, so with true the rows added by btnNew go to the end
        /// of Grid1.
        /// </summary>
        private bool AppendToEnd = true;
        #region 定义项
        /// <summary>
        /// 主键
        /// </summary>
        public string InStorageId
        {
            // Kept in ViewState so the id survives postbacks. It is empty for a new receipt until
            // SaveData assigns the generated id, after which later saves update that record
            // instead of inserting another.
            get
            {
                return (string)ViewState["InStorageId"];
            }
            set
            {
                ViewState["InStorageId"] = value;
            }
        }
        #endregion

        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // Taken from the query string, so opening the page without an InStorageId
                // parameter starts a new receipt.
                this.InStorageId = Request.Params["InStorageId"];

                this.drpUnitId.DataTextField = "UnitName";
                this.drpUnitId.DataValueField = "UnitId";
                // The unit list is limited to the logged-in project; the selected value is set
                // only after binding so it can match a bound item.
                this.drpUnitId.DataSource = BLL.Base_UnitService.GetUnitCodeByProjectIdList(this.CurrUser.LoginProjectId);
                this.drpUnitId.DataBind();

                //入库信息
                Model.HJGL_Match_InStorage InStorage = BLL.HJGL_Match_InStorageService.GetHJGL_Match_InStorageByInStorageId(this.InStorageId);
                // A missing record, including when InStorageId is null, falls to the defaults
                // branch: the user's own unit and today's date.
                if (InStorage != null)
                {
                    ///入库单号
                    this.txtInStorageCode.Text = InStorage.InStorageCode;
                    this.drpUnitId.SelectedValue = InStorage.UnitId;
                    ///入库日期
                    this.txtInTime.Text = string.Format("{0:yyyy-MM-dd}", InStorage.InTime);
                }
                else
                {
                    this.drpUnitId.SelectedValue = CurrUser.UnitId;
                    this.txtInTime.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }

                // Built once and used both in the template row's Delete link and in btnDelete's
                // script, so both run the same confirm-then-delete client call.
                string deleteScript = GetDeleteScript();
                // Template for rows added on the client: the material columns start empty and
                // InCount starts at "1".
                Newtonsoft.Json.Linq.JObject defaultObj = new Newtonsoft.Json.Linq.JObject();
                /// 代码
                defaultObj.Add("Code", "");
                ///名称
                defaultObj.Add("Name", "");
                ///规格
                defaultObj.Add("Standard", "");
                ///单位
                defaultObj.Add("UNIT", "");
                ///钢印
                defaultObj.Add("SteelName", "");
                ///入库数量
                defaultObj.Add("InCount", "1");
                // The Delete cell is HTML markup: an image link whose onclick runs the
                // confirm-and-delete script.
                defaultObj.Add("Delete", String.Format(@"<a href=""javascript:;"" onclick=""{0}""><img src=""{1}""/></a>",
                    deleteScript,
                    IconHelper.GetResolvedIconUrl(FineUIPro.Icon.Delete)));

                // Rows are added only in the browser; nothing is stored until SaveData reads the
                // grid's merged data.
                btnNew.OnClientClick = Grid1.GetAddNewRecordReference(defaultObj, AppendToEnd);
                // The no-selection alert script comes first, so the confirm-delete script is
                // reached only when at least one row is selected.
                btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！") + deleteScript;
                this.BindGrid();
            }
        }
        #endregion

        #region BindGrid
        private void BindGrid()
        {
            // The LEFT JOIN keeps item rows whose material no longer exists, with their material
            // columns as NULL.
            string strSql = "SELECT InStorageItemId,InStorageId,Item.MaterialId,InCount,Material.Code,Material.Name,Material.Standard,Material.SteelName,Material.UNIT "
                                + " FROM HJGL_Match_InStorageItem AS Item LEFT JOIN HJGL_Match_Material AS Material"
                                + " ON Item.MaterialId=Material.MaterialId "
                                + " WHERE InStorageId=@InStorageId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A null id becomes an empty string, so the parameter always has a value; for a new
            // receipt the query then looks for items under an empty id.
            listStr.Add(new SqlParameter("@InStorageId", this.InStorageId ?? string.Empty));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken before filtering, so it counts every stored item, not just the
            // filtered ones.
            this.Grid1.RecordCount = tb.Rows.Count;
            // Filtering runs before paging so that a page is cut from the filtered rows.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();

            // The material query has no WHERE clause, so Grid2 lists every row of the material
            // table.
            string strSqlMaterial = @"SELECT MaterialId,ProjectId,Code,Name,Standard,UNIT,SteelName
                                    FROM dbo.HJGL_Match_Material ";
            List<SqlParameter> listStrMaterial = new List<SqlParameter>();
            SqlParameter[] parameterMaterial = listStrMaterial.ToArray();
            DataTable tbMaterial = SQLHelper.GetDataTableRunText(strSqlMaterial, parameterMaterial);
            this.Grid2.RecordCount = tbMaterial.Rows.Count;
            tbMaterial = GetFilteredTable(Grid2.FilteredData, tbMaterial);
            DataTable tableMaterial = this.GetPagedDataTable(Grid2, tbMaterial);
            Grid2.DataSource = tableMaterial;
            Grid2.DataBind();
        }
        #endregion

        #region 明细数据
        /// <summary>
        /// Grid预加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PreDataBound(object sender, EventArgs e)
        {
            LinkButtonField deleteField = Grid1.FindColumn("Delete") as LinkButtonField;
            // Set before each bind so the Delete column's link runs the same confirm-and-delete
            // script as the toolbar button.
            deleteField.OnClientClick = GetDeleteScript();
        }

        /// <summary>
        /// 获得删除脚本
        /// </summary>
        /// <returns></returns>
        private string GetDeleteScript()
        {
            // Shows a question box; only on confirmation does it run the grid's client call that
            // removes the selected rows.
            return Confirm.GetShowReference("删除选中行？", String.Empty,
                 MessageBoxIcon.Question, Grid1.GetDeleteSelectedRowsReference(), String.Empty);
        }

        /// <summary>
        /// 创建新数据
        /// </summary>
        /// <param name="table"></param>
        /// <param name="newAddedData"></param>
        /// <returns></returns>
        private DataRow CreateNewData(DataTable table, Dictionary<string, object> newAddedData)
        {
            // The row comes from table.NewRow, so it carries that table's schema but is not added
            // to the table here.
            DataRow newRow = table.NewRow();

            // A fresh item id is set before the values are copied; the copied columns exclude
            // InStorageItemId, so it cannot be overwritten.
            newRow["InStorageItemId"] = SQLHelper.GetNewID(typeof(Model.HJGL_Match_InStorageItem));
            this.UpdateDataRow(newAddedData, newRow);

            return newRow;
        }

        private void UpdateDataRow(Dictionary<string, object> rowDict, DataRow rowData)
        {
            // Copies only the five material display columns; InCount and the ids are left
            // untouched.
            this.UpdateDataRow("Code", rowDict, rowData);
            this.UpdateDataRow("Name", rowDict, rowData);
            this.UpdateDataRow("Standard", rowDict, rowData);
            this.UpdateDataRow("UNIT", rowDict, rowData);
            this.UpdateDataRow("SteelName", rowDict, rowData);
        }

        private void UpdateDataRow(string columnName, Dictionary<string, object> rowDict, DataRow rowData)
        {
            // Keys absent from the dictionary leave the row's current value in place rather than
            // clearing it.
            if (rowDict.ContainsKey(columnName))
            {
                rowData[columnName] = rowDict[columnName];
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // "保存" keeps the receipt in state "0", so storage totals are not changed.
            SaveData("保存");
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // "提交" marks the receipt as state "1" and adds each item's quantity to storage.
            SaveData("提交");
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }

        /// <summary>
        /// 保存操作
        /// </summary>
        private void SaveData(string type)
        {
            // A new header object is built from the form on every save, so fields not set here are
            // not carried over from the stored record.
            Model.HJGL_Match_InStorage InStorage = new Model.HJGL_Match_InStorage();
            InStorage.InStorageCode = this.txtInStorageCode.Text.Trim();
            InStorage.ProjectId = this.CurrUser.LoginProjectId;
            // An empty unit selection leaves UnitId unset rather than storing an empty string.
            if (!string.IsNullOrEmpty(this.drpUnitId.SelectedValue))
            {
                InStorage.UnitId = this.drpUnitId.SelectedValue;
            }
            InStorage.InTime = Funs.GetNewDateTime(this.txtInTime.Text.Trim());
            InStorage.CompileMan = this.CurrUser.UserId;
            // State is "0" for a save and "1" only when type is "提交".
            InStorage.State = "0";
            if (type == "提交")
            {
                InStorage.State = "1";
            }
            //保存入库信息
            if (string.IsNullOrEmpty(this.InStorageId))
            {
                // The new id goes both to the entity and to the ViewState property, so the item
                // loop below and any later save use it.
                this.InStorageId = InStorage.InStorageId = SQLHelper.GetNewID(typeof(Model.HJGL_Match_InStorage));
                BLL.HJGL_Match_InStorageService.AddHJGL_Match_InStorage(InStorage);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加管道组成件信息");
            }
            else
            {
                InStorage.InStorageId = this.InStorageId;
                Model.HJGL_Match_InStorage oldInStorage = BLL.HJGL_Match_InStorageService.GetHJGL_Match_InStorageByInStorageId(this.InStorageId);
                // If the stored receipt was already submitted, its old quantities are taken back
                // out of storage before the items are rewritten. This undoes the earlier submit;
                // only a new Submit adds the quantities again.
                if (oldInStorage != null && oldInStorage.State == "1")
                {
                    List<SqlParameter> oldParams = new List<SqlParameter>();
                    oldParams.Add(new SqlParameter("@InStorageId", this.InStorageId));
                    DataTable oldItems = SQLHelper.GetDataTableRunText("SELECT MaterialId,InCount FROM HJGL_Match_InStorageItem WHERE InStorageId=@InStorageId", oldParams.ToArray());
                    foreach (DataRow oldRow in oldItems.Rows)
                    {
                        var oldStorage = BLL.HJGL_Match_StorageService.GetHJGL_Match_StorageByMaterialId(oldRow["MaterialId"].ToString());
                        if (oldStorage != null && oldRow["InCount"] != DBNull.Value)
                        {
                            // Example: storage holds 10 and the old item had 3, so storage becomes
                            // 7.
                            oldStorage.InCount = oldStorage.InCount - Convert.ToDecimal(oldRow["InCount"]);
                            BLL.HJGL_Match_StorageService.UpdateHJGL_Match_Storage(oldStorage);
                        }
                    }
                }
                BLL.HJGL_Match_InStorageService.UpdateHJGL_Match_InStorage(InStorage);

                // All stored items of the receipt are removed, and the grid rows below become the
                // full new item set.
                BLL.HJGL_Match_InStorageItemService.DelInStorageItemByInStorageId(this.InStorageId);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加管道组成件信息");
            }

            // Each merged row carries its cell values under "values"; rows are matched to
            // materials by Code, not by any stored id.
            foreach (JObject mergedRow in Grid1.GetMergedData())
            {
                var values = mergedRow.Value<JObject>("values");

                ///代码
                if (((JToken)values)["Code"].ToString() != "")
                {
                    // A row whose code matches no material is skipped without any message.
                    string Code = ((JToken)values).Value<string>("Code");
                    Model.HJGL_Match_Material material = BLL.HJGL_Match_MaterialService.GetMaterialByMaterialCode(Code);
                    if (material != null)
                    {
                        Model.HJGL_Match_InStorageItem newItem = new Model.HJGL_Match_InStorageItem();
                        newItem.InStorageItemId = SQLHelper.GetNewID(typeof(Model.HJGL_Match_InStorageItem));
                        newItem.InStorageId = this.InStorageId;
                        ///管道组成件名称
                        newItem.MaterialId = material.MaterialId;
                        ///入库数量
                        if (((JToken)values)["InCount"].ToString() != "")
                        {
                            // A non-numeric entry becomes 0; an empty InCount leaves the quantity
                            // null, and it counts as 0 in the storage sums.
                            newItem.InCount = Funs.GetNewDecimalOrZero(((JToken)values).Value<string>("InCount"));
                        }
                        // Because the items were just deleted, a match here can only be an earlier
                        // grid row with the same material. Example: two rows of code A with 3 and
                        // 2 give one item of 5.
                        var olditem = BLL.HJGL_Match_InStorageItemService.GetInHJGL_Match_InStorageItemByInStorageIdMaterialId(this.InStorageId, newItem.MaterialId);
                        if (olditem != null)
                        {
                            olditem.InCount = olditem.InCount + (newItem.InCount ?? 0);
                            BLL.HJGL_Match_InStorageItemService.UpdateInStorageItem(olditem);
                        }
                        else
                        {
                            BLL.HJGL_Match_InStorageItemService.AddInStorageItem(newItem);
                        }
                        //保存成功,同时添加库存信息
                        if (type == "提交")
                        {
                            // Storage is found by MaterialId alone and is updated once per grid
                            // row, so the 3 and 2 in the example add 5 in total.
                            var storage = BLL.HJGL_Match_StorageService.GetHJGL_Match_StorageByMaterialId(material.MaterialId);
                            // With no storage row yet, one is created for the current project,
                            // starting at this row's quantity.
                            if (storage == null)
                            {
                                Model.HJGL_Match_Storage newStorage = new Model.HJGL_Match_Storage();
                                newStorage.StorageId = SQLHelper.GetNewID(typeof(Model.HJGL_Match_Storage));
                                newStorage.ProjectId = CurrUser.LoginProjectId;
                                newStorage.MaterialId = material.MaterialId;
                                newStorage.InCount = (newItem.InCount == null) ? 0 : newItem.InCount;
                                BLL.HJGL_Match_StorageService.AddHJGL_Match_Storage(newStorage);
                            }
                            else
                            {
                                // Example: storage at 7 plus a row of 3 gives 10.
                                storage.InCount = storage.InCount + ((newItem.InCount == null) ? 0 : newItem.InCount);
                                BLL.HJGL_Match_StorageService.UpdateHJGL_Match_Storage(storage);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
