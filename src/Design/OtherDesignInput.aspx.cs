/*
 * Adds a design input outside the usual source. The form's names, number and two disciplines
 * become a new Design_Input row for the eProjectId query parameter, which is then saved through
 * Funs.DB.
 */
using System;
using System.Data.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;

namespace FineUIPro.Web.Design
{
    public partial class OtherDesignInput : PageBase
    {
        #region Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The close button hides the dialog on the client without posting back.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference(); 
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
            // A selected value of "0" means no discipline was chosen, so saving stops before
            // anything is written.
            if (this.drpIssuedDiscipline.SelectedValue == "0")
            {
                Alert.ShowInTop("提出专业不能为空!", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpReceivedDiscipline.SelectedValue == "0")
            {
                Alert.ShowInTop("接收专业不能为空!", MessageBoxIcon.Warning);
                return;
            }
            Model.Design_Input newInput = new Model.Design_Input();
            newInput.DesignInputId = Guid.NewGuid().ToString();
            newInput.EProjectId = Request.Params["eProjectId"];
            newInput.DesignInputChName = this.txtDesignInputChName.Text.Trim();
            newInput.DesignInputEnName = this.txtDesignInputEnName.Text.Trim();
            newInput.DesignInputNo = this.txtDesignInputNo.Text.Trim();
            // Discipline values hold a code and a name split on '-'. For example, "PI-Piping"
            // gives code "PI" and name "Piping". Only the first two parts are used, so "A-B-C"
            // stores name "B".
            var IssuedDiscipline = this.drpIssuedDiscipline.SelectedValue.Split('-');
            newInput.IssuedDiscipline = IssuedDiscipline[1];
            newInput.IssuedDisciplineCode = IssuedDiscipline[0];
            var ReceivedDiscipline = this.drpReceivedDiscipline.SelectedValue.Split('-');
            newInput.ReceivedDiscipline = ReceivedDiscipline[1];
            newInput.ReceivedDisciplineCode = ReceivedDiscipline[0];
            // The row is inserted and committed directly through the shared data context.
            Funs.DB.Design_Input.InsertOnSubmit(newInput);
            Funs.DB.SubmitChanges();
            ShowNotify("Save successfully!", MessageBoxIcon.Success);
            // Closes the dialog with a postback so the opener can reload its list.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
