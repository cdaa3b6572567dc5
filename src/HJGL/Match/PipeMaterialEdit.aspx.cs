/*
 * Adds or edits a material requirement row on a pipeline (ISO_ID): which material it needs and how
 * many. On first load it binds the material dropdown by code and shows the chosen material's name,
 * standard and unit. It refreshes these whenever the selection changes. SaveData either merges the
 * quantity into an existing row for the same material and pipeline, inserts a new row, or updates
 * the row named by PipeMaterialId. The two ids come from the query string and are kept in
 * ViewState across postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.HJGL.Match
{
    public partial class PipeMaterialEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 主键
        /// </summary>
        public string PipeMaterialId
        {
            // Empty when adding; set when editing an existing requirement row.
            get
            {
                return (string)ViewState["PipeMaterialId"];
            }
            set
            {
                ViewState["PipeMaterialId"] = value;
            }
        }

        /// <summary>
        /// 管线Id
        /// </summary>
        public string ISO_ID
        {
            // The pipeline the new row belongs to; it is used only when adding, since edits keep
            // the stored row's pipeline.
            get
            {
                return (string)ViewState["ISO_ID"];
            }
            set
            {
                ViewState["ISO_ID"] = value;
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
                this.PipeMaterialId = Request.Params["PipeMaterialId"];
                this.ISO_ID = Request.Params["ISO_ID"];

                // Items show the material code and carry MaterialId as value, for the logged-in
                // project's materials.
                this.drpMaterial.DataTextField = "Code";
                this.drpMaterial.DataValueField = "MaterialId";
                this.drpMaterial.DataSource = BLL.HJGL_Match_MaterialService.GetMaterialNameList(CurrUser.LoginProjectId);
                this.drpMaterial.DataBind();
                //加载详细
                Model.HJGL_Match_PipeMaterial Material = BLL.HJGL_Match_PipeMaterialService.GetHJGL_Match_PipeMaterialByPipeMaterialId(this.PipeMaterialId);
                // When editing, the stored material is selected and its details are loaded
                // separately from the material table.
                if (Material != null)
                {
                    ///管道组成件
                    this.drpMaterial.SelectedValue = Material.MaterialId;
                    Model.HJGL_Match_Material material = BLL.HJGL_Match_MaterialService.GetMaterialByMaterialId(Material.MaterialId);
                    if (material != null)
                    {
                        ///管道组成件名称
                        this.lbName.Text = material.Name;
                        ///规格
                        this.lbStandard.Text = material.Standard;
                        ///单位
                        this.lbUNIT.Text = material.UNIT;
                    }

                    ///需求数量
                    this.txtNeedCount.Text = Material.NeedCount.ToString();
                }
                else
                {
                    // When adding, the details shown are for the dropdown's default selection
                    // after binding, and the quantity starts at 1.
                    Model.HJGL_Match_Material material = BLL.HJGL_Match_MaterialService.GetMaterialByMaterialId(this.drpMaterial.SelectedValue);
                    if (material != null)
                    {
                        ///管道组成件名称
                        this.lbName.Text = material.Name;
                        ///规格
                        this.lbStandard.Text = material.Standard;
                        ///单位
                        this.lbUNIT.Text = material.UNIT;
                    }
                    this.txtNeedCount.Text = "1";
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
            this.SaveData();
            // Closes the window and posts back the opener, so the parent can reload its list.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }

        /// <summary>
        /// 数据保存方法
        /// </summary>
        private void SaveData()
        {
            Model.HJGL_Match_PipeMaterial newMaterial = new Model.HJGL_Match_PipeMaterial();
            newMaterial.ProjectId = this.CurrUser.LoginProjectId;
            // An empty selection leaves MaterialId unset.
            if (!string.IsNullOrEmpty(this.drpMaterial.SelectedValue))
            {
                newMaterial.MaterialId = this.drpMaterial.SelectedValue;
            }

            newMaterial.NeedCount = BLL.Funs.GetNewDecimal(this.txtNeedCount.Text.Trim());
            if (string.IsNullOrEmpty(this.PipeMaterialId))
            {
                newMaterial.ISO_ID = this.ISO_ID;
                // Looks for a row with the same material on the same pipeline, so one material
                // appears once per pipeline.
                var MaterialPipe = BLL.HJGL_Match_PipeMaterialService.GetHJGL_Match_PipeMaterialByMaterialIdpipelineId(newMaterial.MaterialId, newMaterial.ISO_ID);
                if (MaterialPipe != null)
                {
                    // Quantities add up rather than creating a second row. Example: an existing 4
                    // plus a new 2 gives 6.
                    MaterialPipe.NeedCount = MaterialPipe.NeedCount + newMaterial.NeedCount;
                    BLL.HJGL_Match_PipeMaterialService.UpdateHJGL_Match_PipeMaterial(MaterialPipe);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改管道组成件信息");
                }
                else
                {
                    newMaterial.PipeMaterialId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_Match_PipeMaterial));
                    BLL.HJGL_Match_PipeMaterialService.AddHJGL_Match_PipeMaterial(newMaterial);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加管道组成件信息");
                }
            }
            else
            {
                var oldMaterialPipe = BLL.HJGL_Match_PipeMaterialService.GetHJGL_Match_PipeMaterialByPipeMaterialId(this.PipeMaterialId);
                // If the stored row is gone, nothing is written.
                if (oldMaterialPipe != null)
                {
                    newMaterial.PipeMaterialId = this.PipeMaterialId;
                    // The pipeline and UsedCount are copied from the stored row because the form
                    // does not carry them; without this they would be written as empty.
                    newMaterial.ISO_ID = oldMaterialPipe.ISO_ID;
                    newMaterial.UsedCount = oldMaterialPipe.UsedCount;
                    BLL.HJGL_Match_PipeMaterialService.UpdateHJGL_Match_PipeMaterial(newMaterial);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改管道组成件信息");
                }
            }
        }
        #endregion

        #region 组成件
        /// <summary>
        /// 组成件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the newly selected material's details, or clears all three fields when no
            // material matches.
            Model.HJGL_Match_Material material = BLL.HJGL_Match_MaterialService.GetMaterialByMaterialId(this.drpMaterial.SelectedValue);
            if (material != null)
            {
                ///管道组成件名称
                this.lbName.Text = material.Name;
                ///规格
                this.lbStandard.Text = material.Standard;
                ///单位
                this.lbUNIT.Text = material.UNIT;
            }
            else
            {
                ///管道组成件名称
                this.lbName.Text = string.Empty;
                ///规格
                this.lbStandard.Text = string.Empty;
                ///单位
                this.lbUNIT.Text = string.Empty;
            }
        }
        #endregion
    }
}
