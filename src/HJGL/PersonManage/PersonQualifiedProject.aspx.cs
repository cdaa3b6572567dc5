/*
 * Shows the qualified projects of one welder, picked by the WED_ID query parameter, in Grid1,
 * together with that welder's name and code and sorted by limit date, latest first. Before it
 * acts, each handler asks CommonService whether the current user holds the named right ("增加", "修改"
 * or "删除") for one fixed menu identifier in their login project. Once that check passes, the page
 * opens the edit or view page in Window1, or deletes the selected rows. After a delete, and
 * whenever Window1 closes, the same query runs again and the grid is rebound, so it shows what the
 * popup or the delete changed.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using BLL;
using FineUIPro;

namespace FineUIPro.Web.HJGL.PersonManage
{
    public partial class PersonQualifiedProject : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // The grid is loaded and the new button is wired only on the first request; postbacks
            // depend on the rebinding in the delete and window-close handlers.
            if (!IsPostBack)
            {
                // The welder id from the query string is used both to filter the grid and,
                // URL-encoded, to build the new-record link.
                string wedId = Request.Params["WED_ID"];

                // With the add right, clicking the button opens the edit page for this welder in
                // Window1, and the trailing "return false;" stops the button from posting back;
                // without the right, the button is left unchanged here.
                if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "增加"))
                {
                    this.btnNew.OnClientClick = Window1.GetShowReference("PersonQualifiedProjectEdit.aspx?WED_ID=" + HttpUtility.UrlEncode(wedId)) + "return false;";
                }

                // The inner join drops any qualified project whose WED_ID has no matching welder
                // row, so such records never appear in the grid.
                var welderQualifiedProjectList = (from x in Funs.DB.HJGL_BS_WelderQualifiedProject
                                                  join y in Funs.DB.HJGL_BS_Welder on x.WED_ID equals y.WED_ID
                                                  where x.WED_ID == wedId
                                                  orderby x.LimitDate descending
                                                  select new
                                                  {
                                                      x.WelderQualifiedProjectId,
                                                      y.WED_Name,
                                                      y.WED_Code,
                                                      x.QualifiedProjectCode,
                                                      x.LimitDate,
                                                  }).ToList();

                this.Grid1.DataSource = welderQualifiedProjectList;
                Grid1.DataBind();
            }
        }
        #endregion

        #region 双击行事件
        /// <summary>
        /// 双击行事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            // Double-click checks the modify right itself so it can show a notice when the right
            // is missing; on success it calls the edit handler with null arguments, and that
            // handler checks the same right again.
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "修改"))
            {
                this.btnMenuEdit_Click(null, null);
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 右键菜单
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "修改"))
            {
                // The guard counts the selected rows, but only SelectedRowID, the single current
                // row, is opened below.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                    return;
                }
                string id = Grid1.SelectedRowID;
                Model.HJGL_BS_WelderQualifiedProject welderQualifiedProject = HJGL_WelderQualifiedProjectService.GetWelderQualifiedProjectById(id);
                // If the record can no longer be found, for example because it was deleted
                // meanwhile, nothing opens and no message is shown.
                if (welderQualifiedProject != null)
                {
                    // When the edit menu button is hidden, the read-only view page opens instead
                    // of the edit page, so the visibility of the menu button decides the mode.
                    if (this.btnMenuEdit.Hidden)
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PersonQualifiedProjectView.aspx?welderQualifiedProjectId={0}", id, "查看 - ")));
                    }
                    else
                    {
                        PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PersonQualifiedProjectEdit.aspx?welderQualifiedProjectId={0}", id, "编辑 - ")));
                    }
                }
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "1908E4C9-4A63-4A6C-6666-DA4910C2A8C7", "删除"))
            {
                // Unlike edit, delete with nothing selected returns silently, without an alert.
                if (Grid1.SelectedRowIndexArray.Length == 0)
                {
                    return;
                }

                int[] rowIndex = Grid1.SelectedRowIndexArray;
                string id;
                // Each selected row is deleted by its first data key, and one log entry is written
                // per row, so deleting three rows writes three identical log entries.
                foreach (int i in rowIndex)
                {
                    id = Grid1.DataKeys[i][0].ToString();
                    BLL.HJGL_WelderQualifiedProjectService.DeleteWelderQualifiedProjectByWelderQualifiedProjectId(id);
                    BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊工合格项目信息");
                }

                // WED_ID is read from the request again because the local variable from Page_Load
                // is not kept across postbacks; the query must stay the same as in Page_Load so
                // the grid keeps the same rows and order.
                var welderQualifiedProjectList = (from x in Funs.DB.HJGL_BS_WelderQualifiedProject
                                                  join y in Funs.DB.HJGL_BS_Welder on x.WED_ID equals y.WED_ID
                                                  where x.WED_ID == Request.Params["WED_ID"]
                                                  orderby x.LimitDate descending
                                                  select new
                                                  {
                                                      x.WelderQualifiedProjectId,
                                                      y.WED_Name,
                                                      y.WED_Code,
                                                      x.QualifiedProjectCode,
                                                      x.LimitDate,
                                                  }).ToList();
                this.Grid1.DataSource = welderQualifiedProjectList;
                Grid1.DataBind();
                ShowNotify("删除数据成功!（表格数据已重新绑定）");
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion
        #region 关闭弹出窗


        /// <summary>
        /// 关闭弹出窗体后刷新页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {

            // This runs on every close of Window1, whether or not the popup saved anything, so the
            // grid is always requeried.
            var welderQualifiedProjectList = (from x in Funs.DB.HJGL_BS_WelderQualifiedProject
                                              join y in Funs.DB.HJGL_BS_Welder on x.WED_ID equals y.WED_ID
                                              where x.WED_ID == Request.Params["WED_ID"]
                                              orderby x.LimitDate descending
                                              select new
                                              {
                                                  x.WelderQualifiedProjectId,
                                                  y.WED_Name,
                                                  y.WED_Code,
                                                  x.QualifiedProjectCode,
                                                  x.LimitDate,
                                              }).ToList();
            this.Grid1.DataSource = welderQualifiedProjectList;
            Grid1.DataBind();
        }
        #endregion
    }
}
