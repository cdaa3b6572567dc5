/*
 * Fills a printable welder card on first load, keyed by the WED_ID query value. It shows the
 * welder's name, code and work code, the current date, and a photo URL made from the folder path
 * plus the name RLSB.RLSBProccess returns for the identity card. Up to ten pairs of
 * qualified-project code and limit date follow. A missing parameter or an unknown welder leaves
 * the whole card as the markup defines it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using System.Collections.Generic;

namespace FineUIPro.Web.Welder
{
    public partial class WelderCardPrint2 : PageBase
    {
        /// <summary>
        /// Only the first request fills the labels; postbacks repopulate nothing and keep the text
        /// through view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // WED_ID is the only input. An empty value, or a lookup that finds no welder,
                // skips every assignment below.
                string wedId = Request.Params["WED_ID"];
                if (!string.IsNullOrEmpty(wedId))
                {
                    Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(wedId);
                    if (welder != null)
                    {
                        txtName.Text = welder.WED_Name;
                        txtCode.Text = welder.WED_Code;
                        txtWorkCode.Text = welder.WED_WorkCode;
                        // The printed date is today's server date in yyyy-MM-dd form, taken when
                        // the page loads.
                        txtDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);


                        #region   查询照片
                        // The photo lookup runs only when the identity card is set. Its text is
                        // passed to GetImageByLabel, and the returned name is joined to
                        // ~/SeetaFaceDir/modelimages/ as is.
                        RLSB.RLSBProccess RLSBProccess = new RLSB.RLSBProccess();
                        //根据身份证查询返回文件名得到照片

                        if (welder.IdentityCard != null)
                        {
                            string photoName = RLSBProccess.GetImageByLabel(welder.IdentityCard.ToString());
                            // The Image control resolves the leading ~ against the application
                            // root at render time.
                            this.imgPhoto.ImageUrl = "~/SeetaFaceDir/modelimages/" + photoName;
                        }
                        #endregion

                        // Records map to slots by position in the returned list, slot N taking
                        // element N-1. For example, two records fill slots 1 and 2, slots 3 to 10
                        // stay blank, and anything past the tenth record is not shown.
                        List<Model.HJGL_BS_WelderQualifiedProject> qualifieds = BLL.HJGL_WelderQualifiedProjectService.GetWelderQualifiedProjectByWedId(wedId);
                        // Every block tests the count before indexing, so a short list never reads
                        // past its end. No block depends on another having run.
                        if (qualifieds.Count >= 1)
                        {
                            this.lbQualifyCode1.Text = qualifieds[0].QualifiedProjectCode;
                            // When a record has no limit date, only its code is printed and the
                            // date label stays blank.
                            if (qualifieds[0].LimitDate.HasValue)
                            {
                                this.lbLimitDate1.Text = string.Format("{0:yyyy-MM-dd}", qualifieds[0].LimitDate);
                            }
                        }
                        if (qualifieds.Count >= 2)
                        {
                            this.lbQualifyCode2.Text = qualifieds[1].QualifiedProjectCode;
                            if (qualifieds[1].LimitDate.HasValue)
                            {
                                this.lbLimitDate2.Text = string.Format("{0:yyyy-MM-dd}", qualifieds[1].LimitDate);
                            }
                        }
                        if (qualifieds.Count >= 3)
                        {
                            this.lbQualifyCode3.Text = qualifieds[2].QualifiedProjectCode;
                            if (qualifieds[2].LimitDate.HasValue)
                            {
                                this.lbLimitDate3.Text = string.Format("{0:yyyy-MM-dd}", qualifieds[2].LimitDate);
                            }
                        }
                        if (qualifieds.Count >= 4)
                        {
                            this.lbQualifyCode4.Text = qualifieds[3].QualifiedProjectCode;
                            if (qualifieds[3].LimitDate.HasValue)
                            {
                                this.lbLimitDate4.Text = string.Format("{0:yyyy-MM-dd}", qualifieds[3].LimitDate);
                            }
                        }
                        if (qualifieds.Count >= 5)
                        {
                            this.lbQualifyCode5.Text = qualifieds[4].QualifiedProjectCode;
                            if (qualifieds[4].LimitDate.HasValue)
                            {
                                this.lbLimitDate5.Text = string.Format("{0:yyyy-MM-dd}", qualifieds[4].LimitDate);
                            }
                        }
                        if (qualifieds.Count >= 6)
                        {
                            this.lbQualifyCode6.Text = qualifieds[5].QualifiedProjectCode;
                            if (qualifieds[5].LimitDate.HasValue)
                            {
                                this.lbLimitDate6.Text = string.Format("{0:yyyy-MM-dd}", qualifieds[5].LimitDate);
                            }
                        }
                        if (qualifieds.Count >= 7)
                        {
                            this.lbQualifyCode7.Text = qualifieds[6].QualifiedProjectCode;
                            if (qualifieds[6].LimitDate.HasValue)
                            {
                                this.lbLimitDate7.Text = string.Format("{0:yyyy-MM-dd}", qualifieds[6].LimitDate);
                            }
                        }
                        if (qualifieds.Count >= 8)
                        {
                            this.lbQualifyCode8.Text = qualifieds[7].QualifiedProjectCode;
                            if (qualifieds[7].LimitDate.HasValue)
                            {
                                this.lbLimitDate8.Text = string.Format("{0:yyyy-MM-dd}", qualifieds[7].LimitDate);
                            }
                        }
                        if (qualifieds.Count >= 9)
                        {
                            this.lbQualifyCode9.Text = qualifieds[8].QualifiedProjectCode;
                            if (qualifieds[8].LimitDate.HasValue)
                            {
                                this.lbLimitDate9.Text = string.Format("{0:yyyy-MM-dd}", qualifieds[8].LimitDate);
                            }
                        }
                        // The last slot on the card; no label pair exists beyond the tenth record.
                        if (qualifieds.Count >= 10)
                        {
                            this.lbQualifyCode10.Text = qualifieds[9].QualifiedProjectCode;
                            if (qualifieds[9].LimitDate.HasValue)
                            {
                                this.lbLimitDate10.Text = string.Format("{0:yyyy-MM-dd}", qualifieds[9].LimitDate);
                            }
                        }
                    }
                }
            }
        }
    }
}
