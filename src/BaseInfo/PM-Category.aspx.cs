/*
 * Maintains the Base_Const rows in the 'PM-Category' group through a paged grid and an edit form
 * on one page. BindGrid reloads the whole group on each call and hands Grid1 one page of it.
 * Choosing a row, or the edit menu, fills the form and stores the record id in hfFormID. That id
 * then decides whether Save adds or updates, and which row the form's Delete removes. Buttons are
 * revealed from permissions on first load, and each add, update and delete writes a log entry.
 */
using BLL;
using FineUIPro;
using Model;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace FineUIPro.Web.BaseInfo
{
    public partial class PMCategory : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // This setup runs only on the first request. Later binds happen in the event handlers.
            if (!IsPostBack)
            {
                GetButtonPower();
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                BindGrid();
            }
        }
        private void BindGrid()
        {
            string strSql = @"SELECT const.ConstId,const.ConstValue,const.ConstText,const.GroupId FROM dbo.Base_Const AS const WHERE const.GroupId = 'PM-Category'";
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, null);
            // RecordCount is the size of the whole group, for example 45 rows, taken before
            // GetPagedDataTable cuts the table down. That method receives Grid1, so it can read
            // the PageIndex and PageSize set below.
            this.Grid1.RecordCount = tb.Rows.Count;
            var table = GetPagedDataTable(Grid1, tb);
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();
        }
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {
            this.Grid1.PageIndex = e.NewPageIndex;
            BindGrid();
        }
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Values in the list must parse as integers, because Convert.ToInt32 throws on
            // anything else.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            BindGrid();
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            Model.Base_Const delConst = BLL.ConstService.GetConstById(hfFormID.Text);
            // Only an existing record of this group is deleted. An empty, stale or foreign id
            // returns with no message, no log entry and no rebind.
            if (delConst == null || delConst.GroupId != "PM-Category")
            {
                return;
            }
            ConstService.DeleteConstById(hfFormID.Text);
            Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the PM-Category");
            // Clearing the id makes the next save take the add branch. The text boxes keep their
            // values.
            hfFormID.Text = string.Empty;
            BindGrid();
        }
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }
        private void DeleteData()
        {
            // An empty selection does nothing and shows nothing. Each selected row gets one delete
            // and one log entry, and the grid is rebound once, after the loop.
            if (this.Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    ConstService.DeleteConstById(Grid1.DataKeys[rowIndex][0].ToString());
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the PM-Category");
                }
                BindGrid();
            }
        }
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            EditData();
        }
        private void EditData()
        {
            // Only an empty selection is refused. The record loaded is the one SelectedRowID
            // names, and a null lookup leaves the form untouched.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            string constId = Grid1.SelectedRowID;
            Base_Const constApp = BLL.ConstService.GetConstById(constId);
            if (constApp != null)
            {
                txtConstValue.Text = constApp.ConstValue;
                txtConstText.Text = constApp.ConstText;
                hfFormID.Text = constId;
                btnDelete.Enabled = true;
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string ConstId = hfFormID.Text;

            // With &&, IsExitConstText runs only when IsExitConstValue returns false. Both checks
            // get the trimmed input and the hidden id, and the save needs both to return false.
            if (!ConstService.IsExitConstValue(this.txtConstValue.Text.Trim(), ConstId) && !ConstService.IsExitConstText(this.txtConstText.Text.Trim(), ConstId))
            {
                Base_Const newConst = new Base_Const
                {
                    ConstValue = this.txtConstValue.Text.Trim(),
                    ConstText = this.txtConstText.Text.Trim()
                };
                // An empty hidden id creates a record in this group with an id from
                // SQLHelper.GetNewID. Any other id names the record being edited.
                if (string.IsNullOrEmpty(ConstId))
                {
                    newConst.GroupId = "PM-Category";
                    newConst.ConstId = SQLHelper.GetNewID(typeof(Base_Const));

                    BLL.ConstService.AddConst(newConst);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Add the PM-Category");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    Model.Base_Const oldConst = BLL.ConstService.GetConstById(ConstId);
                    // A missing record, or one from another group, ends the save silently, with no
                    // form reset and no rebind.
                    if (oldConst == null || oldConst.GroupId != "PM-Category")
                    {
                        return;
                    }
                    newConst.ConstId = ConstId;
                    BLL.ConstService.UpdateConst(newConst);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the PM-Category");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                this.SimpleForm1.Reset();
                BindGrid();
            }
            else
            {
                ShowNotify("The value or name already exists！", MessageBoxIcon.Warning);
                return;
            }
        }
        private void GetButtonPower()
        { 
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "BEE548C7-2BC7-4C85-9243-2913CBBE0007");
            // Buttons are only ever unhidden here. Any button not listed, or every button when the
            // list is empty, keeps the Hidden state from the markup. The Delete permission reveals
            // both delete controls.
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
                    this.btnDelete.Hidden = false;
                    this.btnMenuDelete.Hidden = false;
                }
            }
        }
        protected void Grid1_RowSelect(object sender, GridRowSelectEventArgs e)
        {
            EditData();
        }

        protected void btnNew_Click(object sender, EventArgs e)
        {
            // With the id cleared, the next save adds a record. Delete is disabled until a row is
            // loaded.
            hfFormID.Text = string.Empty;
            this.txtConstValue.Text = string.Empty;
            this.txtConstText.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
    }
}
