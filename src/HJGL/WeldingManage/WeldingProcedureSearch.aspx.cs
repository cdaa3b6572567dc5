/*
 * Lists welding procedure records with a wide set of filters and no editing. BindGrid runs the
 * same joined query as the ledger list page. For each non-empty filter box it appends one AND
 * condition and one SQL parameter, so every filled box narrows the result. Paging, sorting, the
 * page-size dropdown and text changes store their state on Grid1 and rebind. A postback whose
 * event argument is "reloadGrid" rebinds as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FineUIPro;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class WeldingProcedureSearch : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();              
                this.BindGrid();
            }
            else
            {
                // Other postbacks leave rebinding to the event handlers; the "reloadGrid" argument
                // lets client script ask for a refresh without a control event.
                if (GetRequestEventArgument() == "reloadGrid")
                {
                    this.BindGrid();
                }
            }
        }

        private void BindGrid()
        {
            // The LEFT JOINs keep procedures that lack steels, a method or a standard, with null
            // names. IsHotTreatment becomes '是' only for 'TRUE' and '否' otherwise. "WHERE 1=1"
            // lets every filter below start with " AND".
            string strSql = @"SELECT WeldingProcedure.WeldingProcedureId,WeldingProcedure.WeldingProcedureCode,WeldingProcedure.CompileDate
                            ,WeldingProcedure.STE_ID1,WeldingProcedure.STE_ID2,WeldingProcedure.Specifications,WeldingProcedure.WeldingModel,
                            WeldingProcedure.WeldingGrade,WeldingProcedure.WeldingSpecifications,WeldingProcedure.WeldingPosition,WeldingProcedure.WeldingMethodId,WeldingProcedure.MinImpactDia,
                            WeldingProcedure.MaxImpactDia,WeldingProcedure.MinImpactThickness,WeldingProcedure.MaxImpactThickness,WeldingProcedure.NoMinImpactThickness,WeldingProcedure.NoMaxImpactThickness,
                            (CASE WeldingProcedure.IsHotTreatment WHEN 'TRUE' THEN '是' ELSE '否' END) AS IsHotTreatment,
                            WeldingProcedure.StandardId,WeldingProcedure.Remark,WeldingProcedure.JointType,
                            WeldingProcedure.Motorization,WeldingProcedure.ProtectiveGas,WeldingProcedure.Stretching,WeldingProcedure.Bend,WeldingProcedure.ToAttack,WeldingProcedure.Others,
                            Steel1.STE_Name AS SteelName1,Steel2.STE_Name AS SteelName2,
                            MaterialClass1.MaterialClass AS MaterialClass1,MaterialClass2.MaterialClass AS MaterialClass2,
                            MaterialGroup1.MaterialGroup AS MaterialGroup1,MaterialGroup2.MaterialGroup AS MaterialGroup2,
                            WeldMethod.WME_Name AS WeldMethodName,Standard.StandardCode FROM HJGL_WeldingProcedure_WeldingProcedure AS WeldingProcedure 
                            LEFT JOIN HJGL_BS_Steel AS Steel1 ON Steel1.STE_ID =WeldingProcedure.STE_ID1
                            LEFT JOIN HJGL_BS_Steel AS Steel2 ON Steel2.STE_ID =WeldingProcedure.STE_ID2
                            LEFT JOIN HJGL_BS_MaterialClass AS MaterialClass1 ON MaterialClass1.MaterialClassId =Steel1.MaterialType
                            LEFT JOIN HJGL_BS_MaterialClass AS MaterialClass2 ON MaterialClass2.MaterialClassId =Steel2.MaterialType
                            LEFT JOIN HJGL_BS_MaterialGroup AS MaterialGroup1 ON MaterialGroup1.MaterialGroupId =Steel1.MaterialGroup
                            LEFT JOIN HJGL_BS_MaterialGroup AS MaterialGroup2 ON MaterialGroup2.MaterialGroupId =Steel2.MaterialGroup
                            LEFT JOIN HJGL_BS_WeldMethod AS WeldMethod ON WeldMethod.WME_ID =WeldingProcedure.WeldingMethodId
                            LEFT JOIN HJGL_BS_Standard AS Standard ON Standard.StandardId =WeldingProcedure.StandardId
                            WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Text filters are skipped when their trimmed box is empty. When used, the value is
            // wrapped in % signs and matched anywhere in the column.
            if (!string.IsNullOrEmpty(this.txtWeldingProcedureCode.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.WeldingProcedureCode LIKE @WeldingProcedureCode";
                listStr.Add(new SqlParameter("@WeldingProcedureCode", "%" + this.txtWeldingProcedureCode.Text.Trim() + "%"));
            }
            // The steel name filters test the joined names. Once one is filled, procedures whose
            // steel does not match, or that have no steel, drop out, because LIKE against NULL is
            // never true.
            if (!string.IsNullOrEmpty(this.txtSteelName1.Text.Trim()))
            {
                strSql += " AND Steel1.STE_Name LIKE @STE_Name1";
                listStr.Add(new SqlParameter("@STE_Name1", "%" + this.txtSteelName1.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtSteelName2.Text.Trim()))
            {
                strSql += " AND Steel2.STE_Name LIKE @SteelName2";
                listStr.Add(new SqlParameter("@SteelName2", "%" + this.txtSteelName2.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtSpecifications.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.Specifications LIKE @Specifications";
                listStr.Add(new SqlParameter("@Specifications", "%" + this.txtSpecifications.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWeldingModel.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.WeldingModel LIKE @WeldingModel";
                listStr.Add(new SqlParameter("@WeldingModel", "%" + this.txtWeldingModel.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWeldingGrade.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.WeldingGrade LIKE @WeldingGrade";
                listStr.Add(new SqlParameter("@WeldingGrade", "%" + this.txtWeldingGrade.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWeldingSpecifications.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.WeldingSpecifications LIKE @WeldingSpecifications";
                listStr.Add(new SqlParameter("@WeldingSpecifications", "%" + this.txtWeldingSpecifications.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWeldingPosition.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.WeldingPosition LIKE @WeldingPosition";
                listStr.Add(new SqlParameter("@WeldingPosition", "%" + this.txtWeldingPosition.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWeldMethodName.Text.Trim()))
            {
                // The weld method name must match exactly, unlike the other text boxes, which
                // match anywhere in the column.
                strSql += " AND WeldMethod.WME_Name = @WeldMethodName";
                listStr.Add(new SqlParameter("@WeldMethodName", this.txtWeldMethodName.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtJointType.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.JointType LIKE @JointType";
                listStr.Add(new SqlParameter("@JointType", "%" + this.txtJointType.Text.Trim() + "%"));
            }
            // The range boxes keep records whose stored range covers the entered bounds: min box X
            // keeps rows with MinImpactDia <= X, and max box Y keeps rows with MaxImpactDia >= Y.
            // For example, entering 50 and 100 keeps a record stored as 20–150 and drops one
            // stored as 60–150, since 60 > 50. A record with a NULL bound drops out whenever that
            // box is used.
            if (!string.IsNullOrEmpty(this.txtMinImpactDia.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.MinImpactDia <= @MinImpactDia";
                listStr.Add(new SqlParameter("@MinImpactDia", this.txtMinImpactDia.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtMaxImpactDia.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.MaxImpactDia >=@MaxImpactDia ";
                listStr.Add(new SqlParameter("@MaxImpactDia", this.txtMaxImpactDia.Text.Trim()));
            }
            // The impact thickness pair and the NoMin/NoMax thickness pair below apply the same
            // covering rule to their own columns.
            if (!string.IsNullOrEmpty(this.txtMinImpactThickness.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.MinImpactThickness <= @MinImpactThickness";
                listStr.Add(new SqlParameter("@MinImpactThickness", this.txtMinImpactThickness.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtMaxImpactThickness.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.MaxImpactThickness >=@MaxImpactThickness ";
                listStr.Add(new SqlParameter("@MaxImpactThickness", this.txtMaxImpactThickness.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtNoMinImpactThickness.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.NoMinImpactThickness <= @NoMinImpactThickness";
                listStr.Add(new SqlParameter("@NoMinImpactThickness", this.txtNoMinImpactThickness.Text.Trim()));
            }
            if (!string.IsNullOrEmpty(this.txtNoMaxImpactThickness.Text.Trim()))
            {
                strSql += " AND WeldingProcedure.NoMaxImpactThickness >=@NoMaxImpactThickness ";
                listStr.Add(new SqlParameter("@NoMaxImpactThickness", this.txtNoMaxImpactThickness.Text.Trim()));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tblGrid = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount counts the query rows before the grid's column filters run. The filtered
            // table is then cut to one page with Grid1 passed in.
            Grid1.RecordCount = tblGrid.Rows.Count;
            tblGrid = GetFilteredTable(Grid1.FilteredData, tblGrid);
            var table = this.GetPagedDataTable(Grid1, tblGrid);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The index is stored on Grid1 before rebinding because BindGrid takes its page from
            // the grid's state, not from the event.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected value is parsed as an integer page size; PageIndex is left unchanged.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Sort field and direction are stored on Grid1 so the following BindGrid has them.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid();
        }
        #endregion

        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // BindGrid rereads every filter box, so a change in any of them is applied together
            // with the others already filled.
            this.BindGrid();
        }      
    }
}
