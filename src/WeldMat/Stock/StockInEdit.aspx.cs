/*
 * Edits one stock-in record for a weld material. Page_Load fills the form from the record whose id
 * arrives in the StockInId request parameter, or sets defaults for a new record. The chosen weld
 * id is kept in the hidden field hdWeldId. The ShowWeldInfo.aspx popup writes it, and
 * Window1_Close and txtWeight_TextChanged read it back to show name, spec, type and unit or to
 * derive the amount. SaveData builds a new entity from the controls and either inserts it or
 * updates the existing one. The attachment button may call SaveData first so that an id exists
 * before uploading.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using BLL;

namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockInEdit : PageBase
    {
        /// <summary>
        /// 入库ID
        /// </summary>
        private string StockInId
        {
            // Kept in ViewState so the id survives postbacks. A null or empty value means the page
            // is creating a new record, and SaveData sets it after the first insert.
            get
            {
                return (string)ViewState["StockInId"];
            }
            set
            {
                ViewState["StockInId"] = value;
            }
        }

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are filled only on the first request, so values posted back on later
            // requests are not overwritten.
            if (!IsPostBack)
            {
                // The close button hides the hosting window in the browser without a postback.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                // The material-man list offers every user returned by the service, keyed by
                // UserId.
                this.drpMaterialman.DataValueField = "UserId";
                this.drpMaterialman.DataTextField = "UserName";
                this.drpMaterialman.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpMaterialman.DataBind();

                // Any account other than "gly" sees only the stores of the user's own unit, while
                // "gly" gets the list without a unit filter.
                if (this.CurrUser.Account != "gly")
                {
                    BLL.UnitStoreService.InitUnitStoreDropDownList(this.drpUnitStore, this.CurrUser.UnitId, true);
                }
                else
                {
                    BLL.UnitStoreService.InitUnitStoreDropDownList(this.drpUnitStore, null, true);
                }

                // An empty id switches to the new-record defaults in the else branch.
                this.StockInId = Request.Params["StockInId"];
                if (!string.IsNullOrEmpty(this.StockInId))
                {
                    Model.Weld_StockIn StockIn = BLL.StockInService.GetStockInById(this.StockInId);
                    if (StockIn != null)
                    {
                        // Every field below, not only the weld details, is filled only when the
                        // stored record has a weld id.
                        if (!string.IsNullOrEmpty(StockIn.WeldId))
                        {
                            this.hdWeldId.Text = StockIn.WeldId;
                            Model.Weld_WeldInfo WeldInfo = BLL.WeldInfoService.GetWeldInfoById(StockIn.WeldId);
                            if (WeldInfo != null)
                            {
                                this.txtWeldName.Text = WeldInfo.WeldName;
                                this.txtWeldSpec.Text = WeldInfo.WeldSpec;
                                // Type name and unit come from the weld's type record, so they
                                // stay blank when the weld has no type or the type is not found.
                                if (!string.IsNullOrEmpty(WeldInfo.WeldTypeId))
                                {
                                    var weldType = BLL.WeldTypeService.GetWeldTypeById(WeldInfo.WeldTypeId);
                                    if (weldType != null)
                                    {
                                        this.txtWeldType.Text = weldType.WeldTypeName; 
                                        this.txtWeldUnit.Text = weldType.WeldUnit;
                                    }
                                }
                            }
                            if (StockIn.Amount != null)
                            {
                                this.txtAmount.Text = StockIn.Amount.ToString();
                            }
                            if (StockIn.Weight != null)
                            {
                                this.txtWeight.Text = StockIn.Weight.ToString();
                            }
                            if (!string.IsNullOrEmpty(StockIn.Materialman))
                            {
                                this.drpMaterialman.SelectedValue = StockIn.Materialman;
                            }
                            if (StockIn.InStockDate != null)
                            {
                                // Dates are shown as yyyy-MM-dd text, which SaveData later turns
                                // back into dates with Funs.GetNewDateTime.
                                this.txtInStockDate.Text = string.Format("{0:yyyy-MM-dd}", StockIn.InStockDate);
                            }
                            if (StockIn.ReviewDate != null)
                            {
                                this.txtReviewDate.Text = string.Format("{0:yyyy-MM-dd}", StockIn.ReviewDate);
                            }

                            this.txtHeartNo.Text = StockIn.HeartNo;
                            this.txtWarrantybook.Text = StockIn.Warrantybook;

                            if (!string.IsNullOrEmpty(StockIn.UnitStoreId))
                            {
                                this.drpUnitStore.SelectedValue = StockIn.UnitStoreId;
                            }
                           
                        }
                    }
                }
                else
                {
                    // New records default to the current user as material man and today's date,
                    // and only in this branch is the heart-number box unhidden.
                    this.drpMaterialman.SelectedValue = this.CurrUser.UserId;
                    this.txtInStockDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                    this.txtHeartNo.Hidden = false;
                }
            }
        }

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Validation stops at the first missing value, checking the weld before the store; the
            // string "null" is the store list's no-selection value.
            if (this.hdWeldId.Text == string.Empty)
            {
                Alert.ShowInTop("请选择焊材牌号！", MessageBoxIcon.Warning);
            }
            else if (this.drpUnitStore.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择单位仓库！", MessageBoxIcon.Warning);
            }
            else
            {
                // After saving, a success notice is shown and the window is hidden with a postback
                // so the opening page can react.
                SaveData();
                ShowNotify("保存成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            // A fresh entity is built on every save, so any column not set here keeps its default
            // on the object passed to the add or update call.
            Model.Weld_StockIn newItem = new Model.Weld_StockIn();
            if (!string.IsNullOrEmpty(this.hdWeldId.Text.Trim()))
            {
                newItem.WeldId = this.hdWeldId.Text.Trim();
            }
            newItem.Amount = BLL.Funs.GetNewDecimal(this.txtAmount.Text.Trim());
            newItem.Weight = BLL.Funs.GetNewDecimal(this.txtWeight.Text.Trim());
            if (this.drpMaterialman.SelectedValue != "null")
            {
                newItem.Materialman = this.drpMaterialman.SelectedValue;
            }
            newItem.InStockDate = BLL.Funs.GetNewDateTime(this.txtInStockDate.Text.Trim());
            newItem.ReviewDate = BLL.Funs.GetNewDateTime(this.txtReviewDate.Text.Trim());
            newItem.Warrantybook = this.txtWarrantybook.Text.Trim();
            newItem.HeartNo = this.txtHeartNo.Text.Trim();
            if (this.drpUnitStore.SelectedValue != "null")
            {
                newItem.UnitStoreId = this.drpUnitStore.SelectedValue;
            }
            // Every record saved from this page is stamped with Flag "1"; the StockInit list query
            // reads only Flag '0' rows.
            newItem.Flag = "1";
            if (!string.IsNullOrEmpty(this.StockInId))
            {
                newItem.StockInId = this.StockInId;
                // On edit, the first attachment row keyed to this id supplies AttachUrl, so the
                // update carries the existing upload link forward.
                var q = from x in Funs.DB.AttachFile
                        where x.ToKeyId == this.StockInId
                        select x;
                if (q.Count() > 0)
                {
                    newItem.AttachUrl = q.First().AttachUrl;
                }

                // Which update call runs depends on whether any Weld_UsingMat row references this
                // stock-in id.
                var getData = from x in Funs.DB.Weld_UsingMat where x.StockInId == StockInId select x;
                if (getData.Count() > 0)
                {
                    BLL.StockInService.UpdateStockIn1(newItem);
                }
                else
                {
                    BLL.StockInService.UpdateStockIn(newItem);
                }

                BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊材入库录入");
            }
            else
            {
                // Storing the new id in ViewState right away has two effects. A later save on this
                // page takes the update branch instead of inserting a second record, and the
                // uploader opened by btnAttachUrl_Click receives this id as its key.
                newItem.StockInId = SQLHelper.GetNewID(typeof(Model.Weld_StockIn));
                this.StockInId = newItem.StockInId;
                BLL.StockInService.AddStockIn(newItem);
                // Attachments may already be keyed to the new id, so their URL is written onto the
                // freshly inserted record.
                var q = from x in Funs.DB.AttachFile
                        where x.ToKeyId == this.StockInId
                        select x;
                if (q.Count() > 0)
                {
                    BLL.StockInService.UpdateAttachFile(this.StockInId, q.First().AttachUrl);
                }

                BLL.Sys_LogService.AddLog(BLL.Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊材入库录入");
            }
        }
        #endregion

        #region 上传附件
        /// <summary>
        /// 上传附件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // edit is passed to the uploader and becomes "1" whenever the permission check passes;
            // without the permission the click does nothing at all.
            string edit = "0";
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "C6CF24D7-DCC4-4278-9B28-1B45FBA1A99B", "提交"))
            {               
                // The uploader needs a record key, so an unsaved form is saved first. This
                // requires a chosen weld but skips the store check that btnSave_Click makes.
                if (string.IsNullOrEmpty(this.StockInId))
                {
                    if (this.hdWeldId.Text == string.Empty)
                    {
                        Alert.ShowInTop("请选择焊材牌号！", MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        SaveData();
                    }
                }
                edit = "1";
                // Files go under FileUpload/WeldMat/StockIn and are keyed to this record through
                // toKeyId.
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/WeldMat/StockIn&menuId={1}&edit={2}", this.StockInId, "C6CF24D7-DCC4-4278-9B28-1B45FBA1A99B", edit)));
            }
        }
        #endregion

        #region 选择焊材牌号
        /// <summary>
        /// 选择焊材牌号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            string weldName = String.Format("ShowWeldInfo.aspx");
            // Save-state makes the popup write its chosen weld id into hdWeldId, which
            // Window1_Close then reads.
            PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdWeldId.ClientID) + Window1.GetShowReference(weldName));
        }

        /// <summary>
        /// 弹出窗口关闭时触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // Refreshes the read-only weld fields from the id the popup left in hdWeldId; an empty
            // id leaves them unchanged.
            if (!string.IsNullOrEmpty(this.hdWeldId.Text))
            {
                Model.Weld_WeldInfo WeldInfo = BLL.WeldInfoService.GetWeldInfoById(this.hdWeldId.Text);
                if (WeldInfo != null)
                {
                    this.txtWeldName.Text = WeldInfo.WeldName;
                    this.txtWeldSpec.Text = WeldInfo.WeldSpec;
                    if (!string.IsNullOrEmpty(WeldInfo.WeldTypeId))
                    {
                        var weldType = BLL.WeldTypeService.GetWeldTypeById(WeldInfo.WeldTypeId);
                        if (weldType != null)
                        {
                            this.txtWeldType.Text = weldType.WeldTypeName;
                            this.txtWeldUnit.Text = weldType.WeldUnit;
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// 按重量入库时候，入库数量自动计算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtWeight_TextChanged(object sender, EventArgs e)
        {
            // Both a weight and a chosen weld are needed; otherwise the amount stays as typed.
            if (!string.IsNullOrEmpty(this.txtWeight.Text.Trim()))
            {
                if (!string.IsNullOrEmpty(this.hdWeldId.Text.Trim()))
                {
                    var weldRecord = BLL.WeldInfoService.GetWeldInfoById(this.hdWeldId.Text.Trim());
                    if (weldRecord != null)
                    {
                        // With a conversion value, the amount is the whole number of units in the
                        // weight, rounded down: weight 12.5 and ConvertValue 5 give 2.5, which
                        // floors to 2. Without a conversion value, the weight text is copied into
                        // the amount unchanged.
                        if (weldRecord.ConvertValue != null)
                        {
                            int count = Convert.ToInt32(Math.Floor((BLL.Funs.GetNewDecimal(this.txtWeight.Text.Trim()) / weldRecord.ConvertValue).Value));
                            this.txtAmount.Text = count.ToString();
                        }
                        else
                        {
                            this.txtAmount.Text = this.txtWeight.Text.Trim();
                        }
                    }
                }
            }
        }
    }
}
