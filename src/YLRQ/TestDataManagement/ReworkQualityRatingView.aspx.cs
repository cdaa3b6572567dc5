/*
 * Shows the quality-rating records of one rework test method, read only. On first load it reads
 * the rework id and NDT id from the request and keeps them in ViewState, so later postbacks such
 * as sorting can run the same query again. Before the first bind it follows the rework method to
 * its entrust and test method, then shows or hides grid columns by the test method code. BindGrid
 * runs one parameterized SQL query, records the row count, and passes the table through the
 * base-page filtering and paging helpers before binding.
 */
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class ReworkQualityRatingView : PageBase
    {
        #region 公共属性
        /// <summary>
        /// 返修Id
        /// </summary>
        private string ReworkId
        {
            get
            {
                // The cast gives null when the key was never set, for example when the page was
                // opened without a reworkId parameter.
                return (string)ViewState["reworkId"];
            }
            set
            {
                ViewState["reworkId"] = value;
            }
        }
        /// <summary>
        /// 无损检测Id
        /// </summary>
        private string NdtId
        {
            get
            {
                return (string)ViewState["ndtId"];
            }
            set
            {
                ViewState["ndtId"] = value;
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Request values are read only on the first GET, so every later postback depends
                // on the copies kept in ViewState.
                this.ReworkId = Request.Params["reworkId"];
                this.NdtId = Request.Params["ndtId"];
                // Without a reworkId nothing is bound, and the grid stays empty with its markup
                // column defaults.
                if (!string.IsNullOrEmpty(this.ReworkId))
                {
                    // Only the first matching rework method row decides the column layout.
                    var detectRateMethod = Funs.DB.PV_ReworkManagementMethod.FirstOrDefault(p => p.ReworkId == this.ReworkId);
                    var rateItem = Funs.DB.PV_BO_QualityRating.FirstOrDefault(p => p.MethodId == this.ReworkId);
                    if (detectRateMethod != null)
                    {
                        // Column visibility follows the test method of this rework method's
                        // entrust. If that record, its entrust or its test method is missing, the
                        // grid keeps the markup defaults.
                        var entrust = Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == detectRateMethod.EntrustId);
                        if (entrust != null)
                        {
                            if (!string.IsNullOrEmpty(entrust.NdtId))
                            {
                                var method = Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == entrust.NdtId);
                                if (method != null)
                                {
                                    // The checks run in order, so a code containing both "RT" and
                                    // "UT" takes the RT branch; Contains is case-sensitive, so
                                    // "rt" matches nothing.
                                    if (method.Ndt_NdtCode.Contains("RT"))
                                    {
                                        // For RT, columns 6 to 13 and 19 are shown, column 17 is
                                        // hidden, and column 19's header is renamed.
                                        this.Grid1.Columns[6].Hidden = false;
                                        this.Grid1.Columns[7].Hidden = false;
                                        this.Grid1.Columns[8].Hidden = false;
                                        this.Grid1.Columns[9].Hidden = false;
                                        this.Grid1.Columns[10].Hidden = false;
                                        this.Grid1.Columns[11].Hidden = false;
                                        this.Grid1.Columns[12].Hidden = false;
                                        this.Grid1.Columns[13].Hidden = false;
                                        this.Grid1.Columns[17].Hidden = true;
                                        this.Grid1.Columns[19].Hidden = false;
                                        this.Grid1.Columns[19].HeaderText = "超标缺陷部位";
                                    }
                                    else if (method.Ndt_NdtCode.Contains("UT") || method.Ndt_NdtCode.Contains("TOFD"))
                                    {
                                        // UT and TOFD share one layout: column 3 is hidden and
                                        // columns 15, 16, 19, 22 and 25 are shown.
                                        this.Grid1.Columns[3].Hidden = true;
                                        this.Grid1.Columns[15].Hidden = false;
                                        this.Grid1.Columns[16].Hidden = false;
                                        this.Grid1.Columns[19].Hidden = false;
                                        this.Grid1.Columns[22].Hidden = false;
                                        this.Grid1.Columns[25].Hidden = false;
                                    }
                                    else if (method.Ndt_NdtCode.Contains("MT") || method.Ndt_NdtCode.Contains("PT"))
                                    {
                                        // MT and PT share one layout: column 3 is hidden and
                                        // columns 17, 19 and 20 are shown.
                                        this.Grid1.Columns[3].Hidden = true;
                                        this.Grid1.Columns[17].Hidden = false;
                                        this.Grid1.Columns[19].Hidden = false;
                                        this.Grid1.Columns[20].Hidden = false;
                                    }
                                }
                            }
                        }
                    }
                    this.BindGrid();
                }
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 数据绑定
        /// </summary>
        private void BindGrid()
        {
            // The WED_Code subquery joins the codes of the welders whose ids StrToTable returns
            // for BackingWelderId; FOR XML PATH concatenates them as ",W01,W02" and STUFF removes
            // the first character to give "W01,W02". Although trust is LEFT JOINed, the filter on
            // Trust.NdtId drops any rating without a matching entrust, because a NULL NdtId never
            // equals the parameter.
            string strSql = @"SELECT QualityRating.QualityRatingId,QualityRating.MethodId,QualityRating.Remake,QualityRating.RemakeResult,
                            QualityRating.WeldingId,QualityRating.FilmNum,QualityRating.RepairTag,QualityRating.Cack,QualityRating.NotFusion,
                            QualityRating.NotPenetration,QualityRating.StripDefects,QualityRating.CircularDefects,QualityRating.DeepHoleDefects,
                            QualityRating.RootsConcave,QualityRating.RootsBiteEdge,QualityRating.PseudoDefects,QualityRating.DefectLength,
                            QualityRating.DefectResult,QualityRating.SignMan,QualityRating.SignDate,QualityRating.Remark,JointInfo.WeldingCode,
                            trust.ProjectId,Project.ProjectCode,
                            (select a.pkidStr from (SELECT  STUFF(( SELECT  ',' +convert(VARCHAR, WED_Code) FROM (select WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in (select Id from StrToTable(JointInfo.BackingWelderId)))t FOR XML PATH('')), 1, 1, '') AS pkidStr) a) as WED_Code,
                            QualityRating.DetectLength,QualityRating.PeakAmplitude,QualityRating.DefectLocation,QualityRating.DefectRation,	
                            QualityRating.DepthDefect,QualityRating.IndicatingLength,QualityRating.DefectHeight,QualityRating.DefectsHighSide,
                            QualityRating.DefectSize,QualityRating.DefectNature,QualityRating.IsPass
                                FROM dbo.PV_BO_QualityRating AS QualityRating LEFT JOIN 
                                dbo.PV_ReworkManagementMethod AS trustItem ON trustItem.ReworkId = QualityRating.MethodId LEFT JOIN 
                                dbo.PV_EntrustRecord AS trust ON trust.Id = trustItem.EntrustId LEFT JOIN 
                                dbo.PV_WeldInformation AS JointInfo ON JointInfo.WeldingId = QualityRating.WeldingId LEFT JOIN 
                                dbo.Base_Project AS Project ON Project.ProjectId = trust.ProjectId
                                 WHERE QualityRating.WeldingId IS NOT NULL AND QualityRating.MethodId = @MethodId AND Trust.NdtId=@NdtId";
            //查询参数值
            List<SqlParameter> listStr = new List<SqlParameter>();            
            listStr.Add(new SqlParameter("@MethodId", this.ReworkId));
            // A missing ndtId is sent as DBNull, and "NdtId = NULL" is never true in SQL, so the
            // grid then gets no rows.
            listStr.Add(new SqlParameter("@NdtId", (object)this.NdtId ?? DBNull.Value));

            SqlParameter[] parameter = listStr.ToArray();
            DataTable source = SQLHelper.GetDataTableRunText(strSql, parameter);

            // The record count is taken from the full query result before filtering and paging.
            this.Grid1.RecordCount = source.Rows.Count;
            source = GetFilteredTable(Grid1.FilteredData, source);
            var table = GetPagedDataTable(Grid1, source);
            Grid1.DataSource = table;
            this.Grid1.DataBind();
        }
        #endregion

        #region 排序
        /// <summary>
        /// Rebinds from the ids kept in ViewState.
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }
        #endregion
    }
}
