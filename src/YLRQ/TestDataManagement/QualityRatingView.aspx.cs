/*
 * Shows a read-only grid of quality rating rows for one management method and one NDT id, both
 * taken from the request. On first load the ids are kept in ViewState. The page then follows
 * method → entrust record → test method and shows or hides grid columns based on whether the test
 * method's code contains RT, UT/TOFD or MT/PT. BindGrid runs one parameterized SQL query, filters
 * and pages the result, and binds it. Sorting calls BindGrid again, so every sort queries the
 * database afresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class QualityRatingView : PageBase
    {
        /// <summary>
        /// 联合方法Id
        /// </summary>
        private string MethodId
        {
            // Returns null until Page_Load has stored a value; BindGrid turns that null into
            // DBNull, and the query then matches no rows.
            get
            {
                return (string)ViewState["methodId"];
            }
            set
            {
                ViewState["methodId"] = value;
            }
        }

        /// <summary>
        /// 无损检测Id
        /// </summary>
        private string NdtId
        {
            // Null until set, like MethodId; BindGrid passes it as @NdtId, which is compared with
            // the entrust record's NdtId.
            get
            {
                return (string)ViewState["ndtId"];
            }
            set
            {
                ViewState["ndtId"] = value;
            }
        }
        #region 加载
        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Column layout and the first binding happen only on the initial GET; later postbacks
            // depend on ViewState and on Grid1_Sort to rebind.
            if (!IsPostBack)
            {
                // Both ids are copied into ViewState here so that BindGrid still has them when a
                // sort postback runs it.
                this.MethodId = Request.Params["methodId"];
                this.NdtId = Request.Params["ndtId"];
                // With no methodId the page neither lays out columns nor binds, so the grid stays
                // empty.
                if (!string.IsNullOrEmpty(this.MethodId)) 
                {
                    var methodModel = Funs.DB.PV_ManagementMethod.FirstOrDefault(p => p.MethodId == this.MethodId);
                    var qualityModel = Funs.DB.PV_BO_QualityRating.FirstOrDefault(p => p.MethodId == this.MethodId);
                    if (methodModel != null)
                    {
                        // If any link in the method → entrust → test method chain is missing, the
                        // markup's default column visibility is kept, but BindGrid still runs.
                        var entrustModel= Funs.DB.PV_EntrustRecord.FirstOrDefault(p => p.Id == methodModel.EntrustId);
                        if (entrustModel != null)
                        {
                            if (!string.IsNullOrEmpty(entrustModel.NdtId))
                            {
                                // The column layout is chosen from the entrust record's NdtId,
                                // while the rows are filtered by the ndtId request parameter.
                                var testMethodModel = Funs.DB.PV_TestMethod.FirstOrDefault(p => p.Ndt_Id == entrustModel.NdtId);
                                if (testMethodModel != null)
                                {
                                    // Substring tests run in order, so a code that contains both
                                    // "RT" and "UT" gets the RT layout, and a code matching none
                                    // of the branches keeps the default columns.
                                    if (testMethodModel.Ndt_NdtCode.Contains("RT"))
                                    {
                                        // These indexes are positions in Grid1's column collection
                                        // as declared in the markup; adding or reordering markup
                                        // columns shifts which field each index controls.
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
                                        // Only the RT layout renames column 19; the UT/TOFD and
                                        // MT/PT layouts show it with its markup header.
                                        this.Grid1.Columns[19].HeaderText = "超标缺陷部位";
                                    }
                                    else if (testMethodModel.Ndt_NdtCode.Contains("UT")|| testMethodModel.Ndt_NdtCode.Contains("TOFD"))
                                    {
                                        // In the UT/TOFD layout column 3 is hidden, and columns
                                        // 15, 16, 19, 22 and 25 are shown.
                                        this.Grid1.Columns[3].Hidden = true;
                                        this.Grid1.Columns[15].Hidden = false;
                                        this.Grid1.Columns[16].Hidden = false;
                                        this.Grid1.Columns[19].Hidden = false;

                                        this.Grid1.Columns[22].Hidden = false;
                                        this.Grid1.Columns[25].Hidden = false;
                                    }
                                    else if (testMethodModel.Ndt_NdtCode.Contains("MT") ||testMethodModel.Ndt_NdtCode.Contains("PT"))
                                    {
                                        // In the MT/PT layout column 3 is hidden, and columns 17,
                                        // 19 and 20 are shown.
                                        this.Grid1.Columns[3].Hidden = true;
                                        this.Grid1.Columns[17].Hidden = false;
                                        this.Grid1.Columns[19].Hidden = false;
                                        this.Grid1.Columns[20].Hidden = false;
                                    }
                                }
                            }
                        }
                    }
                    // Binding happens after the visibility changes, so the first render already
                    // uses the chosen layout.
                    BindGrid();
                }
            }
        }
        #endregion

        #region 数据绑定
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Each rating row is left-joined to its method, entrust record, weld and project. The
            // WED_Code subquery lists the welders whose ids appear in the weld's BackingWelderId,
            // as returned by StrToTable. FOR XML PATH('') joins their codes, each with a leading
            // comma, and STUFF removes the first character. For example, welders W1 and W2 give
            // ",W1,W2", which becomes "W1,W2".
            string strSql = @"SELECT QualityRating.QualityRatingId,
                                               QualityRating.MethodId,
                                               QualityRating.Remake,
                                               QualityRating.RemakeResult,
                                               QualityRating.WeldingId,
                                               QualityRating.FilmNum,
                                               QualityRating.RepairTag,
                                               QualityRating.Cack,
                                               QualityRating.NotFusion,
                                               QualityRating.NotPenetration,
                                               QualityRating.StripDefects,
                                               QualityRating.CircularDefects,
                                               QualityRating.DeepHoleDefects,
                                               QualityRating.RootsConcave,
                                               QualityRating.RootsBiteEdge,
                                               QualityRating.PseudoDefects,
                                               QualityRating.DefectLength,
                                               QualityRating.DefectResult,
                                               QualityRating.SignMan,
                                               QualityRating.SignDate,
                                               QualityRating.Remark,
                                               JointInfo.WeldingCode,
                                               trust.ProjectId,
                                               Project.ProjectCode,
	                                        (select a.pkidStr from (SELECT  STUFF(( 
			                                        SELECT  ',' +convert(VARCHAR, WED_Code)
                    FROM     (select WED_Code from HJGL_BS_Welder as Welder where Welder.WED_ID in(select Id from StrToTable(JointInfo.BackingWelderId)))t
                FOR
                    XML PATH('') ), 1, 1, '') AS pkidStr ) a) as WED_Code,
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
                                        FROM dbo.PV_BO_QualityRating AS QualityRating
                                             LEFT JOIN dbo.PV_ManagementMethod AS trustItem ON trustItem.MethodId = QualityRating.MethodId
                                             LEFT JOIN dbo.PV_EntrustRecord AS trust ON trust.Id = trustItem.EntrustId
                                             LEFT JOIN dbo.PV_WeldInformation AS JointInfo ON JointInfo.WeldingId = QualityRating.WeldingId
                                             LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId = trust.ProjectId
                                        WHERE QualityRating.WeldingId IS NOT NULL
                                            AND QualityRating.MethodId = @MethodId AND Trust.NdtId=@NdtId";
            // A null id is sent as DBNull, and "= NULL" never matches in SQL, so the grid comes
            // back empty. The Trust.NdtId condition also drops any rating whose method or entrust
            // record has no match, even though those joins are LEFT JOINs.
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@MethodId", (object)this.MethodId ?? DBNull.Value));
            listStr.Add(new SqlParameter("@NdtId", (object)this.NdtId ?? DBNull.Value));
            SqlParameter[] parameter = listStr.ToArray();

            // The SQL is executed as text with the two parameters above.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // RecordCount is set from the full result before filtering and paging, so the pager
            // counts every row the query returned.
            Grid1.RecordCount = tb.Rows.Count;
            // Filtering comes before paging, so a page is cut from rows that already passed the
            // grid's filters.
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sorting runs the whole query again and hands the new table to the same filter and
            // paging steps.
            BindGrid();
        }
        #endregion
    }
}
