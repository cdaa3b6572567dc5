/*
 * Edits the single return record tied to one usage slip, named by the usingMatId request value. On
 * first load, the form shows the slip's material name, spec, warranty book and number. It lists
 * the welders from the slip's usage plan and all storemen. Date, amount and storeman are then
 * filled from the existing return record when there is one. Saving builds a record from the slip
 * and the form. It inserts the record when the slip has none, or updates it in place unless the
 * storeman or welder has already confirmed it, then closes the window with a postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;

namespace FineUIPro.Web.WeldMat.Recycle
{
    public partial class RecycleMatTopEdit : PageBase
    {
        #region PageLoad
        /// <summary>
        /// PageLoad
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {               
                string usingMatId = Request.Params["usingMatId"];                
                // usingMatId must name an existing slip whose weld info exists, because both
                // objects are dereferenced below.
                var using_mat = BLL.UsingMatService.GetUsingMatById(usingMatId); //领用单
                var weldInfo = BLL.WeldInfoService.GetWeldInfoById(using_mat.WeldId); //焊材信息
                var weldType = BLL.WeldTypeService.GetWeldTypeById(weldInfo.WeldTypeId); //焊材型号

                this.drpWelder.Items.Clear();
                this.drpWelder.DataTextField = "Text";
                this.drpWelder.DataValueField = "Value";
                // Welder choices come from the slip's usage plan, and the slip's UsingMan is
                // preselected below.
                this.drpWelder.DataSource = BLL.HJGL_PersonManageService.GetWelderByUsingPlan(using_mat.UsingPlanId); //领用计划中的焊工
                this.drpWelder.DataBind();

                this.drpStoreMan.Items.Clear();
                this.drpStoreMan.DataTextField = "Text";
                this.drpStoreMan.DataValueField = "Value";
                this.drpStoreMan.DataSource = BLL.StoremanInfoService.GetStoremanList();
                this.drpStoreMan.DataBind();

                this.txtWeldName.Text = weldInfo.WeldName;
                this.txtWeldSpec.Text = weldInfo.WeldSpec;
                this.txtWarrantybook.Text = using_mat.Warrantybook;
                this.txtNumber.Text = using_mat.Number;
                this.drpWelder.SelectedValue = using_mat.UsingMan;
                // The date defaults to now; an existing record's date replaces it below.
                this.txtRecycleDate.Text = DateTime.Now.ToString();

                // When the current user has a storeman entry, it is preselected; an existing
                // record's StockMan replaces it below.
                var stockMan = BLL.StoremanInfoService.GetStoremanByUserId(this.CurrUser.UserId);
                if (stockMan != null)
                {
                    this.drpStoreMan.SelectedValue = stockMan.StoremanId;
                }

                var topData = BLL.RecycleMatTopService.GetRecycleMatTopByUsingMatId(usingMatId);
                if (topData != null)
                {
                    // RecycleDate and RecycleAmount are read with .Value, so a stored record must
                    // have both set.
                    this.txtRecycleDate.Text = topData.RecycleDate.Value.ToString();
                    this.txtRecycleAmount.Text = topData.RecycleAmount.Value.ToString();
                    this.drpStoreMan.SelectedValue = topData.StockMan;
                }               
            }
        }
        #endregion
      
        #region 保存数据
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // On postback the ID is read from the request again rather than kept in ViewState.
            string usingMatId = Request.Params["usingMatId"];
            var using_mat = BLL.UsingMatService.GetUsingMatById(usingMatId); //领用单

            var topData =BLL.RecycleMatTopService.GetRecycleMatTopByUsingMatId(usingMatId);
            // Only empty text is rejected here; non-numeric text makes Convert.ToInt32 below
            // throw.
            if (this.txtRecycleAmount.Text == string.Empty)
            {
                ShowNotify("请输入退回数量！");
                return;
            }
            
            // Fields taken from the slip are copied on every save, so an update rewrites them from
            // the current slip.
            Model.Weld_RecycleMatTop newRecycleMatTop = new Model.Weld_RecycleMatTop();
            newRecycleMatTop.ProjectId = using_mat.ProjectId;
            newRecycleMatTop.WeldId = using_mat.WeldId;
            newRecycleMatTop.UsingPlanId = using_mat.UsingPlanId;
            newRecycleMatTop.RecycleAmount = Convert.ToInt32(this.txtRecycleAmount.Text);
            newRecycleMatTop.RecycleMan = this.drpWelder.SelectedValue;
            newRecycleMatTop.StockMan = this.drpStoreMan.SelectedValue;
            // The date text is parsed with Convert.ToDateTime, which uses the server's current
            // culture.
            newRecycleMatTop.RecycleDate = Convert.ToDateTime(this.txtRecycleDate.Text);
            newRecycleMatTop.UsePosition = using_mat.UsePosition;
            newRecycleMatTop.UsingMatId = usingMatId;

            if (topData == null)
            {
                newRecycleMatTop.RecycleMatTopId = SQLHelper.GetNewID(typeof(Model.Weld_RecycleMatTop));
                BLL.RecycleMatTopService.AddRecycleMatTop(newRecycleMatTop);
            }
            else
            {
                // Once either confirmation flag is true, this page can no longer change the
                // record.
                if (topData.IsStoreManConfirm == true || topData.IsWelderConfirm == true)
                {
                    ShowNotify("保管员或焊工已确认，不能修改！");
                    return;
                }

                // Reusing the existing ID makes this an update of the same record, so this page
                // keeps one return record per slip.
                newRecycleMatTop.RecycleMatTopId = topData.RecycleMatTopId;
                BLL.RecycleMatTopService.UpdateRecycleMatTop(newRecycleMatTop);
            }

            // Closes the popup and triggers a postback on the parent page.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());            
        }
        #endregion

    }
}
