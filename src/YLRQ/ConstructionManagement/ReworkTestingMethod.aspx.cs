/*
 * Assigns required test methods and a welding method to the rework repair records of the selected
 * project. Grid1 lists the records, and rblIsEnter switches it between records with no assigned
 * methods and records with some. Grid2 lists every test method, and clicking a Grid1 row shows
 * that record's methods in Grid3. btnSave_Click replaces a record's PV_ReworkManagementMethod rows
 * when its NDT_Ids cell changed, updates WmeId, and refuses confirmed records.
 * ddlNDTCodes_TextChanged keeps only one selected method per test code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class ReworkTestingMethod : PageBase
    {
        #region 加载页面

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //项目列表
                this.BridProjectGrid();
                //绑定表格
                BindGrid();
                // Grid2 does not depend on the project, so it is bound here with every test
                // method.
                BindGrid1();
            }
        }
        #endregion
        public void BridProjectGrid()
        {
            GridProject.DataSource = Base_ProjectService.GetYlrqProjectListByUserId(CurrUser.UserId, "2");
            GridProject.DataBind();
            // Defaults the selected project to the user's login project, which BindGrid uses as
            // @ProjectId.
            drpProject.Value = CurrUser.LoginProjectId;
        }

        #region 绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        public void BindGrid()
        {
            // With no project selected, the grid is emptied and no query runs.
            if (string.IsNullOrEmpty(drpProject.Value))
            {
                Grid1.DataSource = null;
                Grid1.DataBind();

                return;
            }
            // NDT_Codes and NDT_Ids are comma-joined lists of the record's method codes and ids,
            // built with STUFF and FOR XML PATH. For example, a record with two methods whose ids
            // are X and Y gets an NDT_Ids of "X,Y". btnSave_Click later splits the edited NDT_Ids
            // on commas.
            string strSql = @"select a.RepairItemRecordId,a.QualityRatingId,a.WeldingId,c.WeldingCode,a.FilmNum,a.ProjectId,a.RepairMark,b.WME_ID,a.Confirmation,STUFF((SELECT ','+cl.NdtCode FROM PV_ReworkManagementMethod as cl where cl.RepairItemRecordId=a.RepairItemRecordId for xml path('')),1,1,'') as NDT_Codes,STUFF((SELECT ','+cl.NdtId FROM PV_ReworkManagementMethod as cl where cl.RepairItemRecordId=a.RepairItemRecordId for xml path('')),1,1,'') as NDT_Ids,a.ConfirmDate from PV_CH_RepairItemRecord as a left join HJGL_BS_WeldMethod as b on a.WmeId=b.WME_ID
                            left join PV_WeldInformation as c on c.WeldingId=a.WeldingId where 1=1 and a.ProjectId=@ProjectId ";
            // The value "1" lists records with no assigned methods yet. Any other value lists
            // records with at least one method.
            if (rblIsEnter.SelectedValue == "1")
            {
                strSql += " and (select COUNT(1) from PV_ReworkManagementMethod as manage where manage.RepairItemRecordId=a.RepairItemRecordId)=0";
            }
            else
            {
                strSql += " and (select COUNT(1) from PV_ReworkManagementMethod as manage where manage.RepairItemRecordId=a.RepairItemRecordId)>0";
            }

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", drpProject.Value));

            SqlParameter[] parameters = listStr.ToArray();

            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameters);
            // The record count comes from the whole result, before GetPagedDataTable slices out
            // the current page.
            Grid1.RecordCount = table.Rows.Count;
            DataTable newtb = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = newtb;
            Grid1.DataBind();

            // The welding-method editor offers every row of HJGL_BS_WeldMethod, showing WME_Code
            // and storing WME_ID.
            DropDownList ddlWMECode = Grid1.FindColumn("WME_ID").FindControl("ddlWMECode") as DropDownList;
            ddlWMECode.DataTextField = "WME_Code";
            ddlWMECode.DataValueField = "WME_ID";
            ddlWMECode.DataSource = Funs.DB.HJGL_BS_WeldMethod;
            ddlWMECode.DataBind();
        }

        public void BindGrid1()
        {
            var table = Funs.DB.PV_TestMethod;
            Grid2.RecordCount = table.Count();
            DataTable newtb = GetPagedDataTable(Grid2, table);
            Grid2.DataSource = newtb;
            Grid2.DataBind();
        }

        public void BindGrid2(string weldingId)
        {
            // Grid3 is cleared first, so a record with no methods does not keep showing the
            // previous record's list.
            Grid3.RecordCount = 0;
            Grid3.DataSource = null;
            Grid3.DataBind();
            // The argument is matched against RepairItemRecordId; Grid1_RowClick passes the
            // selected row id. Both queries are deferred, so each Count call executes them against
            // the database.
            var ndtIds = from x in Funs.DB.PV_ReworkManagementMethod
                         where x.RepairItemRecordId == weldingId
                         select x.NdtId;
            if (ndtIds.Count() > 0)
            {
                var table = from x in Funs.DB.PV_TestMethod where ndtIds.Contains(x.Ndt_Id) select x;
                // When nothing matches, Grid3 stays empty as cleared above.
                if (table.Count() > 0)
                {

                    Grid3.RecordCount = table.Count();
                    DataTable newtb = GetPagedDataTable(Grid3, table);
                    Grid3.DataSource = newtb;
                    Grid3.DataBind();
                }
            }
        }
        #endregion

        protected void drpProject_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            BindGrid();
        }

        protected void rblIsEnter_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        protected void Grid1_RowDataBound(object sender, GridRowEventArgs e)
        {
            CheckBoxField cb = Grid1.FindColumn("Confirmation") as CheckBoxField;
            RenderField fieldWME_ID = Grid1.FindColumn("WME_ID") as RenderField;
            RenderField fieldNDT_Ids = Grid1.FindColumn("NDT_Ids") as RenderField;

            // Rows whose Confirmation box is checked get their WME_ID and NDT_Ids cells styled as
            // uneditable. btnSave_Click also rejects saves for confirmed records.
            if (cb.GetCheckedState(e.RowIndex))
            {
                e.CellCssClasses[fieldWME_ID.ColumnIndex] = "f-grid-cell-uneditable";
                e.CellCssClasses[fieldNDT_Ids.ColumnIndex] = "f-grid-cell-uneditable";
            }
        }

        protected void Grid1_RowClick(object sender, GridRowClickEventArgs e)
        {
            // This runs only when a row is selected. The selected row id is handed to BindGrid2.
            if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
            {
                BindGrid2(Grid1.SelectedRowID);
            }
        }
        #region 分页、排序
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            BindGrid();
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The new size is set on Grid1 before rebinding, so GetPagedDataTable receives it.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving requires the "提交" right for this page's menu id. Otherwise only a warning is
            // shown.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "46001D2A-B27E-45C8-8D0A-010CB5F22C72", "提交"))
            {
                // Only changed rows are returned, keyed by row index and holding the changed
                // columns' values. The index selects the record id from Grid1.DataKeys.
                Dictionary<int, Dictionary<string, object>> modified = Grid1.GetModifiedDict();
                foreach (var item in modified.Keys)
                {
                    List<Model.PV_ReworkManagementMethod> rework = new List<Model.PV_ReworkManagementMethod>();

                    string repairItemRecordId = Grid1.DataKeys[item][0].ToString();
                    var repairItemModel = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(p => p.RepairItemRecordId == repairItemRecordId);
                    if (repairItemModel == null)
                    {
                        continue;
                    }

                    // A confirmed record stops the whole save: the grid is rebound and a message
                    // names its film number. Rows handled earlier in the loop were already
                    // committed and stay saved, while later rows are not saved.
                    if (repairItemModel.Confirmation == 1)
                    {
                        BindGrid();

                        ShowNotify("返修底片" + repairItemModel.FilmNum + "已确认委托，无法修改！");
                        return;
                    }

                    // The test-method table is queried once for each submitted id, to copy that
                    // method's code.
                    var ndtIds = Funs.DB.PV_TestMethod;

                    //通过RepairItemRecordId删除对应的所需检测方法信息
                    List<Model.PV_ReworkManagementMethod> oldRepairInfo = (from x in Funs.DB.PV_ReworkManagementMethod where x.RepairItemRecordId == repairItemModel.RepairItemRecordId select x).ToList();
                    // When the row edited NDT_Ids, existing methods are deleted and committed
                    // before the new list is built.
                    if (modified[item].ContainsKey("NDT_Ids"))
                    {
                        Funs.DB.PV_ReworkManagementMethod.DeleteAllOnSubmit(oldRepairInfo);
                        Funs.DB.SubmitChanges();
                    }

                    //所需检测方法
                    if (modified[item].ContainsKey("NDT_Ids"))
                    {
                        int countNdt = 0;
                        // Empty ids are skipped, so an empty cell leaves the record with no methods.
                        string[] ndtIdsArr = modified[item]["NDT_Ids"].ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        // Each id becomes a new method row with a fresh guid, so "X,Y" builds two
                        // rows. An id with no matching test method is still saved, with an empty
                        // NdtCode.
                        for (int i = 0; i < ndtIdsArr.Length; i++)
                        {
                            string xdtId = ndtIdsArr[i];
                            var ndtModel = ndtIds.FirstOrDefault(p => p.Ndt_Id == xdtId);
                            Model.PV_ReworkManagementMethod rework1 = new Model.PV_ReworkManagementMethod
                            {
                                ReworkId = Guid.NewGuid().ToString(),
                                NdtId = xdtId,
                                NdtCode = ndtModel == null ? string.Empty : ndtModel.Ndt_NdtCode,
                                WeldingId = repairItemModel.WeldingId,
                                RepairItemRecordId = repairItemModel.RepairItemRecordId,
                                CreateId = this.CurrUser.UserId,
                                CreateTime = DateTime.Now
                            };


                            rework.Add(rework1);
                            countNdt++;
                        }
                    }
                    if (modified[item].ContainsKey("WME_ID"))
                    {
                        // WmeId is set only when the welding-method cell changed. The
                        // SubmitChanges below persists it together with the inserted methods.
                        repairItemModel.WmeId = modified[item]["WME_ID"].ToString();
                    }

                    // When NDT_Ids did not change, rework is empty and the insert adds nothing, so
                    // the existing methods stay in place.
                    Funs.DB.PV_ReworkManagementMethod.InsertAllOnSubmit(rework);
                    Funs.DB.SubmitChanges();
                }

                // Rebinding refreshes NDT_Codes and NDT_Ids and may move the record to the other
                // rblIsEnter view.
                BindGrid();
                ShowNotify("操作成功！");
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        protected void ddlNDTCodes_TextChanged(object sender, EventArgs e)
        {
            // The last value in the selection is treated as the newest pick.
            string[] ndtIds = ddlNDTCodes.Values;
            if (ndtIds.Length > 0)
            {
                string nowId = ndtIds.Last();
                List<Model.PV_TestMethod> ndts = (from x in Funs.DB.PV_TestMethod
                                                  where ndtIds.Contains(x.Ndt_Id)
                                                  select x).ToList();
                if (ndts.Count() > 0)
                {
                    var nowNdt = ndts.FirstOrDefault(p => p.Ndt_Id == nowId);
                    // If another selected method shares the newest pick's Ndt_NdtCode, the others
                    // with that code are dropped and the newest one is kept. For example, X (code
                    // A), Y (code B) and Z (code A) selected with Z last leaves Y and Z.
                    if (ndts.Count(p => p.Ndt_NdtCode == nowNdt.Ndt_NdtCode) > 1)
                    {
                        IEnumerable<string> xtNdtIds = from x in ndts
                                                       where x.Ndt_NdtCode == nowNdt.Ndt_NdtCode && x.Ndt_Id != nowId
                                                       select x.Ndt_Id;

                        ndts.RemoveAll(x => xtNdtIds.Contains(x.Ndt_Id));

                        // The remaining ids are written back in the order the query returned them,
                        // which need not match the selection order.
                        ddlNDTCodes.Values = ndts.ConvertAll(p => p.Ndt_Id).ToArray();
                    }
                }
            }
        }
    }
}
