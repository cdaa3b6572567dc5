/*
 * Lets the current user choose which of 36 joint-information columns to show, and stores the
 * choice as one comma-separated string of item values under show type "2". On first load the check
 * box list is filled from a fixed array and the stored values are ticked. The select-all box
 * toggles every item. Saving rebuilds the string from the ticked items, then adds, updates or
 * deletes the user's record and closes the window with a postback. Only the values "1" to "36" are
 * stored, so the labels can change, but renumbering or reusing a value changes which columns
 * existing saved settings select.
 */
using System;
using System.Linq;

namespace FineUIPro.Web.HJGL.WeldingManage
{
    public partial class JointInfoShowColumn : PageBase
    {
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs only on first load, so a postback keeps the user's current ticks instead
            // of resetting them to the saved ones.
            if (!IsPostBack)
            {
                var liCols = new[]
                  {
                      new ListItem("焊口属性", "1"),
                      new ListItem("是否焊接", "2"),
                      new ListItem("材质", "3"),
                      new ListItem("焊口规格", "4"),
                      new ListItem("焊缝类型", "5"),
                      new ListItem("坡口类型", "6"),
                      new ListItem("焊接方法","7"),
                      new ListItem("焊丝代号","8"),
                      new ListItem("焊条代号","9"),
                      new ListItem("是否热处理","10"),
                      new ListItem("热处理类型","11"),
                      new ListItem("焊口状态","12"),
                      new ListItem("焊接日期","13"),
                      new ListItem("焊接日报号","14"),
                      new ListItem("盖面焊工","15"),
                      new ListItem("打底焊工","16"),
                      new ListItem("组件1号","17"),
                      new ListItem("组件2号","18"),
                      new ListItem("外径","19"),
                      new ListItem("尺寸","20"),
                      new ListItem("壁厚","21"),
                      new ListItem("焊接区域","22"),
                      new ListItem("完成寸径","23"),
                      new ListItem("点口日期","24"),
                      new ListItem("热处理日期","25"),
                      new ListItem("批次号","26"),
                      new ListItem("预热温度","27"),
                      new ListItem("层间温度","28"),
                      new ListItem("后热温度","29"),
                      new ListItem("备注","30"),
                      new ListItem("外检日期","31"),
                      new ListItem("外检结果","32"),
                      new ListItem("外检人员","33"),
                      new ListItem("焊接电流","34"),
                      new ListItem("焊接电压","35"),
                      new ListItem("是否特殊","36")
                  };

                cblColumn.DataSource = liCols;
                cblColumn.DataBind();
                // Show type "2" ties the record to this column list. Load, save and delete all use
                // the same user ID and type, so they all reach the same one record per user.
                var userShowColumns = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "2");
                if (userShowColumns != null)
                {
                    if (!string.IsNullOrEmpty(userShowColumns.Columns))
                    {
                        // Splitting on commas and matching whole strings keeps "1" from matching
                        // "10". For a stored "1,10,13", only items 1, 10 and 13 are ticked.
                        var cols = userShowColumns.Columns.Split(',').ToList();
                        foreach (var item in cblColumn.Items)
                        {
                            if (cols.Contains(item.Value))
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
            // Every item takes the select-all box's state, so unticking it clears all items,
            // including ones the user ticked by hand.
            int count = this.cblColumn.Items.Count;
            for (int i = 0; i < count; i++)
            {
                this.cblColumn.Items[i].Selected = this.ckAll.Checked;
            }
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
            string strCols = string.Empty;
            int count = this.cblColumn.Items.Count;
            for (int i = 0; i < count; i++)
            {
                if (this.cblColumn.Items[i].Selected == true)  //选中的项返回true
                {
                    // Values are appended in list order. With items 2, 5 and 13 ticked, this
                    // builds "2,5,13,".
                    strCols = strCols + this.cblColumn.Items[i].Value + ",";
                }
            }
            // An empty string means nothing is ticked. In that case the stored record is removed
            // rather than saved with an empty column list.
            if (strCols != "") //判断字符串是否为空
            {
                // Cutting at the last comma turns "2,5,13," into "2,5,13".
                strCols = strCols.Substring(0, strCols.LastIndexOf(","));//去掉最后一个逗号
                var newCols = new Model.Sys_UserShowColumns();     //实例化新的列显示，准备插入或者更新操作
                var userShowColumns = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "2");
                // If the user has no record for this show type yet, a new one is filled and added.
                // Otherwise only Columns is overwritten on the existing record.
                if (userShowColumns == null)  //判断用户id是否存在
                {
                    newCols.UserId = this.CurrUser.UserId;  //用户id
                    newCols.Columns = strCols;          //显示的列
                    newCols.ShowType = "2";     //显示类型
                    BLL.UserShowColumnsService.AddUserShowColumns(newCols);
                }
                else
                {
                    userShowColumns.Columns = strCols;
                    BLL.UserShowColumnsService.UpdateUserShowColumns(userShowColumns);  //只传入一个参数
                }
            }
            else
            {
                var getColumns = BLL.UserShowColumnsService.GetColumnsByUserId(this.CurrUser.UserId, "2");
                if (getColumns != null)
                {
                    // Deleting only when a record exists keeps an empty save harmless for a user
                    // who never saved a choice.
                    BLL.UserShowColumnsService.DeleteUserShowColumns(getColumns.ShowColumnId);
                }
            }
            // This runs after every save branch, including one that cleared the setting, and
            // closes the window with a postback.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
