/*
 * Adds or edits a registration header and its item rows. On first load it takes the record id from
 * the request, fills the header fields (or defaults the date to today), binds the material
 * dropdown, and prepares client scripts for adding and deleting grid rows before loading the items
 * with a parameterized SQL join. Deleting rows in the grid happens only in the browser until
 * Btn_Save runs. Btn_Save checks permission and the required code, then updates or inserts the
 * header. If the grid reports any change, it replaces the items by deleting the stored ones and
 * re-inserting every current row.
 */
using System;
using System.Data;
using System.Linq;
using BLL;
using System.Data.SqlClient;
using Model;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class EMaterialRegistEdit : PageBase
    {
        /// <summary>
        /// Id of the header being edited, kept in ViewState so it survives postbacks; null or empty
        /// means a new record is being created.
        /// </summary>
        public string EMaterialRegistId
        {
            get
            {
                return (string)ViewState["EMaterialRegistId"];
            }
            set
            {
                ViewState["EMaterialRegistId"] = value;
            }
        }

        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Read from the request only on the first load; postbacks rely on the ViewState
                // copy.
                this.EMaterialRegistId = Request.Params["EMaterialRegistId"];
                Base_Project pro = BLL.Base_ProjectService.GetProjectByProjectId(base.CurrUser.LoginProjectId);
                if (pro != null)
                {
                    this.lblProjectName.Text = pro.ProjectName;
                }
                if (!string.IsNullOrEmpty(EMaterialRegistId))
                {
                    HJGL_EMaterialRegist eMaterialRegist = BLL.HJGL_EMaterialRegistService.GetEMaterialRegistByID(this.EMaterialRegistId);
                    if (eMaterialRegist != null)
                    {
                        this.txtUnitName.Text = eMaterialRegist.UnitName;
                        this.txtEMaterialRegistCode.Text = eMaterialRegist.EMaterialRegistCode;
                        // With the {0:yyyy-MM-dd} format a null date gives empty text.
                        this.txtEMaterialRegistDate.Text = string.Format("{0:yyyy-MM-dd}", eMaterialRegist.EMaterialRegistDate);
                        this.txtDeliveryMan.Text = eMaterialRegist.DeliveryMan;
                    }
                }
                else
                {
                    this.txtEMaterialRegistDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }

                //焊材类型
                var weldMates = BLL.Funs.DB.HJGL_BS_WeldMaterial.OrderBy(x => x.WMT_MatCode).ToList();
                // Text and value are both the material name, so grid rows carry the name and
                // Btn_Save maps it back to a WMT_ID.
                drpWME_ID.DataTextField = "WMT_MatName";
                drpWME_ID.DataValueField = "WMT_MatName";
                drpWME_ID.DataSource = weldMates;
                drpWME_ID.DataBind();

                // Null when the user lacks delete permission, so the new-row delete link and
                // btnDelete then get no confirm script.
                string deleteScript = GetDeleteScript();
                // Template for a new grid row: empty cells plus a delete icon link using the same
                // permission-dependent script.
                JObject defObj = new JObject();
                defObj.Add("WMT_MatName", "");
                defObj.Add("SpecificationsModel", "");
                defObj.Add("Models", "");
                defObj.Add("UnitName", "");
                defObj.Add("MaterialCount", "");
                defObj.Add("ItemCode", "");
                defObj.Add("Testrecords", "");
                defObj.Add("Delete", String.Format("<a href=\"javascript:;\" onclick=\"{0}\"><img src=\"{1}\"/></a>", deleteScript, IconHelper.GetResolvedIconUrl(Icon.Delete)));
                // AppendToEnd is false, so new rows are not appended at the end of the grid.
                this.btnNew.OnClientClick = Grid1.GetAddNewRecordReference(defObj, AppendToEnd);
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！") + deleteScript;

                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // The LEFT JOIN keeps item rows whose WMT_ID matches no material, with WMT_MatName
            // null for them.
            string strSql = @"SELECT EMaterialRegistItemId,EMaterialRegistId,SpecificationsModel,UnitName
                        ,MaterialCount,ItemCode,Testrecords,Models,Item.WMT_ID,WeldMaterial.WMT_MatName  FROM HJGL_EMaterialRegistItem AS Item
                        LEFT JOIN HJGL_BS_WeldMaterial AS WeldMaterial ON Item.WMT_ID = WeldMaterial.WMT_ID WHERE EMaterialRegistId=@EMaterialRegistId ";
            SqlParameter[] parameter = new SqlParameter[]
                {
                    new SqlParameter("@EMaterialRegistId", this.EMaterialRegistId)
                };

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region Grid删除事件
        /// <summary>
        /// Grid预览时删除前确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PreDataBound(object sender, EventArgs e)
        {
            // Runs before every data bind so the delete column follows the current permission; the
            // cast assumes the "Delete" column is a LinkButtonField.
            LinkButtonField deleteField = Grid1.FindColumn("Delete") as LinkButtonField;
            deleteField.OnClientClick = GetDeleteScript();
        }

        private string GetDeleteScript()
        {
            // Permission is looked up for a fixed menu id and the "删除" action; when denied the
            // user is notified and null is returned.
            if (!BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "7308FFE7-1C6F-4023-6666-0B9F103E289D", "删除"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return null;
            }
            // The confirm box's OK action removes the selected rows on the client only; stored
            // items change when Btn_Save re-inserts the remaining rows.
            return Confirm.GetShowReference("删除选中行？", String.Empty, MessageBoxIcon.Question, Grid1.GetDeleteSelectedRowsReference(), String.Empty);
        }

        #endregion

        #region  排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting reloads the grid from the database, replacing any unsaved row edits.
            BindGrid();
        }

        #endregion

        protected void Btn_Save(object sender, EventArgs e)
        {
            // Same menu id as the delete check, but for the "提交" action.
            if (!BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "7308FFE7-1C6F-4023-6666-0B9F103E289D", "提交"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return;
            }

            if (string.IsNullOrEmpty(this.txtEMaterialRegistCode.Text))
            {
                Alert.ShowInTop("请输入清单编号！", MessageBoxIcon.Warning);
                return;
            }

            // Compile user and date are taken from the current user and time on every save, edits
            // included.
            Model.HJGL_EMaterialRegist newModel = new Model.HJGL_EMaterialRegist
            {
                UnitName = this.txtUnitName.Text,
                EMaterialRegistCode = this.txtEMaterialRegistCode.Text,
                EMaterialRegistDate = Funs.GetNewDateTime(this.txtEMaterialRegistDate.Text),
                ProjectId = this.CurrUser.LoginProjectId,
                DeliveryMan = this.txtDeliveryMan.Text,
                CompileMan = this.CurrUser.UserId,
                CompileDate = DateTime.Now
            };

            if (!string.IsNullOrEmpty(this.EMaterialRegistId))
            {
                newModel.EMaterialRegistId = this.EMaterialRegistId;
                BLL.HJGL_EMaterialRegistService.UpdateEMaterialRegist(newModel);
                // Stored items are deleted only when the grid has changes; with no changes the
                // existing items stay as they are and the loop below is skipped.
                if (Grid1.GetModifiedData().Count > 0)
                {
                    BLL.HJGL_EMaterialRegistService.DeleteEMaterialRegistItem(this.EMaterialRegistId);
                }
                BLL.Sys_LogService.AddLog("10", BLL.Const.System_3, this.CurrUser.UserId, "修改焊材发放情况记录！");
            }
            else
            {
                // The new id is assigned before insert so the item rows below can reference it.
                newModel.EMaterialRegistId = SQLHelper.GetNewID(typeof(Model.HJGL_EMaterialRegist));
                BLL.HJGL_EMaterialRegistService.AddEMaterialRegist(newModel);
                BLL.Sys_LogService.AddLog("10", BLL.Const.System_3, this.CurrUser.UserId, "添加焊材发放情况记录！");
            }

            #region 明细
            if (Grid1.GetModifiedData().Count > 0)
            {
                // Merged data holds all current rows, not just changed ones. Each row is therefore
                // inserted as a new item with a fresh id; e.g. 3 rows left after one delete
                // produce 3 new items.
                JArray mergedData = Grid1.GetMergedData();
                foreach (JObject mergedRow in mergedData)
                {
                    Model.HJGL_EMaterialRegistItem newItem = new Model.HJGL_EMaterialRegistItem();
                    newItem.EMaterialRegistItemId = SQLHelper.GetNewID(typeof(Model.HJGL_EMaterialRegistItem));
                    newItem.EMaterialRegistId = newModel.EMaterialRegistId;
                    JObject values = mergedRow.Value<JObject>("values");

                    newItem.SpecificationsModel = values.Value<string>("SpecificationsModel");
                    newItem.UnitName = values.Value<string>("UnitName");
                    newItem.MaterialCount = Funs.GetNewInt(values.Value<string>("MaterialCount"));
                    newItem.ItemCode = values.Value<string>("ItemCode");
                    newItem.Testrecords = values.Value<string>("Testrecords");

                    newItem.Models = values.Value<string>("Models");
                    // A WMT_ID loaded with the row is used unless the name lookup below finds a
                    // material; rows added in the browser have no WMT_ID field, so they depend on
                    // that lookup.
                    newItem.WMT_ID = values.Value<string>("WMT_ID");

                    // Looks up the material by the name chosen in the dropdown; with duplicate
                    // names the first match wins.
                    HJGL_BS_WeldMaterial vW = Funs.DB.HJGL_BS_WeldMaterial.FirstOrDefault(x => x.WMT_MatName == values.Value<string>("WMT_MatName"));
                    if (vW != null)
                    {
                        newItem.WMT_ID = vW.WMT_ID;
                    }

                    BLL.HJGL_EMaterialRegistService.AddEMaterialRegistItem(newItem);
                }
            }
            #endregion

            Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
            // Closes the dialog window and refreshes the page that opened it.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }

        /// <summary>
        /// Passed to GetAddNewRecordReference when new-row scripts are built in Page_Load.
        /// </summary>
        private bool AppendToEnd = false;
    }
}
