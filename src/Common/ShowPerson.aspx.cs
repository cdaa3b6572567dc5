/*
 * Lets the user pick people and returns the choice to the window that opened this page. On first
 * load it fills RadioButtonList1 with users who belong to one fixed unit and are linked to the
 * current login project. On save it joins the values selected in DropDownBox1 with commas, writes
 * them back through the active window, and hides that window.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;

namespace FineUIPro.Web.common
{
    public partial class ShowPerson : PageBase
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.BindDropDownBox();
            }
        }
        #endregion

        #region 点击保存按钮触发保存事件
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string userId = string.Empty;
            string[] userArr = this.DropDownBox1.Values;
            foreach (string arr in userArr)
            {
                userId = userId + arr + ",";
            }
            if (!string.IsNullOrEmpty(userId))
            {
                // Drops the trailing comma, so the values "a" and "b" build "a,b," and become
                // "a,b". With nothing selected the string stays empty and is written back as it
                // is.
                userId = userId.Substring(0, userId.LastIndexOf(","));
            }

            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(new string[] { userId }) + ActiveWindow.GetHideReference());
        }
        #endregion

        #region 下拉菜单树绑定
        private void BindDropDownBox()
        {
            string strSql = "select u.UserId,u.UserName from Sys_User u left join Project_User pu on u.UserId=pu.UserId where u.UnitId='a8d4c65c-b282-4cba-871d-2d086e37e2a6' and pu.ProjectId=@ProjectId";
            // A null login project is sent as DBNull, so the ProjectId equality matches no row and
            // the list binds empty.
            SqlParameter[] parameter = new SqlParameter[] { new SqlParameter("@ProjectId", (object)this.CurrUser.LoginProjectId ?? DBNull.Value) };
            DataTable dt = SQLHelper.GetDataTableRunText(strSql, parameter);
            this.RadioButtonList1.DataSource = dt;
            this.RadioButtonList1.DataTextField = "UserName";
            this.RadioButtonList1.DataValueField = "UserId";
            this.RadioButtonList1.DataBind();
        }
        #endregion
    }
}
