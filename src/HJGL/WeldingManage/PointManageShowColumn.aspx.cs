/*
 * Lets the current user choose which of five testing-status columns to show, stored as one
 * comma-separated record of show type "P" per user. On first load, the saved values tick the
 * matching boxes, and the first box is ticked when no record exists. Saving writes the ticked
 * values back or deletes the record, then closes the window.
 */
using BLL;
using System;
using System.Linq;
using System.Collections.Generic;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class PointManageShowColumn : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The values "15" to "19" are what is stored and compared, not the display texts.
                ListItem[] ltItem = new ListItem[5];
                ltItem[0] = new ListItem("RT检测状态", "15");
                ltItem[1] = new ListItem("MT检测状态", "16");
                ltItem[2] = new ListItem("PT检测状态", "17");
                ltItem[3] = new ListItem("UT检测状态", "18");
                ltItem[4] = new ListItem("PAUT检测状态", "19");
                cblColumn.DataSource = ltItem;
                cblColumn.DataBind();
                var sysUserShow = BLL.UserShowColumnsService.GetColumnsByUserId(CurrUser.UserId, "P");
                if (sysUserShow != null)
                {
                    // A record whose Columns string is empty ticks nothing, unlike a missing
                    // record, which ticks the first box.
                    if (!string.IsNullOrEmpty(sysUserShow.Columns))
                    {
                        List<string> list = sysUserShow.Columns.Split(',').ToList();
                        foreach (CheckItem item in cblColumn.Items)
                        {
                            if (list.Contains(item.Value))
                            {
                                item.Selected = true;
                            }
                        }
                    }
                }
                else
                {
                    cblColumn.Items[0].Selected = true;
                }
            }
        }

        protected void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            int count = cblColumn.Items.Count;
            for (int j = 0; j < count; j++)
            {
                // Every box follows the select-all checkbox, both when ticking and when clearing.
                cblColumn.Items[j].Selected = ckAll.Checked;
            }
        }
        #endregion
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string Columns = string.Empty;
            int rowCount = cblColumn.Items.Count;
            for (int i = 0; i < rowCount; i++)
            {
                if (cblColumn.Items[i].Selected)
                {
                    Columns = Columns + cblColumn.Items[i].Value + ",";
                }
            }
            if (Columns != "")
            {
                // Trims the trailing comma; with RT and PT ticked, "15,17," becomes "15,17".
                Columns = Columns.Substring(0, Columns.LastIndexOf(","));
                Model.Sys_UserShowColumns newDetail = new Model.Sys_UserShowColumns();
                var uersColumns = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "P");
                // There is one record per user and show type: it is created on the first save and
                // updated afterward.
                if (uersColumns == null)
                {
                    newDetail.UserId = this.CurrUser.UserId;
                    newDetail.Columns = Columns;
                    newDetail.ShowType = "P";
                    BLL.UserShowColumnsService.AddUserShowColumns(newDetail);
                }
                else
                {
                    uersColumns.Columns = Columns;
                    BLL.UserShowColumnsService.UpdateUserShowColumns(uersColumns);
                }
            }
            else
            {
                // Saving with nothing ticked deletes the record, so the next load ticks only the
                // first box.
                var columns = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "P");
                if (columns != null)
                {
                    BLL.UserShowColumnsService.DeleteUserShowColumns(columns.ShowColumnId);
                }
            }
            // Hides the active window and posts back to the page that opened it.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
    }
}
