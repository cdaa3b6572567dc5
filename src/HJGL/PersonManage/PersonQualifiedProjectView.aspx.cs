/*
 * Shows one welder qualification record read-only. On first load it takes WelderQualifiedProjectId
 * and WED_ID from the request and fills the qualification code and limit date from the stored
 * record. It then fills the welder name and code labels from the welder record. Both ids are kept
 * in ViewState so they persist across postbacks, and the close button only hides the hosting
 * window on the client.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.HJGL.PersonManage
{
    public partial class PersonQualifiedProjectView : PageBase
    {
        #region 定义项
        /// <summary>
        /// Kept in ViewState, so the value survives postbacks without being read from the request
        /// again.
        /// </summary>
        public string WelderQualifiedProjectId
        {
            get
            {
                return (string)ViewState["WelderQualifiedProjectId"];
            }
            set
            {
                ViewState["WelderQualifiedProjectId"] = value;
            }
        }
         /// <summary>
         /// Can come from the request or from the loaded qualification record; the record's value
         /// wins.
         /// </summary>
         public string WED_ID
        {
            get
            {
                return (string)ViewState["WED_ID"];
            }
            set
            {
                ViewState["WED_ID"] = value;
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 初始加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Wires the close button to hide the active window on the client, with no server
                // round trip.
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.WelderQualifiedProjectId = Request.Params["WelderQualifiedProjectId"];
                this.WED_ID = Request.Params["WED_ID"];
                if (!string.IsNullOrEmpty(this.WelderQualifiedProjectId))
                {
                    Model.HJGL_BS_WelderQualifiedProject welderQualifiedProject = BLL.HJGL_WelderQualifiedProjectService.GetWelderQualifiedProjectById(this.WelderQualifiedProjectId);
                    if (welderQualifiedProject != null)
                    {
                        // The record's own welder id replaces any WED_ID passed in the request, so
                        // the labels match the record.
                        this.WED_ID = welderQualifiedProject.WED_ID;
                        this.txtQualifiedProjectCode.Text = welderQualifiedProject.QualifiedProjectCode;
                        // A null limit date leaves the date picker empty; any other date is shown
                        // as yyyy-MM-dd, such as 2020-03-05.
                        if (welderQualifiedProject.LimitDate != null)
                        {
                            this.txtLimitDate.Text = string.Format("{0:yyyy-MM-dd}", welderQualifiedProject.LimitDate);
                        }
                    }
                }

                // Runs even when no qualification record was found, using whichever WED_ID was
                // settled on above; an unknown welder leaves the labels unchanged.
                Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(this.WED_ID);
                if (welder != null)
                {
                    this.lbWedlerName.Text = welder.WED_Name;
                    this.lbWedlerCode.Text = welder.WED_Code;
                }
            }
        }
        #endregion


    }
}
