/*
 * Lets a user mark by hand which nondestructive test types apply to one batch detail. On first
 * load the checkbox list is bound to all test types, the detail's stored comma list of test ids
 * ticks the matching boxes, and the joint number is shown. Saving rebuilds that comma list from
 * the ticked boxes, stamps the point date and the manual point type, and updates the detail. It
 * then closes the window with a refresh of its parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;
using BLL;
namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class DetectionPoint : PageBase
    {
        private string BatchDetailId
        {
            get
            {
                return (string)ViewState["BatchDetailId"];
            }
            set
            {
                ViewState["BatchDetailId"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Binding must come before the ticking loop below, because ticking works by
                // matching stored ids against the bound item values.
                BindCheckBoxList();
                this.BatchDetailId = Request.Params["BatchDetailId"];

                if (!string.IsNullOrEmpty(this.BatchDetailId))
                {
                    Model.HJGL_BO_BatchDetail batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(this.BatchDetailId);
                    if (batchDetail != null)
                    {
                        if (!string.IsNullOrEmpty(batchDetail.JOT_ID))
                        {
                            Model.HJGL_PW_JointInfo joint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(batchDetail.JOT_ID);
                            if (joint != null)
                            {
                                this.lblJot_JointNo.Text = joint.JOT_JointNo;
                            }
                        }
                        if (!string.IsNullOrEmpty(batchDetail.NDT))
                        {
                            // A stored value such as "a,b," splits into "a", "b" and a trailing
                            // empty string. Each piece is compared with every box value, and a box
                            // is ticked on an exact match.
                            List<string> listStrs= batchDetail.NDT.Split(',').ToList<String>();
                            foreach (string item in listStrs)
                            {
                                for (int i = 0; i < this.ckbNDTType.Items.Count; i++)
                                {
                                    if (this.ckbNDTType.Items[i].Value == item)
                                    {
                                        this.ckbNDTType.Items[i].Selected = true;
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        private void BindCheckBoxList()
        {
            this.ckbNDTType.DataTextField = "NDT_Code";
            this.ckbNDTType.DataValueField = "NDT_ID";
            this.ckbNDTType.DataSource = BLL.HJGL_TestingService.GetNDTTypeNameList();
            this.ckbNDTType.DataBind();
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Each ticked id is followed by a comma, so two ticks give "a,b," and no ticks give an
            // empty string, which clears the stored test types.
            string nDT = string.Empty;
            Model.HJGL_BO_BatchDetail batchDetail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailById(this.BatchDetailId);
            if (batchDetail != null)
            {
                foreach (string item in this.ckbNDTType.SelectedValueArray)
                {
                    nDT += item + ",";
                }
                batchDetail.NDT = nDT;
                // The point date is the server's current local time at the moment of saving.
                batchDetail.PointDate = System.DateTime.Now;
                batchDetail.PointType = "1";  //1:手动

                batchDetail.BatchDetailId = this.BatchDetailId;
                BLL.HJGL_BO_BatchDetailService.UpdateBatchDetail(batchDetail);

                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "探伤点口！");
                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
            }
            // Runs whether or not the detail was found, so the window always closes and the parent
            // reloads.
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }
    }
}
