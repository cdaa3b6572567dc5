/*
 * Adds or edits a single weld record in a popup opened with WeldingId and ProjectId in the query
 * string. An empty WeldingId means a new record. Otherwise the existing row is loaded into the
 * form after LoadData has filled the drop-downs, because the stored values must already be in the
 * lists to be selected. Saving validates the choices and rejects a weld code already used by
 * another record of the same project. It then inserts a new row with a fresh GUID or submits
 * changes to the tracked existing row, logs the action and closes the window. Choosing material 1
 * copies it to material 2 and shows that steel's hardness standard.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldingManagementEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 焊缝Id
        /// </summary>
        private string WeldingId
        {
            // Both ids are held in ViewState after being read from the query string on first load,
            // so later postbacks such as save still see them; an empty WeldingId marks insert
            // mode.
            get
            {
                return (string)ViewState["WeldingId"];
            }
            set
            {
                ViewState["WeldingId"] = value;
            }
        }

        /// <summary>
        /// 项目Id
        /// </summary>
        private string ProjectId
        {
            get
            {
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.WeldingId = Request.Params["WeldingId"];
                this.ProjectId = Request.Params["ProjectId"];
                // LoadData runs before LoadShowInfo because the stored ids can be selected only
                // once the lists are bound.
                LoadData();
                if (!string.IsNullOrEmpty(this.WeldingId) )
                {
                    Model.PV_WeldInformation woldInfo = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == WeldingId);
                    // An id that matches no record leaves the form blank, and saving is then
                    // refused with an error message.
                    if (woldInfo != null)
                    {
                        LoadShowInfo(woldInfo);
                    }
                }

            }
        }

        /// <summary>
        /// 加载下拉选择框
        /// </summary>
        public void LoadData()
        {
            ////材质1
            this.ddlTextureMaterial1.DataTextField = "STE_Code";
            this.ddlTextureMaterial1.DataValueField = "STE_ID";
            this.ddlTextureMaterial1.DataSource = BLL.HJGL_MaterialService.GetSteelList();
            this.ddlTextureMaterial1.DataBind();
            Funs.FineUIPleaseSelect(this.ddlTextureMaterial1);

            ////材质2
            this.ddlTextureMaterial2.DataTextField = "STE_Code";
            this.ddlTextureMaterial2.DataValueField = "STE_ID";
            this.ddlTextureMaterial2.DataSource = BLL.HJGL_MaterialService.GetSteelList();
            this.ddlTextureMaterial2.DataBind();
            Funs.FineUIPleaseSelect(this.ddlTextureMaterial2);

            ////坡口
            this.ddlGrooveType.DataTextField = "JST_Name";
            this.ddlGrooveType.DataValueField = "JST_ID";
            this.ddlGrooveType.DataSource = BLL.HJGL_GrooveService.GetSlopeTypeNameList();
            this.ddlGrooveType.DataBind();
            Funs.FineUIPleaseSelect(this.ddlGrooveType);

            ////建档人
            this.drpCreate.DataTextField = "UserName";
            this.drpCreate.DataValueField = "UserId";
            this.drpCreate.DataSource = BLL.Sys_UserService.GetUserList();
            this.drpCreate.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.drpCreate);
            this.drpCreate.SelectedValue = this.CurrUser.UserId;

            ////施工方
            this.ddlUnit.DataTextField = "UnitName";
            this.ddlUnit.DataValueField = "UnitId";
            // Units are limited to this project's units whose UnitType contains "4".
            this.ddlUnit.DataSource = Funs.DB.View_Common_Project_UnitList.Where(p => p.ProjectId == this.ProjectId &&p.UnitType.Contains("4") ).ToList();
            this.ddlUnit.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlUnit);

        }

        /// <summary>
        /// 显示数据信息
        /// </summary>
        /// <param name="woldInfo"></param>
        public void LoadShowInfo(Model.PV_WeldInformation woldInfo)
        {
            // Fills the form from the record; the creator is not loaded, so drpCreate stays on the
            // current user set by LoadData.
            this.txtWeldingCode.Text = woldInfo.WeldingCode;
            this.ddlTextureMaterial1.SelectedValue = woldInfo.TextureMaterial1;
            this.ddlTextureMaterial2.SelectedValue = woldInfo.TextureMaterial2;
            this.txtWeldLength.Text = woldInfo.WeldLength;
            // A weld without a stored unit shows as "1".
            this.ddlWeldUnit.SelectedValue = woldInfo.WeldUnit.HasValue ? woldInfo.WeldUnit.ToString() : "1";
            this.ddlGrooveType.SelectedValue = woldInfo.GrooveType;
            this.txtThickness.Text = woldInfo.Thickness;
            this.ddlUnit.SelectedValue = woldInfo.UnitId;
            if (!string.IsNullOrEmpty(woldInfo.HeatTreatmentType))
            {
                // The stored heat-treatment string, joined with "|", is split back into the
                // multi-select values.
                string[] HeatTreatmentType = woldInfo.HeatTreatmentType.Split('|');
                this.ddlHeatTreatmentType.Values = HeatTreatmentType;
            }
            // The hardness standard comes from the steel of material 1; if that steel is not found
            // the box keeps its current text.
            var steelInfo = BLL.HJGL_MaterialService.GetSteelBySteID(woldInfo.TextureMaterial1);
            if(steelInfo!=null)
            {
                this.txtHardQuaStandard.Text = steelInfo.HardQuaStandard;
            }
        }

        #endregion

        #region 保存事件
        /// <summary>
        /// 保存按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The value "null" is the please-select entry, so each of the four lists must hold
                // a real choice before the database is queried.
                if (this.ddlTextureMaterial1.SelectedValue == "null")
                {
                    Alert.ShowInTop("请选择材质1！", MessageBoxIcon.Warning);
                    return;
                }
                if (this.ddlTextureMaterial2.SelectedValue == "null")
                {
                    Alert.ShowInTop("请选择材质2！", MessageBoxIcon.Warning);
                    return;
                }
                if (this.ddlGrooveType.SelectedValue == "null")
                {
                    Alert.ShowInTop("请选择坡口类型！", MessageBoxIcon.Warning);
                    return;
                }
                if (this.ddlUnit.SelectedValue == "null")
                {
                    Alert.ShowInTop("请选择施工单位！", MessageBoxIcon.Warning);
                    return;
                }

                Model.PV_WeldInformation weldInfo = new Model.PV_WeldInformation();
                // In edit mode the existing row is fetched from Funs.DB and its fields are changed
                // in place, so the later SubmitChanges writes them as an update.
                if (!string.IsNullOrEmpty(WeldingId))
                {
                    weldInfo = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingId == WeldingId);
                    if (weldInfo == null)
                    {
                        Alert.ShowInTop("传递主键存在异常！", MessageBoxIcon.Warning);
                        return;
                    }
                    // The code must be unique within the project; the record's own row is
                    // excluded, so keeping the same code is allowed.
                    if (Funs.DB.PV_WeldInformation.Where(p => p.WeldingCode == txtWeldingCode.Text && p.WeldingId != WeldingId && p.ProjectId == ProjectId).Count() > 0)
                    {
                        Alert.ShowInTop("焊缝编号已存在！", MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    // For a new weld, any row of the project with this code blocks the insert.
                    if (Funs.DB.PV_WeldInformation.Where(p => p.WeldingCode == txtWeldingCode.Text && p.ProjectId == ProjectId).Count() > 0)
                    {
                        Alert.ShowInTop("焊缝编号已存在！", MessageBoxIcon.Warning);
                        return;
                    }
                        
                }
                weldInfo.ProjectId = this.ProjectId;
                weldInfo.WeldingCode = this.txtWeldingCode.Text;
                weldInfo.TextureMaterial1 = this.ddlTextureMaterial1.SelectedValue;
                weldInfo.TextureMaterial2 = this.ddlTextureMaterial2.SelectedValue;
                weldInfo.WeldLength = this.txtWeldLength.Text;
                // int.Parse throws if the unit value is not an integer, and the catch below turns
                // that into a warning.
                weldInfo.WeldUnit =int.Parse(this.ddlWeldUnit.SelectedValue) ;
                weldInfo.GrooveType = this.ddlGrooveType.SelectedValue;
                weldInfo.Thickness = this.txtThickness.Text;
                // Heat-treatment choices are joined with "|", or stored as null when none are
                // chosen.
                weldInfo.HeatTreatmentType = (this.ddlHeatTreatmentType.Values.Length > 0 ? string.Join("|", this.ddlHeatTreatmentType.Values) : null);

                weldInfo.CreateId = this.drpCreate.SelectedValue;
                // Both insert and update set the creator from the form and CreateTime to the
                // current time.
                weldInfo.CreateTime = DateTime.Now;
                weldInfo.UnitId = this.ddlUnit.SelectedValue;
                // Unit "1" gives length x thickness, and other units prefix Φ; length 50 and
                // thickness 6 give "50x6" or "Φ50x6".
                if (this.ddlWeldUnit.SelectedValue == "1")
                {
                    weldInfo.JointDesc = weldInfo.WeldLength + "x" + weldInfo.Thickness;
                }
                else
                {
                    weldInfo.JointDesc = "Φ" + weldInfo.WeldLength + "x" + weldInfo.Thickness;
                }

                // A new record gets a fresh GUID and is queued for insert, while an edited row is
                // already tracked and only needs SubmitChanges; each path writes its own log
                // entry.
                if (string.IsNullOrEmpty(WeldingId))
                {
                    weldInfo.WeldingId =  Guid.NewGuid().ToString();
                    Funs.DB.PV_WeldInformation.InsertOnSubmit(weldInfo);
                    Funs.DB.SubmitChanges();
                    BLL.Sys_LogService.AddLog(Const.System_4, this.CurrUser.Account, this.CurrUser.UserId, ("添加焊缝信息！"));
                }
                else
                {
                    Funs.DB.SubmitChanges();
                    BLL.Sys_LogService.AddLog(Const.System_4, this.CurrUser.Account, this.CurrUser.UserId, ("修改焊缝信息！"));
                }

                // Hiding the window with a postback lets the list page rebind to show the saved
                // weld.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                ShowNotify("提交成功！", MessageBoxIcon.Success);
            }
            catch (Exception ex)
            {
                Alert.ShowInTop(ex.Message, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 复制事件
        /// <summary>
        /// 复制按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCopy_Click(object sender, EventArgs e)
        {
            // Copy fills every field except the weld code and creator from the first weld with the
            // typed code, searched across all projects; nothing changes when none is found.
            Model.PV_WeldInformation weldInfo = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingCode == this.txtWeldingCodeS.Text.Trim());
            if (weldInfo != null)
            {
                this.ddlTextureMaterial1.SelectedValue = weldInfo.TextureMaterial1;
                this.ddlTextureMaterial2.SelectedValue = weldInfo.TextureMaterial2;
                this.txtWeldLength.Text = weldInfo.WeldLength;
                this.ddlWeldUnit.SelectedValue = weldInfo.WeldUnit.HasValue ? weldInfo.WeldUnit.ToString() : "1";
                this.ddlGrooveType.SelectedValue = weldInfo.GrooveType;
                this.txtThickness.Text = weldInfo.Thickness;
                this.ddlUnit.SelectedValue = weldInfo.UnitId;
                if (!string.IsNullOrEmpty(weldInfo.HeatTreatmentType))
                {
                    string[] HeatTreatmentType = weldInfo.HeatTreatmentType.Split('|');
                    this.ddlHeatTreatmentType.Values = HeatTreatmentType;
                }
            }
        }
        #endregion

        /// <summary>
        /// 材质1发生改变时同时更改材质2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlTextureMaterial1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing material 1 copies it to material 2 and shows its hardness standard;
            // choosing please-select, or a steel that cannot be found, clears the standard.
            if (this.ddlTextureMaterial1.SelectedValue != "null")
            {
                this.ddlTextureMaterial2.SelectedValue = this.ddlTextureMaterial1.SelectedValue;
                var steelInfo = BLL.HJGL_MaterialService.GetSteelBySteID(this.ddlTextureMaterial1.SelectedValue);
                if (steelInfo != null)
                {
                    this.txtHardQuaStandard.Text = steelInfo.HardQuaStandard;
                }
                else
                {
                    this.txtHardQuaStandard.Text = string.Empty;
                }
            }
            else
            {
                this.txtHardQuaStandard.Text = string.Empty;
            }
        }
    }
}
