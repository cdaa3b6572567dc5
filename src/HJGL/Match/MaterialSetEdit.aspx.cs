/*
 * Creates or updates one material (code, name, standard, steel name, unit) for the logged-in
 * project. MaterialId from the query string decides the mode: empty means insert, otherwise the
 * stored record is loaded into the form and then updated. Saving is refused when the code or the
 * name already exists, and after a successful save the window closes and its opener refreshes.
 */
using BLL;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.Match
{
    public partial class MaterialSetEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 主键
        /// </summary>
        public string MaterialId
        {
            // Kept in ViewState so the id survives the save postback; SaveData sets it after an
            // insert.
            get
            {
                return (string)ViewState["MaterialId"];
            }
            set
            {
                ViewState["MaterialId"] = value;
            }
        }
        #endregion

        #region 加载
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                this.MaterialId = Request.Params["MaterialId"];

                //加载详细
                Model.HJGL_Match_Material Material = BLL.HJGL_Match_MaterialService.GetMaterialByMaterialId(this.MaterialId);
                // An unknown or empty id leaves the form blank, as for a new material.
                if (Material != null)
                {
                    ///代码
                    this.txtCode.Text = Material.Code;
                    ///名称
                    this.txtName.Text = Material.Name;
                    ///规格
                    this.txtStandard.Text = Material.Standard;
                    ///钢印
                    this.txtSteelName.Text = Material.SteelName;
                    ///单位
                    this.txtUNIT.Text = Material.UNIT;
                }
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
            // The current id is passed along with the code; a match shows a warning and returns
            // before any write.
            if (BLL.HJGL_Match_MaterialService.IsExistMaterialByMaterialIdCode(this.MaterialId, this.txtCode.Text.Trim()))
            {
                Alert.ShowInTop("该组件代码已存在", MessageBoxIcon.Warning);
                return;
            }
            // The name is checked the same way, only after the code check has passed.
            if (BLL.HJGL_Match_MaterialService.IsExistMaterialByMaterialIdName(this.MaterialId, this.txtName.Text.Trim()))
            {
                Alert.ShowInTop("该组件名称已存在", MessageBoxIcon.Warning);
                return;
            }
            this.SaveData();
            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
        }

        /// <summary>
        /// 数据保存方法
        /// </summary>
        private void SaveData()
        {
            // Every field comes from the trimmed form values, and the project is always the
            // logged-in one.
            Model.HJGL_Match_Material newMaterial = new Model.HJGL_Match_Material();
            newMaterial.Code = this.txtCode.Text.Trim();
            newMaterial.Name = this.txtName.Text.Trim();
            newMaterial.Standard = this.txtStandard.Text.Trim();
            newMaterial.SteelName = this.txtSteelName.Text.Trim();
            newMaterial.UNIT = this.txtUNIT.Text.Trim();
            newMaterial.ProjectId = this.CurrUser.LoginProjectId;

            if (string.IsNullOrEmpty(this.MaterialId))
            {
                // The generated id is stored in ViewState too, so a repeat save in the same window
                // updates instead of inserting twice.
                this.MaterialId = newMaterial.MaterialId = SQLHelper.GetNewID(typeof(Model.HJGL_Match_Material));
                BLL.HJGL_Match_MaterialService.AddMaterial(newMaterial);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加管道组成件信息");
            }
            else
            {
                newMaterial.MaterialId = this.MaterialId;
                BLL.HJGL_Match_MaterialService.UpdateMaterial(newMaterial);
                BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加管道组成件信息");
            }
        }
        #endregion
    }
}
