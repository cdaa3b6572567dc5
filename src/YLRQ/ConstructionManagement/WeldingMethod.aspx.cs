/*
 * Backs a page where welds of a chosen project are given a welding method and a set of inspection
 * methods. The project picker drives BindGrid, which lists the project's welds in Grid1, filtered
 * by whether they already have PV_ManagementMethod links. Clicking a weld fills Grid3 with its
 * linked methods, while Grid2 lists every PV_TestMethod. Saving writes edited rows back, putting
 * the method id on the weld and rebuilding its inspection links, and refuses confirmed welds. The
 * inspection picker handler keeps at most one chosen method per inspection code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using Model;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldingMethod : PageBase
    {
        #region 加载数据
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Projects are bound first because BindGrid reads drpProject.Value, which
                // BridProjectGrid sets to the user's login project.
                this.BridProjectGrid();
                this.BindGrid();
                this.BindGrid1();
            }
        }


        /// <summary>
        /// 绑定项目
        /// </summary>
        public void BridProjectGrid()
        {
            this.GridProject.DataSource = Base_ProjectService.GetYlrqProjectListByUserId(this.CurrUser.UserId,"2");
            this.GridProject.DataBind();
            // If the login project is empty, BindGrid shows an empty grid until a project is
            // picked.
            drpProject.Value = this.CurrUser.LoginProjectId;
        }

        public void BindGrid()
        {
            if (string.IsNullOrEmpty(drpProject.Value))
            {
                this.Grid1.DataSource = null;
                this.Grid1.DataBind();
            }
            else
            {
                // The STUFF(... for xml path('')) subqueries join each weld's linked codes and ids
                // with commas and strip the leading comma. For example, links RT and UT give
                // ",RT,UT", which becomes "RT,UT". NDT_Ids feeds the editable inspection cell.
                string strSql = @"select a.WeldingId,a.WeldingCode,a.ProjectId,a.Negative,a.RepairMark,b.WME_ID,a.Confirmation
                ,STUFF((SELECT ','+cl.NdtCode FROM PV_ManagementMethod as cl where cl.WeldingId=a.WeldingId for xml path('')),1,1,'') as NDT_Codes
                ,STUFF((SELECT ','+cl.NdtId FROM PV_ManagementMethod as cl where cl.WeldingId=a.WeldingId for xml path('')),1,1,'') as NDT_Ids
                ,c.HeatTreatmentType,a.SortField,a.CreateTime 
                 from PV_WeldInformation as a left join HJGL_BS_WeldMethod as b on a.WmeId=b.WME_ID
                left join PV_WeldInformation as c on c.WeldingId=a.WeldingId where 1=1 and a.ProjectId=@ProjectId ";
                // The value "1" lists welds with no inspection links yet; any other value lists
                // welds that already have at least one.
                if (rblIsEnter.SelectedValue == "1")
                {
                    strSql += @" and (select COUNT(1) from PV_ManagementMethod as manage where manage.WeldingId=a.WeldingId)=0 order by a.SortField asc";
                }
                else
                {
                    strSql += @" and (select COUNT(1) from PV_ManagementMethod as manage where manage.WeldingId=a.WeldingId)>0 order by a.SortField asc";
                }
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@ProjectId", drpProject.Value));

                SqlParameter[] parameter = listStr.ToArray();
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

                // RecordCount holds the full row count so the pager is right, while
                // GetPagedDataTable cuts out only the current page.
                Grid1.RecordCount = tb.Rows.Count;
                DataTable table = GetPagedDataTable(Grid1, tb);
                Grid1.DataSource = table;
                Grid1.DataBind();

                // The welding-method dropdown inside the WME_ID column is refilled with every
                // HJGL_BS_WeldMethod row on each bind.
                DropDownList ddlCode= ((RenderField)Grid1.FindColumn("WME_ID")).FindControl("ddlWMECode") as DropDownList;
                ddlCode.DataTextField = "WME_Code";
                ddlCode.DataValueField = "WME_ID";
                ddlCode.DataSource = BLL.Funs.DB.HJGL_BS_WeldMethod;
                ddlCode.DataBind();
            }
        }
        #endregion



        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            this.BindGrid();
        }

        protected void rblIsEnter_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            var check = Grid1.FindColumn("Confirmation") as CheckBoxField;

            var methodCol = (RenderField)Grid1.FindColumn("WME_ID");
            var ndtCol = (RenderField)Grid1.FindColumn("NDT_Ids");
            // Confirmed welds get the uneditable style on the method and inspection cells, which
            // matches btnSave_Click refusing to change them.
            if (check.GetCheckedState(e.RowIndex))
            {
                e.CellCssClasses[methodCol.ColumnIndex] = "f-grid-cell-uneditable";
                e.CellCssClasses[ndtCol.ColumnIndex] = "f-grid-cell-uneditable";
            }
        }

        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                BindGrid2(Grid1.SelectedRowID);
            }
        }


        #region 绑定无损委托表
        public void BindGrid1()
        {
            // Every test method is loaded with no project filter, and the grid shows one page of
            // it.
            var listItem = BLL.Funs.DB.PV_TestMethod;
            Grid2.RecordCount = listItem.Count();
            DataTable table = GetPagedDataTable(Grid2, listItem);
            Grid2.DataSource = table;
            Grid2.DataBind();
        }

        /// <summary>
        /// 根据委托无损构件绑定无损记录
        /// </summary>
        /// <param name="weldingId"></param>
        public void BindGrid2(string weldingId)
        {
            Grid3.RecordCount = 0;
            Grid3.DataSource = null;
            Grid3.DataBind();
            // This query is deferred and is folded into the Contains filter below rather than
            // loaded as a list.
            var ndtIds = BLL.Funs.DB.PV_ManagementMethod.Where(p => p.WeldingId == weldingId).Select(p => p.NdtId);
            // When the weld has no methods, Grid3 stays empty as cleared above.
            if (ndtIds.Count() > 0)
            {
                var items = BLL.Funs.DB.PV_TestMethod.Where(p => ndtIds.Contains(p.Ndt_Id));
                if (items.Count() > 0)
                {
                    Grid3.RecordCount = items.Count();
                    DataTable table = GetPagedDataTable(Grid3, items);
                    Grid3.DataSource = table;
                    Grid3.DataBind();
                }
            }
        }

        #endregion
        protected string ConvertProessTypes(object ProessTypes)
        {
            string item = string.Empty;
            if (ProessTypes != null)
            {
                // A null value yields an empty string; anything else is turned into text by the
                // joint-info service.
                item = BLL.HJGL_PW_JointInfoService.ConvertProessTypes(ProessTypes.ToString());
            }
            return item;
        }


        /// <summary>
        /// 项目下拉选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }

        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page size must be set before rebinding so GetPagedDataTable cuts pages of the
            // new size.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving needs the "提交" button permission for the current user and login project;
            // otherwise only a warning is shown.
            if (BLL.CommonService.GetAllButtonPowerList(CurrUser.LoginProjectId, CurrUser.UserId, "F7528189-C8BB-4B00-A5B0-CF6B26B39D2F", "提交"))
            {
                // Only edited rows are visited. Keys are row indexes on the current page, and
                // DataKeys[rowIndex][0] gives the weld id.
                var rows = Grid1.GetModifiedDict();
                foreach (int rowIndex in rows.Keys)
                {


                    List<PV_ManagementMethod> modelList = new List<PV_ManagementMethod>();
                    var weldingId = Grid1.DataKeys[rowIndex][0].ToString();
                    Model.PV_WeldInformation weldModel = BLL.Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == weldingId);
                    var testMethods = BLL.Funs.DB.PV_TestMethod;
                    if (weldModel != null)
                    {
                        if (weldModel.Confirmation == 1)
                        {
                            BindGrid();
                            ShowNotify("焊缝" + weldModel.WeldingCode + "已确认委托，无法修改！");
                            // The return stops the whole loop. Rows handled earlier are already
                            // committed, and later rows are not saved.
                            return;
                        }
                        else
                        {
                            if (rows[rowIndex].ContainsKey("NDT_Ids"))
                            {

                                // When the inspection cell was edited, every existing method link
                                // for the weld is deleted and committed first, then rebuilt from
                                // the submitted ids below. Empty ids are skipped, so an empty cell
                                // leaves the weld with no links.
                                var list = BLL.Funs.DB.PV_ManagementMethod.Where(p => p.WeldingId == weldModel.WeldingId).ToList();
                                BLL.Funs.DB.PV_ManagementMethod.DeleteAllOnSubmit(list);
                                BLL.Funs.DB.SubmitChanges();
                                // Ids are split on commas with empty entries dropped, so "a,,b"
                                // gives two links and an empty cell gives none.
                                var ndtIds = rows[rowIndex]["NDT_Ids"].ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                for (var i = 0; i < ndtIds.Length; i++)
                                {
                                    var itemId = ndtIds[i];
                                    var testMethod = testMethods.FirstOrDefault(p => p.Ndt_Id == itemId);
                                    modelList.Add(new PV_ManagementMethod
                                    {
                                        MethodId = Guid.NewGuid().ToString(),
                                        NdtId = itemId,
                                        NdtCode = testMethod == null ? string.Empty : testMethod.Ndt_NdtCode,
                                        WeldingId = weldModel.WeldingId,
                                        CreateId = this.CurrUser.UserId,
                                        CreateTime = DateTime.Now
                                    });
                                }


                            }
                            if (rows[rowIndex].ContainsKey("WME_ID"))
                            {
                                // weldModel is tracked by the data context, so the SubmitChanges
                                // below also saves this method change. This holds even when
                                // modelList is empty because only the method was edited.
                                weldModel.WmeId = rows[rowIndex]["WME_ID"].ToString();
                            }


                            BLL.Funs.DB.PV_ManagementMethod.InsertAllOnSubmit(modelList);
                            BLL.Funs.DB.SubmitChanges();
                        }
                    }
                }

                BindGrid();
                ShowNotify("操作成功！");
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        protected void ddlNDTCodes_TextChanged(object sender, EventArgs e)
        {
            var ndtIds = ddlNDTCodes.Values;
            if (ndtIds.Length > 0)
            {
                // The last value in the picker is taken as the newly added choice, and it wins any
                // clash of codes.
                var nowId = ndtIds.Last();
                var testMethods = BLL.Funs.DB.PV_TestMethod.Where(p => ndtIds.Contains(p.Ndt_Id)).ToList();
                if (testMethods.Count() > 0)
                {
                    var nowNdt = testMethods.FirstOrDefault(p => p.Ndt_Id == nowId);

                    // When another selected method shares the newest one's code, the others with
                    // that code are dropped. For example, selecting A(RT), B(UT), then C(RT) gives
                    // nowId C, RT appears twice, A is removed, and [B, C] remains.
                    if (testMethods.Where(p => p.Ndt_NdtCode == nowNdt.Ndt_NdtCode).Count() > 1)
                    {
                        var xtNdtIds = testMethods.Where(p => p.Ndt_NdtCode == nowNdt.Ndt_NdtCode && p.Ndt_Id != nowId).Select(p => p.Ndt_Id);
                        testMethods.RemoveAll(p => xtNdtIds.Contains(p.Ndt_Id));
                        // The rewritten values follow the order of the loaded list. Any selected
                        // id with no PV_TestMethod row also drops out.
                        ddlNDTCodes.Values = testMethods.ConvertAll(p => p.Ndt_Id).ToArray();
                    }
                }
            }
        }
    }
}
