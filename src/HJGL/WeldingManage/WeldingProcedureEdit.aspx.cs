/*
 * Edits a single welding procedure record in a dialog. The record id arrives in the query string
 * on the first load and is kept in ViewState; on save it decides whether a new record is added or
 * the existing one updated. The steel dropdown is filled before the record is loaded so the stored
 * steel can be selected. Choosing another steel copies that steel's material type and group into
 * two text boxes. Saving checks permission, a non-empty code and its uniqueness, then builds a
 * fresh model from every field.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FineUIPro;
using BLL;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldingProcedureEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 主键
        /// </summary>
        public string WeldingProcedureId
        {
            // ViewState keeps the id across postbacks. btnSave_Click runs on a postback, where
            // Page_Load does not read the query string again. The value is null when the page was
            // opened without an id, which makes save add a new record.
            get
            {
                return (string)ViewState["WeldingProcedureId"];
            }
            set
            {
                ViewState["WeldingProcedureId"] = value;
            }
        }

        #endregion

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
                // Request.Params also covers form, cookie and server values. The list page sends
                // the key as "WeldingProcedureId", and this collection matches keys without regard
                // to case.
                this.WeldingProcedureId = Request.Params["weldingProcedureId"];  

                // The dropdown is filled and bound before PageLoad so that assigning the stored
                // STE_ID can match an existing item.
                this.drpSte_Name.DataTextField = "STE_Name";
                this.drpSte_Name.DataValueField = "STE_ID";
                this.drpSte_Name.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.drpSte_Name.DataBind();
                // This runs after DataBind because binding replaces the dropdown's item list.
                Funs.FineUIPleaseSelect(this.drpSte_Name);
                this.PageLoad();
            }
        }

        /// <summary>
        /// 页面数据加载
        /// </summary>
        protected void PageLoad()
        {
            // With no record found, as for a new entry, every box stays empty.
            var weldingProcedure = BLL.HJGL_WeldingProcedureService.GetWeldingProcedureByWeldingProcedureId(this.WeldingProcedureId);
            if (weldingProcedure != null)
            {
                this.txtWeldingProcedureCode.Text = weldingProcedure.WeldingProcedureCode;
                this.txtWtype.Text = weldingProcedure.WType;
                var sterl = BLL.HJGL_MaterialService.GetSteelBySteID(weldingProcedure.STE_ID);
                // The steel, type and group are shown only when the stored STE_ID still finds a
                // steel; otherwise the dropdown keeps its default and the two boxes stay empty.
                if (sterl != null)
                {
                    this.drpSte_Name.SelectedValue = weldingProcedure.STE_ID;
                    this.txtMaterialType.Text = weldingProcedure.MaterialType;
                    this.txtMaterialGroup.Text = weldingProcedure.MaterialGroup;
                }
                this.txtSpecification.Text = weldingProcedure.Specification;
                this.txtWelding.Text = weldingProcedure.Welding;
                this.txtWRange.Text = weldingProcedure.WRange;
                this.txtRemark.Text = weldingProcedure.Remark;
                this.txtJointsForm.Text = weldingProcedure.JointsForm;
                this.txtTubeDiameter.Text = weldingProcedure.TubeDiameter;
                // Convert.ToString turns a null thickness into an empty string instead of
                // throwing.
                this.txtSpecimenThickness.Text=Convert.ToString(weldingProcedure.SpecimenThickness);
                this.txtWeldMethod.Text = weldingProcedure.WeldMethod;
                this.txtWeldPositionCode.Text = weldingProcedure.WeldPositionCode;
                this.txtWeldPreheating.Text = weldingProcedure.WeldPreheating;
                this.txtPWHT.Text = weldingProcedure.PWHT;
            }
        }
        #endregion
        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "EFDSFVDE-RTHN-7UMG-6666-5TGED48F8IOL", "提交"))
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                return;
            }
            if (string.IsNullOrEmpty(this.txtWeldingProcedureCode.Text.Trim()))
            {
                Alert.ShowInTop("工艺评定编号不能为空！", MessageBoxIcon.Warning);
                return;
            }
            // The current id is passed along with the code, and any non-null result stops the
            // save.
            if (HJGL_WeldingProcedureService.GetIsExitWeldingProcedureCode(this.txtWeldingProcedureCode.Text.Trim(),this.WeldingProcedureId) != null)
            {
                Alert.ShowInTop("工艺评定编号已存在！", MessageBoxIcon.Warning);
                return;
            }
            Model.HJGL_PW_WeldingProcedure newWeldingProcedure = new Model.HJGL_PW_WeldingProcedure();
            newWeldingProcedure.WeldingProcedureCode = this.txtWeldingProcedureCode.Text.Trim();
            newWeldingProcedure.WType = this.txtWtype.Text.Trim();
            // When the dropdown value is the text "null", STE_ID is left unset on the new model.
            if (this.drpSte_Name.SelectedValue != "null")
            {
                newWeldingProcedure.STE_ID = this.drpSte_Name.SelectedValue;
            }
            newWeldingProcedure.Specification = this.txtSpecification.Text.Trim();
            newWeldingProcedure.Welding = this.txtWelding.Text.Trim();
            newWeldingProcedure.WRange = this.txtWRange.Text.Trim();
            newWeldingProcedure.Remark = this.txtRemark.Text.Trim();
            // MaterialType and MaterialGroup are copied from their boxes.
            newWeldingProcedure.MaterialType = this.txtMaterialType.Text.Trim();
            newWeldingProcedure.MaterialGroup = this.txtMaterialGroup.Text.Trim();
            newWeldingProcedure.JointsForm = this.txtJointsForm.Text.Trim();
            newWeldingProcedure.TubeDiameter = this.txtTubeDiameter.Text.Trim();
            // The trimmed thickness text is converted through Funs.GetNewDecimal before being
            // stored.
            newWeldingProcedure.SpecimenThickness =Funs.GetNewDecimal(this.txtSpecimenThickness.Text.Trim());
            newWeldingProcedure.WeldMethod = this.txtWeldMethod.Text.Trim();
            newWeldingProcedure.WeldPositionCode = this.txtWeldPositionCode.Text.Trim();
            newWeldingProcedure.WeldPreheating = this.txtWeldPreheating.Text.Trim();
            newWeldingProcedure.PWHT = this.txtPWHT.Text.Trim();
            // An empty id means a new record flagged IsAdd; otherwise the id is copied onto the
            // model and the existing record is updated. Each branch writes one log entry.
            if (string.IsNullOrEmpty(this.WeldingProcedureId))
            {
                newWeldingProcedure.IsAdd = true;
                BLL.HJGL_WeldingProcedureService.AddWeldProcedure(newWeldingProcedure);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加图片信息");
            }
            else
            {
                newWeldingProcedure.WeldingProcedureId = this.WeldingProcedureId;
                BLL.HJGL_WeldingProcedureService.UpdateWeldProcedure(newWeldingProcedure);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改图片信息！");
            }
            Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
            // Registers the script from ActiveWindow.GetHideRefreshReference so the dialog is
            // hidden after a successful save.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }
        #endregion

        /// <summary>
        /// Looks up the newly selected steel. A match fills type and group from it; no match clears
        /// both boxes, so values from an earlier steel do not remain.
        /// </summary>
        protected void drpSte_Name_TextChanged(object sender, EventArgs e)
        {
            var sterl = BLL.HJGL_MaterialService.GetSteelBySteID(this.drpSte_Name.SelectedValue);
            if (sterl != null)
            {
                this.txtMaterialType.Text = sterl.MaterialType;
                this.txtMaterialGroup.Text = sterl.MaterialGroup;
            }
            else
            {
                this.txtMaterialType.Text = string.Empty;
                this.txtMaterialGroup.Text = string.Empty;
            }
        }
    }
}
