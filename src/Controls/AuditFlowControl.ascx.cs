/*
 * Lets a reviewer choose the next approval step of a flow and the person who will handle it. On
 * first load it copies MenuId and Step into view state as FlowModule and AudiFlowStep. If the
 * current step is the flow's first step, it hides the opinion and agree inputs. It fills drpType
 * with the following steps, or with the end-step list when already at the end step. Choosing a
 * step, or switching between agree and disagree, rebinds drpPerson to project users whose role
 * fits that step and retitles Panel5 with the role names. Opinions, IsAgree, NextStep and
 * HandleUser expose the choices to the hosting page.
 */
using System;
using System.Data;
using BLL;
using System.Data.SqlClient;

namespace FineUIPro.Web.Controls
{
    public class AuditFlowControl : System.Web.UI.UserControl
    {
        protected Panel Panel1;
        protected Panel Panel3;
        protected Form Form3;
        protected TextArea txtOpinions;
        protected Panel Panel5;
        protected Form Form4;
        protected RadioButtonList rblIsAgree;
        protected DropDownList drpType;
        protected DropDownList drpPerson;

        /// <summary>
        /// MenuId and Step are plain properties set by the host and are not kept across postbacks,
        /// so Page_Load copies them into view state on first load.
        /// </summary>
        public string MenuId
        {
            get;
            set;
        }
        public int Step
        {
            get;
            set;
        }
        public string Opinions
        {
            get
            {
                return this.txtOpinions.Text.Trim();
            }
        }
        /// <summary>
        /// Parses drpType's selected value as a step number and returns null only when
        /// SelectedValue is null; a non-numeric value makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public int? NextStep
        {
            get
            {
                if (drpType.SelectedValue != null)
                {
                    return Convert.ToInt32(drpType.SelectedValue.Trim());
                }
                return null;
            }

        }
        public string HandleUser
        {
            get
            {
                return drpPerson.SelectedValue;
            }
        }
        /// <summary>
        /// Convert.ToBoolean needs the radio item values to be the text "True" or "False";
        /// rblIsAgree_SelectedIndexChanged compares against "True" in the same way.
        /// </summary>
        public bool IsAgree
        {
            get
            {
                return Convert.ToBoolean(rblIsAgree.SelectedValue);
            }
        }
        public string FlowModule
        {
            get
            {
                return (string)this.ViewState["FlowModule"];
            }
            set
            {
                this.ViewState["FlowModule"] = value;
            }
        }
        /// <summary>
        /// The unboxing cast throws if this is read before it is set, so Page_Load must set it on
        /// first load before any handler uses it.
        /// </summary>
        public int AudiFlowStep
        {
            get
            {
                return (int)this.ViewState["AudiFlowStep"];
            }
            set
            {
                this.ViewState["AudiFlowStep"] = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                this.FlowModule = this.MenuId;
                this.AudiFlowStep = this.Step;
                // Because of ?., a module with no first step compares null to the step, which is
                // false, so the opinion and agree inputs stay visible.
                if (BLL.AudiFlowService.GetFristAuditFlowStep(this.FlowModule)?.AudiFlowStep == this.AudiFlowStep)
                {
                    this.txtOpinions.Hidden = true;
                    this.rblIsAgree.Hidden = true;
                }
                else
                {
                    this.txtOpinions.Hidden = false;
                    this.rblIsAgree.Hidden = false;
                }
                this.drpType.Items.Clear();
                this.drpType.DataTextField = "AuditFlowName";
                this.drpType.DataValueField = "AudiFlowStep";
                // With no end step defined, null != AudiFlowStep is true, so the ordinary
                // next-step list is bound.
                if (BLL.AudiFlowService.GetEndAuditFlowStep(this.FlowModule)?.AudiFlowStep != this.AudiFlowStep)
                {
                    this.drpType.DataSource = AudiFlowService.GetNextAuditFlowStep(this.FlowModule, this.AudiFlowStep);
                }
                else
                {
                    this.drpType.DataSource = AudiFlowService.GetEndAuditFlowStepList(this.FlowModule);
                    this.drpPerson.Hidden = true;
                }
                this.drpType.DataBind();
                // The first entry is selected so that the role lookup just below has a step to
                // read.
                this.drpType.SelectedIndex = 0;

                Model.AudiFlow af = BLL.AudiFlowService.GetAuditFlow(FlowModule, Convert.ToInt32(drpType.SelectedValue));
                if (af != null)
                {
                    BindAuditUser(af.RoleId ?? "");
                    GetPanlTitle(ConvertRole(af.RoleId));
                }
                // This runs after the users were bound above, so at the step just before the end
                // step it overrides that binding with an empty, hidden person list.
                if (AudiFlowStep == AudiFlowService.GetPreStepOfEndStep(this.FlowModule))
                {
                    this.drpPerson.Items.Clear();
                    this.drpPerson.Hidden = true;
                }
            }
        }
        protected void drpType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares the selected text with the end step number formatted by ToString, for
            // example end step 5 gives "5". With no end step the right side is null, so the else
            // branch runs.
            if (drpType.SelectedValue == BLL.AudiFlowService.GetEndAuditFlowStep(this.FlowModule)?.AudiFlowStep.ToString())
            {
                this.drpPerson.Items.Clear();
                this.drpPerson.Hidden = true;
            }
            else
            {
                this.drpPerson.Items.Clear();
                this.drpPerson.Hidden = false;
                Model.AudiFlow af = BLL.AudiFlowService.GetAuditFlow(FlowModule, Convert.ToInt32(drpType.SelectedValue));
                if (af != null)
                {
                    BindAuditUser(af.RoleId ?? "");
                    GetPanlTitle(ConvertRole(af.RoleId));
                }
            }
        }


        /// <summary>
        /// Rebuilds the step list whenever agree or disagree changes. It needs the flow to have an
        /// end step; otherwise it only shows a warning.
        /// </summary>
        protected void rblIsAgree_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (BLL.AudiFlowService.GetEndAuditFlowStep(this.FlowModule) != null)
            {
                this.drpType.Items.Clear();
                this.drpType.DataTextField = "AuditFlowName";
                this.drpType.DataValueField = "AudiFlowStep";
                // Agree offers the same forward list as Page_Load. Disagree binds every step of
                // the module (null id argument), so the flow can be sent to any step, and shows
                // drpPerson again.
                if (rblIsAgree.SelectedValue == "True")
                {

                    if (BLL.AudiFlowService.GetEndAuditFlowStep(this.FlowModule).AudiFlowStep != this.AudiFlowStep)
                    {
                        this.drpType.DataSource = AudiFlowService.GetNextAuditFlowStep(this.FlowModule, this.AudiFlowStep);
                    }
                    else
                    {
                        this.drpType.DataSource = AudiFlowService.GetEndAuditFlowStepList(this.FlowModule);
                    }
                    this.drpType.DataBind();
                }
                else
                {
                    this.drpPerson.Hidden = false;
                    this.drpType.DataSource = AudiFlowService.GetAudiFlowsByFlowModuleAndAudiFlowId(this.FlowModule, null);
                    this.drpType.DataBind();
                    BLL.Funs.FineUIReCompileSelect(drpType);
                }

                this.drpType.SelectedIndex = 0;
                // If the first offered entry is the end step, the person list is hidden; unlike
                // drpType_SelectedIndexChanged, its items are not cleared here.
                if (drpType.SelectedValue == BLL.AudiFlowService.GetEndAuditFlowStep(this.FlowModule).AudiFlowStep.ToString())
                {
                    this.drpPerson.Hidden = true;
                }

                Model.AudiFlow af = null;

                // A step value of "0" is not looked up directly and resolves to the flow's first
                // step instead.
                if (drpType.SelectedValue != "0")
                {
                    af = BLL.AudiFlowService.GetAuditFlow(FlowModule, Convert.ToInt32(drpType.SelectedValue));
                }
                else
                {
                    af = BLL.AudiFlowService.GetFristAuditFlowStep(this.FlowModule);
                }
                if (af != null)
                {
                    BindAuditUser(af.RoleId ?? "");
                    GetPanlTitle(ConvertRole(af.RoleId));
                }
            }
            else
            {
                Alert.ShowInTop("请设置流程的结束步骤！", MessageBoxIcon.Warning);
            }
        }

        //绑定审批人
        private void BindAuditUser(string roleIds)
        {
            //获取项目中的审批人员
            string strSql = @"select pu.UserId,u.UserName from dbo.Project_User pu
                              left join dbo.Sys_User u on u.UserId=pu.UserId
                              left join dbo.Sys_Role r on pu.RoleId=r.RoleId
                              where pu.IsPost=1 and ProjectId=@ProjectId
                              and CHARINDEX(','+RTRIM(pu.RoleId)+',',','+@RoleIds+',')>0  ";

            // The query above wraps both the user's role and the role list in commas so that only
            // whole items match: role "3" matches "1,3" because ",3," occurs in ",1,3,", but it
            // does not match "13". The project comes from the user stored in Session["CurrUser"].
            SqlParameter[] parameter = new SqlParameter[]
            {
                new SqlParameter("@ProjectId",((Model.Sys_User)Session["CurrUser"]).LoginProjectId),
                new SqlParameter("@RoleIds",roleIds),
            };

            DataTable dt = SQLHelper.GetDataTableRunText(strSql, parameter);
            drpPerson.DataSource = dt;
            drpPerson.DataTextField = "UserName";
            drpPerson.DataValueField = "UserId";
            drpPerson.DataBind();
            // The first user is preselected only when the query returned any rows.
            if (this.drpPerson.Items.Count > 0)
            {
                drpPerson.SelectedIndex = 0;
            }
        }

        //绑定审批角色
        private void GetPanlTitle(string title)
        {
            this.Panel5.Title = "下一步流程设置（审批角色：" + title + ")";
        }

        /// <summary>
        /// Splits the comma list, looks up each id, and joins the names it finds with commas,
        /// skipping unknown ids. For example, "1,9" where only role 1 exists gives "Admin," and
        /// then "Admin" after the trailing comma is cut. Null gives an empty string.
        /// </summary>
        protected string ConvertRole(string roleIds)
        {
            string strList = string.Empty;
            if (roleIds != null)
            {
                string[] rolelist = roleIds.ToString().Split(',');

                foreach (string rid in rolelist)
                {
                    Model.Sys_Role role = BLL.Sys_RoleService.GetRole(rid);
                    if (role != null)
                    {
                        strList += role.RoleName + ",";
                    }
                }

                if (strList != string.Empty)
                {
                    strList = strList.Substring(0, strList.Length - 1);
                }
            }
            return strList;
        }
    }
}
