/*
 * Edits one electrode recovery header together with its item rows, which are edited on the client
 * in Grid1, and saves both on submit or on audit. On first load, Page_Load keeps the id from the
 * request in ViewState. It then fills the compiler dropdown and the header fields (stored values,
 * or defaults for a new record) and the material dropdown, prepares the client scripts for adding
 * and deleting rows, and binds the stored items. SavaData either updates the header and clears its
 * old items, or inserts a header with a new id. It then inserts one item for every row in the
 * grid's merged data, mapping the material name back to WMT_ID. The submit and audit buttons each
 * check their own right before saving, then close the window and refresh the caller.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using BLL;
using Newtonsoft.Json.Linq;
using FineUIPro;

namespace FineUIPro.Web.HJGL.MaterialManage
{
    public partial class ElectrodeRecoveryEdit : PageBase
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string ElectrodeRecoveryId
        {
            // Kept in ViewState so the id survives postbacks. SavaData sets it after an insert, so
            // saving again from the same page updates instead of inserting a second header.
            get
            {
                return (string)ViewState["ElectrodeRecoveryId"];
            }
            set
            {
                ViewState["ElectrodeRecoveryId"] = value;
            }
        }

        #region  页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Request.Params covers the query string as well as form, cookie and server
                // values. An empty or missing id means a new record.
                ElectrodeRecoveryId = Request.Params["ElectrodeRecoveryId"];
                this.drpCompileMan.DataTextField = "UserName";
                this.drpCompileMan.DataValueField = "UserId";
                this.drpCompileMan.DataSource = BLL.Sys_UserService.GetUserListByProjectId(this.CurrUser.LoginProjectId);
                this.drpCompileMan.DataBind();
                Funs.FineUIPleaseSelect(this.drpCompileMan);
                if (!string.IsNullOrEmpty(ElectrodeRecoveryId))
                {
                    // If the record is not found, the header fields stay blank, but the id remains
                    // set, so saving takes the update path.
                    Model.HJGL_ElectrodeRecovery Recovery = BLL.HJGL_ElectrodeRecoveryService.GetElectrodeRecoveryByID(ElectrodeRecoveryId);
                    if (Recovery != null)
                    {
                        this.txtEletrodeCode.Text = Recovery.ElectrodeRecoveryCode;
                        // "HH" is the 24-hour clock, so 14:30 is shown as 14:30.
                        this.txtElectrodeRecoveryDate.Text = string.Format("{0:yyyy-MM-dd HH:mm:ss}", Recovery.ElectrodeRecoveryDate);
                        this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd HH:mm:ss}", Recovery.CompileDate);
                        this.drpCompileMan.SelectedValue = Recovery.CompileMan;
                    }
                }
                else
                {
                    // A new record defaults both dates to now and the compiler to the current
                    // user.
                    this.txtElectrodeRecoveryDate.Text = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
                    this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
                    this.drpCompileMan.SelectedValue = this.CurrUser.UserId;
                }

                // The material dropdown uses WMT_MatName as both text and value, so grid rows
                // carry the name. SavaData maps the name back to WMT_ID.
                this.drpWME_ID.DataTextField = "WMT_MatName";
                this.drpWME_ID.DataValueField = "WMT_MatName";
                this.drpWME_ID.DataSource = BLL.HJGL_ConsumablesService.GetMaterialList("2");
                this.drpWME_ID.DataBind();

                // The same delete script is used by the toolbar delete button and by each new
                // row's delete link. Without the "删除" right it is null and a notice is shown.
                string strDelete = GetDeleteScript();
                //编辑器行菜单
                JObject defaultObj = new JObject();
                // These are the default cells of a newly added row. The counts start as the text
                // "0.0", and GrantMan starts as the current user's name.
                defaultObj.Add("WMT_MatName", "");
                defaultObj.Add("ElectrodeRecoveryModel", "");
                defaultObj.Add("ElectrodeGrade", "");
                defaultObj.Add("BatchNumber", "");
                defaultObj.Add("InLibCode", "");
                defaultObj.Add("Specifications", "");
                defaultObj.Add("WelderCode", "");
                defaultObj.Add("UseSite", "");
                defaultObj.Add("WeldingMaterial", "");
                defaultObj.Add("RecipientsCount", "0.0");
                defaultObj.Add("RecoveryCount", "0.0");
                defaultObj.Add("GrantMan", this.CurrUser.UserName);
                // The Delete cell is an anchor whose click runs the confirm-and-delete script.
                defaultObj.Add("Delete", String.Format("<a href=\"javascript:;\" onclick=\"{0}\"><img src=\"{1}\"/></a>", strDelete, IconHelper.GetResolvedIconUrl(Icon.Delete)));

                // AppendToEnd is false, so new rows are not appended at the end of the grid.
                this.btnNew.OnClientClick = Grid1.GetAddNewRecordReference(defaultObj, AppendToEnd);
                // The no-selection alert runs before the confirm dialog, so the dialog appears
                // only when at least one row is selected.
                this.btnDelete.OnClientClick = Grid1.GetNoSelectionAlertReference("请至少选择一项！") + strDelete;
                BindGrid();
            }
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // WMT_MatName comes through a LEFT JOIN on WMT_ID, so items without a matching
            // material still load, with an empty name.
            string strSql = @"SELECT ElectrodeRecoveryItemID,ElectrodeRecoveryId,ElectrodeGrade,BatchNumber,InLibCode,Specifications ,WelderCode,UseSite,WeldingMaterial,RecipientsCount,RecoveryCount,GrantMan,ElectrodeRecoveryModel,Item.WMT_ID,WeldMaterial.WMT_MatName FROM HJGL_ElectrodeRecoveryItem AS Item
                                LEFT JOIN HJGL_BS_WeldMaterial AS WeldMaterial ON Item.WMT_ID = WeldMaterial.WMT_ID WHERE ElectrodeRecoveryId=@ElectrodeRecoveryId";
            SqlParameter[] parameter = new SqlParameter[] {
                 new SqlParameter("@ElectrodeRecoveryId",this.ElectrodeRecoveryId)
            };
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }

        protected void Grid1_PreDataBound(object sender, EventArgs e)
        {
            // Before each bind, the Delete column's client script is replaced with the current
            // delete script.
            LinkButtonField deleteField = Grid1.FindColumn("Delete") as LinkButtonField;
            deleteField.OnClientClick = GetDeleteScript();
        }

        /// <summary>
        /// 获取删除脚本
        /// </summary>
        /// <returns></returns>
        private String GetDeleteScript()
        {
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "28EA8CEC-3D63-4FEB-6666-F33FBC269ABE", "删除"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
                return null;
            }
            // Confirming removes the selected rows on the client only. The database changes when
            // SavaData rewrites all items.
            return Confirm.GetShowReference("删除选中行？", String.Empty, MessageBoxIcon.Question, Grid1.GetDeleteSelectedRowsReference(), String.Empty);
        }
        #endregion

        #region 编辑实体
        /// <summary>
        /// 排序
        /// </summary>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.BindGrid();
        }

        #region Events
        /// <summary>
        /// Passed to GetAddNewRecordReference in Page_Load to set where new rows are placed.
        /// </summary>
        bool AppendToEnd = false;
        #endregion

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Submitting requires the "提交" right. A successful save closes the window and asks the
            // opener to refresh.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "28EA8CEC-3D63-4FEB-6666-F33FBC269ABE", "提交"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
            else
            {
                SavaData("提交");
                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
            }
        }
        /// <summary>
        /// 审批
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAudit_Click(object sender, EventArgs e) {
            // Auditing requires the "审核" right. It saves the same way as submit, but also stamps
            // the auditor and the audit time.
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "28EA8CEC-3D63-4FEB-6666-F33FBC269ABE", "审核"))
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
            else
            {
                SavaData("审核");
                Alert.ShowInTop("审核成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
            }
        
        }

        /// <summary>
        /// 保存: the record with its rows; "审核" also sets the auditor and audit date.
        /// </summary>
        private void SavaData(string type)
        {
            // The header is always built fresh from the form and tied to the login project. The
            // dates are parsed by Funs.GetNewDateTime.
            Model.HJGL_ElectrodeRecovery newModel = new Model.HJGL_ElectrodeRecovery
            {
                ProjectId = this.CurrUser.LoginProjectId,
                ElectrodeRecoveryCode = this.txtEletrodeCode.Text.Trim(),
                ElectrodeRecoveryDate = Funs.GetNewDateTime(this.txtElectrodeRecoveryDate.Text),
                CompileMan = this.drpCompileMan.SelectedValue,
                CompileDate = Funs.GetNewDateTime(this.txtCompileDate.Text)
            };
            // Only an audit sets AuditMan and AuditDate. The list page treats a record as audited
            // once both are set.
            if (type == "审核")
            {
                newModel.AuditMan = this.CurrUser.UserId;
                newModel.AuditDate = System.DateTime.Now;
            }
            // On update, all existing items of this header are deleted after the header is saved,
            // so the rows inserted below replace them completely.
            if (!string.IsNullOrEmpty(this.ElectrodeRecoveryId))
            {
                newModel.ElectrodeRecoveryId = this.ElectrodeRecoveryId;
                BLL.HJGL_ElectrodeRecoveryService.UpdateElectrodeRecovery(newModel);
                BLL.HJGL_ElectrodeRecoveryService.DeleteElectrodeRecoveryItem(this.CurrUser.LoginProjectId, this.ElectrodeRecoveryId);
            }
            else
            {
                // The new id is stored both on the model and in the ViewState property, so the
                // items below and any later save use it.
                this.ElectrodeRecoveryId = newModel.ElectrodeRecoveryId = SQLHelper.GetNewID(typeof(Model.HJGL_ElectrodeRecovery));
                BLL.HJGL_ElectrodeRecoveryService.AddElectrodeRecovery(newModel);
            }
            // Every row in the grid's merged data becomes a new item with a fresh
            // ElectrodeRecoveryItemID, so item ids change on every save.
            foreach (JObject mergedRow in Grid1.GetMergedData())
            {
                JObject values = mergedRow.Value<JObject>("values");
                Model.HJGL_ElectrodeRecoveryItem newItem = new Model.HJGL_ElectrodeRecoveryItem
                {
                    ElectrodeRecoveryItemID = SQLHelper.GetNewID(typeof(Model.HJGL_ElectrodeRecoveryItem)),
                    ElectrodeRecoveryId = this.ElectrodeRecoveryId,
                    ProjectId = this.CurrUser.LoginProjectId,
                    ElectrodeRecoveryModel = values.Value<string>("ElectrodeRecoveryModel"),
                    ElectrodeGrade = values.Value<string>("ElectrodeGrade"),
                    BatchNumber = values.Value<string>("BatchNumber"),
                    InLibCode = values.Value<string>("InLibCode"),
                    Specifications = values.Value<string>("Specifications"),
                    WelderCode = values.Value<string>("WelderCode"),
                    UseSite = values.Value<string>("UseSite"),
                    WeldingMaterial = values.Value<string>("WeldingMaterial"),
                    RecipientsCount = Funs.GetNewDecimal(values.Value<string>("RecipientsCount")),
                    RecoveryCount = Funs.GetNewDecimal(values.Value<string>("RecoveryCount")),
                    GrantMan = values.Value<string>("GrantMan")
                };
                // The first material whose WMT_MatName equals the row's name supplies WMT_ID. If
                // the name matches nothing, the item is saved without WMT_ID, and on reload its
                // material column is empty because of the LEFT JOIN.
                var material = Funs.DB.HJGL_BS_WeldMaterial.FirstOrDefault(x => x.WMT_MatName == values.Value<string>("WMT_MatName"));
                if (material != null)
                {
                    newItem.WMT_ID = material.WMT_ID;
                }
                BLL.HJGL_ElectrodeRecoveryService.AddElectrodeRecoveryItem(newItem);
            }
        }
        #endregion
    }
}
