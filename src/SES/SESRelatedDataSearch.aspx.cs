/*
 * Serves as a filter dialog for SES related data. It fills the criteria lists, restores earlier
 * choices from the pipe-separated "s" request parameter, and on ok joins the choices into a
 * ten-field pipe string that is written back to the opening window before the dialog hides.
 * Page_Load and btnSure_Click must agree on the field order: record flag, FO number, discipline,
 * contractor, contract admin, buyer, main coordinator, MC department, FC status, FO type. Reset
 * only clears the controls, and nothing reaches the caller until ok is clicked.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Model;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedDataSearch : PageBase
    {
        #region Page_Load
        /// <summary>
        /// Runs only on the first load, because a postback would rebind the lists and overwrite
        /// what the user picked.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Each list is bound and given its please-select item before the "s" values below
                // are applied, so a restored value has an item to match.
                this.drpConstRecords.DataTextField = "ConstText";
                this.drpConstRecords.DataValueField = "ConstValue";
                this.drpConstRecords.DataSource = BLL.ConstValue.drpConstItemList("YesOrNo");
                this.drpConstRecords.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpConstRecords);
                this.drpFCStatus.DataTextField = "ConstText";
                this.drpFCStatus.DataValueField = "ConstValue";
                this.drpFCStatus.DataSource = BLL.ConstValue.drpConstItemList("FC_Status");
                this.drpFCStatus.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpFCStatus);
                BLL.ContractorService.InitDropDownList(this.drpContractor, true);
                this.drpContractAdmin.DataTextField = "UserName";
                this.drpContractAdmin.DataValueField = "UserId";
                // Contract admin choices are limited to the users returned for one fixed role id.
                this.drpContractAdmin.DataSource = BLL.Sys_UserService.getUserListByRoleId("483fa2a4-f9c6-448a-ab6c-ad7424131514", false);
                this.drpContractAdmin.DataBind();
                BLL.Funs.FineUIPleaseSelect(this.drpContractAdmin);
                BLL.Sys_UserService.InitUserDropDownList(this.drpBuyer, true);
                BLL.Sys_UserService.InitUserDropDownList(this.drpMainCoord, true);
                BLL.DepartService.InitDropDownList(this.drpMCDepartment, true);
                BLL.DisciplineService.InitDropDownList(this.drpDiscipline, true);
                BLL.FOTypeService.InitDropDownList(this.drpFoType, true);

                // Positions 0 to 9 follow the order that btnSure_Click writes. For example,
                // "|F1|D|||||||" restores only FO number F1 and discipline D.
                List<string> strList = BLL.Funs.GetStrListByStr(Request.Params["s"],'|');

                if (!string.IsNullOrEmpty(strList[0]))
                {
                    this.drpConstRecords.SelectedValue = strList[0];
                }
                if (!string.IsNullOrEmpty(strList[1]))
                {
                    this.txtFoNo.Text = strList[1];
                }
               
                if (!string.IsNullOrEmpty(strList[2]))
                {
                    this.drpDiscipline.SelectedValue = strList[2];
                }
               
                if (!string.IsNullOrEmpty(strList[3]))
                {
                    this.drpContractor.SelectedValue = strList[3];
                }
                if (!string.IsNullOrEmpty(strList[4]))
                {
                    this.drpContractAdmin.SelectedValue = strList[4];
                }
                // Position 5 holds the buyer's display name rather than an id, because
                // btnSure_Click writes the item text. The name is mapped back to a user id, and if
                // no user has that name the list keeps its default.
                if (!string.IsNullOrEmpty(strList[5]))
                {
                    var buyer = BLL.Sys_UserService.getUserIdByUserName(strList[5]);
                    if (buyer!=null)
                    {
                        this.drpBuyer.SelectedValue = buyer.UserId;
                    }
                    
                }
                if (!string.IsNullOrEmpty(strList[6]))
                {
                    this.drpMainCoord.SelectedValue = strList[6];
                }
                if (!string.IsNullOrEmpty(strList[7]))
                {
                    // Position 7 is also a name, the department's, and it is turned back into its
                    // DepartId. An unknown name leaves the list unselected.
                    var department = BLL.DepartService.GetDepartByName(strList[7]);
                    if (department!=null)
                    {
                        this.drpMCDepartment.SelectedValue = department.DepartId;
                    }
                   
                }
                if (!string.IsNullOrEmpty(strList[8]))
                {
                    this.drpFCStatus.SelectedValue = strList[8];
                }
                if (!string.IsNullOrEmpty(strList[9]))
                {
                    this.drpFoType.SelectedValue = strList[9];
                }
            }
        }

        #endregion

        #region ok
        /// <summary>
        /// An empty value or the text "null" counts as not chosen, so that field becomes an empty
        /// segment in the result.
        /// </summary>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            string constRecords = "";
            string txtFoNo = this.txtFoNo.Text.Trim();
            string discipline = "";
            string contractor = "";
            string contractAdmin = "";
            string buyer = "";
            string mainCoord = "";
            string mCDepartment = "";
            string fCStatus = "";
            string foType = "";
            
            if (drpConstRecords.SelectedValue != "null" && !string.IsNullOrEmpty(drpConstRecords.SelectedValue))
            {
                // Record flag, buyer, MC department and FC status send the displayed item text
                // rather than the value.
                constRecords = drpConstRecords.SelectedItem.Text.Trim();
            }
            if (drpContractor.SelectedValue != "null" && !string.IsNullOrEmpty(drpContractor.SelectedValue))
            {
                contractor = drpContractor.SelectedValue;
            }
            if (drpContractAdmin.SelectedValue != "null" && !string.IsNullOrEmpty(drpContractAdmin.SelectedValue))
            {
                contractAdmin = drpContractAdmin.SelectedValue;
            }
            if (drpBuyer.SelectedValue != "null" && !string.IsNullOrEmpty(drpBuyer.SelectedValue))
            {
                buyer = drpBuyer.SelectedItem.Text.Trim();
            }
            if (drpMainCoord.SelectedValue != "null" && !string.IsNullOrEmpty(drpMainCoord.SelectedValue))
            {
                mainCoord = drpMainCoord.SelectedValue;
            }
            if (drpMCDepartment.SelectedValue != "null" && !string.IsNullOrEmpty(drpMCDepartment.SelectedValue))
            {
                mCDepartment = drpMCDepartment.SelectedItem.Text.Trim();
            }
            if (drpFCStatus.SelectedValue != "null" && !string.IsNullOrEmpty(drpFCStatus.SelectedValue))
            {
                fCStatus = drpFCStatus.SelectedItem.Text.Trim();
            }
            if (drpDiscipline.SelectedValue != "null" && !string.IsNullOrEmpty(drpDiscipline.SelectedValue))
            {
                discipline = drpDiscipline.SelectedValue;
            }
            if (drpFoType.SelectedValue != "null" && !string.IsNullOrEmpty(drpFoType.SelectedValue))
            {
                foType = drpFoType.SelectedValue;
            }
            // Ten fields are joined by nine pipes. With only FO number F1 and discipline D chosen,
            // the result is "|F1|D|||||||".
            var values = constRecords + "|" + txtFoNo + "|" + discipline + "|" + contractor + "|" + contractAdmin + "|" + buyer + "|" + mainCoord + "|" + mCDepartment + "|" + fCStatus+"|"+foType;
            // Writes the string back to the window that opened this dialog, then hides the dialog
            // with a postback to the opener.
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(values) + ActiveWindow.GetHidePostBackReference());
        }

        #endregion

        #region 重置
        /// <summary>
        /// Moves every list to its first item and empties the FO number. The caller keeps its
        /// previous filter until ok is pressed.
        /// </summary>
        protected void btnReset_Click(object sender, EventArgs e)
        {
            this.drpConstRecords.SelectedIndex = 0;
            this.txtFoNo.Text = string.Empty;
            this.drpDiscipline.SelectedIndex = 0;
            this.drpContractor.SelectedIndex = 0;
            this.drpContractAdmin.SelectedIndex = 0;
            this.drpBuyer.SelectedIndex = 0;
            this.drpMainCoord.SelectedIndex = 0;
            this.drpMCDepartment.SelectedIndex = 0;
            this.drpFCStatus.SelectedIndex = 0;
            this.drpFoType.SelectedIndex = 0;
        }
        #endregion
    }
}
