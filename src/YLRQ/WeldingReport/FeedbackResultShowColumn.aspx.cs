/*
 * Lets the user choose which columns FeedbackResultSelect shows. The choice is stored as a
 * comma-separated list of column indexes under show type "20". Page_Load lists the fixed choices
 * and ticks the ones already saved. btnSave_Click adds, updates or deletes the record, then hides
 * the window with a postback so the opening page rebinds and reapplies the columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FineUIPro.Web.YLRQ.WeldingReport
{
    public class FeedbackResultShowColumn : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected PageManager PageManager1;
        protected Form SimpleForm1;
        protected Toolbar Toolbar1;
        protected Button btnSave;
        protected CheckBox ckAll;
        protected Label Label1;
        protected CheckBoxList cblColumn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Each value is the Grid1 column index that GetShowColumn shows again; each text
                // is the header the user sees.
                this.cblColumn.DataSource = new ListItem[] {
                        new ListItem("施工号","1"),
                        new ListItem("焊缝编号","2"),
                        new ListItem("焊工号","3"),
                        new ListItem("材质","4"),
                        new ListItem("对应检比例","5"),
                        new ListItem("焊接日期","6"),
                        new ListItem("批次","7"),
                        new ListItem("直径/长度","8"),
                        new ListItem("壁厚","9"),
                        new ListItem("反馈时间","10"),
                        new ListItem("RT委托","11"),
                        new ListItem("RT委托日期","12"),
                        new ListItem("RT检测状态","13"),
                        new ListItem("UT委托","14"),
                        new ListItem("UT检测状态","15"),
                        new ListItem("MT委托","16"),
                        new ListItem("MT检测状态","17"),
                        new ListItem("PT委托","18"),
                        new ListItem("PT检测状态","19"),
                        new ListItem("PAUT委托","20"),
                        new ListItem("PAUT委托日期","21"),
                        new ListItem("PAUT检测状态","22"),
                        new ListItem("无法检测","23"),
                        new ListItem("无法检测原因","24"),
                        new ListItem("热处理类型","25"),
                        new ListItem("热处理委托","26"),
                        new ListItem("热处理委托时间","27"),
                        new ListItem("热处理合格","28"),
                        new ListItem("热处理反馈时间","29"),
                        new ListItem("热处理不合格","30"),
                        new ListItem("硬度委托","31"),
                        new ListItem("硬度委托时间","32"),
                        new ListItem("硬度合格","33"),
                        new ListItem("硬度反馈时间","34"),
                        new ListItem("硬度不合格","35"),
                };
                this.cblColumn.DataBind();
                // Show type "20" matches the key FeedbackResultSelect reads.
                var column = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "20");
                if (column != null)
                {
                    if (!string.IsNullOrEmpty(column.Columns))
                    {
                        // Matching is by whole list entry, so "1,12" ticks items 1 and 12 but not
                        // 2.
                        List<string> listStr = column.Columns.Split(',').ToList();
                        foreach (var item in this.cblColumn.Items)
                        {
                            if (listStr.Contains(item.Value))
                            {
                                item.Selected = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets every item to the box's state, so unticking it clears all choices.
        /// </summary>
        protected void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < cblColumn.Items.Count; i++)
            {
                this.cblColumn.Items[i].Selected = ckAll.Checked;
            }
        }

        /// <summary>
        /// Builds the list from the ticked items in list order, with a comma after each one.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string str = string.Empty;
            for (int i = 0; i < cblColumn.Items.Count; i++)
            {
                if (cblColumn.Items[i].Selected == true)
                {
                    str += cblColumn.Items[i].Value + ",";
                }
            }
            if (str != "")
            {
                // Drops the trailing comma: "1,3," becomes "1,3".
                str = str.Substring(0, str.LastIndexOf(","));
                Model.Sys_UserShowColumns newModel = new Model.Sys_UserShowColumns();
                var model = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "20");
                // The first save for this user and show type creates the record; later saves
                // overwrite its Columns.
                if (model == null)
                {
                    newModel.UserId = this.CurrUser.UserId;
                    newModel.Columns = str;
                    newModel.ShowType = "20";
                    BLL.UserShowColumnsService.AddUserShowColumns(newModel);
                }
                else
                {
                    model.Columns = str;
                    BLL.UserShowColumnsService.UpdateUserShowColumns(model);
                }
            }
            else
            {
                // Saving with nothing ticked deletes the record; FeedbackResultSelect then finds
                // none and keeps its current columns.
                var model = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "20");
                if (model != null)
                {
                    BLL.UserShowColumnsService.DeleteUserShowColumns(model.ShowColumnId);
                }
            }
            // Hides this window and posts back the opener, which fires its Window1_Close handler.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
    }
}
