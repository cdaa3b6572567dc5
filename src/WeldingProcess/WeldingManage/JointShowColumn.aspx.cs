/*
 * Lets the current user pick which of thirty joint columns to show, and stores that choice under
 * the show type "Joint". On first load it fills the checkbox list with thirty localized captions
 * whose values run from "1" to "30". It then ticks each item whose value is in the user's saved
 * comma-separated list. The select-all box copies its state to every item. Saving rebuilds the
 * list from the ticked items, then adds, updates or deletes the user's record and closes the
 * window with a postback to the parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class JointShowColumn : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Slots 0 to 29 are each filled below, so the array size and the number of entries
                // must change together.
                ListItem[] subItem = new ListItem[30];
                subItem[0] = new ListItem(Resources.Lan.WeldingJointNumber, "1");
                subItem[1] = new ListItem(Resources.Lan.WeldedOrNot, "2");
                subItem[2] = new ListItem(Resources.Lan.PipingClass, "3");
                subItem[3] = new ListItem(Resources.Lan.SpoolNumberOfTheJoint, "4");
                subItem[4] = new ListItem(Resources.Lan.WeldingJointQuality, "5");
                subItem[5] = new ListItem(Resources.Lan.MaterialSpecification1, "6");
                subItem[6] = new ListItem(Resources.Lan.MaterialSpecification2, "7");
                subItem[7] = new ListItem(Resources.Lan.WeldingJointType, "8");
                subItem[8] = new ListItem(Resources.Lan.InchDiameter, "9");
                subItem[9] = new ListItem(Resources.Lan.ExternalDiameter, "10");
                subItem[10] = new ListItem(Resources.Lan.WallThickness, "11");
                subItem[11] = new ListItem(Resources.Lan.CompletedDI, "12");
                subItem[12] = new ListItem(Resources.Lan.Component1, "13");
                subItem[13] = new ListItem(Resources.Lan.Component2, "14");
                subItem[14] = new ListItem(Resources.Lan.Specifications, "15");
                subItem[15] = new ListItem(Resources.Lan.BatchNumber1, "16");
                subItem[16] = new ListItem(Resources.Lan.BatchNumber2, "17");
                subItem[17] = new ListItem(Resources.Lan.BevelType, "18");
                subItem[18] = new ListItem(Resources.Lan.WeldingMethod, "19");
                subItem[19] = new ListItem(Resources.Lan.WeldingWire, "20");
                subItem[20] = new ListItem(Resources.Lan.Electrode, "21");
                subItem[21] = new ListItem(Resources.Lan.WeldingDate, "22");
                subItem[22] = new ListItem(Resources.Lan.DailyNumber, "23");
                subItem[23] = new ListItem(Resources.Lan.FloorWelder, "24");
                subItem[24] = new ListItem(Resources.Lan.CoveringWelder, "25");
                subItem[25] = new ListItem(Resources.Lan.WleldingLocation, "26");
                subItem[26] = new ListItem(Resources.Lan.IsHot, "27");
                subItem[27] = new ListItem(Resources.Lan.SystemNumber, "28");
                subItem[28] = new ListItem(Resources.Lan.PressureTestPackageNumber, "29");
                subItem[29] = new ListItem(Resources.Lan.Remark, "30");                
                this.cblColumn.DataSource = subItem;
                this.cblColumn.DataBind();

                // This is null when the user has never saved a choice for "Joint", and then every
                // item stays unticked.
                var content = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "Joint");
                if (content != null)
                {
                    if (!string.IsNullOrEmpty(content.Columns))
                    {
                        // For example, a stored "1,3,12" ticks the items with values "1", "3" and
                        // "12". Matching is on whole strings, so "1" does not match "12".
                        List<string> column = content.Columns.Split(',').ToList();
                        foreach (FineUIPro.CheckItem item in this.cblColumn.Items)
                        {
                            if (column.Contains(item.Value))
                            {
                                item.Selected = true;
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region 全选事件
        /// <summary>
        /// 全选事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // This copies the select-all state to every item, so unticking it clears the whole
            // list as well.
            int count = this.cblColumn.Items.Count;
            for (int i = 0; i < count; i++)
            {
                this.cblColumn.Items[i].Selected = this.ckAll.Checked;
            }
        }
        #endregion
        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // This collects the ticked values with a trailing comma. For example, ticking items 2
            // and 5 gives "2,5,".
            string content = string.Empty;
            int count = this.cblColumn.Items.Count;
            for (int i = 0; i < count; i++)
            {
                if (this.cblColumn.Items[i].Selected)
                {
                    content += this.cblColumn.Items[i].Value + ",";
                }
            }
            // An empty string means no item is ticked.
            if (content != "")
            {
                // This drops the trailing comma, so "2,5," becomes "2,5".
                content = content.Substring(0, content.Length - 1);
                Model.Sys_UserShowColumns newUserShowColumns = new Model.Sys_UserShowColumns();
                // The record is looked up again so that a user who already has one gets it updated
                // instead of a second record added.
                var dataUserShowColumns = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "Joint");
                if (dataUserShowColumns == null)
                {
                    newUserShowColumns.UserId = this.CurrUser.UserId;
                    newUserShowColumns.Columns = content;
                    newUserShowColumns.ShowType = "Joint";
                    BLL.UserShowColumnsService.AddUserShowColumns(newUserShowColumns);
                }
                else
                {
                    dataUserShowColumns.Columns = content;
                    BLL.UserShowColumnsService.UpdateUserShowColumns(dataUserShowColumns);
                }
            }
            else
            {
                // When nothing is ticked, the stored record is deleted rather than saved empty, so
                // the next load shows every item unticked.
                var dataUserShowColumns = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "Joint");
                if (dataUserShowColumns != null)
                {
                    BLL.UserShowColumnsService.DeleteUserShowColumns(dataUserShowColumns.ShowColumnId);
                }
            }
            // This hides the dialog and posts back the parent page so it can redraw its columns.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }        
        #endregion
    }
}
