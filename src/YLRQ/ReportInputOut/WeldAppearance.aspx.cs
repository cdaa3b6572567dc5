/*
 * Lets a user record visual inspection results for the confirmed welds of a chosen project. The
 * project picker and the weld grid are filled on first load. After that, every filter, paging,
 * sorting or page-size event rebuilds the weld grid through BindGrid, which runs a parameterised
 * SQL query and binds one page of rows. Clicking a weld row lists its linked test methods in the
 * lower grid. Saving first checks the numeric cells edited in the weld grid, then creates or
 * updates one appearance record per edited row and refreshes the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;

namespace FineUIPro.Web.YLRQ.ReportInputOut
{
    public partial class WeldAppearance : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding runs only on the first request; on postbacks the grids are rebuilt by the
            // event handlers below instead.
            if (!IsPostBack)
            {
                BridProjectGrid();
                BindGrid();
            }
        }

        public void BridProjectGrid()
        {
            this.GridProject.DataSource = BLL.Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId, "2");
            this.GridProject.DataBind();
            // The picker defaults to the user's login project, so BindGrid can show rows at once
            // without a manual choice.
            this.drpProject.Value = this.CurrUser.LoginProjectId;
        }

        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        public void BindGrid()
        {
            // With no project chosen the grid is cleared rather than queried, since the query
            // needs a project id.
            if (string.IsNullOrEmpty(this.drpProject.Value))
            {
                this.Grid1.DataSource = null;
                this.Grid1.DataBind();
            }
            else
            {
                // The left join keeps welds that have no appearance record yet; their b columns
                // come back null, which is what the entered/not-entered filter below tests.
                string strSql = @"select a.WeldingId,a.WeldingCode,a.ProjectId,b.AppearanceId,b.MaxStaggerEdge,b.MaxAngularity,b.MaxUndercutDepth,
                                        b.MaxUndercutLength,b.MaxContinuousLength,b.WeldLegHeigth,b.InspectConclusion,b.InspectTime 
                                  from PV_WeldInformation as a
                                  left join PV_WeldAppearanceRecord as b on a.WeldingId=b.WeldingId
                                  where 1=1 and a.Confirmation=1 and a.ProjectId=@ProjectId ";
                // A value of "1" lists welds still waiting for an appearance record; any other
                // value lists welds that already have one.
                if (this.rblIsEnter.SelectedValue == "1")
                {
                    strSql += " and b.AppearanceId is null ";
                }
                else
                {
                    strSql += " and b.AppearanceId is not null ";
                }

                List<SqlParameter> listStr = new List<SqlParameter>();
                if (!string.IsNullOrEmpty(this.txtWeldingCode.Text))
                {
                    // The code is matched anywhere in the string: typing W1 becomes the pattern
                    // %W1% and matches W1, W10 and AW12.
                    strSql += " and a.WeldingCode like @WeldingCode ";
                    listStr.Add(new SqlParameter("@WeldingCode", "%" + this.txtWeldingCode.Text + "%"));
                }
                listStr.Add(new SqlParameter("@ProjectId", this.drpProject.Value));
                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                // RecordCount gets the full row count while only one page of rows is bound, so the
                // pager can show the total.
                this.Grid1.RecordCount = tb.Rows.Count;
                DataTable table = this.GetPagedDataTable(Grid1, tb);
                this.Grid1.DataSource = table;
                this.Grid1.DataBind();
            }
        }

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        #region   初始化数据表绑定
        /// <summary>
        /// 根据检测信息，绑定检测方式
        /// </summary>
        public void BindGrid1(string weldingId)
        {
            // ndtIds stays an unexecuted query; Count here and Contains below each run it against
            // the database rather than on a loaded list.
            var ndtIds = Funs.DB.PV_ManagementMethod.Where(p => p.WeldingId == weldingId).Select(p => p.NdtId);
            if (ndtIds.Count() > 0)
            {
                // Only test methods whose Ndt_Id is among this weld's NdtId values are kept.
                var testMethods = Funs.DB.PV_TestMethod.Where(p => ndtIds.Contains(p.Ndt_Id));
                if (testMethods.Count() > 0)
                {
                    this.Grid2.RecordCount = testMethods.Count();
                    System.Data.DataTable tb1 = GetPagedDataTable(Grid2, testMethods);
                    Grid2.DataSource = tb1;
                    Grid2.DataBind();
                }
            }
            else
            {
                this.Grid2.DataSource = null;
                this.Grid2.DataBind();
            }
        }
        #endregion

        #region 附加功能
        /// <summary>
        /// 输入，附加功能切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rblIsEnter_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion

        #region 选择行加载该焊口的检测方式
        protected void Grid1_RowClick(object sender, FineUIPro.GridRowClickEventArgs e)
        {
            // SelectedRowID is passed on as a weldingId, so the weld grid's row id must be the
            // weld's WeldingId.
            if (!string.IsNullOrEmpty(this.Grid1.SelectedRowID))
            {
                BindGrid1(this.Grid1.SelectedRowID);
            }
        }
        #endregion

        #region 分页
        /// <summary>
        /// 分页索引变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 下拉选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new page size is set before rebinding so the paged slice uses it; for example,
            // 45 rows at size 20 give three pages.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving is allowed only when the user holds the submit button right for this menu id
            // in the login project.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CE2FC194-043F-4FED-BDC5-4E8BF028CB88", "提交"))
            {
                bool isUpdate = false;
                // Only cells edited since the last bind are returned, keyed by row index, each row
                // holding just its changed fields.
                Dictionary<int, Dictionary<string, object>> list = this.Grid1.GetModifiedDict();
                string[] numFields = { "MaxStaggerEdge", "MaxAngularity", "MaxUndercutDepth", "MaxUndercutLength", "MaxContinuousLength", "WeldLegHeigth" };
                decimal num;
                // Every edited row is checked before anything is written, so one bad value stops
                // the whole save with no rows stored. An empty or non-numeric cell fails TryParse;
                // "12.5" passes.
                foreach (int checkIndex in list.Keys)
                {
                    foreach (string field in numFields)
                    {
                        if (list[checkIndex].ContainsKey(field) && !decimal.TryParse(Convert.ToString(list[checkIndex][field]), out num))
                        {
                            ShowNotify("请输入有效的数字！", MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                foreach (int rowIndex in list.Keys)
                {
                    // The flag is reset for each row, because one row may need a new record while
                    // the next updates an existing one.
                    isUpdate = false;
                    // Row data keys are read by position: index 0 is the weld id and index 1 is
                    // the weld code.
                    string weldingId = this.Grid1.DataKeys[rowIndex][0].ToString();
                    string weldingCode = this.Grid1.DataKeys[rowIndex][1].ToString();
                    // At most one appearance record per weld is assumed; an existing one is
                    // updated in place.
                    Model.PV_WeldAppearanceRecord newWeld = Funs.DB.PV_WeldAppearanceRecord.FirstOrDefault(p => p.WeldingId == weldingId);
                    if (newWeld == null)
                    {
                        // isUpdate is true only when no record exists, and it then decides below
                        // that the new record is queued for insert.
                        isUpdate = true;
                        newWeld = new Model.PV_WeldAppearanceRecord();
                        newWeld.AppearanceId = Guid.NewGuid().ToString();
                        newWeld.WeldingId = weldingId;                        
                        newWeld.WeldingCode = weldingCode;
                        newWeld.CreateId = this.CurrUser.UserId;
                        newWeld.CreateTime = DateTime.Now;
                    }
                    // Fields missing from the edited set are left as they are, so a partial edit
                    // never clears other stored values.
                    if (list[rowIndex].ContainsKey("MaxStaggerEdge"))
                    {
                        // Numeric values were checked before the loop, so decimal.Parse does not
                        // throw here.
                        newWeld.MaxStaggerEdge = decimal.Parse(list[rowIndex]["MaxStaggerEdge"].ToString());
                    }
                    if (list[rowIndex].ContainsKey("MaxAngularity"))
                    {
                        newWeld.MaxAngularity = decimal.Parse(list[rowIndex]["MaxAngularity"].ToString());
                    }
                    if (list[rowIndex].ContainsKey("MaxUndercutDepth"))
                    {
                        newWeld.MaxUndercutDepth = decimal.Parse(list[rowIndex]["MaxUndercutDepth"].ToString());
                    }
                    if (list[rowIndex].ContainsKey("MaxUndercutLength"))
                    {
                        newWeld.MaxUndercutLength = decimal.Parse(list[rowIndex]["MaxUndercutLength"].ToString());
                    }
                    if (list[rowIndex].ContainsKey("MaxContinuousLength"))
                    {
                        newWeld.MaxContinuousLength = decimal.Parse(list[rowIndex]["MaxContinuousLength"].ToString());
                    }
                    if (list[rowIndex].ContainsKey("WeldLegHeigth"))
                    {
                        newWeld.WeldLegHeigth = decimal.Parse(list[rowIndex]["WeldLegHeigth"].ToString());
                    }
                    if (list[rowIndex].ContainsKey("InspectConclusion"))
                    {
                        newWeld.InspectConclusion = list[rowIndex]["InspectConclusion"].ToString();                        
                    }
                    if (list[rowIndex].ContainsKey("InspectTime"))
                    {
                        newWeld.InspectTime = DateTime.Parse(list[rowIndex]["InspectTime"].ToString());      
                    }

                    if (isUpdate)
                        Funs.DB.PV_WeldAppearanceRecord.InsertOnSubmit(newWeld);
                    // Changes are submitted once per row, so if a later row fails, the rows
                    // already submitted stay saved.
                    Funs.DB.SubmitChanges();
                }

                // Rebinding moves newly saved rows out of the not-entered view and clears the
                // grid's modified-cell state.
                this.BindGrid();
                ShowNotify("操作成功！");
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion    
    }
}
