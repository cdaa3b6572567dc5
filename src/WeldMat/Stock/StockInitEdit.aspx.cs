/*
 * Creates or edits one welding-material stock-in record (Weld_StockIn) in a pop-up form. Page_Load
 * fills the drop-downs. When a StockInId arrives in the query string it loads that record into the
 * fields; otherwise it defaults the material man to the current user and the in-stock date to
 * today. The weld is picked in a child window that writes its id into hdWeldId, after which
 * Window1_Close shows the weld details and the two weight handlers derive counts from its
 * ConvertValue. SaveData is shared by the save and attachment buttons and keeps the record id in
 * ViewState, so once a record has been added, later saves on the same page update it instead of
 * adding another.
 */
using BLL;
using Model;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.WeldMat.Stock
{
    public partial class StockInitEdit : PageBase
    {
        /// <summary>
        /// 入库Id
        /// </summary>
        private string StockInId
        {
            // The id is held in ViewState so it survives postbacks; it stays null until either the
            // query string supplies one or SaveData adds a new record and assigns it.
            get
            {
                return (string)ViewState["StockInId"];
            }
            set
            {
                ViewState["StockInId"] = value;
            }
        }

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; on postbacks the controls keep their posted
            // values and must not be reset here.
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpMaterialman.DataValueField = "UserId";
                this.drpMaterialman.DataTextField = "UserName";
                this.drpMaterialman.DataSource = BLL.Sys_UserService.GetUserList();
                this.drpMaterialman.DataBind();
                // Every account except the one literal checked here sees only the stores of its
                // own unit; that account gets the list with a null unit, i.e. unfiltered.
                if (this.CurrUser.Account != "gly")
                {
                    BLL.UnitStoreService.InitUnitStoreDropDownList(this.drpUnitStore, this.CurrUser.UnitId, true);
                }
                else
                {
                    BLL.UnitStoreService.InitUnitStoreDropDownList(this.drpUnitStore, null, true);
                }
                // An empty or missing StockInId means a new record, which takes the defaults in
                // the else branch at the end.
                this.StockInId = Request.Params["StockInId"];
                if (!string.IsNullOrEmpty(this.StockInId))
                {
                    var posnoticeModel = BLL.StockInService.GetStockInById(this.StockInId);
                    if (posnoticeModel != null)
                    {
                        // All field loading below, not only the weld details, sits inside this
                        // check, so a stored record without a WeldId leaves the form empty, with
                        // neither loaded values nor the new-record defaults.
                        if (!string.IsNullOrEmpty(posnoticeModel.WeldId))
                        {
                            this.hdWeldId.Text = posnoticeModel.WeldId;
                            // Same lookup as Window1_Close: name and spec come from the weld
                            // record, type name and unit from its weld type, and each level is
                            // skipped when missing.
                            var weld = BLL.WeldInfoService.GetWeldInfoById(posnoticeModel.WeldId);
                            if (weld != null)
                            {
                                this.txtWeldName.Text = weld.WeldName;
                                this.txtWeldSpec.Text = weld.WeldSpec;
                                if (!string.IsNullOrEmpty(weld.WeldTypeId))
                                {
                                    var weldType = BLL.WeldTypeService.GetWeldTypeById(weld.WeldTypeId);
                                    if (weldType!=null)
                                    {
                                        this.txtWeldType.Text = weldType.WeldTypeName;
                                        this.txtWeldUnit.Text = weldType.WeldUnit;
                                    }
                                }
                            }
                            if (posnoticeModel.Amount != null)
                            {
                                this.txtAmount.Text = posnoticeModel.Amount.ToString();
                            }
                            if (posnoticeModel.Weight != null)
                            {
                                this.txtWeight.Text = posnoticeModel.Weight.ToString();
                            }
                            if (posnoticeModel.RecycleAmount != null)
                            {
                                this.txtRecAmount.Text = posnoticeModel.RecycleAmount.ToString();
                            }
                            if (posnoticeModel.RecycleWeight != null)
                            {
                                this.txtRecWeight.Text = posnoticeModel.RecycleWeight.ToString();
                            }
                            this.txtWarrantybook.Text = posnoticeModel.Warrantybook;
                            this.txtHeartNo.Text = posnoticeModel.HeartNo;
                            if (!string.IsNullOrEmpty(posnoticeModel.Materialman))
                            {
                                this.drpMaterialman.SelectedValue = posnoticeModel.Materialman;
                            }
                            if (posnoticeModel.InStockDate != null)
                            {
                                // Dates are written back as yyyy-MM-dd text, the same form used
                                // for the new-record default below.
                                this.txtInStockDate.Text = string.Format("{0:yyyy-MM-dd}", posnoticeModel.InStockDate);
                            }
                            if (posnoticeModel.ReviewDate != null)
                            {
                                this.txtReviewDate.Text = string.Format("{0:yyyy-MM-dd}", posnoticeModel.ReviewDate);
                            }
                            if (!string.IsNullOrEmpty(posnoticeModel.UnitStoreId))
                            {
                                this.drpUnitStore.SelectedValue = posnoticeModel.UnitStoreId;
                            }
                        }
                    }
                }
                else
                {
                    // New records default to the logged-in user as material man and to the
                    // server's current date.
                    this.drpMaterialman.SelectedValue = CurrUser.UserId;
                    this.txtInStockDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
            }
        }
        #endregion

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Only the weld and the unit store are required; material man, quantities and dates
            // may be left empty.
            if (this.hdWeldId.Text == string.Empty)
            {
                Alert.ShowInTop("请选择焊材牌号！", MessageBoxIcon.Warning);
            }
            else if (this.drpUnitStore.SelectedValue == Const._Null)
            {
                Alert.ShowInTop("请选择单位仓库！", MessageBoxIcon.Warning);
            }
            else
            {
                SaveData();
                ShowNotify("保存成功！", MessageBoxIcon.Success);
                // Hides this pop-up and posts back to the parent page so it can refresh.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            // A fresh entity is built from the form on every save, for both add and update; values
            // not on the form are not read from the stored record, except AttachUrl below.
            Model.Weld_StockIn newStockIn = new Model.Weld_StockIn();
            if (!string.IsNullOrEmpty(this.hdWeldId.Text))
            {
                newStockIn.WeldId = this.hdWeldId.Text;
            }
            newStockIn.Amount = Funs.GetNewDecimal(this.txtAmount.Text.Trim());
            newStockIn.Weight = Funs.GetNewDecimal(this.txtWeight.Text.Trim());
            newStockIn.RecycleAmount = Funs.GetNewDecimal(this.txtRecAmount.Text.Trim());
            newStockIn.RecycleWeight = Funs.GetNewDecimal(this.txtRecWeight.Text.Trim());
            // Const._Null is the drop-down's unselected value; when it is selected, Materialman
            // stays unset.
            if (this.drpMaterialman.SelectedValue != Const._Null)
            {
                newStockIn.Materialman = this.drpMaterialman.SelectedValue;
            }
            newStockIn.InStockDate = Funs.GetNewDateTime(this.txtInStockDate.Text.Trim());
            newStockIn.ReviewDate = Funs.GetNewDateTime(this.txtReviewDate.Text.Trim());
            newStockIn.Warrantybook = this.txtWarrantybook.Text.Trim();
            newStockIn.HeartNo = this.txtHeartNo.Text.Trim();
            if (this.drpUnitStore.SelectedValue != Const._Null)
            {
                newStockIn.UnitStoreId = this.drpUnitStore.SelectedValue;
            }
            // Flag is written as "0" on every save, whether adding or updating; the move page
            // lists only records whose Flag is "1".
            newStockIn.Flag = "0";
            if (!string.IsNullOrEmpty(this.StockInId))
            {
                newStockIn.StockInId = this.StockInId;
                // The attachment URL is taken from the first AttachFile row keyed to this record,
                // so the rebuilt entity carries over a file uploaded through the attachment
                // window.
                var fiLES = Funs.DB.AttachFile.Where(x => x.ToKeyId == StockInId);
                if (fiLES.Count() > 0)
                {
                    newStockIn.AttachUrl = fiLES.First().AttachUrl;
                }
                #region MyRegion
                //复杂修改，修改必须修改之前的
                var usingAmount = Funs.DB.Weld_UsingMat.Where(x => x.StockInId == StockInId);
                // Which update routine runs depends on whether any Weld_UsingMat row refers to
                // this stock-in record.
                if (usingAmount.Count() > 0)
                {
                    BLL.StockInService.UpdateStockIn1(newStockIn);
                }
                else
                {
                    BLL.StockInService.UpdateStockIn(newStockIn);
                }
                #endregion
                BLL.Sys_LogService.AddLog(Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改库存初始化");
            }
            else
            {
                // The new id is stored back into the ViewState property before the insert, so a
                // second Save or an attachment upload on the same page works on this record
                // instead of adding another.
                StockInId = SQLHelper.GetNewID(typeof(Model.Weld_StockIn));
                newStockIn.StockInId = this.StockInId;
                BLL.StockInService.AddStockIn(newStockIn);
                // The lookup runs after the insert; if a file is already keyed to the new id, its
                // URL is written through UpdateAttachFile.
                var fiLES = Funs.DB.AttachFile.Where(x => x.ToKeyId == StockInId);
                if (fiLES.Count() > 0)
                {
                    BLL.StockInService.UpdateAttachFile(StockInId, fiLES.First().AttachUrl);
                }
                BLL.Sys_LogService.AddLog(Const.System_7, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加库存初始化");
            }
        }

        #region 附件上传
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            var Isedit = "0";
            // The upload window opens only when the user holds the button right named in this call
            // for the given menu id; without it the click does nothing.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "BD71676E-9680-4C52-8271-3257C9A0B656", "提交"))
            {
                // A new record is saved first because the uploader keys files by toKeyId and needs
                // a StockInId to attach to. Only the weld is checked on this path, not the store.
                if (string.IsNullOrEmpty(this.StockInId))
                {
                    if (this.hdWeldId.Text == string.Empty)
                    {
                        Alert.ShowInTop("请选择焊材牌号！", MessageBoxIcon.Warning);
                        return;
                    }
                    SaveData();
                }
                // Because the permission check has already passed, edit=1 is sent whenever the
                // window opens.
                Isedit = "1";
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/WeldMat/StockIn&menuId={1}&edit={2}", this.StockInId, "C6CF24D7-DCC4-4278-9B28-1B45FBA1A99B", Isedit)));
            }
        }
        #endregion

        /// <summary>
        /// 选择焊材牌号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            string url = string.Format("ShowWeldInfo.aspx", "编辑 - ");
            // GetSaveStateReference ties the child window's returned value to hdWeldId, which
            // Window1_Close then reads after the selection.
            PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdWeldId.ClientID) + Window1.GetShowReference(url));
        }

        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // The read-only weld fields are refreshed from the id left in hdWeldId; when the weld
            // is not found, the old text stays.
            if (!string.IsNullOrEmpty(this.hdWeldId.Text))
            {
                var weld = BLL.WeldInfoService.GetWeldInfoById(this.hdWeldId.Text);
                if (weld != null)
                {
                    this.txtWeldName.Text = weld.WeldName;
                    this.txtWeldSpec.Text = weld.WeldSpec;
                    if (!string.IsNullOrEmpty(weld.WeldTypeId))
                    {
                        var weldType = BLL.WeldTypeService.GetWeldTypeById(weld.WeldTypeId);
                        if (weldType != null)
                        {
                            this.txtWeldType.Text = weldType.WeldTypeName;
                            this.txtWeldUnit.Text = weldType.WeldUnit;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 重量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtWeight_TextChanged(object sender, EventArgs e)
        {
            // The count is derived from the weight using the weld's ConvertValue: Amount =
            // floor(Weight / ConvertValue), e.g. weight 12.5 with ConvertValue 5 gives 2.5,
            // floored to 2. Without a ConvertValue the weight text is copied unchanged into the
            // amount. Nothing happens until both a weight and a weld are present.
            if (!string.IsNullOrEmpty(this.txtWeight.Text.Trim()))
            {
                if (!string.IsNullOrEmpty(this.hdWeldId.Text.Trim()))
                {
                    var weldInfo = BLL.WeldInfoService.GetWeldInfoById(this.hdWeldId.Text.Trim());
                    if (weldInfo != null)
                    {
                        if (weldInfo.ConvertValue != null)
                        {
                            this.txtAmount.Text = Convert.ToInt32(Math.Floor((Funs.GetNewDecimal(this.txtWeight.Text.Trim()) / (weldInfo.ConvertValue)).Value)).ToString();
                        }
                        else
                        {
                            this.txtAmount.Text = this.txtWeight.Text.Trim();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 回收重量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtRecWeight_TextChanged(object sender, EventArgs e)
        {
            // The recycled quantity uses the same derivation: floor(RecycleWeight / ConvertValue)
            // goes into the recycle count, e.g. 9 over 4 gives 2, or the weight text is copied
            // when ConvertValue is null.
            if (!string.IsNullOrEmpty(this.txtRecWeight.Text.Trim()))
            {
                if (!string.IsNullOrEmpty(this.hdWeldId.Text.Trim()))
                {
                    var weldInfo = BLL.WeldInfoService.GetWeldInfoById(this.hdWeldId.Text.Trim());
                    if (weldInfo != null)
                    {
                        if (weldInfo.ConvertValue != null)
                        {
                            this.txtRecAmount.Text = Convert.ToInt32(Math.Floor((Funs.GetNewDecimal(this.txtRecWeight.Text.Trim()) / (weldInfo.ConvertValue)).Value)).ToString();
                        }
                        else
                        {
                            this.txtRecAmount.Text = this.txtRecWeight.Text.Trim();
                        }
                    }
                }
            }
        }
    }
}
