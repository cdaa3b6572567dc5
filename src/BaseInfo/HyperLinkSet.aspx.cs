/*
 * Lists every row of Base_HyperLinkSet in a paged grid and edits each row's name, URL and remark
 * in a form beside it. BindGrid reloads the whole table on each call and passes Grid1 one page of
 * it. Choosing a row, or the edit menu, fills the form and stores the record id in hfFormID. That
 * id then makes Save update rather than add, and tells the form's Delete which row to remove. The
 * form is shown only to the account "gly"; buttons are revealed from permissions on first load,
 * and adds, updates and deletes are logged.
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
    public partial class HyperLinkSet : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything in this block runs only on the first request. Postbacks rebind through
            // the event handlers instead.
            if (!IsPostBack)
            {
                GetButtonPower();
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // Visibility of the edit form depends solely on the account string. Every other
                // account gets the grid with the form hidden.
                if (CurrUser.Account == "gly")
                {
                    this.SimpleForm1.Hidden = false;
                }
                else
                {
                    this.SimpleForm1.Hidden = true;
                }
                BindGrid();
            }
        }
        private void BindGrid()
        {
            string strSql = @"SELECT * FROM  dbo.Base_HyperLinkSet";
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, null);
            // The row count of the whole table goes to RecordCount before paging.
            // GetPagedDataTable receives Grid1, so it can read the PageIndex and PageSize the
            // handlers set.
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
            // The id is taken as it stands in hfFormID. Afterwards the id and all three text boxes
            // are cleared, so the form is empty and the next save adds.
            HyperLinkSetService.DeleteHyperLinkSetById(hfFormID.Text);
            hfFormID.Text = string.Empty;
            txtHyperLinkName.Text = string.Empty;
            txtHyperLinkUrl.Text = string.Empty;
            txtRemark.Text = string.Empty;
            Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the application information");
            BindGrid();
        }
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }
        private void DeleteData()
        {
            // An empty selection does nothing silently. Every pass deletes one row, clears the
            // form and writes one log entry, so the form ends up empty whatever it held, and the
            // grid is rebound once at the end.
            if (this.Grid1.SelectedRowIndexArray.Length > 0)
            {
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    HyperLinkSetService.DeleteHyperLinkSetById(Grid1.DataKeys[rowIndex][0].ToString());
                    hfFormID.Text = string.Empty;
                    txtHyperLinkName.Text = string.Empty;
                    txtHyperLinkUrl.Text = string.Empty;
                    txtRemark.Text = string.Empty;
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Delete the application information");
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
            // Only an empty selection is rejected. The record loaded is the one SelectedRowID
            // names, and a null lookup changes nothing on the form.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("Please select at least one record！", MessageBoxIcon.Warning);
                return;
            }
            string hyperLinkSetId = Grid1.SelectedRowID;
            Base_HyperLinkSet hyperLinkSet = HyperLinkSetService.GetHyperLinkSetById(hyperLinkSetId);
            if (hyperLinkSet != null)
            {
                txtHyperLinkName.Text = hyperLinkSet.HyperLinkName;
                txtHyperLinkUrl.Text = hyperLinkSet.HyperLinkUrl;
                txtRemark.Text = hyperLinkSet.Remark;
                hfFormID.Text = hyperLinkSetId;
                btnDelete.Enabled = true;
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string HyperLinkSetId = hfFormID.Text;

            // Only the trimmed name is checked, together with the current hidden id. The URL and
            // remark are saved without any check.
            if (!HyperLinkSetService.IsExitHyperLinkName(this.txtHyperLinkName.Text.Trim(), HyperLinkSetId))
            {
                Base_HyperLinkSet newHyperLinkSet = new Base_HyperLinkSet
                {
                    HyperLinkName = this.txtHyperLinkName.Text.Trim(),
                    HyperLinkUrl = this.txtHyperLinkUrl.Text.Trim(),
                    Remark = this.txtRemark.Text.Trim(),
                };
                // An empty hidden id means a new row with an id from SQLHelper.GetNewID. Otherwise
                // the row with the hidden id is updated.
                if (string.IsNullOrEmpty(HyperLinkSetId))
                {
                    newHyperLinkSet.HyperLinkId = SQLHelper.GetNewID(typeof(Base_HyperLinkSet));

                    HyperLinkSetService.AddHyperLinkSet(newHyperLinkSet);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Add the application information");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                else
                {
                    newHyperLinkSet.HyperLinkId = HyperLinkSetId;
                    HyperLinkSetService.UpdateHyperLinkSet(newHyperLinkSet);
                    Sys_LogService.AddLog(this.CurrUser.UserId, "Modify the application information");
                    ShowNotify("Save Successfully!", MessageBoxIcon.Success);
                }
                // The reset and rebind run only after a successful add or update. The
                // duplicate-name branch leaves the form as typed.
                this.SimpleForm1.Reset();
                BindGrid();
            }
            else
            {
                ShowNotify("The application name already exists！", MessageBoxIcon.Warning);
                return;
            }
        }
        private void GetButtonPower()
        { 
            var buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "CE289C0B-7E32-4DD3-B02E-60368EE47CCB");
            // Buttons are only ever unhidden here. Any button not in the permission list, or every
            // button when the list is empty, keeps its Hidden state from the markup. The Delete
            // permission reveals both delete controls.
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
            // With the id cleared, the next save adds a new row. Delete is disabled because
            // nothing is loaded.
            hfFormID.Text = string.Empty;
            txtHyperLinkName.Text = string.Empty;
            txtHyperLinkUrl.Text = string.Empty;
            txtRemark.Text = string.Empty;
            this.btnDelete.Enabled = false;
        }
    }
}
