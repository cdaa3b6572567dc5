/*
 * Shows the quality-rating rows recorded against one trust item, limited to the inspection method
 * passed in the request. On first load, Page_Load reads the trust item ID and method from the
 * query string and keeps them in ViewState. It looks up the trust's testing record and shows or
 * hides grid columns to suit its NDT code. BindGrid then runs a parameterized query and binds one
 * page of results. Later sort postbacks re-run the same query from the values held in ViewState.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class QualityRatingView : PageBase
    {
        #region 视图内容 + string CH_TrustItemID

        /// <summary>
        /// 视图内容
        /// </summary>
        private string CH_TrustItemID
        {
            // Kept in ViewState rather than re-read from Request, so postbacks such as sorting
            // still query the same trust item after the first load.
            get
            {
                return (string)ViewState["CH_TrustItemID"];
            }
            set
            {
                ViewState["CH_TrustItemID"] = value;
            }
        }

        #endregion

        #region string NDTType 视图内容

        /// <summary>
        /// 视图内容
        /// </summary>
        private string NDTType
        {
            // Also held in ViewState. BindGrid compares it directly with the trust's CH_NDTMethod
            // column, so it must be in the same form as that column.
            get
            {
                return (string)ViewState["NDTType"];
            }
            set
            {
                ViewState["NDTType"] = value;
            }
        }

        #endregion

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Column layout and the first bind happen only on the first request; postbacks keep
            // the grid's column state and rebind through event handlers.
            if (!IsPostBack)
            {
                // Either value may be absent; a missing trustItemID skips all setup below, so the
                // grid is never bound.
                this.CH_TrustItemID = Request.Params["trustItemID"];
                this.NDTType = Request.Params["ndtType"];
                if (!string.IsNullOrEmpty(this.CH_TrustItemID))
                {
                    var trustItem = BLL.HJGL_CH_TrustItemService.GetTrustItemByID(this.CH_TrustItemID);
                    var getQualityRating = BLL.HJGL_BO_QualityRatingService.GetQualityRatingByTrustDetailId(this.CH_TrustItemID);
                    if (trustItem != null)
                    {
                        var jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(trustItem.JOT_ID);
                        var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(trustItem.CH_TrustID);
                        if (trust != null)
                        {
                            // CH_NDTMethod is used as the testing record's ID. An empty value
                            // leaves every column at its markup default.
                            if (!string.IsNullOrEmpty(trust.CH_NDTMethod))
                            {
                                var tesging = BLL.HJGL_TestingService.GetTestingByTestingId(trust.CH_NDTMethod);
                                if (tesging != null)
                                {
                                    // The branches are checked in order using substring tests, so
                                    // a code containing "RT" takes this branch even if it also
                                    // contains "UT". This branch unhides columns 7–14 and 20,
                                    // hides 18 and renames column 20's header.
                                    if (tesging.NDT_Code.Contains("RT"))
                                    {
                                        Grid1.Columns[7].Hidden = false;
                                        Grid1.Columns[8].Hidden = false;
                                        Grid1.Columns[9].Hidden = false;
                                        Grid1.Columns[10].Hidden = false;
                                        Grid1.Columns[11].Hidden = false;
                                        Grid1.Columns[12].Hidden = false;
                                        Grid1.Columns[13].Hidden = false;
                                        Grid1.Columns[14].Hidden = false;
                                        Grid1.Columns[18].Hidden = true;
                                        Grid1.Columns[20].Hidden = false;
                                        Grid1.Columns[20].HeaderText = "超标缺陷部位";

                                    }
                                    else if (tesging.NDT_Code.Contains("UT"))
                                    {
                                        // UT branch: hides column 4 and shows 16, 17, 20, 23 and
                                        // 26.
                                        Grid1.Columns[4].Hidden = true;
                                        Grid1.Columns[16].Hidden = false;
                                        Grid1.Columns[17].Hidden = false;
                                        Grid1.Columns[20].Hidden = false;
                                        Grid1.Columns[23].Hidden = false;
                                        Grid1.Columns[26].Hidden = false;
                                    }
                                    else if (tesging.NDT_Code.Contains("MT") || tesging.NDT_Code.Contains("PT"))
                                    {
                                        // An MT or PT code gets the same layout: column 4 hidden,
                                        // and 18, 20 and 21 shown.
                                        Grid1.Columns[4].Hidden = true;
                                        Grid1.Columns[18].Hidden = false;
                                        Grid1.Columns[20].Hidden = false;
                                        Grid1.Columns[21].Hidden = false;
                                    }
                                }
                            }
                        }
                    }
                    // This runs whenever a trust item ID was given, even if the trust item or
                    // testing record was not found. In that case the columns keep their markup
                    // defaults.
                    BindGrid();
                }
            }
        }

        /// <summary>
        /// Grid数据绑定
        /// </summary>
        private void BindGrid()
        {          
            // Left joins keep a rating row even when its ISO, joint, project or welder lookup is
            // missing; those columns come back NULL. Rows without a JOT_ID, or whose trust uses a
            // different method, are excluded.
            string strSql = @"SELECT QualityRating.QualityRatingId,QualityRating.CH_TrustItemID,QualityRating.ISO_ID,
                                     QualityRating.Remake,QualityRating.RemakeResult,QualityRating.JOT_ID,QualityRating.FilmNum,
                                     QualityRating.RepairTag, QualityRating.Cack,QualityRating.NotFusion,QualityRating.NotPenetration,
                                     QualityRating.StripDefects,QualityRating.CircularDefects,QualityRating.DeepHoleDefects,
                                     QualityRating.RootsConcave,QualityRating.RootsBiteEdge,QualityRating.PseudoDefects,
                                     QualityRating.DefectLength,QualityRating.DefectResult,QualityRating.SignMan,
                                     QualityRating.SignDate,QualityRating.Remark,IsoInfo.ISO_IsoNo,JointInfo.JOT_JointNo,
                                     trust.ProjectId,Project.ProjectCode,Welder.WED_Code,
                                     QualityRating.DetectLength,
                                     QualityRating.PeakAmplitude,
                                     QualityRating.DefectLocation,
                                     QualityRating.DefectRation,
                                     QualityRating.DepthDefect,
                                     QualityRating.IndicatingLength,
                                     QualityRating.DefectHeight,
                                     QualityRating.DefectsHighSide,
                                     QualityRating.DefectSize,
                                     QualityRating.DefectNature,
                                     QualityRating.IsPass
                              FROM dbo.HJGL_BO_QualityRating QualityRating
                              LEFT JOIN dbo.HJGL_CH_TrustItem AS trustItem ON trustItem.CH_TrustItemID = QualityRating.CH_TrustItemID
                              LEFT JOIN dbo.HJGL_CH_Trust AS trust ON trust.CH_TrustID = trustItem.CH_TrustID
                              LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON IsoInfo.ISO_ID = QualityRating.ISO_ID
                              LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = QualityRating.JOT_ID
                              LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId = trust.ProjectId
                              LEFT JOIN dbo.HJGL_BS_Welder AS Welder ON Welder.WED_ID = JointInfo.JOT_CellWelder
                              WHERE QualityRating.JOT_ID IS NOT NULL AND 
                                  QualityRating.CH_TrustItemID = @CH_TrustItemID AND Trust.CH_NDTMethod=@NDTType";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A missing value is sent as DBNull. Under standard SQL null comparison, "= NULL"
            // matches nothing, so the grid comes back empty.
            listStr.Add(new SqlParameter("@CH_TrustItemID", (object)this.CH_TrustItemID ?? DBNull.Value));
            listStr.Add(new SqlParameter("@NDTType", (object)this.NDTType ?? DBNull.Value));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // The record count is taken before the grid's filters are applied, so it reflects the
            // full query result, not the filtered one.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Sorting simply reruns the query with the IDs stored in ViewState.
            this.BindGrid();
        }

    }
}
