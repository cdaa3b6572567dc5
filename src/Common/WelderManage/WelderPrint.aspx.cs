/*
 * Fills a printable welder card on the first request, for the welder whose id is in the query
 * string. The welder record supplies the name, code, certificate validity, contractor unit name,
 * photo and QR code image. The welder's qualification list fills up to five fixed rows of labels.
 * Each qualification index from 0 to 4 maps to one numbered row, so list order decides which row a
 * qualification lands in, and entries beyond the fifth are not shown. Nothing is filled when the
 * id is missing, and postbacks leave the labels as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Model;

namespace FineUIPro.Web.common.WelderManage
{
    public partial class WelderPrint : PageBase
    {
        #region 定义变量
        /// <summary>
        /// Holds the qualification list only for the current request; Page_Load replaces it, and it
        /// is not kept across postbacks.
        /// </summary>
        private List<Welder_WelderQualify> werlderQualifys = new List<Welder_WelderQualify>();
        #endregion

        #region 加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {


                string WelderId = Request.Params["WelderId"];
                // With no WelderId the page renders with every label empty.
                if (!string.IsNullOrEmpty(WelderId))
                {
                    var Welder = WelderService.GetWelderById(WelderId);
                    if (Welder != null)
                    {
                        this.lblWelderName.Text = Welder.WelderName;

                        this.lblWelderStampNO.Text = Welder.WelderCode;

                            // The validity date is built as year.month.day from the numeric parts,
                            // without zero padding, so month 3 and day 5 end in ".3.5".
                            if (Welder.CertificateValidity != null)
                            {
                            this.txtLimitDate.Text = Welder.CertificateValidity.Value.Year.ToString() + "."
                                + Welder.CertificateValidity.Value.Month.ToString() + "."
                                + Welder.CertificateValidity.Value.Day.ToString();
                         }

                        if (!string.IsNullOrEmpty(Welder.UnitId))
                        {
                            // The welder stores only a unit id; the contractor label shows the
                            // unit name looked up from it.
                            this.lblContractor.Text = BLL.Base_UnitService.GetUnitNameByUnitId(Welder.UnitId);

                        }
                        if (!string.IsNullOrEmpty(Welder.PhotoUrl))
                        {
                            // Stored paths are treated as application-relative; the "~/" prefix
                            // lets ASP.NET resolve them against the site root.
                            this.Image1.ImageUrl = "~/" + Welder.PhotoUrl;
                        }
                        if (!string.IsNullOrEmpty(Welder.QRCodeAttachUrl))
                        {
                            this.imgQRcode.ImageUrl = "~/" + Welder.QRCodeAttachUrl;
                        }
                    }

                    // Qualifications are loaded even when the welder lookup returned null, as long
                    // as an id was given.
                    werlderQualifys = WelderQualifyService.GetShowWelderQualifysByWelderId(WelderId);
                    if (werlderQualifys.Count() > 0)
                    {
                        // Each pass compares the index with 0 to 4, so a sixth or later
                        // qualification passes through the loop without touching any label.
                        for (int i = 0; i < werlderQualifys.Count(); i++)
                        {
                            // The first qualification goes to the row-1 labels.
                            if (i == 0)
                            {
                                // The check date shows only year and month, e.g. month 7 prints as
                                // the year followed by ".7"; with no date the label stays empty.
                                if (werlderQualifys[i].CheckDate != null)
                                {
                                    lblDate1.Text = Convert.ToString(werlderQualifys[i].CheckDate.Value.Year) + "."
                                        + Convert.ToString(werlderQualifys[i].CheckDate.Value.Month);
                                }
                                // Item, process, base material, position and remark are written as
                                // text directly, with no prefix.
                                lblQualificationItem1.Text = Convert.ToString(werlderQualifys[i].QualificationItem);
                                lblProcess1.Text = Convert.ToString(werlderQualifys[i].WeldingMethod);
                                lblBaseMaterial1.Text = Convert.ToString(werlderQualifys[i].MaterialType);
                                if (werlderQualifys[i].ThicknessMax != null)
                                {
                                    // ThicknessMax is an upper bound shown with a "≤" prefix, and
                                    // SizesMin a lower bound shown with "≥"; either label stays
                                    // empty when its value is null.
                                    lblThkRange1.Text = "≤" + Convert.ToString(werlderQualifys[i].ThicknessMax);
                                }
                                if (werlderQualifys[i].SizesMin != null)
                                {
                                    lblDiaRange1.Text = "≥" + Convert.ToString(werlderQualifys[i].SizesMin);
                                }
                                lblPosition1.Text = Convert.ToString(werlderQualifys[i].WeldingLocation);
                                lblRemark1.Text = Convert.ToString(werlderQualifys[i].Remark);
                            }

                            // The second qualification fills the row-2 labels, formatted the same
                            // way as row 1.
                            if (i == 1)
                            {
                                if (werlderQualifys[i].CheckDate != null)
                                {
                                    lblDate2.Text = Convert.ToString(werlderQualifys[i].CheckDate.Value.Year) + "."
                                        + Convert.ToString(werlderQualifys[i].CheckDate.Value.Month);
                                }
                                lblQualificationItem2.Text = Convert.ToString(werlderQualifys[i].QualificationItem);
                                lblProcess2.Text = Convert.ToString(werlderQualifys[i].WeldingMethod);
                                lblBaseMaterial2.Text = Convert.ToString(werlderQualifys[i].MaterialType);
                                if (werlderQualifys[i].ThicknessMax != null)
                                {
                                    lblThkRange2.Text = "≤" + Convert.ToString(werlderQualifys[i].ThicknessMax);
                                }
                                if (werlderQualifys[i].SizesMin != null)
                                {
                                    lblDiaRange2.Text = "≥" + Convert.ToString(werlderQualifys[i].SizesMin);
                                }
                                lblPosition2.Text = Convert.ToString(werlderQualifys[i].WeldingLocation);
                                lblRemark2.Text = Convert.ToString(werlderQualifys[i].Remark);
                            }

                            // The third qualification fills the row-3 labels, formatted the same
                            // way as row 1.
                            if (i == 2)
                            {
                                if (werlderQualifys[i].CheckDate != null)
                                {
                                    lblDate3.Text = Convert.ToString(werlderQualifys[i].CheckDate.Value.Year) + "."
                                        + Convert.ToString(werlderQualifys[i].CheckDate.Value.Month);
                                }
                                lblQualificationItem3.Text = Convert.ToString(werlderQualifys[i].QualificationItem);
                                lblProcess3.Text = Convert.ToString(werlderQualifys[i].WeldingMethod);
                                lblBaseMaterial3.Text = Convert.ToString(werlderQualifys[i].MaterialType);
                                if (werlderQualifys[i].ThicknessMax != null)
                                {
                                    lblThkRange3.Text = "≤" + Convert.ToString(werlderQualifys[i].ThicknessMax);
                                }
                                if (werlderQualifys[i].SizesMin != null)
                                {
                                    lblDiaRange3.Text = "≥" + Convert.ToString(werlderQualifys[i].SizesMin);
                                }
                                lblPosition3.Text = Convert.ToString(werlderQualifys[i].WeldingLocation);
                                lblRemark3.Text = Convert.ToString(werlderQualifys[i].Remark);
                            }

                            // The fourth qualification fills the row-4 labels, formatted the same
                            // way as row 1.
                            if (i == 3)
                            {
                                if (werlderQualifys[i].CheckDate != null)
                                {
                                    lblDate4.Text = Convert.ToString(werlderQualifys[i].CheckDate.Value.Year) + "."
                                        + Convert.ToString(werlderQualifys[i].CheckDate.Value.Month);
                                }
                                lblQualificationItem4.Text = Convert.ToString(werlderQualifys[i].QualificationItem);
                                lblProcess4.Text = Convert.ToString(werlderQualifys[i].WeldingMethod);
                                lblBaseMaterial4.Text = Convert.ToString(werlderQualifys[i].MaterialType);
                                if (werlderQualifys[i].ThicknessMax != null)
                                {
                                    lblThkRange4.Text = "≤" + Convert.ToString(werlderQualifys[i].ThicknessMax);
                                }
                                if (werlderQualifys[i].SizesMin != null)
                                {
                                    lblDiaRange4.Text = "≥" + Convert.ToString(werlderQualifys[i].SizesMin);
                                }
                                lblPosition4.Text = Convert.ToString(werlderQualifys[i].WeldingLocation);
                                lblRemark4.Text = Convert.ToString(werlderQualifys[i].Remark);
                            }

                            // The fifth qualification fills the row-5 labels; this is the last row
                            // the print layout holds.
                            if (i == 4)
                            {
                                if (werlderQualifys[i].CheckDate != null)
                                {
                                    lblDate5.Text = Convert.ToString(werlderQualifys[i].CheckDate.Value.Year) + "."
                                        + Convert.ToString(werlderQualifys[i].CheckDate.Value.Month);
                                }
                                lblQualificationItem5.Text = Convert.ToString(werlderQualifys[i].QualificationItem);
                                lblProcess5.Text = Convert.ToString(werlderQualifys[i].WeldingMethod);
                                lblBaseMaterial5.Text = Convert.ToString(werlderQualifys[i].MaterialType);
                                if (werlderQualifys[i].ThicknessMax != null)
                                {
                                    lblThkRange5.Text = "≤" + Convert.ToString(werlderQualifys[i].ThicknessMax);
                                }
                                if (werlderQualifys[i].SizesMin != null)
                                {
                                    lblDiaRange5.Text = "≥" + Convert.ToString(werlderQualifys[i].SizesMin);
                                }
                                lblPosition5.Text = Convert.ToString(werlderQualifys[i].WeldingLocation);
                                lblRemark5.Text = Convert.ToString(werlderQualifys[i].Remark);
                            }
                        }
                    }

                }

            }
        }
        #endregion
    }
}
