/*
 * Add/edit form for a welder record, keyed by the WED_ID query parameter, which is kept in
 * ViewState across postbacks. On first load the unit list is bound and PersonLoad copies the saved
 * welder into the fields. Save checks required fields and that the welder code and ID card are
 * unique, then SaveData builds a fresh entity from the form and adds or updates it. A photo upload
 * only changes imgPhoto until the next save. The QR button may save a new welder first, then
 * generates a QR image of the welder code, stores its path and opens a viewer. Other buttons open
 * fingerprint and face pages in windows.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Drawing.Imaging;
using BLL;

namespace FineUIPro.Web.common.WelderManage
{
    public partial class WelderSave : PageBase
    {
        #region 定义项
        /// <summary>
        /// A null or empty value means the form is creating a new welder. btnQR_Click fills it in
        /// after saving one.
        /// </summary>
        public string WED_ID
        {
            get
            {
                return (string)ViewState["WED_ID"];
            }
            set
            {
                ViewState["WED_ID"] = value;
            }
        }
        /// <summary>
        /// Relative path of the welder's QR image. SaveData copies it into the saved entity, so it
        /// is loaded in PersonLoad and refreshed after each QR generation.
        /// </summary>
        public string AttachUrl
        {
            get
            {
                return (string)ViewState["AttachUrl"];
            }
            set
            {
                ViewState["AttachUrl"] = value;
            }
        }
        #endregion
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Read only on first load; later postbacks use the ViewState copy.
                WED_ID = Request.Params["WED_ID"];
                this.drpUnit.DataTextField = "UnitName";
                this.drpUnit.DataValueField = "UnitId";
                this.drpUnit.DataSource = Base_UnitService.GetSubUnitList();
                this.drpUnit.DataBind();
                // The save checks treat a selected unit value of "null" as no unit chosen.
                Funs.FineUIPleaseSelect(this.drpUnit);
                this.PersonLoad();
            }
        }

        #region 加载人员
        protected void PersonLoad()
        {
            // When no welder is found, as with a new record, only the record date is prefilled.
            Model.HJGL_BS_Welder person = BLL.HJGL_PersonManageService.GetWelderByWenId(WED_ID);
            if (person != null)
            {
                if (!string.IsNullOrEmpty(person.WED_Unit))
                {
                    this.drpUnit.SelectedValue = person.WED_Unit;
                }
                this.txtName.Text = person.WED_Name;
                this.txtCode.Text = person.WED_Code;
                this.txtWorkCode.Text = person.WED_WorkCode;
                this.txtClass.Text = person.WED_Class;
                if (!string.IsNullOrEmpty(person.WED_Sex))
                {
                    this.drpSex.SelectedValue = person.WED_Sex;
                }
                // A null date formats as an empty string, leaving the picker blank.
                this.txtRecordDate.Text = string.Format("{0:yyyy-MM-dd}", person.RecordDate);
                this.txtBirthday.Text = string.Format("{0:yyyy-MM-dd}", person.WED_Birthday);
                this.txtLimitDate.Text = string.Format("{0:yyyy-MM-dd}", person.LimitDate);
                if (person.WED_IfOnGuard.HasValue)
                {
                    this.drpIfOnGuard.Checked = person.WED_IfOnGuard.Value;
                }
                this.txtIdentityCard.Text = person.IdentityCard;
                this.txtRemark.Text = person.WED_Remark;

                // The view and regenerate buttons appear only for a welder that already has a
                // stored QR image.
                if (!string.IsNullOrEmpty(person.AttachUrl))
                {
                    this.AttachUrl = person.AttachUrl;
                    this.btnSee.Hidden = false;
                    this.btnQR.Hidden = false;
                    this.btnQR.Text = "二维码重新生成";
                }
                if (!string.IsNullOrEmpty(person.SignatureUrl))
                {
                    this.imgPhoto.ImageUrl = person.SignatureUrl;
                }
            }
            else
            {
                // This uses the server's default date-time text for today at midnight, not the
                // yyyy-MM-dd form used above.
                this.txtRecordDate.Text = System.DateTime.Now.Date.ToString();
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
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "提交"))
            {
                // Unit, code, name and ID card are required, all after trimming.
                if ((this.drpUnit.SelectedValue == "null") || string.IsNullOrEmpty(this.txtCode.Text.Trim()) || string.IsNullOrEmpty(this.txtName.Text.Trim()) || string.IsNullOrEmpty(this.txtIdentityCard.Text.Trim()))
                {
                    Alert.ShowInTop("单位、焊工姓名、焊工代号、焊工身份证不能为空！", MessageBoxIcon.Warning);
                }
                else if (BLL.HJGL_PersonManageService.IsExistWEDCode(this.txtCode.Text.Trim(), WED_ID))
                {
                    Alert.ShowInTop("此焊工代号已存在！", MessageBoxIcon.Warning);
                }
                else if (BLL.HJGL_PersonManageService.IsExistIdentityCard(this.txtIdentityCard.Text.Trim(), WED_ID))
                {
                    Alert.ShowInTop("此身份证号已存在！", MessageBoxIcon.Warning);
                }
                else
                {
                    this.SaveData();
                    Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                    // The window is closed and its parent refreshed once the record is stored.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }

        }
        private void SaveData()
        {
            // A new entity is filled from the form on every save, and WED_ID is set only when
            // updating, so each field below takes exactly what the form holds.
            Model.HJGL_BS_Welder person = new Model.HJGL_BS_Welder();
            if (this.drpUnit.SelectedValue != "null")
            {
                person.WED_Unit = this.drpUnit.SelectedValue;
            }
            person.WED_Code = this.txtCode.Text.Trim();
            person.WED_Name = this.txtName.Text.Trim();
            person.WED_Sex = this.drpSex.SelectedValue;
            person.RecordDate = Funs.GetNewDateTime(this.txtRecordDate.Text.Trim());
            person.WED_Birthday = Funs.GetNewDateTime(this.txtBirthday.Text.Trim());
            person.LimitDate = Funs.GetNewDateTime(this.txtLimitDate.Text.Trim());
            person.WED_WorkCode = this.txtWorkCode.Text.Trim();
            person.WED_Class = this.txtClass.Text.Trim();
            person.WED_IfOnGuard = this.drpIfOnGuard.Checked;
            person.IdentityCard = this.txtIdentityCard.Text.Trim();
            person.WED_Remark = this.txtRemark.Text.Trim();
            // The welder is tied to the project the current user is logged into.
            person.ProjectId = this.CurrUser.LoginProjectId;
            person.AttachUrl = this.AttachUrl;
            person.SignatureUrl = this.imgPhoto.ImageUrl;
            // An empty WED_ID adds a record; otherwise the existing one is updated.
            if (string.IsNullOrEmpty(WED_ID))
            {
                BLL.HJGL_PersonManageService.AddBSWelder(person);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加人员信息");
            }
            else
            {
                person.WED_ID = WED_ID;
                BLL.HJGL_PersonManageService.UpdateBSWelder(person);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改人员信息！");
            }
        }
        #endregion
        #region 焊工照片
        /// <summary>
        /// 焊工照片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void filePhoto_FileSelected(object sender, EventArgs e)
        {
            if (filePhoto.HasFile)
            {
                string fileName = filePhoto.ShortFileName;
                if (!ValidateFileType(fileName))
                {
                    this.ShowNotify("无效的文件类型！");
                    return;
                }
                // Colons, spaces and slashes become underscores, so "my photo.jpg" turns into
                // "my_photo.jpg" and stays one file name inside the upload folder.
                fileName = fileName.Replace(":", "_").Replace(" ", "_").Replace(@"\", "_").Replace("/", "_");
                // The tick prefix keeps two uploads with the same name from overwriting each
                // other.
                fileName = System.DateTime.Now.Ticks.ToString() + "_" + fileName;
                this.filePhoto.SaveAs(Server.MapPath("~/upload/" + fileName));
                // The photo URL is saved to SignatureUrl only when SaveData next runs.
                this.imgPhoto.ImageUrl = "~/upload/" + fileName;
                filePhoto.Reset();
            }
        }
        #endregion

        #region 加载指纹
        /// <summary>
        /// 指纹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lbWelderRead_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtIdentityCard.Text.Trim()))
            {
                Alert.ShowInTop("身份证号码不能为空！", MessageBoxIcon.Warning);
                return;
            }
            string identityCard = string.Empty;
            var person = BLL.HJGL_PersonManageService.GetWelderByWenId(this.WED_ID);
            if (person != null)
            {
                identityCard = person.IdentityCard;
            }
            // The fingerprint page receives WED_ID as its userId, so it is empty for a welder not
            // yet saved.
            PageContext.RegisterStartupScript(Window2.GetShowReference(String.Format("~/FingerMark/RegisterFinger.aspx?userId={0}&flag=1", WED_ID), "登记指纹", 560, 500));

        }
        #endregion

        #region 二维码生成
        protected void btnQR_Click(object sender, EventArgs e)
        {
            // For an unsaved welder, the QR button first saves it with the same permission and
            // field checks as Save, then looks up the new row to learn its WED_ID.
            if (string.IsNullOrEmpty(this.WED_ID))
            {
                if (!BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "提交"))
                {
                    Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                    return;
                }
                if ((this.drpUnit.SelectedValue == "null") || string.IsNullOrEmpty(this.txtCode.Text.Trim()) || string.IsNullOrEmpty(this.txtName.Text.Trim()) || string.IsNullOrEmpty(this.txtIdentityCard.Text.Trim()))
                {
                    Alert.ShowInTop("单位、焊工姓名、焊工代号、焊工身份证不能为空！", MessageBoxIcon.Warning);
                    return;
                }
                if (BLL.HJGL_PersonManageService.IsExistWEDCode(this.txtCode.Text.Trim(), WED_ID))
                {
                    Alert.ShowInTop("此焊工代号已存在！", MessageBoxIcon.Warning);
                    return;
                }
                if (BLL.HJGL_PersonManageService.IsExistIdentityCard(this.txtIdentityCard.Text.Trim(), WED_ID))
                {
                    Alert.ShowInTop("此身份证号已存在！", MessageBoxIcon.Warning);
                    return;
                }
                this.SaveData();
                // The row is found by welder code, which the check above has just shown to be free
                // for this record.
                var saved = (from x in Funs.DB.HJGL_BS_Welder where x.WED_Code == this.txtCode.Text.Trim() select x).FirstOrDefault();
                if (saved != null)
                {
                    this.WED_ID = saved.WED_ID;
                }
            }
            // A QR image is made only when exactly one welder has this code; zero or several
            // matches show the warning.
            var q = from x in Funs.DB.HJGL_BS_Welder where x.WED_Code == this.txtCode.Text.Trim() select x;
            if (q.Count() == 1)
            {
                CreateCode_Simple(this.txtCode.Text.Trim());
            }
            else
            {
                Alert.ShowInTop("焊工号不唯一！", MessageBoxIcon.Warning);
            }
        }

        protected void btnSee_Click(object sender, EventArgs e)
        {
            string qrCodeUrl = string.Empty;
            var person = BLL.HJGL_PersonManageService.GetWelderByWenId(WED_ID);
            // The viewer opens only when the stored welder has a QR path; it is passed the welder
            // id, not the path.
            if (person != null && !string.IsNullOrEmpty(person.AttachUrl))
            {
                qrCodeUrl = person.AttachUrl;
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SeeQRImage.aspx?WelderId={0}", WED_ID), "焊工二维码", 400, 400));
            }
            else
            {
                Alert.ShowInTop("二维码不存在！", MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// Replaces the welder's QR image. It deletes the old file, encodes nr as UTF-8 bytes with
        /// error correction level M, writes a JPEG under FileUpload/QRCodeFile and stores the new
        /// relative path on the welder. Nothing is written when no welder is found for WED_ID.
        /// </summary>
        private void CreateCode_Simple(string nr)
        {
            var person = BLL.HJGL_PersonManageService.GetWelderByWenId(WED_ID);
            if (person != null)
            {
                // The old image is removed before a new one is written, so regenerating leaves one
                // file per welder.
                UploadFileService.DeleteFile(Funs.RootPath, person.AttachUrl);
                string codeImagePath = string.Empty;
                ThoughtWorks.QRCode.Codec.QRCodeEncoder qrCodeEncoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
                qrCodeEncoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
                // The module size in pixels equals the code length, so a 6-character code draws
                // 6-pixel modules and longer codes give larger images.
                qrCodeEncoder.QRCodeScale = nr.Length;
                qrCodeEncoder.QRCodeVersion = 0;
                qrCodeEncoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
                Bitmap bp = qrCodeEncoder.Encode(nr, System.Text.Encoding.UTF8);

                string folderPath = Server.MapPath("~/") + "FileUpload\\QRCodeFile\\";
                if (!System.IO.Directory.Exists(folderPath))
                {
                    System.IO.Directory.CreateDirectory(folderPath);
                }
                // The file name comes from the current time, so each regeneration gets a new file.
                string fileName = System.DateTime.Now.ToString("yyyymmddhhmmssfff").ToString() + ".jpg";
                codeImagePath = folderPath + fileName;

                System.IO.FileStream fs;

                fs = new System.IO.FileStream(codeImagePath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                bp.Save(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
                fs.Close();
                bp.Dispose();

                // The path is stored relative to the site root, the same root passed to DeleteFile
                // when the image is next replaced.
                this.AttachUrl = "FileUpload\\QRCodeFile\\" + fileName;
                person.AttachUrl = this.AttachUrl;
                // Unlike the photo, the QR path is written to the database straight away, without
                // waiting for Save.
                BLL.HJGL_PersonManageService.UpdateBSWelder(person);
                this.btnSee.Hidden = false;
                this.btnQR.Hidden = false;
                this.btnQR.Text = "二维码重新生成";
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SeeQRImage.aspx?WelderId={0}", WED_ID), "二维码查看", 450, 450));
            }
            else
            {
                Alert.ShowInTop("操作有误，重新生成！", MessageBoxIcon.Warning);
            }
         }

        ///二维码识别
        public string CodeDecoder(string filePath)
        {
            // Returns null when the file does not exist; otherwise it returns the text decoded
            // from the QR image.
            if (!File.Exists(filePath)) return null;
            Bitmap bmp = new Bitmap(System.Drawing.Image.FromFile(filePath));
            ThoughtWorks.QRCode.Codec.QRCodeDecoder dec = new ThoughtWorks.QRCode.Codec.QRCodeDecoder();
            string strValue = dec.decode(new ThoughtWorks.QRCode.Codec.Data.QRCodeBitmapImage(bmp));
            return strValue;
        }

        #endregion

        #region 人脸
        /// <summary>
        /// 人脸训练
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnWelderFaceRead_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtIdentityCard.Text.Trim()))
            {
                Alert.ShowInTop("身份证号码不能为空！", MessageBoxIcon.Warning);
                return;
            }
            string identityCard = string.Empty;
            var person = BLL.HJGL_PersonManageService.GetWelderByWenId(this.WED_ID);
            if (person != null)
            {
                identityCard = person.IdentityCard;
            }
            // The URL carries the ID card stored on the saved welder, not the text in the field,
            // so it is empty for a welder not yet saved.
            PageContext.RegisterStartupScript(Window3.GetShowReference(String.Format("~/RLSB/WelderTrain.aspx?identityCard={0}", identityCard), "人脸训练", 1260, 680));

        }
        #endregion
    }
}
