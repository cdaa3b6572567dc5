/*
 * Edits one welder's monthly pass-rate statistics record, chosen by the RateId request parameter.
 * On first load the page reads the record, fills the welder labels from its WED_ID, and shows each
 * count in its number box. Leaving the first-exposure boxes recalculates the rate. Save builds a
 * fresh record from the boxes, updates it under the same RateId, writes a log entry and closes the
 * window.
 */
using BLL;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.Welder
{
    public partial class WelderOKRateStatisticsEdit : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request keeps a postback, such as the blur recalculation,
            // from overwriting what the user has typed with the stored values.
            if (!IsPostBack)
            {
                // Close only hides the window, while save uses the hide-with-postback reference.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string RateId = Request.Params["RateId"];
                if (!string.IsNullOrEmpty(RateId))
                {
                    var table = BLL.WelderOKRateStatisticsService.GetWelderOKRateStatistics(RateId);
                    if (table != null)
                    {
                        // The welder is looked up by the record's WED_ID. If none is found the
                        // name and code labels stay blank, but the counts still load.
                        var model = BLL.HJGL_PersonManageService.GetWelderByWenId(table.WED_ID);
                        if (model != null)
                        {
                            this.lbWedlerName.Text = model.WED_Name;
                            this.lbWedlerCode.Text = model.WED_Code;
                        }
                        // A null count is shown as an empty box rather than as 0.
                        this.numTotalFilmNum.Text = table.TotalFilmNum.HasValue ? table.TotalFilmNum.Value.ToString() : "";
                        this.numOneToatalFilmNum.Text = table.OneToatalFilmNum.HasValue ? table.OneToatalFilmNum.Value.ToString() : "";
                        this.numOneRepairFilmNum.Text = table.OneRepairFilmNum.HasValue ? table.OneRepairFilmNum.Value.ToString() : "";
                        this.numOnePassFilmNum.Text = table.OnePassFilmNum.HasValue ? table.OnePassFilmNum.Value.ToString() : "";
                        this.numTwoRepairFilmNum.Text = table.TwoRepairFilmNum.HasValue ? table.TwoRepairFilmNum.Value.ToString() : "";
                        this.numThreeRepairFilmNum.Text = table.ThreeRepairFilmNum.HasValue ? table.ThreeRepairFilmNum.Value.ToString() : "";
                        this.numCRepairFilmNum.Text = table.CRepairFilmNum.HasValue ? table.CRepairFilmNum.Value.ToString() : "";
                        this.numNoRepairFilmNum.Text = table.NoRepairFilmNum.HasValue ? table.NoRepairFilmNum.Value.ToString() : "";
                        this.numKPassFilmNum.Text = table.KPassFilmNum.HasValue ? table.KPassFilmNum.Value.ToString() : "";
                        this.numRMaterialFilmNum.Text = table.RMaterialFilmNum.HasValue ? table.RMaterialFilmNum.Value.ToString() : "";
                        this.numOKRate.Text = table.OKRate.HasValue ? table.OKRate.Value.ToString() : "";
                        this.txtRemark.Text = table.Remark;
                    }
                }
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
            // A new object is filled from the form instead of loading the stored one. Only the
            // counts, rate, remark and key are set here; the welder is not.
            Model.Sp_WelderOKRateStatistics newtable = new Model.Sp_WelderOKRateStatistics();
            newtable.TotalFilmNum = BLL.Funs.GetNewInt(this.numTotalFilmNum.Text);
            newtable.OneToatalFilmNum = BLL.Funs.GetNewInt(this.numOneToatalFilmNum.Text);
            newtable.OnePassFilmNum = BLL.Funs.GetNewInt(this.numOnePassFilmNum.Text);
            newtable.OneRepairFilmNum = BLL.Funs.GetNewInt(this.numOneRepairFilmNum.Text);
            newtable.TwoRepairFilmNum = BLL.Funs.GetNewInt(this.numTwoRepairFilmNum.Text);
            newtable.ThreeRepairFilmNum = BLL.Funs.GetNewInt(this.numThreeRepairFilmNum.Text);
            newtable.CRepairFilmNum = BLL.Funs.GetNewInt(this.numCRepairFilmNum.Text);
            newtable.NoRepairFilmNum = BLL.Funs.GetNewInt(this.numNoRepairFilmNum.Text);
            newtable.KPassFilmNum = BLL.Funs.GetNewInt(this.numKPassFilmNum.Text);
            newtable.RMaterialFilmNum = BLL.Funs.GetNewInt(this.numRMaterialFilmNum.Text);
            newtable.OKRate = BLL.Funs.GetNewDecimal(this.numOKRate.Text);
            newtable.Remark = this.txtRemark.Text.Trim();
            // The key comes from the request again, so the update targets the same record the page
            // loaded.
            newtable.RateId = Request.Params["RateId"];
            BLL.WelderOKRateStatisticsService.UpdateWelderOKRateStatistics(newtable);
            BLL.Sys_LogService.AddLog(BLL.Const.System_6, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改持证焊工焊接合格率月汇总表信息");
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
        /// <summary>
        /// 合格率计算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnBlur_Click(object sender, EventArgs e)
        {
            // The rate is first-pass films over first-exposure films, not over the overall
            // TotalFilmNum.
            int? total = BLL.Funs.GetNewInt(this.numOneToatalFilmNum.Text);
            int? pg = BLL.Funs.GetNewInt(this.numOnePassFilmNum.Text);
            // If either box is empty or the total is zero, nothing is computed. This avoids
            // dividing by zero, and the rate box keeps its previous text.
            if(total.HasValue && pg.HasValue && total.Value != 0)
            {
                // For example, 47 passes of 50 gives 4700 / 50 = 94 and shows "94"; 2 of 3 gives
                // 66.666… and rounds to 66.67.
                this.numOKRate.Text = (Math.Round(pg.Value * 100d / total.Value, 2)).ToString();
            }
        }
    }
}
