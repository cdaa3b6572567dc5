/*
 * Dialog for picking welding joints into a weld daily report and assigning welders to them. On
 * first load it reads ProjectId, UnitId and DReportID from the pipe-separated strList parameter
 * and fills drpCellWelder and drpFloorWelder with the project's welders. BindGrid then lists the
 * project's joints that have a PV_ManagementMethod row and are either unassigned or already on
 * this report, leaving out those named in the jotIds parameter. btnAdd_Click stores each selected
 * joint together with the chosen welders in SelectInfo and removes it from the grid.
 * btnAccept_Click merges the jointList parameter's entries with SelectInfo and writes the result
 * back through the active window; state between postbacks is kept in the ViewState-backed
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldReportItemEdit : PageBase
    {
        /// <summary>
        /// 单位管理设置id
        /// </summary>
        public string UnitId
        {
            get
            {
                return (string)ViewState["UnitId"];
            }
            set
            {
                ViewState["UnitId"] = value;
            }
        }

        /// <summary>
        /// 装置管理设置id
        /// </summary>
        public string InstallationId
        {
            get
            {
                return (string)ViewState["InstallationId"];
            }
            set
            {
                ViewState["InstallationId"] = value;
            }
        }

        /// <summary>
        /// 要回显的接头
        /// </summary>
        public string Jot_ID
        {
            get
            {
                // Returns null until a value is stored, because the getter only casts the
                // ViewState entry.
                return (string)ViewState["Jot_ID"];
            }
            set
            {
                ViewState["Jot_ID"] = value;
            }
        }

        /// <summary>
        /// 已选择的焊口
        /// </summary>
        public List<string> SelectInfo 
        {
            get
            {
                // Each entry has the form jointId|cellWelderIds|floorWelderIds, with the welder
                // ids comma-separated, for example "J1|W1,W2|W3".
                return (List<string>)ViewState["SelectInfo"];
            }
            set
            {
                ViewState["SelectInfo"] = value;
            }
        }

        /// <summary>
        /// 已经选择的焊口
        /// </summary>
        public string JointIdList
        {
            get
            {
                // A list of the joint ids already added, each followed by "|", for example
                // "J1|J2|". btnAdd_Click checks it so a joint is not added twice.
                return (string)ViewState["JointIdList"];
            }
            set
            {
                ViewState["JointIdList"] = value;
            }
        }

        /// <summary>
        /// 焊日报ID
        /// </summary>
        public string DReportID
        {
            get
            {
                // Used by BindGrid so that joints already on this report stay listed beside the
                // unassigned ones.
                return (string)ViewState["DReportID"];
            }
            set
            {
                ViewState["DReportID"] = value;
            }
        }

        /// <summary>
        /// 项目Id
        /// </summary>
        public string ProjectId
        {
            get
            {
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }
        /// <summary>
        /// 已经选择的线路
        /// </summary>
        public List<string>  SelectedList
        {
            get
            {
                return (List<string>)ViewState["SelectedList"];
            }
            set
            {
                ViewState["SelectedList"] = value;
            }
        }
        #region Load
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are created only on the first request. btnAdd_Click calls SelectInfo.Add,
            // which needs the list to exist.
            if (!IsPostBack)
            {
                SelectedList = new List<string>();
                SelectInfo = new List<string>();
                var strList = Request.Params["strList"];
                // strList must split into exactly three parts, ProjectId|UnitId|DReportID; with
                // any other count, these properties stay null.
                List<string> strLists = BLL.Funs.GetStrListByStr(strList, '|');
                if (strLists.Count() == 3)
                {
                    this.ProjectId = strLists[0];
                    this.UnitId = strLists[1];
                    this.DReportID = strLists[2];
                    //焊工
                    string Welder = @"SELECT ProjectWelder.ProjectWelderId,ProjectWelder.WED_ID,Welder.WED_Code,Welder.WED_Name,ProjectWelder.IsSelected,ProjectWelder.SelectedMan,ProjectWelder.IsApprove,ProjectWelder.ApproveMan
                                                       FROM dbo.Project_Welder AS ProjectWelder
LEFT JOIN HJGL_BS_Welder AS Welder ON ProjectWelder.WED_ID = Welder.WED_ID
 WHERE ProjectWelder.ProjectId=@ProjectId ";
                    // Only the welders linked to this project through Project_Welder are offered.
                    SqlParameter[] spWelder = new SqlParameter[] { new SqlParameter("@ProjectId", this.ProjectId) };
                    DataTable tableWelder = BLL.SQLHelper.GetDataTableRunText(Welder, spWelder);

                    // Both welder lists are bound to the same table, so they offer the same
                    // welders with WED_ID as the value and WED_Name as the text.
                    this.drpCellWelder.DataTextField = "WED_Name";
                    this.drpCellWelder.DataValueField = "WED_ID";
                    this.drpCellWelder.DataSource = tableWelder;
                    this.drpCellWelder.DataBind();

                    this.drpFloorWelder.DataTextField = "WED_Name";
                    this.drpFloorWelder.DataValueField = "WED_ID";
                    this.drpFloorWelder.DataSource = tableWelder;
                    this.drpFloorWelder.DataBind();

                    this.BindGrid();
                }

                this.BindGrid();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // A joint is listed only if PV_ManagementMethod has a row for it, it belongs to the
            // project, and its DReportID is null or equals this report. Confirmation 0 or 1 is
            // turned into a display name, and any other value shows as empty text.
            string strSql = @"SELECT weld.WeldingId,weldReport.DReportID,weldReport.ProjectId,weldReport.Remark,weldReport.ReportDate,weldReport.TableDate,weldReport.Tabler,weldReport.UnitId,weldReport.WeldDailyReportNo,project.ProjectCode,weld.WeldingCode,weld.WmeId,WeldMethod.WME_Name,weld.Confirmation,(case Confirmation when 0 then '未确认' when 1 then '已确认' else '' end) as ConfirmationName FROM PV_WeldInformation AS weld LEFT JOIN PV_BO_WeldReportMain as weldReport on weldReport.DReportID=weld.DReportID LEFT JOIN HJGL_BS_WeldMethod AS weldMethod ON weldMethod.WME_ID = weld.WmeId LEFT JOIN Base_Project as project on project.ProjectId=weld.ProjectId WHERE (select COUNT(1) from PV_ManagementMethod as manage where manage.WeldingId=weld.WeldingId)>0 and weld.ProjectId=@ProjectId and (weld.DReportID IS NULL OR weld.DReportID=@DReportID)";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@DReportID", this.DReportID));
            listStr.Add(new SqlParameter("@ProjectId", this.ProjectId));
            // Rows come back ordered by WeldingCode.
            strSql += " ORDER BY weld.WeldingCode ";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            // jotIds lists joint ids separated by "|", for example "J1|J2". The rows with those
            // WeldingId values are removed before binding, so RecordCount counts only the
            // remaining rows.
            string jotIds = Request.Params["jotIds"];
            if (!string.IsNullOrEmpty(jotIds))
            {
                string[] areas = jotIds.Split('|');
                foreach (var item in areas)
                {
                    // Single quotes are doubled because the id sits inside a string literal of the
                    // DataTable.Select filter expression.
                    DataRow row = tb.Select("WeldingId='" + item.Replace("'", "''") + "'").FirstOrDefault();
                    if (row != null)
                    {
                        tb.Rows.Remove(row);
                    }
                }
            }
            Grid1.RecordCount = tb.Rows.Count;
            this.Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        protected void drpCellWelder_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing cell welders copies the same selection into the floor welder list.
            this.drpFloorWelder.SelectedValueArray = this.drpCellWelder.SelectedValueArray;
        }
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            // Proceeds only when neither list's SelectedValue is the string "null"; otherwise the
            // click does nothing.
            if (this.drpCellWelder.SelectedValue != "null" && this.drpFloorWelder.SelectedValue != "null")
            {
                var currInfo = string.Empty;
                // Builds "cellIds|floorIds": cell welders W1 and W2 with floor welder W3 give
                // "W1,W2|W3", and the same text is added to every selected joint.
                currInfo = string.Join(",", this.drpCellWelder.SelectedValueArray) + "|" + string.Join(",", this.drpFloorWelder.SelectedValueArray);
                var rows = Grid1.SelectedRowIDArray;//获取选中行
                for (var i = 0; i < rows.Count(); i++)
                {
                    var row = rows[i];
                    // A joint whose id already appears in JointIdList is skipped, so SelectInfo
                    // gets at most one entry for it.
                    if (string.IsNullOrEmpty(JointIdList) || !JointIdList.Contains(row))
                    {
                        JointIdList = JointIdList + row + "|";
                        SelectInfo.Add(row + "|" + currInfo);
                    }
                }
                // Removes the chosen rows from the grid so they are not offered again on this
                // page.
                Grid1.DeleteSelectedRows();    //删除选中行
                               
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAccept_Click(object sender, EventArgs e)
        {
            // Writing back also requires both welder lists to have a value other than the string
            // "null"; otherwise a warning is shown.
            if ( this.drpCellWelder.SelectedValue != "null" && this.drpFloorWelder.SelectedValue != "null")
            {
                var jotIds = string.Empty;
                // jointList carries entries separated by "^"; they are placed ahead of the entries
                // added on this page.
                var jointList = Request.Params["jointList"];
                if (!string.IsNullOrEmpty(jointList))
                {
                    var jointIds = new List<string>();
                    var jotInfo = SelectInfo;
                    var array = jointList.Split('^');
                    foreach (var item in array)
                    {
                        jointIds.Add(item);
                    }
                    // SelectInfo is rebuilt as the jointList entries followed by the earlier
                    // SelectInfo entries, so the write-back contains both.
                    SelectInfo = new List<string>();
                    if (jointIds.Count > 0)
                        SelectInfo.AddRange(jointIds);
                    SelectInfo.AddRange(jotInfo);
                }
                // Entries are joined with "#", for example "J1|W1|W3#J2|W2|W2", with no leading
                // separator.
                foreach (var item in SelectInfo)
                {
                    jotIds += string.IsNullOrEmpty(jotIds) ? item : "#" + item;
                }
                // Writes the joined string back through the active window, then hides the window
                // with a postback.
                PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(jotIds) + ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("请选择焊工！", MessageBoxIcon.Warning);
            }
        }
    }
}
