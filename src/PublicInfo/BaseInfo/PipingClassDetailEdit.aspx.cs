/*
 * Lets a user add or edit one piping class detail record, which holds a weld type, a detection
 * type, a detection rate, an acceptance level, and size and wall-thickness ranges for a piping
 * class. On first load it fills the four dropdowns, copies an existing record into the form when a
 * PipingClassDetailId is in the request, then sets the piping class from the PipingClassId
 * parameter. On save it checks both ranges and the user's button permission. It then updates the
 * record or inserts a new one, and closes the dialog with a postback.
 */
using BLL;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Model;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class PipingClassDetailEdit : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request, so postbacks keep the user's entries and
            // dropdown choices.
            if (!IsPostBack)
            {
                // The close button hides the dialog on the client without posting back.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                BLL.Base_WeldTypeService.InitWeldTypeDropDownList(drpWeldTypeId, Resources.Lan.PleaseSelect, true);
                BLL.Base_DetectionTypeService.InitDetectionTypeDropDownList(drpDetectionTypeId, Resources.Lan.PleaseSelect, true, String.Empty);
                BLL.Base_DetectionRateService.InitDetectionRateDropDownList(drpDetectionRateId, Resources.Lan.PleaseSelect, true);
                // The acceptance-level list binds the Text and Value properties of each item, then
                // gets a please-select entry added.
                this.drpAcceptLevel.DataTextField = "Text";
                this.drpAcceptLevel.DataValueField = "Value";
                this.drpAcceptLevel.DataSource = DropListService.AcceptLevelList();
                this.drpAcceptLevel.DataBind();
                Funs.FineUIPleaseSelect(this.drpAcceptLevel);
                string id = Request.Params["PipingClassDetailId"];                
                if (!string.IsNullOrEmpty(id))
                {
                    // Reads from the view rather than the table, which supplies PipingClassName
                    // along with the ids.
                    var getInfo = BLL.Base_PipingClassDetailService.GetViewPipingClassDetailById(id);
                    if (getInfo != null)
                    {
                        this.hdPipingClassId.Text = getInfo.PipingClassId;
                        this.txtPipingClass.Text = getInfo.PipingClassName;
                        // Each field is copied only when the record has a value, so empty fields
                        // keep the dropdown's default or an empty text box.
                        if (!string.IsNullOrEmpty(getInfo.WeldTypeId))
                        {
                            drpWeldTypeId.SelectedValue = getInfo.WeldTypeId;
                        }
                        if (!string.IsNullOrEmpty(getInfo.DetectionTypeId))
                        {
                            drpDetectionTypeId.SelectedValue = getInfo.DetectionTypeId;
                        }
                        if (!string.IsNullOrEmpty(getInfo.DetectionRateId))
                        {
                            drpDetectionRateId.SelectedValue = getInfo.DetectionRateId;
                        }
                        if (getInfo.SizeMin != null)
                        {
                            this.txtSizeMin.Text = getInfo.SizeMin.ToString();
                        }
                        if (getInfo.SizeMax != null)
                        {
                            this.txtSizeMax.Text = getInfo.SizeMax.ToString();
                        }
                        if (getInfo.ThicknessMin != null)
                        {
                            this.txtThicknessMin.Text = getInfo.ThicknessMin.ToString();
                        }
                        if (getInfo.ThicknessMax != null)
                        {
                            this.txtThicknessMax.Text = getInfo.ThicknessMax.ToString();
                        }
                        if (!string.IsNullOrEmpty(getInfo.AcceptLevel))
                        {
                            this.drpAcceptLevel.SelectedValue = getInfo.AcceptLevel;
                        }
                    }
                }

                // Runs in both add and edit mode. The PipingClassId request parameter replaces the
                // class id loaded above, and the box then shows the class code instead of the
                // name.
                this.hdPipingClassId.Text = Request.Params["PipingClassId"];
                if (!string.IsNullOrEmpty(this.hdPipingClassId.Text))
                {
                    this.txtPipingClass.Text = BLL.Base_PipingClassService.GetPipingClassByPipingClassId(this.hdPipingClassId.Text.Trim()).PipingClassCode;
                }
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
            // GetNewDecimal returns a nullable decimal, so the warning appears only when both
            // boxes yield numbers and the minimum is larger. For example, 100 and 50 is rejected,
            // while 50 and an empty maximum passes.
            if (BLL.Funs.GetNewDecimal(this.txtSizeMin.Text.Trim()) > BLL.Funs.GetNewDecimal(this.txtSizeMax.Text.Trim()) && BLL.Funs.GetNewDecimal(this.txtSizeMin.Text.Trim()) != null && BLL.Funs.GetNewDecimal(this.txtSizeMax.Text.Trim()) != null)
            {
                Alert.ShowInTop(Resources.Lan.DiameterVerification, MessageBoxIcon.Warning);
                return;
            }

            // Same rule for wall thickness, with its own warning message.
            if (BLL.Funs.GetNewDecimal(this.txtThicknessMin.Text.Trim()) > BLL.Funs.GetNewDecimal(this.txtThicknessMax.Text.Trim()) && BLL.Funs.GetNewDecimal(this.txtThicknessMin.Text.Trim()) != null && BLL.Funs.GetNewDecimal(this.txtThicknessMax.Text.Trim()) != null)
            {
                Alert.ShowInTop(Resources.Lan.WallThicknessVerification, MessageBoxIcon.Warning);
                return;
            }
            // The presence of the record id decides both the permission asked for (add "增加" or
            // modify "修改") and, further down, update versus insert.
            string id = Request.Params["PipingClassDetailId"];
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-1234-VC6D-865CE48F0005", string.IsNullOrEmpty(id) ? "增加" : "修改"))
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
                return;
            }
            // A new object is built in both cases, so an update writes every field from the form
            // rather than merging with the stored row.
            Model.Base_PipingClassDetail newDetail = new Model.Base_PipingClassDetail();
            newDetail.PipingClassId = hdPipingClassId.Text;
            // The string "null" counts as no selection here, so an unselected dropdown leaves its
            // field null.
            if (this.drpWeldTypeId.SelectedValue != "null")
            {
                newDetail.WeldTypeId = drpWeldTypeId.SelectedValue;
            }
            if (this.drpDetectionTypeId.SelectedValue != "null")
            {
                newDetail.DetectionTypeId = drpDetectionTypeId.SelectedValue;
            }
            if (this.drpDetectionRateId.SelectedValue != "null")
            {
                newDetail.DetectionRateId = drpDetectionRateId.SelectedValue;
            }
            if (this.drpAcceptLevel.SelectedValue != "null")
            {
                newDetail.AcceptLevel = drpAcceptLevel.SelectedValue;
            }
            // Whatever GetNewDecimal yields, including null, is stored as is.
            newDetail.SizeMin = BLL.Funs.GetNewDecimal(this.txtSizeMin.Text.Trim());
            newDetail.SizeMax = BLL.Funs.GetNewDecimal(this.txtSizeMax.Text.Trim());
            newDetail.ThicknessMin = BLL.Funs.GetNewDecimal(this.txtThicknessMin.Text.Trim());
            newDetail.ThicknessMax = BLL.Funs.GetNewDecimal(this.txtThicknessMax.Text.Trim());
            if (!string.IsNullOrEmpty(id))
            {
                newDetail.PipingClassDetailId = id;
                BLL.Base_PipingClassDetailService.UpdatePipingClassDetail(newDetail);
            }
            else
            {
                // New records get an id from SQLHelper.GetNewID, based on the model type.
                newDetail.PipingClassDetailId = SQLHelper.GetNewID(typeof(Model.Base_PipingClassDetail));
                BLL.Base_PipingClassDetailService.AddPipingClassDetail(newDetail);
            }
            ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
            // Hides the dialog and posts back, which lets the opening page react to the saved
            // record.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
