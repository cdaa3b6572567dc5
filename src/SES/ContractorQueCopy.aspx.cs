/*
 * Copies every qualification record belonging to another FO, found by the number typed in txtFoNo,
 * onto the FO whose id arrives in the Id query value. Each copy gets a new QueId. An attachment
 * row tied to the source record under the qualification menu id is duplicated against the new key,
 * so the copy points to the same file. When the copy finishes, the popup closes with a postback to
 * the opening page.
 */
using System;
using System.Data;
using System.Linq;
using BLL;

namespace FineUIPro.Web.SES
{
    public partial class ContractorQueCopy : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button hides the popup on the client without a server round trip.
                btnClose.OnClientClick = ActiveWindow.GetHideReference();                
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
            // Id names the target FO that receives the copies; it is converted to an integer for
            // each new row.
            string foId = Request.Params["Id"];
            if (this.txtFoNo.Text.Trim() != "")
            {
                // The typed number is resolved to the source FO's record; a null result means no
                // FO matched, and the user is alerted instead.
                var foj = BLL.SESRelatedDataService.GetSESRelatedDataByFoNo(this.txtFoNo.Text.Trim());
                if (foj != null)
                {
                    // Only the source FO's records are read; each copy keeps its type, name,
                    // dates, remark and AttachUrl, with FoId and QueId changed.
                    var quelist = Funs.DB.EMC_Contractor_Qualification.Where(x => x.FoId == foj.ID);
                    foreach (var item in quelist)
                    {
                        Model.EMC_Contractor_Qualification que = new Model.EMC_Contractor_Qualification();
                        string queId = SQLHelper.GetNewID(typeof(Model.EMC_Contractor_Qualification));
                        que.FoId = Convert.ToInt32(foId);
                        que.QueId = queId;
                        que.QueType = item.QueType;
                        que.QueName = item.QueName;
                        que.AttachUrl = item.AttachUrl;
                        que.QueDef = item.QueDef;
                        que.LimitStartDate = item.LimitStartDate;
                        que.LimitEndDate = item.LimitEndDate;
                        que.Remark = item.Remark;
                        Funs.DB.EMC_Contractor_Qualification.InsertOnSubmit(que);
                        // Changes are submitted once per record, so rows copied before a failure
                        // stay saved.
                        Funs.DB.SubmitChanges();

                        // Only the first matching attachment row of the source record is copied,
                        // and the new row shares its AttachUrl rather than duplicating the file.
                        var at = Funs.DB.AttachFile.FirstOrDefault(x => x.ToKeyId == item.QueId && x.MenuId == "59DBA617-7903-4546-A776-6EAB434D25CE");
                        if (at != null)
                        {
                            Model.AttachFile zfds = new Model.AttachFile
                            {
                                AttachFileId = SQLHelper.GetNewID(typeof(Model.AttachFile)),
                                ToKeyId = queId,
                                AttachSource = at.AttachSource,
                                AttachUrl = at.AttachUrl,
                                MenuId = at.MenuId
                            };
                            Funs.DB.AttachFile.InsertOnSubmit(zfds);
                            Funs.DB.SubmitChanges();
                        }
                    }
                    // This runs even when the source FO has no qualifications, in which case
                    // nothing is inserted.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                    ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                }
                else
                {
                    Alert.ShowInParent("Please select FoNO Error!");
                }
            }
            else
            {
                Alert.ShowInParent("Please select FoNO!");
            }
        }
        #endregion       
    }
}
