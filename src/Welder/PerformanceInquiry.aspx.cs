/*
 * Reports welder performance from the stored procedure HJGL_sp_rpt_welderPerformance, filtered by
 * project (several may be chosen), installation, unit, welder and a date range. The first request
 * fills all four filter lists and binds the grid; later filter changes, text changes, sorting and
 * paging all rebind. DropDownList_SelectedIndexChanged keeps the lists consistent: it drops the
 * placeholder from a multi-project choice and, when the project list itself changed, refills the
 * installation list for a single project and narrows the unit list to units with ISO records in
 * the chosen projects. Each filter reaches the procedure as a parameter that is null when its list
 * shows the placeholder value "null".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using BLL;

namespace FineUIPro.Web.Welder
{
    public partial class PerformanceInquiry : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Before any project is chosen, the unit list holds every unit that has ISO
                // records, joined to Base_Unit for names.
                var BSU_IDs = from x in Funs.DB.HJGL_PW_IsoInfo select x.BSU_ID;

                var units = from x in BSU_IDs.Distinct()
                            join y in Funs.DB.Base_Unit
                            on x equals y.UnitId
                            select new { y.UnitId, y.UnitName };
                this.drpUnitS.DataTextField = "UnitName";
                this.drpUnitS.DataValueField = "UnitId";
                this.drpUnitS.DataSource = units;
                this.drpUnitS.DataBind();
                Funs.FineUIPleaseSelect(this.drpUnitS);


                drpWED_IDS.DataTextField = "WED_Name";
                drpWED_IDS.DataValueField = "WED_ID";
                // Welders are listed by name, with WED_ID as the value passed to the procedure.
                drpWED_IDS.DataSource = Funs.DB.HJGL_BS_Welder.OrderBy(x => x.WED_Name).ToList();
                drpWED_IDS.DataBind();
                Funs.FineUIPleaseSelect(this.drpWED_IDS);

                this.drpProjectIdS.DataTextField = "Text";
                this.drpProjectIdS.DataValueField = "Value";
                // The projects offered depend on the current user and login project.
                this.drpProjectIdS.DataSource = BLL.ProjectService.GetProjectListByHealthSafetyUser(this.CurrUser.UserId,this.CurrUser.LoginProjectId);
                this.drpProjectIdS.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpProjectIdS);


                this.drpInstallation.DataTextField = "Text";
                this.drpInstallation.DataValueField = "Value";
                // The installation list is loaded for whatever the project list holds right after
                // binding; it is refilled later when exactly one project is chosen.
                this.drpInstallation.DataSource = BLL.Project_InstallationService.GetInstallationList(this.drpProjectIdS.SelectedValue);
                this.drpInstallation.DataBind();
                Funs.FineUIPleaseSelect(this.drpInstallation);
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }

        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            List<SqlParameter> listStr = new List<SqlParameter>();
            // A value of "null" is the placeholder and means no filter on that list.
            if (this.drpUnitS.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@unitcode", this.drpUnitS.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@unitcode", null));
            }
            // @steel is sent as null on every call; no control on this page sets it.
            listStr.Add(new SqlParameter("@steel", null));
            if (this.drpWED_IDS.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@WED_ID", this.drpWED_IDS.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@WED_ID", null));
            }
            if (!string.IsNullOrEmpty(this.txtStartDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@date1", this.txtStartDate.Text.Trim()));
            }
            else
            {
                listStr.Add(new SqlParameter("@date1", null));
            }
            if (!string.IsNullOrEmpty(this.txtEndDate.Text.Trim()))
            {
                listStr.Add(new SqlParameter("@date2", this.txtEndDate.Text.Trim()));
            }
            else
            {
                listStr.Add(new SqlParameter("@date2", null));
            }
            if (this.drpProjectIdS.SelectedValue != "null")
            {
                string projectCode = string.Empty;
                // Every selected project id is followed by a comma, so P1 and P2 give "P1,P2,";
                // the test above looks only at SelectedValue.
                foreach (var item in drpProjectIdS.SelectedValueArray)
                {
                    projectCode += item + ",";
                }
                listStr.Add(new SqlParameter("@projectId", projectCode));
            }
            else
            {
                listStr.Add(new SqlParameter("@projectId", null));
            }
            if (this.drpInstallation.SelectedValue != "null")
            {
                listStr.Add(new SqlParameter("@installationId", this.drpInstallation.SelectedValue));
            }
            else
            {
                listStr.Add(new SqlParameter("@installationId", null));
            }
            SqlParameter[] parameter = listStr.ToArray();
            // RecordCount is the procedure's row count before the grid's column filters are
            // applied.
            DataTable tb = SQLHelper.GetDataTableRunProc("HJGL_sp_rpt_welderPerformance", parameter);
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable newtb = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = newtb;
            Grid1.DataBind();
        }
        #endregion

        #region 分页排序
        /// <summary>
        /// 页索引改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // PageIndex is stored before rebinding because BindGrid builds the page from Grid1's
            // properties.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        /// <summary>
        /// 分页选择下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            // Both sort properties are set before BindGrid so the page is built in the new order.
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        /// <summary>
        /// 页面的编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 页面的编辑事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty project selection is reset to the placeholder in the else branch below.
            if (drpProjectIdS.SelectedValueArray.Length > 0)
            {
                string[] projectValue = drpProjectIdS.SelectedValueArray;
                List<string> projectIds = new List<string>();
                // The placeholder is removed from a mixed choice, so ["null","P1"] becomes ["P1"];
                // if only the placeholder was chosen the array ends up empty and the lists below
                // are left alone.
                foreach (var item in projectValue)
                {
                    if (item != "null")
                    {
                        projectIds.Add(item);
                    }
                }
                drpProjectIdS.SelectedValueArray = projectIds.ToArray();
                // The installation and unit lists follow the project list (a change of another list keeps their choice).
                if (sender == this.drpProjectIdS && drpProjectIdS.SelectedValueArray.Length > 0 && drpProjectIdS.SelectedValueArray[0] != "null" && drpProjectIdS.SelectedValue != null)
                {
                    // The installation list is rebuilt only when exactly one project remains; with
                    // several projects it keeps its previous items.
                    if (drpProjectIdS.SelectedValueArray.Length == 1)
                    {
                        if (BLL.Project_InstallationService.GetInstallationList(drpProjectIdS.SelectedValueArray[0]) != null)
                        {
                            // Items are cleared first so the installations of the previous project
                            // do not stay in the list after rebinding.
                            this.drpInstallation.Items.Clear();
                            this.drpInstallation.DataTextField = "Text";
                            this.drpInstallation.DataValueField = "Value";
                            this.drpInstallation.DataSource = BLL.Project_InstallationService.GetInstallationList(drpProjectIdS.SelectedValueArray[0]);
                            this.drpInstallation.DataBind();
                            Funs.FineUIPleaseSelect(this.drpInstallation);
                        }
                    }
                    List<string> projectId = new List<string>();
                    foreach (var item in drpProjectIdS.SelectedValueArray)
                    {
                        projectId.Add(item);
                    }
                    // Only units with ISO records in one of the chosen projects are offered; the
                    // id list is sent to the database through Contains.
                    var BSU_IDs = from x in Funs.DB.HJGL_PW_IsoInfo where projectId.Contains(x.ProjectId)  select x.BSU_ID;

                    var units = from x in BSU_IDs.Distinct()
                                join y in Funs.DB.Base_Unit
                                on x equals y.UnitId
                                select new { y.UnitId, y.UnitName };
                    this.drpUnitS.DataTextField = "UnitName";
                    this.drpUnitS.DataValueField = "UnitId";
                    this.drpUnitS.DataSource = units;
                    this.drpUnitS.DataBind();
                    Funs.FineUIPleaseSelect(this.drpUnitS);
                }
            }
            else
            {
                // With nothing selected the placeholder is reselected, so BindGrid sends
                // @projectId as null.
                drpProjectIdS.SelectedValue = "null";
            }
            // The grid is rebound after every list change, whichever list raised the event.
            this.BindGrid();
        }
        #endregion

        #endregion
    }
}
