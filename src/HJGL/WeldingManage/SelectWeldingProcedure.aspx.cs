/*
 * Lets a user pick a welding procedure for one stored material pairing and link the two. On first
 * load it reads the pairing id from the request, keeps it in view state, and copies the pairing's
 * material, thickness, diameter, position, method and heat-treatment values into the criterion
 * text boxes. BindGrid builds a parameterized query over the welding procedure view, adding a
 * condition for each non-empty code box and each checked criterion box, then filters and pages the
 * rows into Grid1. Paging, sorting, filter, page-size and text-change events all re-run BindGrid,
 * so the grid always reflects the current controls. The select action writes the chosen
 * procedure's id into the pairing, then hides the window and refreshes the parent page.
 */
using BLL;
using FineUIPro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class SelectWeldingProcedure : PageBase
    {
        #region 所选组件材料匹配Id
        /// <summary>
        /// 所选组件材料匹配Id
        /// </summary>
        private string MatchedProcedureMaterialId
        {
            get
            {
                // View state carries the pairing id across postbacks; before anything is stored
                // the lookup yields null, and the cast passes that null through.
                return (string)ViewState["MatchedProcedureMaterialId"];
            }
            set
            {
                ViewState["MatchedProcedureMaterialId"] = value;
            }
        }
        #endregion

        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();

                // Read only on the first request; later postbacks rely on the copy kept in view
                // state.
                this.MatchedProcedureMaterialId = Request.Params["MatchedProcedureMaterialId"];

                if (!string.IsNullOrEmpty(this.MatchedProcedureMaterialId))
                {
                    var procedureMaterial = BLL.HJGL_MatchedProcedureMaterialService.GetMatchedProcedureMaterialViewById(this.MatchedProcedureMaterialId);
                    // If no pairing is found, the boxes stay empty and the grid is still bound,
                    // only with the code filters.
                    if (procedureMaterial != null)
                    {
                        this.txtMaterialClass1.Text = procedureMaterial.MaterialClass1;
                        this.txtMaterialGroup1.Text = procedureMaterial.MaterialGroup1;
                        this.txtSTE_Name1.Text = procedureMaterial.STE_Name1;
                        this.txtMaterialClass2.Text = procedureMaterial.MaterialClass2;
                        this.txtMaterialGroup2.Text = procedureMaterial.MaterialGroup2;
                        this.txtSTE_Name2.Text = procedureMaterial.STE_Name2;
                        this.txtWME_Code.Text = procedureMaterial.WME_Name;
                        // The number is stored as text here and later sent back to the query as a
                        // text parameter when its checkbox is ticked.
                        this.txtThickness.Text = procedureMaterial.Thickness.ToString();
                        this.txtDia.Text = procedureMaterial.Dia.ToString();
                        this.txtIsHotTreatment.Text = procedureMaterial.IsHotTreatmentName;
                        this.txtWeldingPosition.Text = procedureMaterial.WeldingPosition;


                    }
                }

                // The grid is bound after the pairing's values are copied into the filter boxes.
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // WHERE 1=1 lets every optional condition below be appended uniformly as " AND ...".
            string strSql = @"SELECT WeldingProcedure.WeldingProcedureId,WeldingProcedure.WeldingProcedureCode,WeldingProcedure.MaterialClass1,
                                     WeldingProcedure.MaterialGroup1,WeldingProcedure.STE_Name1,WeldingProcedure.MaterialClass2,
                                     WeldingProcedure.MaterialGroup2,WeldingProcedure.STE_Name2,WeldingProcedure.Specifications,
                                     WeldingProcedure.WeldMethodName,WeldingProcedure.MinImpactDia,WeldingProcedure.MaxImpactDia,
                                     WeldingProcedure.MinImpactThickness,WeldingProcedure.MaxImpactThickness,WeldingProcedure.NoMinImpactThickness,
                                     WeldingProcedure.NoMaxImpactThickness,WeldingProcedure.WeldingPosition,
                                     WeldingProcedure.IsHotTreatmentName,WeldingProcedure.StandardCode  
                                     FROM HJGL_View_WeldingProcedure AS WeldingProcedure 
                                     WHERE 1=1 ";

            // Each appended condition adds exactly one matching parameter, so user text never
            // becomes part of the SQL string.
            List<SqlParameter> listStr = new List<SqlParameter>();

            if (!string.IsNullOrEmpty(this.txtStandardCode.Text.Trim()))
            {
                strSql += @" AND WeldingProcedure.StandardCode LIKE @StandardCode";
                // Wrapping the value in % makes a substring match: "A1" matches "XA12". Any % or _
                // typed by the user also acts as a wildcard.
                listStr.Add(new SqlParameter("@StandardCode", "%" + this.txtStandardCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWeldingProcedureCode.Text.Trim()))
            {
                strSql += @" AND WeldingProcedure.WeldingProcedureCode LIKE @WeldingProcedureCode";
                listStr.Add(new SqlParameter("@WeldingProcedureCode", "%" + this.txtWeldingProcedureCode.Text.Trim() + "%"));
            }
            // Checkbox-driven criteria use the box text even when it is empty; "%%" then matches
            // every non-null value but still drops rows where the column is NULL.
            if (this.ckMaterialClass1.Checked)
            {
                strSql += @" AND WeldingProcedure.MaterialClass1 LIKE @MaterialClass1";
                listStr.Add(new SqlParameter("@MaterialClass1", "%" + this.txtMaterialClass1.Text.Trim() + "%"));
            }
            if (this.ckMaterialGroup1.Checked)
            {
                strSql += @" AND WeldingProcedure.MaterialGroup1 LIKE @MaterialGroup1";
                listStr.Add(new SqlParameter("@MaterialGroup1", "%" + this.txtMaterialGroup1.Text.Trim() + "%"));
            }
            if (this.ckSTE_Name1.Checked)
            {
                strSql += @" AND WeldingProcedure.STE_Name1 LIKE @STE_Name1";
                listStr.Add(new SqlParameter("@STE_Name1", "%" + this.txtSTE_Name1.Text.Trim() + "%"));
            }
            if (this.ckMaterialClass2.Checked)
            {
                strSql += @" AND WeldingProcedure.MaterialClass2 LIKE @MaterialClass2";
                listStr.Add(new SqlParameter("@MaterialClass2", "%" + this.txtMaterialClass2.Text.Trim() + "%"));
            }
            if (this.ckMaterialGroup2.Checked)
            {
                strSql += @" AND WeldingProcedure.MaterialGroup2 LIKE @MaterialGroup2";
                listStr.Add(new SqlParameter("@MaterialGroup2", "%" + this.txtMaterialGroup2.Text.Trim() + "%"));
            }
            if (this.ckSTE_Name2.Checked)
            {
                strSql += @" AND WeldingProcedure.STE_Name2 LIKE @STE_Name2";
                listStr.Add(new SqlParameter("@STE_Name2", "%" + this.txtSTE_Name2.Text.Trim() + "%"));
            }
            if (this.ckThickness.Checked)
            {
                // ckImpact chooses between the impact and the non-impact thickness ranges; only
                // one branch runs, so @Thickness is added once.
                if (this.ckImpact.Checked)
                {
                    // A row passes if its minimum is at or below the thickness while no maximum
                    // is set, or its maximum is at or above it while no minimum is set, or both
                    // bounds enclose it. Rows with both bounds null never pass.
                    strSql += @" AND ((WeldingProcedure.MaxImpactThickness IS NULL AND WeldingProcedure.MinImpactThickness <= @Thickness)
                                 OR (WeldingProcedure.MinImpactThickness IS NULL AND WeldingProcedure.MaxImpactThickness >= @Thickness)
                                 OR(WeldingProcedure.MaxImpactThickness >= @Thickness AND WeldingProcedure.MinImpactThickness <= @Thickness))";
                    // Worked case with thickness 8: a row with min 5 and max 10 passes the third
                    // test; min 12 with max null fails the first; min null with max 6 fails the
                    // second.
                    listStr.Add(new SqlParameter("@Thickness", this.txtThickness.Text.Trim()));
                }
                else
                {
                    // The same three-case range test, applied to the non-impact bounds.
                    strSql += @" AND ((WeldingProcedure.NoMaxImpactThickness IS NULL AND WeldingProcedure.NoMinImpactThickness <= @Thickness)
                                 OR (WeldingProcedure.NoMinImpactThickness IS NULL AND WeldingProcedure.NoMaxImpactThickness >= @Thickness)
                                 OR(WeldingProcedure.NoMaxImpactThickness >= @Thickness AND WeldingProcedure.NoMinImpactThickness <= @Thickness))";
                    listStr.Add(new SqlParameter("@Thickness", this.txtThickness.Text.Trim()));
                }
            }
            if (this.ckbDia.Checked)
            {
                // Diameter always uses the impact diameter bounds, whatever ckImpact says, with
                // the same three cases: an open lower or upper bound, or both bounds enclosing the
                // value.
                strSql += @" AND ((WeldingProcedure.MaxImpactDia IS NULL AND WeldingProcedure.MinImpactDia <= @Dia)
                                            OR (WeldingProcedure.MinImpactDia IS NULL AND WeldingProcedure.MaxImpactDia >= @Dia)
                                            OR (WeldingProcedure.MaxImpactDia >= @Dia AND WeldingProcedure.MinImpactDia <= @Dia))";
                listStr.Add(new SqlParameter("@Dia", this.txtDia.Text.Trim()));
            }
            if (this.ckWeldingPosition.Checked)
            {
                strSql += @" AND WeldingProcedure.WeldingPosition LIKE @WeldingPosition";
                listStr.Add(new SqlParameter("@WeldingPosition", "%" + this.txtWeldingPosition.Text.Trim() + "%"));
            }
            if (this.ckWME_Code.Checked)
            {
                strSql += @" AND WeldingProcedure.WeldMethodName LIKE @WeldMethodName";
                listStr.Add(new SqlParameter("@WeldMethodName", "%" + this.txtWME_Code.Text.Trim() + "%"));
            }
            if (this.ckIsHotTreatment.Checked)
            {
                // Heat treatment is an exact match, unlike the substring matches above.
                strSql += @" AND WeldingProcedure.IsHotTreatmentName = @IsHotTreatmentName";
                listStr.Add(new SqlParameter("@IsHotTreatmentName", this.txtIsHotTreatment.Text.Trim()));
            }
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // The record count is taken from the full query result, before the grid's own column
            // filters narrow the table.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // The helper is given Grid1 itself, so the page index, page size and sort set by the
            // handlers below must already be on the grid when this runs.
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            BindGrid();
        }

        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The new page index is stored on the grid before rebinding, so BindGrid pages with
            // it.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Direction and field are both stored before rebinding, so the next bind sorts with
            // the pair together.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list holds page sizes; on first load it was set to the grid's own size, so both
            // start in agreement.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion
        #region 查询
        /// <summary>
        /// A single handler serves every text box whose change should refresh the results.
        /// </summary>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion
        protected void btnMenuSelect_Click(object sender, EventArgs e)
        {
            // With no row selected, the user is warned and nothing is saved.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            // Only this single row id is used, even if several rows are selected.
            string WeldingProcedureId = Grid1.SelectedRowID; // 返回选择的编码
            if (!string.IsNullOrEmpty(WeldingProcedureId))
            {
              var procedure= BLL.HJGL_WeldingManage_WeldingProcedureService.GetWeldingProcedureById(WeldingProcedureId);
                if (procedure != null)
                {
                   // The pairing is reloaded by the id kept in view state; if it no longer exists,
                   // nothing is saved and no message is shown.
                   var matchedProcedureMaterial= BLL.HJGL_MatchedProcedureMaterialService.GetMatchedProcedureMaterialById(this.MatchedProcedureMaterialId);
                    if (matchedProcedureMaterial != null) {
                        matchedProcedureMaterial.WeldingProcedureId = procedure.WeldingProcedureId;
                        BLL.HJGL_MatchedProcedureMaterialService.UpdateMatchedProcedureMaterial(matchedProcedureMaterial);
                        // The success message is shown first, then the startup script hides this
                        // window and refreshes the page that opened it.
                        Alert.ShowInTop("匹配成功！", MessageBoxIcon.Success);
                        //关闭窗体，刷新父页面
                        PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
                    }
                }
            }
        }
    }
}
