/*
 * Edit form for one procedure image record, whose ID comes from the ImageId request parameter; an
 * empty ID means a new record. The weld method, joint type and groove type drop-downs are filled
 * first so that PersonLoad can then select the stored IDs. The attachment path is held in
 * FullAttachUrl in ViewState: upload, clear and download work on it alone, and only Save writes it
 * to the record together with the other fields, then closes the window and refreshes the page that
 * opened it. Users without the submit right do not see the upload, clear and save buttons, and
 * Save checks that right again.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AttachFile = BLL.AttachFile;
using Model;


namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class ProcedureImageEdit : PageBase
    {
        /// <summary>
        /// 图片Id
        /// </summary>
        public string ImageId
        {
            get
            {
                return (string)ViewState["ImageId"];
            }
            set
            {
                ViewState["ImageId"] = value;
            }
        }
        /// <summary>
        /// Stored path of the attachment. PersonLoad or an upload sets it, clear empties it, and
        /// download and save read it.
        /// </summary>
        public string FullAttachUrl
        {
            get
            {
                return (string)ViewState["FullAttachUrl"];
            }
            set
            {
                ViewState["FullAttachUrl"] = value;
            }
        }
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {


                // Read from the request on first load only; later postbacks use the ViewState
                // copy.
                this.ImageId = Request.Params["ImageId"];
                #region 焊接方法
                this.drpWeldingMethod.DataTextField = "WME_Name";
                this.drpWeldingMethod.DataValueField = "WME_ID";
                this.drpWeldingMethod.DataSource = BLL.HJGL_WeldingMethodService.GetWeldMethodNameList();
                this.drpWeldingMethod.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpWeldingMethod);
                #endregion
                #region 焊缝形式
                this.drpJOTYID.DataTextField = "JOTY_Name";
                this.drpJOTYID.DataValueField = "JOTY_ID";
                this.drpJOTYID.DataSource = BLL.HJGL_WeldService.GetJointTypeNameList("2");
                this.drpJOTYID.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpJOTYID);
                #endregion
                #region 坡口类型
                this.drpJSTID.DataTextField = "JST_Name";
                this.drpJSTID.DataValueField = "JST_ID";
                this.drpJSTID.DataSource = BLL.HJGL_GrooveService.GetSlopeTypeNameList();
                this.drpJSTID.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpJSTID);
                #endregion
                // Runs after the drop-downs are bound, because selecting a stored ID needs the
                // items to be present.
                this.PersonLoad();
                // The right is checked against the login project. Without it, the page can still
                // be viewed and the attachment downloaded.
                if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F4B02718-0616-4623-6666-885698DDBEB1", "提交"))
                {
                    this.btnUpFile.Hidden = true;
                    this.btnDelete.Hidden = true;
                    this.btnSave.Hidden = true;
                }
            }
        } 
        #endregion

        #region 数据加载
        /// <summary>
        /// 数据加载
        /// </summary>
        protected void PersonLoad()
        {
            // When no record matches, as for a new image, the form stays empty.
            Model.HJGL_PW_ProcedureImageManage imageinfo = BLL.HJGL_ProcedureImageService.GetImageById(this.ImageId);
            if (imageinfo != null)
            {
                this.txtImageContent.Text = imageinfo.ImageContent;
                if (!string.IsNullOrEmpty(imageinfo.WME_ID))
                {
                    this.drpWeldingMethod.SelectedValue = imageinfo.WME_ID;
                }
                if (imageinfo.Thickness != null)
                {
                    this.txtThikness.Text = Convert.ToString(imageinfo.Thickness);
                }
                if (!string.IsNullOrEmpty(imageinfo.JOTY_ID))
                {
                    this.drpJOTYID.SelectedValue = imageinfo.JOTY_ID;
                }
                if (!string.IsNullOrEmpty(imageinfo.JST_ID))
                {
                    this.drpJSTID.SelectedValue = imageinfo.JST_ID;
                }

                if (!string.IsNullOrEmpty(imageinfo.AttachUrl))
                {
                    this.FullAttachUrl = imageinfo.AttachUrl;
                    // The label shows the path after the first "~", so "~/files/a.png" becomes
                    // "/files/a.png". With no "~", IndexOf returns -1, Substring(0) is used and
                    // the whole path is shown.
                    this.lbAttachUrl.Text = imageinfo.AttachUrl.Substring(imageinfo.AttachUrl.IndexOf("~") + 1);
                }
            }
        }
        #endregion

        #region 附件上传、查看、删除
        /// <summary>
        /// 上传附件按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnUpFile_Click(object sender, EventArgs e)
        {
            if (this.fuAttachUrl.HasFile)
            {
                // The label takes the short file name before validation, so a refused file's name
                // stays on display.
                this.lbAttachUrl.Text = fuAttachUrl.ShortFileName;
                // A true result from ValidateFileTypes means the file type is refused, and nothing
                // is uploaded.
                if (ValidateFileTypes(lbAttachUrl.Text))
                {
                    ShowNotify("无效的文件类型！", MessageBoxIcon.Warning);
                    return;
                }
                // The current path is passed along with the new file. An empty result is reported
                // as a name clash, and FullAttachUrl has by then been set to that empty value.
                this.FullAttachUrl = BLL.UploadFileService.UploadAttachment(BLL.Funs.RootPath, this.fuAttachUrl, this.FullAttachUrl, BLL.Const.HJGL_ImageUrl);
                if (string.IsNullOrEmpty(this.FullAttachUrl))
                {
                    ShowNotify("文件名已经存在！", MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    ShowNotify("文件上传成功！", MessageBoxIcon.Success);
                }
            }
            else
            {
                ShowNotify("上传文件不存在！", MessageBoxIcon.Warning);
            }
        }

        #region 查看附件
        /// <summary>
        /// 查看附件按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSee_Click(object sender, EventArgs e)
        {
            // With no attachment the path is only the root folder, which FileInfo does not report
            // as an existing file, so the "attachment does not exist" message is shown.
            string filePath = BLL.Funs.RootPath + this.FullAttachUrl;
            string fileName = System.IO.Path.GetFileName(filePath);
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
            if (fileInfo.Exists)
            {
                long fileSize = fileInfo.Length;
                Response.Clear();
                // Sends the file as a download with a zip content type whatever its extension. The
                // file name is URL-encoded as UTF-8 so that non-ASCII names survive in the header.
                Response.ContentType = "application/x-zip-compressed";
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.AddHeader("Content-Length", fileSize.ToString());
                Response.TransmitFile(filePath, 0, fileSize);
                Response.Flush();
                Response.Close();
                SimpleForm1.Reset();
            }
            else
            {
                ShowNotify("附件不存在！", MessageBoxIcon.Warning);
            }
        } 
        #endregion
        /// <summary>
        /// 删除附件按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // Clears only the page state. The stored record keeps its old path until Save writes
            // the now empty value.
            this.fuAttachUrl.Reset();
            this.lbAttachUrl.Text = string.Empty;
            this.FullAttachUrl = string.Empty;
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
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "F4B02718-0616-4623-6666-885698DDBEB1", "提交"))
            {
                if (string.IsNullOrEmpty(this.txtImageContent.Text.Trim()))
                {
                    Alert.ShowInTop("图片摘要不能为空！", MessageBoxIcon.Warning);
                }
                else
                {
                    // The record is built from the form alone. A drop-down value of "null" leaves
                    // that ID unset, and the thickness is whatever GetNewDecimal returns for the
                    // trimmed text.
                    Model.HJGL_PW_ProcedureImageManage imageinfo = new Model.HJGL_PW_ProcedureImageManage();
                    imageinfo.ImageContent = this.txtImageContent.Text.Trim();
                    if (this.drpWeldingMethod.SelectedValue != "null")
                    {
                        imageinfo.WME_ID = this.drpWeldingMethod.SelectedValue;
                    }
                    imageinfo.Thickness = BLL.Funs.GetNewDecimal(this.txtThikness.Text.Trim());
                    if (this.drpJOTYID.SelectedValue != "null")
                    {
                        imageinfo.JOTY_ID = this.drpJOTYID.SelectedValue;
                    }
                    if (this.drpJSTID.SelectedValue != "null")
                    {
                        imageinfo.JST_ID = this.drpJSTID.SelectedValue;
                    }
                    imageinfo.AttachUrl = this.FullAttachUrl;
                    // An empty ImageId means the page was opened without one, so a new ID is
                    // generated and the record is added; otherwise the existing ID is updated.
                    // Each path writes its own log entry.
                    if (string.IsNullOrEmpty(this.ImageId))
                    {
                        imageinfo.ImageId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_PW_ProcedureImageManage));
                        BLL.HJGL_ProcedureImageService.AddProcedureImage(imageinfo);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加图片信息");
                    }
                    else
                    {
                        imageinfo.ImageId = this.ImageId;
                        BLL.HJGL_ProcedureImageService.UpdateProcedureImage(imageinfo);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改图片信息！");
                    }
                    Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                    // Hides the dialog window and refreshes the page that opened it.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        } 
        #endregion
    }
}
