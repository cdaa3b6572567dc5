using BLL;
using System;
using System.Linq;

namespace FineUIPro.Web.HJGL.DataIn
{
    /// <summary>
    /// 导入数据维护: one imported row of HJGL_Sys_DataInTemp (the import list's edit), Value1..Value35 as the import writes them.
    /// </summary>
    public partial class DataInEdit : PageBase
    {
        private const int ValueCount = 35;

        public string TempId
        {
            get
            {
                return (string)ViewState["TempId"];
            }
            set
            {
                ViewState["TempId"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                TempId = Request.Params["TempId"];
                var getDataInTemp = GetDataInTemp();
                if (getDataInTemp != null)
                {
                    for (int i = 1; i <= ValueCount; i++)
                    {
                        ValueBox(i).Text = (string)typeof(Model.HJGL_Sys_DataInTemp).GetProperty("Value" + i).GetValue(getDataInTemp);
                    }
                    this.lbErrCout.Text = getDataInTemp.ToopValue;
                }
            }
        }

        /// <summary>
        /// The row of the logged-in user's current project (as the import list shows it).
        /// </summary>
        private Model.HJGL_Sys_DataInTemp GetDataInTemp()
        {
            return Funs.DB.HJGL_Sys_DataInTemp.FirstOrDefault(x => x.TempId == TempId && x.ProjectId == CurrUser.LoginProjectId && x.UserId == CurrUser.UserId);
        }

        private TextBox ValueBox(int i)
        {
            return (TextBox)this.form1.FindControl("txtValue" + i);
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            var getDataInTemp = GetDataInTemp();
            if (getDataInTemp != null)
            {
                for (int i = 1; i <= ValueCount; i++)
                {
                    typeof(Model.HJGL_Sys_DataInTemp).GetProperty("Value" + i).SetValue(getDataInTemp, ValueBox(i).Text.Trim());
                }
                // The row is corrected: its error notes go until the next 保存 checks it again.
                getDataInTemp.ToopValue = null;
                Funs.DB.SubmitChanges();
                BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改导入信息");
            }
            ShowNotify("保存成功！", MessageBoxIcon.Success);
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }
    }
}
