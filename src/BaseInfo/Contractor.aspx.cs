/*
 * Maintains the Base_Contractor list as a paged grid beside a form with name, short name and
 * remark. Page_Load applies button rights and binds once, and every later postback handler changes
 * data and then rebinds. hfFormID is the state the handlers share: EditData fills it from the
 * selected row, EmptyText and a form delete clear it, and btnSave_Click adds when it is empty and
 * updates when it is not. Both delete paths first ask judgementDelete for each id and skip any id
 * it refuses.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BLL;
using Model;

namespace FineUIPro.Web.BaseInfo
{
    public partial class Contractor : PageBase
    {
        #region Page_Load
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup and the first bind happen only on the first request; postbacks rely on the
            // handlers.
            if (!IsPostBack)
            {
                GetButtonPower();
                // Starts the dropdown at the grid's declared page size.
                ddlPageSize.SelectedValue = Grid1.PageSize.ToString();
                this.BindGrid();
            }
        }
        #endregion

        #region BindGrid
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid()
        {
            // Loads all contractors sorted by name, and paging happens afterwards in memory.
            string strSql = "SELECT * FROM Base_Contractor order by ContractorName";
            SqlParameter[] parameter = null;
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            // The count is taken from the whole table so the pager can offer every page, not only
            // the one shown.
            Grid1.RecordCount = tb.Rows.Count;
            // The slice for Grid1's current page and size is what gets bound.
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 分页排序
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            // The index is set before BindGrid so the next slice comes from the chosen page.
            Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }

        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Turns the selected text, such as "30", into the page size and rebinds.
            Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            // The form delete goes ahead only when judgementDelete allows this id.
            if (judgementDelete(this.hfFormID.Text))
            {
                ContractorService.DeleteContractorById(this.hfFormID.Text);
                BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Contractor");
                // Clearing the id stops a later Save from updating the deleted contractor and
                // returns the form to add mode.
                this.hfFormID.Text = string.Empty;
                this.BindGrid();
            }
        }

        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();

           
        }

       
        /// <summary>
        /// For each checked row, reads the first data key, asks judgementDelete and deletes with
        /// one log entry only when allowed, then rebinds once; with nothing checked it does
        /// nothing.
        /// </summary>
        private void DeleteData()
        {
            if (this.Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string ContractorId = Grid1.DataKeys[rowIndex][0].ToString();
                    if (judgementDelete(ContractorId))
                    {
                        ContractorService.DeleteContractorById(ContractorId);
                        BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Delete Contractor");
                    }
                }
                this.BindGrid();
            }
        }
        #endregion

        #region 编辑数据
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }

        private void EditData()
        {
            // With no selection there is nothing to load, so the user is warned and the method
            // returns.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            string contractorID = Grid1.SelectedRowID;
            // The contractor is fetched again by grid id, and a null result leaves the form
            // untouched.
            var con = BLL.ContractorService.GetContractorById(contractorID);
            if (con != null)
            {
                this.txtContractorName.Text = con.ContractorName;
                this.txtContractorShortName.Text = con.ContractorShortName;
                this.txtRemark.Text = con.Remark;
                // From here on, Save updates this contractor and Delete removes it.
                hfFormID.Text = contractorID;
                this.btnDelete.Enabled = true;
                
               
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string id = hfFormID.Text;
            // Both the trimmed name and the trimmed short name must be free, checked alongside the
            // hidden id, which is empty when adding; if either is taken, one warning mentions
            // both.
            if (!BLL.ContractorService.IsExitContractorName(this.txtContractorName.Text.Trim(), id) && !BLL.ContractorService.IsExitContractorShortName(this.txtContractorShortName.Text.Trim(), id))
            {
                Model.Base_Contractor newContractor = new Model.Base_Contractor
                {
                    ContractorName = this.txtContractorName.Text.Trim(),
                    ContractorShortName = this.txtContractorShortName.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim()
                };

                // An empty id means add mode: first load, after New or after a form delete.
                if (String.IsNullOrEmpty(id))
                {
                    // A new key is generated for the contractor type before the insert.
                    newContractor.ContractorId = SQLHelper.GetNewID(typeof(Model.Base_Contractor));

                    ContractorService.AddContractor(newContractor);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Add the Contractor");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    // Reuses the hidden id so the update hits the contractor that EditData loaded.
                    newContractor.ContractorId = id;
                    ContractorService.UpdateContractor(newContractor);
                    BLL.Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the Contractor");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                // Resets the form and reloads the grid so the saved contractor shows in name
                // order.
                this.SimpleForm1.Reset();
                this.BindGrid();
            }
            else
            {
                ShowNotify("The Contractor Name or Contractor Short Name entered already exists！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 获取按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Fetches the button names this user may use on the page with this menu id.
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "968BDDE3-D358-45C9-8BE3-48F9E4A6A45B");
            // Only unhides buttons, so a right missing from the list leaves its button as declared
            // in markup.
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Add"))
                {
                    this.btnNew.Hidden = false;
                }
                if (buttonList.Contains("Modify"))
                {
                    this.btnMenuEdit.Hidden = false;
                }
                if (buttonList.Contains("Save"))
                {
                    this.btnSave.Hidden = false;
                }
                if (buttonList.Contains("Delete"))
                {
                    // The Delete right unhides both the form button and the context-menu entry.
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// 行点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            // Selecting a row fills the form, the same as the Edit menu entry.
            EditData();
        }

        #region 增加
        protected void btnNew_Click(object sender, EventArgs e)
        {
            this.EmptyText();
        }

        /// <summary>
        /// 清空文本框内容
        /// </summary>
        private void EmptyText()
        {
            // Clears the id first so the next Save inserts, then the three text fields, and
            // disables Delete because no record is loaded.
            this.hfFormID.Text = string.Empty;
            this.txtContractorName.Text = string.Empty;
            this.txtContractorShortName.Text = string.Empty;
            this.txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
        #endregion

        #region 删除弹出确认
        /// <summary>
        /// 删除权限判断
        /// </summary>
        /// <param name="departId"></param>
        /// <returns></returns>
        private bool judgementDelete(string departId)
        {
            // Gate checked before each delete: when content is empty it returns true and the
            // delete proceeds, and any other content is shown as a notification and false makes
            // the caller skip that id.
            string content = "";
            if (content == "")
            {
                return true;
            }
            else
            {
                ShowNotify(content);
                return false;
            }
        }
        #endregion
    }
}
