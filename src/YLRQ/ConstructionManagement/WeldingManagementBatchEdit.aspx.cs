/*
 * Creates a run of weld records in one step from a numeric start and end code; all of them share
 * one set of material, groove, size, unit and heat-treatment values. The project id arrives in the
 * query string on first load and is held in ViewState. LoadData fills the drop-downs, and the copy
 * button can prefill the shared values from an existing weld. On save the inputs are checked and
 * one record is built per number in the range. If any generated code already exists in the project
 * the whole batch is rejected; otherwise it is inserted with a single SubmitChanges and the popup
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace FineUIPro.Web.YLRQ.ConstructionManagement
{
    public partial class WeldingManagementBatchEdit : PageBase
    {
        #region 定义项
        /// <summary>
        /// 项目Id
        /// </summary>
        private string ProjectId
        {
            get
            {
                // ViewState keeps the project id read from the query string on first load, so the
                // save and copy postbacks still have it.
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
                this.ProjectId = Request.Params["ProjectId"];
                LoadData();
            }
        }

        /// <summary>
        /// 加载下拉选择框
        /// </summary>
        public void LoadData()
        {
            ////材质1
            this.ddlTextureMaterial1.DataTextField = "STE_Code";
            // LoadData must run before any SelectedValue is set, because a value can be selected
            // only once it is in the bound list.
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
            // The creator list defaults to the current user.
            this.drpCreate.SelectedValue = this.CurrUser.UserId;

            ////施工方
            this.ddlUnit.DataTextField = "UnitName";
            this.ddlUnit.DataValueField = "UnitId";
            // Construction units are limited to this project's units whose UnitType contains "4".
            this.ddlUnit.DataSource = Funs.DB.View_Common_Project_UnitList.Where(p => p.ProjectId == this.ProjectId && p.UnitType.Contains("4")).ToList();
            this.ddlUnit.DataBind();
            BLL.Funs.FineUIPleaseSelect(this.ddlUnit);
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
                // The checks treat the value "null" as the please-select entry, so each required
                // list must hold a real choice.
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
                // IsInt rejects any text Convert.ToInt32 cannot parse, such as letters, an empty
                // box or a number beyond the int range.
                if (!IsInt(this.txtStart.Text.Trim()))
                {
                    Alert.ShowInTop("开始编号非数字！", MessageBoxIcon.Warning);
                    return;
                }

                if (!IsInt(this.txtEnd.Text.Trim()))
                {
                    Alert.ShowInTop("结束编号非数字！", MessageBoxIcon.Warning);
                    return;
                }

                int start = Funs.GetNewIntOrZero(this.txtStart.Text.Trim());
                int end = Funs.GetNewIntOrZero(this.txtEnd.Text.Trim());
                // A range whose end is below its start would build nothing, so it is refused;
                // equal numbers give exactly one record.
                if (end < start)
                {
                    Alert.ShowInTop("起编号应小于等于止编号！", MessageBoxIcon.Warning);
                    return;
                }

                List<Model.PV_WeldInformation> woldInfos = new List<Model.PV_WeldInformation>();
                // One record is built per number from start to end inclusive, all sharing the
                // form's values, and each gets its own new GUID as WeldingId.
                for (int i = start; i <= end; i++)
                {
                    var startLength = this.txtStart.Text.Trim().Replace(start.ToString(), "");
                    var endLength = this.txtEnd.Text.Trim().Replace(end.ToString(), "");
                    Model.PV_WeldInformation weldInfo = new Model.PV_WeldInformation();
                    weldInfo.ProjectId = this.ProjectId;
                    weldInfo.TextureMaterial1 = this.ddlTextureMaterial1.SelectedValue; ;
                    weldInfo.TextureMaterial2 = this.ddlTextureMaterial2.SelectedValue;
                    weldInfo.WeldLength = this.txtWeldLength.Text;
                    weldInfo.WeldUnit =int.Parse( this.ddlWeldUnit.SelectedValue);
                    weldInfo.GrooveType = this.ddlGrooveType.SelectedValue;
                    weldInfo.Thickness = this.txtThickness.Text;
                    // Heat-treatment choices are stored as one string joined with "|", which the
                    // copy button splits back apart; with none chosen the field is null.
                    weldInfo.HeatTreatmentType = (this.ddlHeatTreatmentType.Values.Length > 0 ? string.Join("|", this.ddlHeatTreatmentType.Values) : null);

                    weldInfo.CreateId = this.drpCreate.SelectedValue;
                    weldInfo.CreateTime = DateTime.Now;
                    weldInfo.WeldingId =Guid.NewGuid().ToString(); ;
                    
                    // Every number but the last is zero-padded to the length of the start text.
                    // The last one is the end text with each occurrence of its number removed,
                    // followed by the number. For start "001" and end "010" parsed as 1 and 10,
                    // numbers 1 to 9 become "001" to "009". For 10, endLength is "010" without
                    // "10", which is "0", giving "010". With prefix "HF-" the codes therefore run
                    // from "HF-001" to "HF-010".
                    string codeTemp = i == end ? endLength + i : i.ToString().PadLeft(this.txtStart.Text.Trim().Length, '0');
                    weldInfo.WeldingCode = string.Format("{0}{1}", this.txtWeldingCode.Text, codeTemp);


                    weldInfo.UnitId =this.ddlUnit.SelectedValue;
                    // Unit "1" writes the description as length x thickness, and any other unit
                    // prefixes Φ; length 50 and thickness 6 give "50x6" or "Φ50x6".
                    if (this.ddlWeldUnit.SelectedValue == "1")
                    {
                        weldInfo.JointDesc = weldInfo.WeldLength + "x" + weldInfo.Thickness;
                    }
                    else
                    {
                        weldInfo.JointDesc = "Φ" + weldInfo.WeldLength + "x" + weldInfo.Thickness;
                    }
                    woldInfos.Add(weldInfo);

                }
                // The generated codes are checked against this project's existing welds in one
                // query, and any clash rejects the whole batch before anything is inserted.
                if(Funs.DB.PV_WeldInformation.Where(p=> woldInfos.ConvertAll<string>(x=>x.WeldingCode).Contains(p.WeldingCode)&& p.ProjectId==ProjectId).Count()>0)
                {
                    Alert.ShowInTop("焊缝编号已存在！", MessageBoxIcon.Warning);
                    return;
                }
                // All records are inserted with a single SubmitChanges, and then the action is
                // logged.
                Funs.DB.PV_WeldInformation.InsertAllOnSubmit(woldInfos);
                Funs.DB.SubmitChanges();
                 BLL.Sys_LogService.AddLog(Const.System_4, this.CurrUser.Account, this.CurrUser.UserId, ("批量添加焊缝信息！"));

                // Hiding the window with a postback lets the list page rebind and show the new
                // welds.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                ShowNotify("提交成功！", MessageBoxIcon.Success);
            }
            catch (Exception ex)
            {
                // Any exception, including one from int.Parse on the weld unit, is shown as a
                // warning and nothing further runs.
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
            // Copy takes the first weld with the typed code from any project and fills the shared
            // fields from it, leaving the code range and creator unchanged; nothing happens if no
            // weld matches.
            Model.PV_WeldInformation weldInfo = Funs.DB.PV_WeldInformation.FirstOrDefault(p => p.WeldingCode == this.txtWeldingCodeS.Text.Trim());
            if (weldInfo != null)
            {
                this.ddlTextureMaterial1.SelectedValue = weldInfo.TextureMaterial1;
                this.ddlTextureMaterial2.SelectedValue = weldInfo.TextureMaterial2;
                this.txtWeldLength.Text = weldInfo.WeldLength;
                // A weld without a stored unit falls back to "1".
                this.ddlWeldUnit.SelectedValue =weldInfo.WeldUnit.HasValue?weldInfo.WeldUnit.ToString() : "1";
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
            // Picking material 1 also sets material 2 to the same steel, unless the please-select
            // entry was chosen.
            if (this.ddlTextureMaterial1.SelectedValue != "null")
            {
                this.ddlTextureMaterial2.SelectedValue = this.ddlTextureMaterial1.SelectedValue;
            }
        }
        /// <summary>
        /// 是否为数值类型
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsInt(string value)
        {
            // Returns false when Convert.ToInt32 throws and true otherwise; the parsed number
            // itself is not kept.
            bool result = true;
            try
            {
                int i = Convert.ToInt32(value);
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
    }
}
