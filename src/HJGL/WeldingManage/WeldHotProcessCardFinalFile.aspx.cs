/*
 * Creates a final-archive card that holds only header fields plus attachments. Page_Load fills the
 * dropdowns and defaults the compiler and unit from the current user. SaveData writes the header
 * with Flag "1", which the list page uses to open such cards in the attachment window. The upload
 * link saves the card first when it has no id yet, so the uploader has a record to attach to.
 * Because the id stays in ViewState, the later save updates that same record instead of inserting
 * another.
 */
using System;
using BLL;
using System.Linq;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldHotProcessCardFinalFile : PageBase
    {
        /// <summary>
        /// Empty until the first SaveData call; this page never reads an id from the query string,
        /// so it always starts a new card.
        /// </summary>
        private string WeldHpcId
        {
            get
            {
                return (string)ViewState["WeldHpcId"];
            }
            set
            {
                ViewState["WeldHpcId"] = value;
            }
        }

        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button hides the window on the client without posting back.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.drpUnitId.DataTextField = "UnitName";
                this.drpUnitId.DataValueField = "UnitId";
                this.drpUnitId.DataSource = Base_UnitService.GetUnitsByProjectUnitType(this.CurrUser.LoginProjectId, "3");
                this.drpUnitId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpUnitId);

                this.drpHpcId.DataTextField = "Shejiwj";
                this.drpHpcId.DataValueField = "HpcId";
                this.drpHpcId.DataSource = BLL.HJGL_HotProcessCardService.GetHotProcessCardList();
                this.drpHpcId.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpHpcId);

                this.drpguandaocz.DataValueField = "STE_ID";
                this.drpguandaocz.DataTextField = "STE_Name";
                this.drpguandaocz.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.drpguandaocz.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpguandaocz);

                // txtbzPerson only displays the user's name; SaveData stores CurrUser.UserId as
                // the compiler instead.
                this.txtbzPerson.Text = this.CurrUser.UserName;
                this.drpUnitId.SelectedValue = this.CurrUser.UnitId;
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 页面保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            SaveData(true);
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        /// <summary>
        /// 保存方法
        /// </summary>
        /// <param name="isColse"></param>
        private void SaveData(bool isColse)
        {
            // Only the header fields are filled; every other card property on this entity is left
            // at its default.
            Model.HJGL_WeldingProcedure_WeldHotProcessCard newHotProcessCard = new Model.HJGL_WeldingProcedure_WeldHotProcessCard
            {
                ProjectId = this.CurrUser.LoginProjectId,
                HpcCode = this.txtHpcCode.Text.Trim()
            };
            if (this.drpUnitId.SelectedValue != "null")
            {
                newHotProcessCard.UnitId = this.drpUnitId.SelectedValue;
            }
            if (this.drpguandaocz.SelectedValue != "null")
            {
                newHotProcessCard.Guandaocz = this.drpguandaocz.SelectedValue;
            }
            if (this.drpHpcId.SelectedValue != "null")
            {
                newHotProcessCard.HpcId = this.drpHpcId.SelectedValue;
                newHotProcessCard.Shejiwj = this.drpHpcId.SelectedText;
            }
            newHotProcessCard.BzPerson = this.CurrUser.UserId;
            // Flag "1" marks the card as a final-file entry, so the list page opens it in the
            // attachment uploader instead of the edit form.
            newHotProcessCard.Flag = "1";
            // If the upload link already saved the card, WeldHpcId is set and this save updates
            // that record.
            if (!string.IsNullOrEmpty(this.WeldHpcId))
            {
                newHotProcessCard.WeldHpcId = this.WeldHpcId;
                BLL.HJGL_WeldHotProcessCardService.UpdateWeldHotProcessCard(newHotProcessCard);
            }
            else
            {
                this.WeldHpcId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_WeldHotProcessCard));
                newHotProcessCard.WeldHpcId = this.WeldHpcId;
                BLL.HJGL_WeldHotProcessCardService.AddWeldHotProcessCard(newHotProcessCard);
            }
        }
        #endregion

        #region 保存附件列表
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            string type = "0";
            string strId = "";
            // Without the "提交" permission the click does nothing and shows no message.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "552FBD3C-E0FF-458A-BD94-34492504E9FA", "提交"))
            {
                // The card is saved only when it has no id yet, so repeated uploads reuse the same
                // record as the attachment key.
                if (string.IsNullOrEmpty(this.WeldHpcId))
                {
                    SaveData(false);
                }
                strId = this.WeldHpcId;
                type = "1";

                // Opens the uploader with edit=1 and the card id as toKeyId under the same menu id
                // that the list page uses when it deletes these attachments.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGL/WeldHotProcessCard&menuId={1}&edit={2}", strId, "552FBD3C-E0FF-458A-BD94-34492504E9FA", type)));
            }
        }
        #endregion

        #region 下拉改变选择事件
        protected void drpHpcId_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (drpHpcId.SelectedValue != "null")
            {
                var getInfo = BLL.HJGL_HotProcessCardService.GetHotProcessCardById(drpHpcId.SelectedValue);
                if (getInfo != null)
                {
                    // Templates store the steel as a name, so the steel is looked up by STE_Name
                    // to select its STE_ID; if no steel has that name, the template's value itself
                    // is tried as the dropdown value.
                    var steel = Funs.DB.HJGL_BS_Steel.FirstOrDefault(x => x.STE_Name == getInfo.Guandaocz);
                    if (steel != null)
                    {
                        this.drpguandaocz.SelectedValue = steel.STE_ID;
                    }
                    else
                    {
                        this.drpguandaocz.SelectedValue = getInfo.Guandaocz;
                    }
                }
            }
        }
        #endregion
    }
}
