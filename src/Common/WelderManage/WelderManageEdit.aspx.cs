/*
 * Backs a pop-up form that creates or edits one welder record and manages its photo and QR code
 * image. Page_Load fills the drop-downs and, when a welder id arrives in the query string, loads
 * that record into the controls. Saving goes through btnSave_Click into SaveData, which rejects a
 * duplicate welder code or identity card number and then adds or updates the record. The photo
 * path and QR code path are kept in ViewState so they survive postbacks between upload and save.
 * QR generation and viewing work only for a welder that already exists in the database, found
 * through the WelderId query parameter.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.common.WelderManage
{
    public partial class WelderManageEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 照片路径
        /// </summary>
        public string PhotoAttachUrl
        {
            get
            {
                // Kept in ViewState so a photo uploaded on one postback is still known when
                // SaveData runs on a later one; it is null until a stored photo is loaded or a new
                // one is uploaded.
                return (string)ViewState["PhotoAttachUrl"];
            }
            set
            {
                ViewState["PhotoAttachUrl"] = value;
            }
        }

        /// <summary>
        /// 二维码路径
        /// </summary>
        public string QRCodeAttachUrl
        {
            get
            {
                // Relative path of the generated QR image, set from the stored record on load or
                // after CreateCode_Simple writes a new file.
                return (string)ViewState["QRCodeAttachUrl"];
            }
            set
            {
                ViewState["QRCodeAttachUrl"] = value;
            }
        }
        #endregion

        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are filled only on the first request so that postbacks do not overwrite
            // what the user has typed.
            if (!IsPostBack)
            {
                // The close button hides the hosting window on the client without a postback.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // Both lists are bound before any SelectedValue is assigned below, because the
                // selection needs the items to exist.
                BLL.Base_UnitService.InitUnitDropDownList(this.drpUnit, true, "5", Resources.Lan.PleaseSelect);
                BLL.Base_ProjectTypeService.InitProjectTypeDropDownList(this.drpPojectType, true, Resources.Lan.PleaseSelect);
                ///焊工ID
                string welderId = Request.Params["welderId"];
                ////单位ID
                string unitId = Request.Params["unitId"];

                // A welderId parameter means edit mode; without one the form starts as a new
                // record.
                if (!String.IsNullOrEmpty(welderId))
                {
                    Model.Welder_Welder welder = BLL.WelderService.GetWelderById(welderId);
                    if (welder != null)
                    {
                        this.txtWelderCode.Text = welder.WelderCode;
                        this.txtWelderName.Text = welder.WelderName;
                        if (!string.IsNullOrEmpty(welder.UnitId))
                        {
                            this.drpUnit.SelectedValue = welder.UnitId;
                        }
                        if (!string.IsNullOrEmpty(welder.ProjectTypeId))
                        {
                            this.drpPojectType.SelectedValue = welder.ProjectTypeId;
                        }
                        this.rblSex.SelectedValue = welder.Sex;
                        if (welder.Birthday != null)
                        {
                            this.txtBirthday.Text = string.Format("{0:yyyy-MM-dd}", welder.Birthday);
                        }
                        this.txtIdentityCard.Text = welder.IdentityCard;
                        this.txtCertificateNum.Text = welder.CertificateNum;
                        if (welder.CertificateValidity != null)
                        {
                            this.txtCertificateValidity.Text = string.Format("{0:yyyy-MM-dd}", welder.CertificateValidity);
                        }
                        this.txtWelderLevel.Text = welder.WelderLevel;
                        // IsOnDuty is nullable, so a null stored value shows as unchecked, the
                        // same as false.
                        if (welder.IsOnDuty == true)
                        {
                            this.cbIsOnDuty.Checked = true; ;
                        }
                        else
                        {
                            this.cbIsOnDuty.Checked = false;
                        }
                        this.txtRemark.Text = welder.Remark;
                        // Image URLs are resolved from the application root by prefixing "~/" to
                        // the stored relative path.
                        if (!string.IsNullOrEmpty(welder.PhotoUrl))
                        {
                            this.PhotoAttachUrl = welder.PhotoUrl;
                            this.Image1.ImageUrl = "~/" + this.PhotoAttachUrl;
                        }
                        // An existing QR image enables viewing and relabels the generate button as
                        // regenerate.
                        if (!string.IsNullOrEmpty(welder.QRCodeAttachUrl))
                        {
                            this.QRCodeAttachUrl = welder.QRCodeAttachUrl;
                            this.btnSee.Hidden = false;
                            this.btnQR.Hidden = false;
                            this.btnQR.Text = "二维码重新生成";
                        }
                    }
                }
                else
                {
                    // New welders default to on duty, and a unitId passed by the calling page
                    // preselects the unit.
                    this.cbIsOnDuty.Checked = true;
                    if (!String.IsNullOrEmpty(unitId))
                    {
                        this.drpUnit.SelectedValue = unitId;
                    }
                }
            }
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string welderId = Request.Params["WelderId"];
            // Looks for another welder record that already carries the trimmed code, excluding the
            // record being edited.
            var two = from x in Funs.DB.Welder_Welder where x.WelderCode == this.txtWelderCode.Text.Trim() && (x.WelderId != welderId || (welderId == null && welderId != null)) select x;
            if (two.Count() > 0)
            {
                Alert.ShowInTop(Resources.Lan.WelderCodeExists, MessageBoxIcon.Warning);
            }
            else
            {
                // The drop-downs were bound with a placeholder item whose value is the string
                // "null", so that value means nothing was chosen.
                if (this.drpPojectType.SelectedValue == "null")
                {
                    ShowNotify(Resources.Lan.PleaseSelect + Resources.Lan.ProjectType + "!", MessageBoxIcon.Success);
                    return;
                }

                if (this.drpUnit.SelectedValue == "null")
                {
                    ShowNotify("请选择单位！", MessageBoxIcon.Warning);
                    return;
                }
                // SaveData returns null when a uniqueness check fails and it has already shown its
                // own warning, so the success message and window close are skipped.
                welderId = SaveData(welderId);
                if (string.IsNullOrEmpty(welderId))
                {
                    return;
                }
                ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                // Hides the pop-up and posts back the parent page so it can refresh its list.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }

        /// <summary>
        /// 保存信息
        /// </summary>
        private string SaveData(string welderId)
        {
            // Builds a fresh entity from every control; the same object serves for both insert and
            // update.
            Model.Welder_Welder newWelder = new Model.Welder_Welder();
            newWelder.WelderCode = this.txtWelderCode.Text.Trim();
            newWelder.WelderName = this.txtWelderName.Text.Trim();
            newWelder.UnitId = this.drpUnit.SelectedValue;
            newWelder.Sex = this.rblSex.SelectedValue;
            // Empty or unparsable date text is passed to Funs.GetNewDateTime unchanged.
            newWelder.Birthday = Funs.GetNewDateTime(this.txtBirthday.Text.Trim());
            newWelder.IdentityCard = this.txtIdentityCard.Text.Trim();
            newWelder.CertificateNum = this.txtCertificateNum.Text.Trim();
            newWelder.ProjectTypeId = this.drpPojectType.SelectedValue;
            newWelder.CertificateValidity = Funs.GetNewDateTime(this.txtCertificateValidity.Text.Trim());
            newWelder.WelderLevel = this.txtWelderLevel.Text.Trim();
            if (this.cbIsOnDuty.Checked)
            {
                newWelder.IsOnDuty = true;
            }
            else
            {
                newWelder.IsOnDuty = false;
            }
            newWelder.Remark = this.txtRemark.Text.Trim();
            // The photo path comes from ViewState, not from a control, so it is whatever was last
            // loaded or uploaded.
            newWelder.PhotoUrl = this.PhotoAttachUrl;
            ///焊工号和身份证号在编辑页面是唯一的
            if (!string.IsNullOrEmpty(welderId))
            {
                // In edit mode the welder code and identity card are each checked against other
                // records; either duplicate stops the update and the method returns null.
                if (!BLL.WelderService.IsExisWelderCode(welderId, this.txtWelderCode.Text))
                {
                    newWelder.WelderId = welderId;
                    if (!BLL.WelderService.IsExisIdentityCard(welderId, this.txtIdentityCard.Text))
                    {
                        BLL.WelderService.UpdateWelder(newWelder);
                        // The same menu identifier string is used here, in the add branch and in
                        // the uploader URL, tying log entries and attachments to this page's menu.
                        BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "修改", welderId);
                    }
                    else
                    {
                        Alert.ShowInParent(Resources.Lan.IsExistIdentityCard, MessageBoxIcon.Warning);
                        welderId = null;
                    }
                }
                else
                {
                    Alert.ShowInParent(Resources.Lan.WelderCodeExists, MessageBoxIcon.Warning);
                    welderId = null;
                }
            }
            else
            {
                // A new key is generated before the uniqueness checks so they can run with the
                // same signature as in edit mode.
                welderId = SQLHelper.GetNewID(typeof(Model.Welder_Welder));
                if (!BLL.WelderService.IsExisWelderCode(welderId, this.txtWelderCode.Text))
                {
                    if (!BLL.WelderService.IsExisIdentityCard(welderId, this.txtIdentityCard.Text))
                    {
                        newWelder.WelderId = welderId;
                        BLL.WelderService.AddWelder(newWelder);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_1, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "增加", welderId);
                    }
                    else
                    {
                        Alert.ShowInParent(Resources.Lan.IsExistIdentityCard, MessageBoxIcon.Warning);
                        welderId = null;
                    }
                }
                else
                {
                    Alert.ShowInParent(Resources.Lan.WelderCodeExists, MessageBoxIcon.Warning);
                    welderId = null;
                }
            }
            // Returns the saved welder's id, or null after any rejected duplicate.
            return welderId;
        }

        /// <summary>
        /// 项目类型改变时执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpPojectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string welderId = Request.Params["WelderId"];
            // A code is proposed only for new welders; in edit mode the stored code is put back so
            // changing the type cannot renumber an existing welder.
            if (string.IsNullOrEmpty(welderId))
            {
                string cc = string.Empty;
                string ss = string.Empty;
                string ll = string.Empty;
                string bigProjectId = string.Empty;
                // The "big project" type is found by its name containing "大项目"; if no such type
                // exists, bigProjectId stays empty.
                var bigProject = from x in Funs.DB.Base_ProjectType where x.ProjectTypeName.Contains("大项目") select x;
                if (bigProject.Count() > 0)
                {
                    bigProjectId = bigProject.First().ProjectTypeId;
                }
                // Checks that the selected unit takes part in at least one project of the selected
                // type; otherwise no code is proposed and a warning is shown.
                var initcode = (from x in Funs.DB.Project_Unit
                                join z in Funs.DB.Base_Project on x.ProjectId equals z.ProjectId
                                where x.UnitId == this.drpUnit.SelectedValue && z.ProjectTypeId == drpPojectType.SelectedValue
                                select x);
                if (initcode.Count() > 0)
                {
                    var welderCode = from x in Funs.DB.Welder_Welder select x;
                    if (drpPojectType.SelectedText.Contains("大项目"))
                    {
                        // Big-project welders are numbered with codes containing "K", all others
                        // with codes containing "A"; sorting the codes descending as strings puts
                        // the highest existing code first.
                        welderCode = welderCode.Where(x => x.ProjectTypeId == bigProjectId && x.WelderCode.Contains("K")).OrderByDescending(x => x.WelderCode);
                    }
                    else
                    {
                        welderCode = welderCode.Where(x => x.ProjectTypeId != bigProjectId && x.WelderCode.Contains("A")).OrderByDescending(x => x.WelderCode);
                    }
                    if (welderCode.Count() > 0)
                    {
                        cc = welderCode.First().WelderCode;
                        // The code is split into its first letter and the remaining number part,
                        // e.g. "A123" gives "A" and "123".
                        ss = cc.Substring(0, 1);
                        ll = cc.Substring(1);
                        if (ll == "999")
                        {
                            // When the number part reaches "999" the letter moves to the next
                            // character and numbering restarts, e.g. "A999" becomes "B001".
                            ss = Convert.ToChar(Convert.ToInt16(ss.ToCharArray()[0]) + 1).ToString();
                            ll = "001";
                        }
                        else
                        {
                            // Otherwise the number part is handed to Funs.GetThreeNumber and the
                            // letter is kept.
                            ll = Funs.GetThreeNumber(ll);
                        }
                    }
                    else
                    {
                        // With no existing code of the matching kind, numbering starts at "K001"
                        // or "A001".
                        if (drpPojectType.SelectedText.Contains("大项目"))
                        {
                            ss = "K";
                            ll = "001";
                        }
                        else
                        {
                            ss = "A";
                            ll = "001";
                        }
                    }
                    this.txtWelderCode.Text = ss + ll;
                }
                else
                {
                    // The warning names the selected project type the unit has no project in.
                    Alert.ShowInTop("该单位没有参与" + drpPojectType.SelectedText + "！", MessageBoxIcon.Warning);
                }
            }
            else
            {
                // Edit mode reloads the welder to restore its stored code.
                Model.Welder_Welder welder = BLL.WelderService.GetWelderById(welderId);
                this.txtWelderCode.Text = welder.WelderCode;
            }
        }
        #endregion

        #region 照片附件
        /// <summary>
        /// 照片附件按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttachUrl_Click(object sender, EventArgs e)
        {
            //验证新建时是否保存了基本数据
            string ifSave = "0";
            string welderId = Request.Params["WelderId"];
            // For a new welder the record is saved first so the uploader has a key to attach files
            // to.
            if (string.IsNullOrEmpty(welderId))
            {
                welderId = this.SaveData(welderId);
            }
            else
            {
                // The edit flag sent to the uploader is "1" only when the welder already existed
                // before this click.
                ifSave = "1";
            }
            // Opens the shared upload page in Window1, keyed by the welder id and storing under
            // FileUpload/WelderManage.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("../../AttachFile/webuploader.aspx?toKeyId={0}&path=FileUpload/WelderManage&menuId={1}&edit={2}", welderId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", ifSave)));
        }
        #endregion

        #region 焊工照片批量上传
        /// <summary>
        /// 上传证件照事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPhoto_Click(object sender, EventArgs e)
        {
            // Does nothing when no file was chosen.
            if (filePhoto.HasFile)
            {
                string fileName = filePhoto.ShortFileName;
                // The file name is checked by PageBase.ValidateFileType before anything is
                // written.
                if (!PageBase.ValidateFileType(fileName))
                {
                    ShowNotify(Resources.Lan.InvalidFileType, MessageBoxIcon.Warning);
                }
                else
                {
                    // The current photo path is passed along with the new file, and the returned
                    // relative path replaces it in ViewState; it reaches the database only when
                    // the form is saved.
                    this.PhotoAttachUrl = BLL.UploadFileService.UploadAttachment(BLL.Funs.RootPath, filePhoto, this.PhotoAttachUrl, BLL.Const.WelderFilePath);
                    this.Image1.ImageUrl = "~/" + this.PhotoAttachUrl;
                }
            }
        }
        #endregion

        #region 生成二维码
        /// <summary>
        /// 生成二维码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            // The QR content is the code currently in the text box, which may differ from the
            // stored code if it was edited and not yet saved.
            if (string.IsNullOrEmpty(this.txtWelderCode.Text.Trim()))
            {
                Alert.ShowInTop("焊工证不能为空！", MessageBoxIcon.Warning);
                return;
            }
            else
                CreateCode_Simple(this.txtWelderCode.Text.Trim());
        }
        #endregion

        #region 查看焊工二维码
        /// <summary>
        /// 查看焊工二维码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSee_Click(object sender, EventArgs e)
        {
            string qrCode = string.Empty;
            // Reads the stored record rather than ViewState, so a QR image exists for viewing only
            // once it has been recorded in the database.
            string welderId = Request.Params["WelderId"];
            var welder = BLL.WelderService.GetWelderById(welderId);
            if (welder != null && !string.IsNullOrEmpty(welder.QRCodeAttachUrl))
            {
                qrCode = welder.QRCodeAttachUrl;
                // The viewer page gets only the welder id and looks up the image itself.
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("SeeQRImage.aspx?WelderId={0}", welderId), "二维码查看", 400, 400));
            }
            else
            {
                Alert.ShowInTop("二维码不存在！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 生成二维码方法
        /// </summary>
        /// <param name="nr"></param>
        private void CreateCode_Simple(string nr)
        {
            // Needs a saved welder; for a new, unsaved form the lookup finds nothing and the
            // warning branch runs.
            string welderId = Request.Params["WelderId"];
            var welder = BLL.WelderService.GetWelderById(welderId);
            if (welder != null)
            {
                // Deletes the previous QR image file before a new one is written, so each welder
                // keeps at most one file from this method.
                BLL.UploadFileService.DeleteFile(Funs.RootPath, welder.QRCodeAttachUrl);
                string filename = string.Empty;
                ThoughtWorks.QRCode.Codec.QRCodeEncoder qrEn = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
                qrEn.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
                // The module scale is tied to the text length, e.g. a four-character code like
                // "A012" gives a scale of 4, so longer codes produce larger images.
                qrEn.QRCodeScale = nr.Length;
                qrEn.QRCodeVersion = 0;
                // Error correction level M, which in the QR standard lets about 15% of the symbol
                // be recovered.
                qrEn.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
                // The text is encoded as UTF-8 bytes in byte mode, so non-ASCII characters are
                // kept.
                System.Drawing.Image image = qrEn.Encode(nr, System.Text.Encoding.UTF8);
                // The target folder lies under the site root and is created on first use.
                string path = Server.MapPath("~/") + "FileUpload\\Welder\\QRCode\\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                // The file name is built from the current time down to milliseconds with a .jpg
                // extension.
                string Imagename = System.DateTime.Now.ToString("yyyymmddhhmmssfff") + ".jpg";
                filename = path + Imagename;
                FileStream SaveFileStream = new FileStream(filename, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                image.Save(SaveFileStream, ImageFormat.Jpeg);
                SaveFileStream.Close();
                image.Dispose();
                // Stores the path relative to the site root, matching how other stored paths are
                // resolved with "~/".
                this.QRCodeAttachUrl = "FileUpload\\Welder\\QRCode\\" + Imagename;
                // The new path is written to the database at once, independent of the Save button.
                BLL.WelderService.UpdateQRCode(welderId, this.QRCodeAttachUrl);
                this.btnSee.Hidden = false;
                this.btnQR.Hidden = false;
                this.btnQR.Text = "二维码重新生成";
                // Opens the viewer right after generation, the same way btnSee_Click does.
                PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("SeeQRImage.aspx?WelderId={0}", welderId), "二维码查看", 400, 400));
            }
            else
            {
                Alert.ShowInTop("操作有误，重新生成！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        public string CodeDecoder(string filePath)
        {
            string strCode = "";
            return strCode;
        }
    }
}
