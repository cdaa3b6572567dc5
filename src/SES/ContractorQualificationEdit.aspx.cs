/*
 * Backs a popup form that creates or edits one contractor qualification record in
 * EMC_Contractor_Qualification. Page_Load fills the fields from the record named by the queId
 * query value. btnSave_Click then either updates that record or inserts a new one under the foId
 * and quetype query values. The hidden field hdId carries the record key across postbacks, so a
 * file uploaded through btnAttach before the first save is joined to the same key. After saving,
 * the qualification type is written back to the opening window and the popup closes.
 */
using System;
using System.Data;
using System.Linq;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class ContractorQualificationEdit : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are filled only on the first request, so postbacks keep what the user has
            // typed.
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();                
                string queId = Request.Params["queId"];
                if (!string.IsNullOrEmpty(queId))
                {
                    var que = Funs.DB.EMC_Contractor_Qualification.FirstOrDefault(x => x.QueId == queId);
                    this.txtQueName.Text = que.QueName;
                    this.txtQueDef.Text = que.QueDef;
                    // Dates are shown as yyyy-MM-dd, so 5 March 2021 becomes 2021-03-05; a null
                    // date leaves the box empty.
                    this.txtLimitStartDate.Text = que.LimitStartDate != null ? string.Format("{0:yyyy-MM-dd}", que.LimitStartDate) : "";
                    this.txtLimitEndDate.Text = que.LimitEndDate != null ? string.Format("{0:yyyy-MM-dd}", que.LimitEndDate) : "";
                    this.txtRemark.Text = que.Remark;
                    // Putting the existing key in hdId lets the attachment button reuse it instead
                    // of generating a new key.
                    this.hdId.Text = queId;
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
            string foId = Request.Params["foId"];
            string quetype = Request.Params["quetype"];
            string queId = Request.Params["queId"];
            if (!string.IsNullOrEmpty(queId))
            {
                var que = Funs.DB.EMC_Contractor_Qualification.FirstOrDefault(x => x.QueId == queId);
                // In edit mode the type is taken from the stored record, not the query string, so
                // the value written back to the parent matches the saved row.
                quetype = que.QueType;
                que.QueName = this.txtQueName.Text.Trim();
                que.QueDef = this.txtQueDef.Text.Trim();
                que.LimitStartDate = Funs.GetNewDateTime(this.txtLimitStartDate.Text.Trim());
                que.LimitEndDate = Funs.GetNewDateTime(this.txtLimitEndDate.Text.Trim());
                que.Remark = this.txtRemark.Text.Trim();
                // If any attachment rows exist for this key, the first one's URL is copied onto
                // the record; otherwise AttachUrl keeps its earlier value.
                var eqa = Funs.DB.AttachFile.Where(x => x.ToKeyId == queId);
                if (eqa.Count() > 0)
                {
                    que.AttachUrl = eqa.First().AttachUrl;
                }               
                Funs.DB.SubmitChanges();
                Sys_LogService.AddLog(this.CurrUser.UserId, "Modify Contractor Qualification!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }
            else
            {
                Model.EMC_Contractor_Qualification que = new Model.EMC_Contractor_Qualification();
                que.FoId = Convert.ToInt32(foId);
                que.QueType = quetype;
                que.QueName = this.txtQueName.Text.Trim();
                que.QueDef = this.txtQueDef.Text.Trim();
                que.LimitStartDate = Funs.GetNewDateTime(this.txtLimitStartDate.Text.Trim());
                que.LimitEndDate = Funs.GetNewDateTime(this.txtLimitEndDate.Text.Trim());
                que.Remark = this.txtRemark.Text.Trim();
                // hdId is already set when btnAttach ran before this save; reusing it keeps the
                // uploaded files tied to the new record's key.
                if (!string.IsNullOrEmpty(this.hdId.Text))
                {
                    que.QueId = this.hdId.Text.Trim();
                }
                else
                {
                    que.QueId = SQLHelper.GetNewID(typeof(Model.EMC_Contractor_Qualification));
                    // The generated key is kept in hdId so later postbacks on this page see it.
                    this.hdId.Text = que.QueId;
                }
                var eqa = Funs.DB.AttachFile.Where(x => x.ToKeyId == que.QueId);
                if (eqa.Count() > 0)
                {
                    que.AttachUrl = eqa.First().AttachUrl;
                }
                Funs.DB.EMC_Contractor_Qualification.InsertOnSubmit(que);
                Funs.DB.SubmitChanges();
                Sys_LogService.AddLog(this.CurrUser.UserId, "Add Contractor Qualification!");
                ShowNotify("Save successfully!", MessageBoxIcon.Success);
            }

            // Sends quetype back to the parent window, then hides the popup with a postback so the
            // parent can reload.
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(quetype) + ActiveWindow.GetHidePostBackReference());  
        }
        #endregion

        #region 上传附件按钮
        /// <summary>
        /// 上传附件按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAttach_Click(object sender, EventArgs e)
        {
            // A key is generated before the first save so uploaded files have a ToKeyId to attach
            // to; btnSave_Click later inserts the record under this same key.
            if (string.IsNullOrEmpty(this.hdId.Text))
            {
                this.hdId.Text = SQLHelper.GetNewID(typeof(Model.EMC_Contractor_Qualification));
            }
            // Opens the upload window for this key, storing files under the
            // ContractorQualification folder and tagging them with the menu id that
            // ContractorQueCopy also filters on.
            PageContext.RegisterStartupScript(WindowAtt.GetShowReference("../AttachFile/webuploader.aspx?edit=1&type=0&toKeyId=" + this.hdId.Text + "&path=FileUpload/SES/ContractorQualification&menuId=" + "59DBA617-7903-4546-A776-6EAB434D25CE"));
        }
        #endregion
    }
}
