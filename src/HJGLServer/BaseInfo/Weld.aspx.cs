/*
 * Lists, searches, edits and deletes joint-type records from HJGL_BS_JointType on one page, with
 * the hidden hfFormID carrying the id of the record being edited between the grid and the
 * SimpleForm fields. Every grid event (search text, column filter, sort, paging) ends in BindGrid,
 * which rebuilds the SQL and rebinds the grid. The menu edit loads a record into the form and sets
 * hfFormID; save then updates that record, or adds a new one when hfFormID is empty. Delete, edit
 * and save each first check the user's button permission for this page's menu id and the action
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;


namespace FineUIPro.Web.HJGLServer.BaseInfo
{
    public partial class Weld : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Dropdown and grid binding run only on the first request; on postbacks the controls
            // keep their state and each handler calls BindGrid itself.
            if (!IsPostBack)
            {
                // Matches the page-size dropdown to the grid's configured PageSize so the two
                // agree before any paging event.
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                ////焊缝分组
                this.drpJOTY_Group.DataTextField = "Text";
                this.drpJOTY_Group.DataValueField = "Value";
                // The group dropdown is filled before the first bind, so EditData can later select
                // a stored group value from it.
                this.drpJOTY_Group.DataSource = BLL.DropListService.HJGL_DrpJOTY_GroupItem();
                this.drpJOTY_Group.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpJOTY_Group);
                this.BindGrid();
            }
        }
        #endregion

        #region 绑定GRID
        private void BindGrid()
        {
            // The CASE maps group codes '1', '2' and '3' to display names in GroupName; any other
            // value, including NULL or empty, hits no ELSE branch and yields NULL. WHERE 1=1 lets
            // each later condition be appended with a leading AND.
            string strSql = @"SELECT JOTY_ID,JOTY_Code,JOTY_Name,JOTY_Remark,JOTY_Group,(CASE ISNULL(JOTY_Group,'') WHEN '1' THEN '对接焊缝' WHEN '2' THEN '角焊缝' WHEN '3' THEN '支管连接焊缝' END) AS GroupName FROM HJGL_BS_JointType WHERE 1=1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            if (!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
            {
                // The search text is trimmed, wrapped in % on both sides and passed as a
                // parameter, so typing "B" matches any code containing B; an empty box adds no
                // condition.
                strSql += " AND JOTY_Code LIKE @JOTY_Code";
                listStr.Add(new SqlParameter("@JOTY_Code", "%" + this.txtCode.Text.Trim() + "%"));
            }

            if (!string.IsNullOrEmpty(this.txtName.Text.Trim()))
            {
                strSql += " AND JOTY_Name LIKE @JOTY_Name";
                listStr.Add(new SqlParameter("@JOTY_Name", "%" + this.txtName.Text.Trim() + "%"));
            }

            // Rows are limited to the current login system id when one is set, the same value
            // btnSave_Click writes to ProjectSoft, so records saved here appear in this list; with
            // no system id, no such condition is added.
            if (!string.IsNullOrEmpty(CurrUser.LoginSystemId))
            {
                strSql += " AND ProjectSoft=@ProjectSoft";
                listStr.Add(new SqlParameter("@ProjectSoft", CurrUser.LoginSystemId));
            }

            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = BLL.SQLHelper.GetDataTableRunText(strSql, parameter);
            this.Grid1.RecordCount = tb.Rows.Count;
            // Column filters chosen in the grid header (Grid1.FilteredData) are applied to the
            // query result in memory, after the SQL search conditions.
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            // The sort and page handlers only set Grid1 properties and rebind; the table the grid
            // shows is what GetPagedDataTable returns when given Grid1 and the filtered table.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion


        #region 分页选择下拉改变
        /// <summary>
        ///  分页
        /// </summary>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉改变
        /// </summary>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The dropdown's value is parsed as an integer and the grid rebinds with the new size.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 筛选/过滤
        /// </summary>
        protected void Grid1_FilterChange(object sender, EventArgs e)
        {
            this.BindGrid();
        }
        /// <summary>
        /// 排序
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            BindGrid();
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The permission check takes the project id, user id, this page's menu id and the
            // delete action name; without that permission nothing is removed and a warning is
            // shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0008", "删除"))
            {
                // hfFormID holds the id that EditData loaded, and that load is also what enables
                // this button; isShow is true so judgementDelete can show its message for this
                // single record.
                if (judgementDelete(hfFormID.Text, true))
                {
                    BLL.HJGL_WeldService.DeleteJointType(hfFormID.Text);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊缝类型信息");
                    this.BindGrid();
                    // After the grid refresh, the client-side onNewButtonClick script is
                    // registered to run.
                    PageContext.RegisterStartupScript("onNewButtonClick();");
                }
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 菜单删除事件
        /// </summary>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0008", "删除"))
            {
                this.DeleteData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 删除方法
        /// </summary>
        private void DeleteData()
        {
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                // judgementDelete shows its message only when exactly one row is selected; with
                // several rows, a refused row is skipped without a message and the loop moves on
                // to the next.
                bool returnflag = true;
                if (Grid1.SelectedRowIndexArray.Length > 1)
                {
                    returnflag = false;
                }
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // The first DataKeys value of each selected row is used as the record id.
                    string id = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(id, returnflag))
                    {
                        BLL.HJGL_WeldService.DeleteJointType(id);
                        BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "删除焊缝类型信息");
                        // The success alert is raised inside the loop, once for each deleted row.
                        Alert.ShowInTop("删除完成！", MessageBoxIcon.Success);
                    }
                }

                // The grid is rebound once, after all selected rows are processed.
                this.BindGrid();
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
        }
        #endregion

        #region 编辑
        /// <summary>
        /// 菜单编辑事件
        /// </summary>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0008", "修改"))
            {
                this.EditData();
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 编辑方法
        /// </summary>
        private void EditData()
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }

            // The id comes from SelectedRowID, while the guard above only checks that at least one
            // row is selected.
            string id = Grid1.SelectedRowID;
            Model.HJGL_BS_JointType jointType = BLL.HJGL_WeldService.GetJointTypeByID(id);
            if (jointType != null)
            {
                txtJotyCode.Text = jointType.JOTY_Code;
                txtJotyName.Text = jointType.JOTY_Name;
                txtRemark.Text = jointType.JOTY_Remark;
                // An empty group selects the first entry rather than setting a value the dropdown
                // doesn't contain.
                if (!string.IsNullOrEmpty(jointType.JOTY_Group))
                {
                    this.drpJOTY_Group.SelectedValue = jointType.JOTY_Group;
                }
                else
                {
                    this.drpJOTY_Group.SelectedIndex = 0;
                }
                // Storing the id in hfFormID makes the next save an update of this record and
                // gives btnDelete its target.
                this.hfFormID.Text = id;
                this.btnDelete.Enabled = true;
            }
        }
        #endregion

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-4607-BC6D-865CE48F0008", "提交"))
            {
                string id = hfFormID.Text;
                // The duplicate-code check runs with the trimmed code, the current hfFormID and
                // the login system id before the model is built, so a duplicate returns with
                // nothing written.
                if (BLL.HJGL_WeldService.IsExitJotyCode(this.txtJotyCode.Text.Trim(), id,CurrUser.LoginSystemId))
                {
                    Alert.ShowInTop("此代号已存在！", MessageBoxIcon.Warning);
                    return;
                }
                Model.HJGL_BS_JointType newJointType = new Model.HJGL_BS_JointType();
                newJointType.JOTY_Code = this.txtJotyCode.Text.Trim();
                newJointType.JOTY_Name = this.txtJotyName.Text.Trim();
                newJointType.JOTY_Remark = this.txtRemark.Text.Trim();
                newJointType.ProjectSoft = CurrUser.LoginSystemId;
                // An empty dropdown value leaves JOTY_Group unassigned on the new model.
                if (!string.IsNullOrEmpty(this.drpJOTY_Group.SelectedValue))
                {
                    newJointType.JOTY_Group = this.drpJOTY_Group.SelectedValue;
                }
                // An empty hfFormID means EditData loaded no record, so the form is added as a new
                // row; otherwise the id is set on the model and that row is updated.
                if (string.IsNullOrEmpty(id))
                {
                    BLL.HJGL_WeldService.AddJointType(newJointType);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊缝类型信息");
                }
                else
                {
                    newJointType.JOTY_ID = id;
                    BLL.HJGL_WeldService.UpdateJointType(newJointType);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊缝类型信息");
                }
                BindGrid();

                Alert.ShowInTop("提交成功！", MessageBoxIcon.Success);
                PageContext.RegisterStartupScript("onNewButtonClick();");
            }
            else
            {
                Alert.ShowInTop("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 删除判断
        /// <summary>
        /// 删除判断
        /// </summary>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string content = string.Empty;

            // content starts empty; the method returns true while content is empty, and otherwise
            // returns false, showing content as an error only when isShow is true.
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content, MessageBoxIcon.Error);
                }
                return false;
            }
        }
        #endregion

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Any change in the search boxes re-runs BindGrid with their current text.
            BindGrid();
        }
    }
}
