/*
 * Shows the quality-rating records for one repair item in a read-only grid, with the visible
 * columns chosen by the inspection method of the item's repair. On first load the page reads the
 * repair item id from the request and keeps it in ViewState. It then follows the repair item to
 * its repair and the repair's NDT type, and switches columns on or off for RT, UT, or MT/PT. Every
 * bind, both the first one and the one each sort triggers, re-runs the same parameterised query
 * with that stored id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using FineUIPro;

namespace FineUIPro.Web.HJGL.RepairManage
{
    public partial class QualityRatingView : PageBase
    {
        #region 请求参数
        /// <summary>
        /// 返修明细Id
        /// </summary>
        private string CH_RepairItemId
        {
            // Kept in ViewState rather than a plain field, so the id read on first load is still
            // there on postbacks such as sorting, where Page_Load skips reading the request.
            get
            {
                return (string)ViewState["CH_RepairItemId"];
            }
            set
            {
                ViewState["CH_RepairItemId"] = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Column layout and the first bind happen only on the initial request; on postbacks
            // the grid keeps its column state and only Grid1_Sort rebinds.
            if (!IsPostBack)
            {
                // Request.Params searches the query string, form, cookies and server variables, so
                // repairItemId may come from any of them.
                CH_RepairItemId = Request.Params["repairItemId"];

                // With no id the grid is never bound and stays empty.
                if (!string.IsNullOrEmpty(CH_RepairItemId))
                {
                    // Each lookup in this chain (repair item, then repair, then NDT type) can
                    // return null. A null at any step skips the column changes but still reaches
                    // BindGrid below.
                    Model.HJGL_CH_RepairItem items = BLL.HJGL_RepairItemService.GetRepairItemByID(CH_RepairItemId);
                    if(items != null)
                    {
                        Model.HJGL_CH_Repair repair = BLL.HJGL_RepairService.GetCH_RepairByID(items.CH_RepairID);
                        if (repair != null)
                        {
                            if (!string.IsNullOrEmpty(repair.NDT_ID))
                            {
                                Model.HJGL_BS_NDTType ndt = BLL.HJGL_TestingService.GetTestingByTestingId(repair.NDT_ID);
                                if (ndt != null)
                                {
                                    // The numbers are positions in Grid1.Columns, so reordering
                                    // the grid's columns changes which columns these lines show or
                                    // hide. For RT, columns 8 to 15 and 21 are shown and 18 is
                                    // hidden.
                                    if (ndt.NDT_Code == "RT")
                                    {
                                        Grid1.Columns[8].Hidden = false;
                                        Grid1.Columns[9].Hidden = false;
                                        Grid1.Columns[10].Hidden = false;
                                        Grid1.Columns[11].Hidden = false;
                                        Grid1.Columns[12].Hidden = false;
                                        Grid1.Columns[13].Hidden = false;
                                        Grid1.Columns[14].Hidden = false;
                                        Grid1.Columns[15].Hidden = false;
                                        Grid1.Columns[18].Hidden = true;
                                        Grid1.Columns[21].Hidden = false;
                                        // Under RT, column 21 is shown with this header replacing
                                        // its default text.
                                        Grid1.Columns[21].HeaderText = "超标缺陷部位";   
                                    }
                                    else if(ndt.NDT_Code == "UT")
                                    {
                                        // UT hides column 4, which RT leaves as it is, and shows
                                        // columns 17, 18, 21, 24 and 27.
                                        Grid1.Columns[4].Hidden = true;
                                        Grid1.Columns[17].Hidden = false;
                                        Grid1.Columns[18].Hidden = false;
                                        Grid1.Columns[21].Hidden = false;
                                        Grid1.Columns[24].Hidden = false;
                                        Grid1.Columns[27].Hidden = false;
                                    }
                                    else if(ndt.NDT_Code == "MT" || ndt.NDT_Code == "PT")
                                    {
                                        // MT and PT share one layout: column 4 hidden, columns 19,
                                        // 21 and 22 shown.
                                        Grid1.Columns[4].Hidden = true;
                                        Grid1.Columns[19].Hidden = false;
                                        Grid1.Columns[21].Hidden = false;
                                        Grid1.Columns[22].Hidden = false;
                                    }
                                }
                            }
                        }
                    }

                    // Runs whether or not a known NDT code matched; an unknown code keeps the
                    // grid's default column visibility.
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
            // Every join is a LEFT JOIN, so a rating row still appears when its iso, joint,
            // project, repair record or welder row is missing, with those columns null. Only the
            // WHERE clause on CH_RepairItemId limits the rows.
            string strSql = @"SELECT QualityRating.QualityRatingRepairId,QualityRating.CH_RepairItemId,QualityRating.ISO_ID,QualityRating.DefectRation,
                                     QualityRating.Remake,QualityRating.RemakeResult,QualityRating.JOT_ID,QualityRating.FilmNum,
                                     RepairItemRecord.RepairMark, QualityRating.Cack,QualityRating.NotFusion,QualityRating.NotPenetration,
                                     QualityRating.StripDefects,QualityRating.CircularDefects,QualityRating.DeepHoleDefects,
                                     QualityRating.RootsConcave,QualityRating.RootsBiteEdge,QualityRating.PseudoDefects,
                                     QualityRating.DefectLength,QualityRating.DefectResult,QualityRating.SignMan,
                                     QualityRating.SignDate,QualityRating.Remark,IsoInfo.ISO_IsoNo,JointInfo.JOT_JointNo,
                                     repair.ProjectId,Project.ProjectCode,Welder.WED_Code,
                                     QualityRating.DetectLength,
                                     QualityRating.PeakAmplitude,
                                     QualityRating.DefectLocation,
                                     QualityRating.DepthDefect,
                                     QualityRating.IndicatingLength,
                                     QualityRating.DefectHeight,
                                     QualityRating.DefectsHighSide,
                                     QualityRating.DefectSize,
                                     QualityRating.DefectNature,
                                     QualityRating.IsPass
                              FROM dbo.HJGL_BO_QualityRatingRepair QualityRating
                              LEFT JOIN dbo.HJGL_CH_RepairItem AS repairItem ON repairItem.CH_RepairItemId = QualityRating.CH_RepairItemId
                              LEFT JOIN dbo.HJGL_CH_Repair AS repair ON repair.CH_RepairID = repairItem.CH_RepairID
                              LEFT JOIN dbo.HJGL_PW_IsoInfo AS IsoInfo ON IsoInfo.ISO_ID = QualityRating.ISO_ID
                              LEFT JOIN dbo.HJGL_PW_JointInfo AS JointInfo ON JointInfo.JOT_ID = QualityRating.JOT_ID
                              LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId = repair.ProjectId
                              LEFT JOIN dbo.HJGL_CH_RepairItemRecord AS RepairItemRecord ON RepairItemRecord.RepairItemRecordId = repairItem.RepairItemRecordId
                              LEFT JOIN dbo.HJGL_BS_Welder AS Welder ON Welder.WED_ID = RepairItemRecord.JOT_CellWelder
                              WHERE QualityRating.CH_RepairItemId = @CH_RepairItemId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The id is passed as a parameter instead of being concatenated into the SQL text.
            listStr.Add(new SqlParameter("@CH_RepairItemId", this.CH_RepairItemId));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is set from the unfiltered query result, before the grid filter below is
            // applied.
            Grid1.RecordCount = tb.Rows.Count;
            // The table is first narrowed by Grid1.FilteredData and then cut to the grid's current
            // page before binding.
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
            // Sorting re-queries the database using the id stored in ViewState and rebinds the
            // whole result.
            this.BindGrid();
        }
        #endregion
    }
}
