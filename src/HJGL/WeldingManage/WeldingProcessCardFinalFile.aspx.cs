/*
 * Records a matched procedure–material entry with steel, specifications and welding method, and
 * attaches files to it. The entry's id is kept in ViewState. A first save generates the id and
 * inserts a row, and later saves on the same page update that row. The attachment button saves
 * first when no id exists yet, so uploads always have a key to hang on.
 */
using System;
using FineUIPro;
using BLL;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldingProcessCardFinalFile : PageBase
    {
        /// <summary>
        /// 匹配的工艺评定与材料
        /// </summary>
        private string MatchedProcedureMaterialId
        {
            get
            {
                // Null until the first save. The id then survives postbacks, which is what turns
                // later saves into updates.
                return (string)ViewState["MatchedProcedureMaterialId"];
            }
            set
            {
                ViewState["MatchedProcedureMaterialId"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button hides the hosting window on the client, without a postback.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                this.drpSTE_ID1.DataValueField = "STE_ID";
                this.drpSTE_ID1.DataTextField = "STE_Name";
                this.drpSTE_ID1.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.drpSTE_ID1.DataBind();
                // Both dropdowns get a please-select entry after binding their lists.
                Funs.FineUIPleaseSelect(this.drpSTE_ID1);

                this.drpWeldingMethodId.DataValueField = "WME_ID";
                this.drpWeldingMethodId.DataTextField = "WME_Name";

                this.drpWeldingMethodId.DataSource = BLL.HJGL_WeldingMethodService.GetWeldMethodNameList();
                this.drpWeldingMethodId.DataBind();
                Funs.FineUIPleaseSelect(this.drpWeldingMethodId);
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.SaveData(true);
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            // After saving, the window is hidden with a postback reference, so the opening page
            // gets a close postback.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        private void SaveData(bool isClose)
        {
            Model.HJGL_WeldingProcedure_MatchedProcedureMaterial newMatchedProcedureMaterial = new Model.HJGL_WeldingProcedure_MatchedProcedureMaterial();
            newMatchedProcedureMaterial.ProjectId = this.CurrUser.LoginProjectId;

            // A selected value of "null" leaves STE_ID1 unset, so no steel is stored when nothing
            // was chosen. WeldingMethodId below follows the same rule.
            if (this.drpSTE_ID1.SelectedValue != "null")
            {
                newMatchedProcedureMaterial.STE_ID1 = this.drpSTE_ID1.SelectedValue;
            }

            newMatchedProcedureMaterial.Specifications = this.txtSpecifications.Text.Trim();

            if (this.drpWeldingMethodId.SelectedValue != "null")
            {
                newMatchedProcedureMaterial.WeldingMethodId = this.drpWeldingMethodId.SelectedValue;
            }
            // Entries saved from this page are always marked with Flag "1".
            newMatchedProcedureMaterial.Flag = "1";
            if (!string.IsNullOrEmpty(this.MatchedProcedureMaterialId))
            {
                newMatchedProcedureMaterial.MatchedProcedureMaterialId = this.MatchedProcedureMaterialId;
                BLL.HJGL_MatchedProcedureMaterialService.UpdateMatchedProcedureMaterial(newMatchedProcedureMaterial);
            }
            else
            {
                // The new id goes into ViewState before the insert, so a following save or
                // attachment upload reuses it instead of creating a second row.
                MatchedProcedureMaterialId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_MatchedProcedureMaterial));
                newMatchedProcedureMaterial.MatchedProcedureMaterialId = MatchedProcedureMaterialId;
                BLL.HJGL_MatchedProcedureMaterialService.AddMatchedProcedureMaterial(newMatchedProcedureMaterial);
            }
        }

        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            string type = "0";
            string keyId = string.Empty;
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F9F110BD-C417-4B4C-B61B-14046644521F", "提交"))
            {
                if (string.IsNullOrEmpty(MatchedProcedureMaterialId))
                {
                    // Saving here makes sure MatchedProcedureMaterialId is set before it is used
                    // as the upload key.
                    this.SaveData(false);
                }

                keyId = MatchedProcedureMaterialId;
                // Once permission passes, type becomes "1" and is sent as edit=1. Without
                // permission, no upload window opens and no message is shown.
                type = "1";
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGL/WeldingProcessCard&menuId={1}&edit={2}", keyId, "F9F110BD-C417-4B4C-B61B-14046644521F", type)));
            }
        }
    }
}
