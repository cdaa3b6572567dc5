/*
 * Lets the current user choose which of 21 pipeline columns to show, and stores the choice as one
 * comma-separated string of item values under the show type "Pipeline". On first load the check
 * box list is filled with localized captions valued "1" to "21", and any saved string is split so
 * the matching items can be ticked. The select-all box sets or clears every item. Saving rebuilds
 * the string from the ticked items, then adds, updates or deletes the user's record before closing
 * the active window with a postback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.WeldingManage
{
    public class PipelineShowColumn : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Form SimpleForm1;
        protected Toolbar Toolbar1;
        protected Button btnSave;
        protected CheckBox ckAll;
        protected Label Label1;
        protected CheckBoxList cblColumn;

        #region 加载页面
        /// <summary>
        /// 主方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The values "1" to "21" are what gets stored, so captions can be reordered
                // freely, but renumbering the values would break every saved selection.
                ListItem[] item = new ListItem[21];
                item[0] = new ListItem(Resources.Lan.PipelineCode, "1");
                item[1] = new ListItem(Resources.Lan.TotalDI, "2");
                item[2] = new ListItem(Resources.Lan.TotalWeldingJointNumber, "3");
                item[3] = new ListItem(Resources.Lan.CompanyName, "4");
                item[4] = new ListItem(Resources.Lan.ConstructionArea, "5");
                item[5] = new ListItem(Resources.Lan.MaterialSpecificationCode, "6");
                item[6] = new ListItem(Resources.Lan.Specifications, "7");
                item[7] = new ListItem(Resources.Lan.MediumCode, "8");
                item[8] = new ListItem(Resources.Lan.PipingClass, "9");
                item[9] = new ListItem(Resources.Lan.SystemNumber, "10");
                item[10] = new ListItem(Resources.Lan.WorkPackageNumber, "11");
                item[11] = new ListItem(Resources.Lan.ISODrawingNumber, "12");
                item[12] = new ListItem(Resources.Lan.SubSystemNumber, "13");
                item[13] = new ListItem(Resources.Lan.TotalPages, "14");
                item[14] = new ListItem(Resources.Lan.TotalSpoolNumbers, "15");
                item[15] = new ListItem(Resources.Lan.DrawingRevision, "16");
                item[16] = new ListItem(Resources.Lan.DesignTemperature, "17");
                item[17] = new ListItem(Resources.Lan.TestPressure, "18");
                item[18] = new ListItem(Resources.Lan.DesignPressure, "19");
                item[19] = new ListItem(Resources.Lan.IsPickling, "20");
                item[20] = new ListItem(Resources.Lan.Remark, "21");
                this.cblColumn.DataSource = item;
                this.cblColumn.DataBind();
                #region
                // This runs only on the first request, so later postbacks never overwrite ticks
                // the user has just changed with the saved record.
                Model.Sys_UserShowColumns sUC = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "Pipeline");
                if (sUC != null)
                {
                    if (!string.IsNullOrEmpty(sUC.Columns))
                    {
                        // The string is split into whole values so matching is exact. A saved
                        // "1,12" ticks items 1 and 12 but not item 2, whereas a substring test on
                        // the raw string would also find "2" inside "12".
                        List<string> items = sUC.Columns.Split(',').ToList();
                        foreach (CheckItem litem in this.cblColumn.Items)
                        {
                            if (items.Contains(litem.Value))
                            {
                                litem.Selected = true;
                            }
                        }
                    }
                }
                #endregion
            }
        }
        #endregion

        #region 全选
        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the select-all state onto every item, so unticking it clears all choices,
            // including ones the user ticked by hand.
            int barTypecount = this.cblColumn.Items.Count;
            for (int i = 0; i < barTypecount; i++)
            {
                this.cblColumn.Items[i].Selected = ckAll.Checked;
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Ticking items 2, 5 and 21 builds "2,5,21,". Every value is followed by a comma so
            // that the last one can be cut below.
            string bh = string.Empty;
            int barTypecount = this.cblColumn.Items.Count;
            for (int i = 0; i < barTypecount; i++)
            {
                if (this.cblColumn.Items[i].Selected)
                {
                    bh += this.cblColumn.Items[i].Value + ",";
                }
            }
            if (bh != "")
            {
                // Drops the trailing comma, so "2,5,21," becomes "2,5,21", the same format
                // Page_Load splits.
                bh = bh.Substring(0, bh.LastIndexOf(","));
                Model.Sys_UserShowColumns newShowColumn = new Model.Sys_UserShowColumns();
                // The record is looked up again at save time, so an existing row for this user and
                // show type is updated and a new one is added only when none is found.
                Model.Sys_UserShowColumns rightShowColumn = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "Pipeline");
                if (rightShowColumn == null)
                {
                    newShowColumn.UserId = this.CurrUser.UserId;
                    newShowColumn.Columns = bh;
                    newShowColumn.ShowType = "Pipeline";
                    BLL.UserShowColumnsService.AddUserShowColumns(newShowColumn);
                }
                else
                {
                    rightShowColumn.Columns = bh;
                    BLL.UserShowColumnsService.UpdateUserShowColumns(rightShowColumn);
                }
            }
            else
            {
                // With nothing ticked, the record is removed rather than saved empty. The next
                // load then finds no record and leaves every item unticked.
                Model.Sys_UserShowColumns rightShowColumn = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "Pipeline");
                if (rightShowColumn != null)
                {
                    BLL.UserShowColumnsService.DeleteUserShowColumns(rightShowColumn.ShowColumnId);
                }
            }

            // Closes the active window with a postback reference, whichever branch ran above.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
