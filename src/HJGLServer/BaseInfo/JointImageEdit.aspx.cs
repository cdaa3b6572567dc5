using BLL;
using FineUIPro;
using System;
using System.Data.SqlClient;
namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class JointImageEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are filled only on the first load, so a postback keeps what the user typed
            // rather than reloading the stored record.
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                var id = Request.Params["JointImageId"];
                if(!string.IsNullOrEmpty(id))
                {
                    // An id that matches no record leaves the form empty, and a later save still
                    // goes down the update path with that id.
                    var jointImage = HJGL_JointImageService.GetJointImageById(id);
                    if(jointImage != null)
                    {
                        this.txtJointImageName.Text = jointImage.JointImageName;
                        this.txtRemark.Text = jointImage.Remark;
                    }
                }
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The same menu id and the "提交" right guard both saving and uploading attachments, so
            // granting one grants the other.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D43D24E2-2A7F-4DB2-8725-FB4317A98A13", "提交"))
            {
                this.SaveData();
                ShowNotify("提交成功！", MessageBoxIcon.Success);
                // Hiding the window with a postback reference lets the opening page rebind and
                // show the saved record.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            // The id in the query string or view state decides insert versus update: present means update,
            // absent means a new record with a generated key.
            string newKeyId = this.GetJointImageId();
            // A fresh entity is built instead of loading the stored one, so the update gets only
            // name, remark and id from this form.
            Model.HJGL_WeldingProcedure_JointImage image = new Model.HJGL_WeldingProcedure_JointImage();
            image.JointImageName = this.txtJointImageName.Text.Trim();
            image.Remark = this.txtRemark.Text.Trim();
            if (!string.IsNullOrEmpty(newKeyId))
            {
                image.JointImageId = newKeyId;
                BLL.HJGL_JointImageService.UpdateJointImage(image);

                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊接接头简图");
            }
            else
            {
                // The new key is kept in view state, so a later save updates this record.
                newKeyId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_JointImage));
                image.JointImageId = newKeyId;
                BLL.HJGL_JointImageService.AddJointImage(image);
                ViewState["JointImageId"] = newKeyId;

                BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊接接头简图");
            }
        }

        private string GetJointImageId()
        {
            string id = Request.Params["JointImageId"];
            return !string.IsNullOrEmpty(id) ? id : ViewState["JointImageId"] as string;
        }
        #endregion

        #region 附件上传
        /// <summary>
        /// 附件上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            // Edit stays "0" only when the user lacks the right, and in that case no upload window
            // is opened at all.
            string edit = "0";
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "D43D24E2-2A7F-4DB2-8725-FB4317A98A13", "提交"))
            {
                // A new record is saved first so that attachments have a parent row to hang on.
                if (string.IsNullOrEmpty(this.GetJointImageId()))
                {
                    this.SaveData();
                }
                edit = "1";
                // The toKeyId comes from the query string or, for a new record, the key saved in view state.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/HJGLServer/BaseInfo&menuId={1}&edit={2}", this.GetJointImageId(), "D43D24E2-2A7F-4DB2-8725-FB4317A98A13", edit)));
            }
        }
        #endregion
    }
}
