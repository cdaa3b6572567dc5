/*
 * Records a weld repair card for the logged-in project and lets files be attached to it. On first
 * load, the form is filled with the user's name, today's date and that project's joints. Each save
 * builds a fresh card entity from the form. If view state already holds a card key, the save
 * updates that card; otherwise it inserts a new card and keeps the generated key. The attachment
 * button saves first when there is no key yet, so the upload window always opens against a stored
 * card id.
 */
using BLL;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldRepairCardFinalFile : PageBase
    {
        #region 定义项
        /// <summary>
        /// 返工返修单主键
        /// </summary>
        private string WeldRepairCardId
        {
            get
            {
                // Null until the first save. Kept in view state so later postbacks update the same
                // card instead of inserting a new one.
                return (string)ViewState["WeldRepairCardId"];
            }
            set
            {
                ViewState["WeldRepairCardId"] = value;
            }
        }
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button only hides the hosting window on the client; it posts nothing
                // back.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.txtCompileMan.Text = CurrUser.UserName;
                this.txtCompileDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                this.drpJotId.DataValueField = "JOT_ID";
                this.drpJotId.DataTextField = "JOT_JointNo";
                // Only joints of the login project are offered. The value is the joint id and the
                // text is the joint number.
                this.drpJotId.DataSource = Funs.DB.HJGL_View_JointInfo.Where(x => x.ProjectId == this.CurrUser.LoginProjectId).ToList();
                this.drpJotId.DataBind();
                Funs.FineUIPleaseSelect(this.drpJotId);
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="isClose"></param>
        private void SaveData(bool isClose)
        {
            Model.HJGL_WeldingProcedure_WeldRepairCard newWeldRepairCard = new Model.HJGL_WeldingProcedure_WeldRepairCard();
            newWeldRepairCard.ProjectId = this.CurrUser.LoginProjectId;
            newWeldRepairCard.WeldRepairCardCode = this.txtWeldRepairCardCode.Text.Trim();
            newWeldRepairCard.CompileMan = this.txtCompileMan.Text.Trim();
            newWeldRepairCard.CompileDate = Funs.GetNewDateTime(this.txtCompileDate.Text.Trim());
            // The placeholder value "null" leaves JOT_ID unset on the entity.
            if (drpJotId.SelectedValue != "null")
            {
                newWeldRepairCard.JOT_ID = this.drpJotId.SelectedValue;
            }
            // Flag is written as "1" on every save, whether inserting or updating.
            newWeldRepairCard.Flag = "1";
            if (!string.IsNullOrEmpty(this.WeldRepairCardId))
            {
                newWeldRepairCard.WeldRepairCardId = this.WeldRepairCardId;
                BLL.HJGL_WeldRepairCardService.UpdateWeldRepairCard(newWeldRepairCard);
            }
            else
            {
                // The key is stored before the insert, so a later attachment click or save reuses
                // it.
                this.WeldRepairCardId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_WeldRepairCard));
                newWeldRepairCard.WeldRepairCardId = this.WeldRepairCardId;
                BLL.HJGL_WeldRepairCardService.AddWeldRepairCard(newWeldRepairCard);
            }
        }
        #endregion

        #region 保存按钮(保存并关闭)
        /// <summary>
        /// 保存按钮(保存并关闭)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            //保存数据
            this.SaveData(true);
            // The notice is shown first; then the script hides the window and posts back the
            // parent page so it can refresh.
            ShowNotify("提交成功！", MessageBoxIcon.Success);
            //关闭窗口，并回发父窗体
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion

        #region 附件保存
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            string type = "0";
            string keyValue = string.Empty;
            string menuId = "1A466D4D-EF2A-45F0-8926-8A185EBC6DFF";

            // Without submit permission the click does nothing and shows no message.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, menuId, "提交"))
            {
                // The upload page needs a card key, so an unsaved card is inserted here first.
                if (string.IsNullOrEmpty(this.WeldRepairCardId))
                {
                    this.SaveData(false);
                }

                keyValue = this.WeldRepairCardId;
                // "1" is passed as the edit argument of the upload page.
                type = "1";
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGL/WeldRepairCard&menuId={1}&edit={2}", keyValue, menuId, type)));

            }
        }
        #endregion
    }
}
