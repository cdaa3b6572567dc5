/*
 * Lets a user create or edit one weld-material usage plan and save it as a draft or submit it. On
 * the first request, Page_Load fills the dropdowns. When a UsingPlanId parameter is given, it also
 * loads that plan and repeats the project → use position/using unit → team group cascade so the
 * stored choices can be restored. Two popup windows write the chosen weld and receiving welder
 * into hidden fields, and their close handlers turn those ids into display text. SaveData runs the
 * checks in order: required fields, the finished-plan lock, the amount limit and welder
 * qualification (WelderQueIsPass). It then updates or adds the record and logs the action. The
 * UsingPlanId kept in ViewState decides between update and add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL;

namespace FineUIPro.Web.WeldMat.UsingPlan
{
    public partial class UsingPlanEdit : PageBase
    {
        /// <summary>
        /// Kept in ViewState so it survives postbacks. A non-empty value makes SaveData update that
        /// plan, and an empty value makes it add a new one. It is cleared after each add so the
        /// next save creates another plan.
        /// </summary>
        private string UsingPlanId
        {
            get
            {
                return (string)ViewState["UsingPlanId"];
            }
            set
            {
                ViewState["UsingPlanId"] = value;
            }
        }
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are only built on the first request; on postbacks the controls keep their own
            // state and selections.
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();

                this.drpProjectId.DataValueField = "ProjectId";
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetOnProjectListByUserId(this.CurrUser.UserId, "1");     //状态为进行中
                this.drpProjectId.DataBind();
                // The placeholder entry is added after DataBind so the bound items do not replace
                // it; the save checks look for it to detect "nothing chosen".
                Funs.FineUIPleaseSelect(this.drpProjectId);
                //预约时间
                this.drpOrderTime.DataTextField = "Text";
                this.drpOrderTime.DataValueField = "Value";
                this.drpOrderTime.DataSource = BLL.DropListService.OrderTimeList();
                this.drpOrderTime.DataBind();
                Funs.FineUIPleaseSelect(this.drpOrderTime);
                //材质
                this.drpSheet.DataTextField = "STE_Code";
                this.drpSheet.DataValueField = "STE_ID";
                this.drpSheet.DataSource = BLL.HJGL_MaterialService.GetSteelList();
                this.drpSheet.DataBind();
                Funs.FineUIPleaseSelect(this.drpSheet);
                //班组
                this.drpTeamGroup.Items.Clear();
                Funs.FineUIPleaseSelect(this.drpTeamGroup);
                //使用位置
                this.drpUsePosition.Items.Clear();
                Funs.FineUIPleaseSelect(this.drpUsePosition);

                // Keeps the order date picker from offering days before today.
                this.txtOrderDate.MinDate = DateTime.Now;
                this.UsingPlanId = Request.Params["UsingPlanId"];
                if (!string.IsNullOrEmpty(this.UsingPlanId))
                {
                    var usingPlan = BLL.UsingPlanService.GetUsingPlanById(this.UsingPlanId);
                    if (usingPlan != null)
                    {
                        // All remaining fields of the plan, including project, amount, dates and
                        // welder, are read only inside this block, so they load only when the
                        // stored plan has a WeldId.
                        if (!string.IsNullOrEmpty(usingPlan.WeldId))
                        {
                            // The hidden field holds the weld id that SaveData requires; the text
                            // boxes only show the weld's name, spec and code.
                            hdWeldId.Text = usingPlan.WeldId;
                            var weld = BLL.WeldInfoService.GetWeldInfoById(usingPlan.WeldId);
                            if (weld != null)
                            {
                                this.txtWeldName.Text = weld.WeldName;
                                this.txtWeldSpec.Text = weld.WeldSpec;
                                this.txtWeldCode.Text = weld.WeldCode;
                            }



                            // Repeats what drpProjectId_OnSelectedIndexChanged and
                            // drpUsingUnit_OnSelectedIndexChanged do. Each list must be bound
                            // before its SelectedValue is set, or the stored value would have no
                            // matching item.
                            if (!string.IsNullOrEmpty(usingPlan.ProjectId))
                            {
                                this.drpProjectId.SelectedValue = usingPlan.ProjectId;

                                var pos = from x in Funs.DB.View_UsePosition
                                          where x.ProjectId == usingPlan.ProjectId
                                          select x;
                                if (pos.Count() > 0)
                                {
                                    this.drpUsePosition.Items.Clear();
                                    this.drpUsePosition.DataValueField = "UsePosition";
                                    this.drpUsePosition.DataTextField = "UsePosition";
                                    this.drpUsePosition.DataSource = pos;
                                    this.drpUsePosition.DataBind();
                                    Funs.FineUIPleaseSelect(this.drpUsePosition);
                                    if (!string.IsNullOrEmpty(usingPlan.UsePosition))
                                    {
                                        this.drpUsePosition.SelectedValue = usingPlan.UsePosition;
                                    }
                                }
                                else
                                {
                                    this.drpUsePosition.Items.Clear();
                                    Funs.FineUIPleaseSelect(this.drpUsePosition);
                                }

                                var units = BLL.Base_UnitService.GetUnitCodeByProjectIdList(usingPlan.ProjectId);
                                if (units.Count() > 0)
                                {
                                    this.drpUsingUnit.Items.Clear();
                                    this.drpUsingUnit.DataValueField = "UnitId";
                                    this.drpUsingUnit.DataTextField = "UnitName";
                                    this.drpUsingUnit.DataSource = units;
                                    this.drpUsingUnit.DataBind();
                                    Funs.FineUIPleaseSelect(this.drpUsingUnit);
                                    if (!string.IsNullOrEmpty(usingPlan.UsingUnit))
                                    {
                                        this.drpUsingUnit.SelectedValue = usingPlan.UsingUnit;
                                    }

                                    this.drpTeamGroup.Items.Clear();
                                    this.drpTeamGroup.DataValueField = "TeamGroupId";
                                    this.drpTeamGroup.DataTextField = "TeamGroupName";
                                    // Team groups are looked up from the stored project and using
                                    // unit, so the list matches the unit selected just above.
                                    this.drpTeamGroup.DataSource = Base_TeamGroupService.GetTeamGroupByUnit(usingPlan.ProjectId, usingPlan.UsingUnit);
                                    this.drpTeamGroup.DataBind();
                                    Funs.FineUIPleaseSelect(this.drpTeamGroup);
                                    if (!string.IsNullOrEmpty(usingPlan.TeamGroupId))
                                    {
                                        this.drpTeamGroup.SelectedValue = usingPlan.TeamGroupId;
                                    }
                                }
                                else
                                {
                                    this.drpUsingUnit.Items.Clear();
                                    Funs.FineUIPleaseSelect(this.drpUsingUnit);
                                }



                            }

                            if (usingPlan.Amount != null)
                            {
                                this.txtAmount.Text = usingPlan.Amount.ToString();
                            }
                            if (usingPlan.InPutDate != null)
                            {
                                this.txtInPutDate.Text = string.Format("{0:yyyy-MM-dd}", usingPlan.InPutDate);
                            }
                            if (usingPlan.OrderDate != null)
                            {
                                this.txtOrderDate.Text = string.Format("{0:yyyy-MM-dd}", usingPlan.OrderDate);
                            }
                            if (!string.IsNullOrEmpty(usingPlan.OrderTime))
                            {
                                this.drpOrderTime.SelectedValue = usingPlan.OrderTime;
                            }

                            if (usingPlan.CancelDate != null)
                            {
                                this.txtCancelDate.Text = string.Format("{0:yyyy-MM-dd}", usingPlan.CancelDate);
                            }
                            // A null IsSteelStru is shown the same as false, as "0".
                            if (usingPlan.IsSteelStru == true)
                            {
                                this.drpIsSteelStru.SelectedValue = "1";
                            }
                            else
                            {
                                this.drpIsSteelStru.SelectedValue = "0";
                            }
                            this.txtCancelResult.Text = usingPlan.CancelResult;
                            // The values "true"/"false" are the strings SaveData later passes to
                            // Convert.ToBoolean; a null IsCancel shows as "false".
                            this.rblIsCancel.SelectedValue = usingPlan.IsCancel == true ? "true" : "false";

                            //领用人
                            if (!string.IsNullOrEmpty(usingPlan.UsingManOne))
                            {
                                // The hidden field keeps the welder id used by the limit and
                                // qualification checks; the text box shows the welder's WED_Name.
                                hdUsingMan1.Text = usingPlan.UsingManOne;
                                var testLabel = BLL.HJGL_PersonManageService.GetWelderByWenId(usingPlan.UsingManOne);
                                if (testLabel != null)
                                {
                                    this.txtUsingManOne.Text = testLabel.WED_Name;
                                }
                            }

                            //材质选择
                            if (!string.IsNullOrEmpty(usingPlan.STE_ID))
                            {
                                // STE_ID is stored as comma-joined ids, so splitting restores the
                                // multi-selection; for example "a,b" selects the two items with
                                // those values.
                                drpSheet.SelectedValueArray = usingPlan.STE_ID.Split(',');
                            }
                        }
                    }
                }
                else
                {
                    // A new plan defaults both the input date and the order date to today.
                    this.txtInPutDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                    this.txtOrderDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                }
            }
        }
        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Passing false stores IsSubmit = false, a saved draft.
            SaveData(false);
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Passing true stores IsSubmit = true and shows the submit message instead of the save
            // message.
            SaveData(true);
        }

        /// <summary>
        /// Each check alerts and returns on the first failure, so nothing is written unless every
        /// check passes. The order is required fields, then the finished-plan lock, then the amount
        /// limit, then welder qualification. Required dropdowns are compared with the literal
        /// "null" here.
        /// </summary>
        private void SaveData(bool? isSubmit)
        {
            if (string.IsNullOrEmpty(this.hdWeldId.Text.Trim()))
            {
                Alert.ShowInTop("请选择焊材牌号！", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpProjectId.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择施工号！", MessageBoxIcon.Warning);
                return;
            }
            // The use position can also be typed in, so it only fails when no item is chosen and
            // the text is empty.
            if (this.drpUsePosition.SelectedValue == "null" && this.drpUsePosition.Text == "")
            {
                Alert.ShowInTop("请选择使用位置！", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpUsingUnit.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择使用单位！", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpTeamGroup.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择焊工班组！", MessageBoxIcon.Warning);
                return;
            }
            if (string.IsNullOrEmpty(this.hdUsingMan1.Text.Trim()))
            {
                Alert.ShowInTop("请选择领料人！", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpSheet.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择焊件材质！", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpOrderTime.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择预约时间！", MessageBoxIcon.Warning);
                return;
            }
            // An existing plan already marked IsFinish is never changed.
            if (!string.IsNullOrEmpty(UsingPlanId))
            {
                var usingPlan_y = BLL.UsingPlanService.GetUsingPlanById(this.UsingPlanId);
                if (usingPlan_y.IsFinish == true)
                {
                    Alert.ShowInTop("该计划已完成，不能修改！", MessageBoxIcon.Warning);
                    return;
                }
            }
            // Amount limit check. When the welder has MaxHanTiao set, per-welder limits apply;
            // otherwise the limit comes from the weld's specification row.
            var weld = BLL.WeldInfoService.GetWeldInfoById(this.hdWeldId.Text.Trim());
            if (weld != null)
            {
                var weldType = BLL.WeldTypeService.GetWeldTypeById(weld.WeldTypeId);
                var welder = BLL.HJGL_PersonManageService.GetWelderByWenId(this.hdUsingMan1.Text.Trim());
                // Example: the weld type name contains the electrode text, MaxHanTiao is 10 and
                // the amount is 12. The plan is rejected. An empty amount skips the check.
                if (welder != null && welder.MaxHanTiao != null)//记录里存在领用人
                {
                    if (!string.IsNullOrEmpty(this.txtAmount.Text.Trim()))//计划调用数量不为空
                    {
                        //焊条
                        if (weldType.WeldTypeName.Contains("焊条"))
                        {
                            if (Funs.GetNewDecimal(this.txtAmount.Text.Trim()) > welder.MaxHanTiao)
                            {
                                Alert.ShowInTop("超过该焊工的最大领用数量，请重新录入计划领用数量！", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        //焊丝
                        if (weldType.WeldTypeName.Contains("焊丝"))
                        {
                            // Wire-type welds are compared with MaxWeldingWire even though only
                            // MaxHanTiao was checked for null above.
                            if (Funs.GetNewDecimal(this.txtAmount.Text.Trim()) > welder.MaxWeldingWire)
                            {
                                Alert.ShowInTop("超过该焊工的最大领用数量，请重新录入计划领用数量！", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                }
                else //记录里没有领用人（则与规格一起判断）
                {
                    if (!string.IsNullOrEmpty(weld.WeldSpec))
                    {
                        // The weld's spec text and type id pick the specification rows, and only
                        // the first match's MaxUsingNum is used. With no match, or an empty
                        // WeldSpec, there is no limit.
                        var weldSpec = from x in Funs.DB.Weld_Specifications
                                       where x.Specifications == weld.WeldSpec
                                       && x.WeldTypeId == weld.WeldTypeId
                                       select x;
                        if (weldSpec.Count() > 0)
                        {
                            if (!string.IsNullOrEmpty(this.txtAmount.Text.Trim()))//计划调用数量不为空
                            {
                                if (Funs.GetNewDecimal(this.txtAmount.Text.Trim()) > weldSpec.First().MaxUsingNum)
                                {
                                    Alert.ShowInTop("超过最大领用数量，请重新录入计划领用数量！", MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                        }
                    }

                }
            }

            // A new entity is built from the form for both add and update; the update path gives
            // it the existing UsingPlanId.
            Model.Weld_UsingPlan usingPlan = new Model.Weld_UsingPlan();
            if (!string.IsNullOrEmpty(this.hdWeldId.Text.Trim()))
            {
                usingPlan.WeldId = this.hdWeldId.Text.Trim();
            }
            if (this.drpProjectId.SelectedValue != Const._Null)
            {
                usingPlan.ProjectId = this.drpProjectId.SelectedValue;
            }
            // A chosen list value wins; otherwise the typed text, trimmed, is stored as the use
            // position.
            if (this.drpUsePosition.SelectedValue != null && this.drpUsePosition.SelectedValue != Const._Null)
            {
                usingPlan.UsePosition = this.drpUsePosition.SelectedValue;
            }
            else
            {
                if (this.drpUsePosition.Text != "")
                {
                    usingPlan.UsePosition = this.drpUsePosition.Text.Trim();
                }
            }
            if (this.drpUsingUnit.SelectedValue != Const._Null)
            {
                usingPlan.UsingUnit = this.drpUsingUnit.SelectedValue;
            }
            // Names and ids of all selected materials are joined with commas in the same order;
            // for example, items A and B with ids 1 and 2 give STE_ID "1,2" and STE_Name "A,B".
            if (this.drpSheet.SelectedValue != Const._Null && this.drpSheet.SelectedValue != null)
            {
                List<string> listText = new List<string>();
                List<string> listValue = new List<string>();
                foreach (FineUIPro.ListItem item in this.drpSheet.SelectedItemArray)
                {
                    listText.Add(item.Text);
                    listValue.Add(item.Value);
                }
                usingPlan.STE_ID = String.Join(",", listValue);
                usingPlan.STE_Name = String.Join(",", listText);
            }
            usingPlan.Amount = Funs.GetNewDecimal(this.txtAmount.Text.Trim());
            if (!string.IsNullOrEmpty(this.hdUsingMan1.Text.Trim()))
            {
                usingPlan.UsingManOne = this.hdUsingMan1.Text.Trim();
            }
            usingPlan.InPutDate = Funs.GetNewDateTime(this.txtInPutDate.Text.Trim());
            usingPlan.OrderDate = Funs.GetNewDateTime(this.txtOrderDate.Text.Trim());
            if (this.drpOrderTime.SelectedValue != Const._Null)
            {
                usingPlan.OrderTime = this.drpOrderTime.SelectedValue;
            }
            if (this.drpTeamGroup.SelectedValue != Const._Null)
            {
                usingPlan.TeamGroupId = this.drpTeamGroup.SelectedValue;
            }
            usingPlan.CancelDate = Funs.GetNewDateTime(this.txtCancelDate.Text.Trim());
            // The radio values are "true"/"false", which Convert.ToBoolean parses.
            usingPlan.IsCancel = Convert.ToBoolean(this.rblIsCancel.SelectedValue);
            usingPlan.CancelResult = this.txtCancelResult.Text.Trim();
            usingPlan.IsSubmit = isSubmit;
            // The current user is recorded as the input person on every save, including edits.
            usingPlan.InPutMan = CurrUser.UserId;
            if (this.drpIsSteelStru.SelectedValue == "1")
            {
                usingPlan.IsSteelStru = true;
            }
            else
            {
                usingPlan.IsSteelStru = false;
            }
            // The weld is read again to get its SteelType for the qualification check.
            var weldType_y = BLL.WeldInfoService.GetWeldInfoById(this.hdWeldId.Text.Trim());
            // Qualification gates both add and update: if the welder has no valid qualification
            // for this steel type, nothing is saved and the warning below is shown.
            if (WelderQueIsPass(this.hdUsingMan1.Text.Trim(), weldType_y.SteelType, usingPlan.IsSteelStru))
            {
                if (!string.IsNullOrEmpty(UsingPlanId))
                {
                    usingPlan.UsingPlanId = this.UsingPlanId;
                    BLL.UsingPlanService.UpdateUsingPlan(usingPlan);

                    BLL.Sys_LogService.AddLog(Const.System_7, CurrUser.LoginProjectId, CurrUser.UserId, "修改领料计划录入");

                    // Hides this popup window and triggers a postback in the page that opened it.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
                else
                {
                    // After an add, the id is cleared again along with amount, weld name and spec.
                    // The window stays open for the next entry, while the hidden weld id, weld
                    // code and other selections are kept.
                    this.UsingPlanId = SQLHelper.GetNewID(typeof(Model.Weld_UsingPlan));
                    usingPlan.UsingPlanId = this.UsingPlanId;
                    BLL.UsingPlanService.AddUsingPlan(usingPlan);
                    BLL.Sys_LogService.AddLog(Const.System_7, CurrUser.LoginProjectId, CurrUser.UserId, "添加领料计划录入");
                    this.UsingPlanId = string.Empty;
                    this.txtAmount.Text = string.Empty;
                    this.txtWeldName.Text = string.Empty;
                    this.txtWeldSpec.Text = string.Empty;
                }
                if (isSubmit == true)
                {
                    ShowNotify("提交成功！", MessageBoxIcon.Success);
                }
                else
                {
                    ShowNotify("保存成功！", MessageBoxIcon.Success);
                }
            }
            else
            {
                Alert.ShowInTop("焊工资质不符合！", MessageBoxIcon.Warning);
            }
        }
        #endregion





        #region 关闭
        /// <summary>
        ///  是否取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rblIsCancel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing cancel fills the cancel date with today; undoing it empties the date, which
            // SaveData then passes to Funs.GetNewDateTime.
            if (this.rblIsCancel.SelectedValue == "true")
            {
                this.txtCancelDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
            }
            else
            {
                this.txtCancelDate.Text = string.Empty;
            }
        }

        /// <summary>
        /// Rebuilds only the use position and using unit lists from the chosen project; with no
        /// project chosen, both go back to just the placeholder.
        /// </summary>
        protected void drpProjectId_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.drpProjectId.SelectedValue != Const._Null)
            {
                // Use positions come from View_UsePosition filtered by project, with the same text
                // used as both value and display.
                var pos = from x in Funs.DB.View_UsePosition
                          where x.ProjectId == this.drpProjectId.SelectedValue
                          select x;
                if (pos.Count() > 0)
                {
                    this.drpUsePosition.Items.Clear();
                    this.drpUsePosition.DataValueField = "UsePosition";
                    this.drpUsePosition.DataTextField = "UsePosition";
                    this.drpUsePosition.DataSource = pos;
                    this.drpUsePosition.DataBind();
                    Funs.FineUIPleaseSelect(this.drpUsePosition);
                }
                else
                {
                    this.drpUsePosition.Items.Clear();
                    Funs.FineUIPleaseSelect(this.drpUsePosition);
                }

                var units = BLL.Base_UnitService.GetUnitCodeByProjectIdList(this.drpProjectId.SelectedValue);
                if (units.Count() > 0)
                {
                    this.drpUsingUnit.Items.Clear();
                    this.drpUsingUnit.DataValueField = "UnitId";
                    this.drpUsingUnit.DataTextField = "UnitName";
                    this.drpUsingUnit.DataSource = units;
                    this.drpUsingUnit.DataBind();
                    Funs.FineUIPleaseSelect(this.drpUsingUnit);
                }
                else
                {
                    this.drpUsingUnit.Items.Clear();
                    Funs.FineUIPleaseSelect(this.drpUsingUnit);
                }
            }
            else
            {
                this.drpUsePosition.Items.Clear();
                Funs.FineUIPleaseSelect(this.drpUsePosition);
                this.drpUsingUnit.Items.Clear();
                Funs.FineUIPleaseSelect(this.drpUsingUnit);
            }
        }
        /// <summary>
        /// Team groups depend on both the selected project and the selected unit, so a project must
        /// be chosen first for the lookup to match.
        /// </summary>
        protected void drpUsingUnit_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.drpUsingUnit.SelectedValue != Const._Null)
            {
                this.drpTeamGroup.Items.Clear();
                this.drpTeamGroup.DataValueField = "TeamGroupId";
                this.drpTeamGroup.DataTextField = "TeamGroupName";
                this.drpTeamGroup.DataSource = Base_TeamGroupService.GetTeamGroupByUnit(this.drpProjectId.SelectedValue, this.drpUsingUnit.SelectedValue);
                this.drpTeamGroup.DataBind();
                Funs.FineUIPleaseSelect(this.drpTeamGroup);
            }
            else
            {
                this.drpTeamGroup.Items.Clear();
                Funs.FineUIPleaseSelect(this.drpTeamGroup);
            }
        }

        //焊材牌号
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            string window1 = String.Format("ShowPlanWeld.aspx?projectId={0}", this.drpProjectId.SelectedValue, "编辑 - ");
            // The save-state reference lets the popup write its chosen weld id into hdWeldId;
            // Window1_Close then reads that field when the window closes.
            PageContext.RegisterStartupScript(Window1.GetSaveStateReference(this.hdWeldId.ClientID) + Window1.GetShowReference(window1));
        }

        /// <summary>
        /// Refreshes the weld name, spec and code from the id the popup left in hdWeldId, and
        /// empties them when the id is blank or matches no weld.
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.hdWeldId.Text))
            {
                var weldInfo = BLL.WeldInfoService.GetWeldInfoById(this.hdWeldId.Text);
                if (weldInfo != null)
                {
                    this.txtWeldName.Text = weldInfo.WeldName;
                    this.txtWeldSpec.Text = weldInfo.WeldSpec;
                    this.txtWeldCode.Text = weldInfo.WeldCode;
                }
                else
                {
                    this.txtWeldName.Text = string.Empty;
                    this.txtWeldSpec.Text = string.Empty;
                    this.txtWeldCode.Text = string.Empty;
                }
            }
            else
            {
                this.txtWeldName.Text = string.Empty;
                this.txtWeldSpec.Text = string.Empty;
                this.txtWeldCode.Text = string.Empty;
            }
        }
        //领料人
        protected void btnSelectUsingMan_Click(object sender, EventArgs e)
        {
            string window1 = String.Format("ShowUsingMan.aspx?projectId={0}", this.drpProjectId.SelectedValue, "编辑 - ");
            // Same pattern as the weld picker: the popup writes the chosen welder id into
            // hdUsingMan1, and Window2_Close reads it.
            PageContext.RegisterStartupScript(Window2.GetSaveStateReference(this.hdUsingMan1.ClientID) + Window2.GetShowReference(window1));
        }

        /// <summary>
        /// Shows the chosen welder's WED_Name, or empties the name when the id is blank or no
        /// welder is found.
        /// </summary>
        protected void Window2_Close(object sender, WindowCloseEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.hdUsingMan1.Text))
            {
                var testLabel = BLL.HJGL_PersonManageService.GetWelderByWenId(this.hdUsingMan1.Text.Trim());
                if (testLabel != null)
                {
                    this.txtUsingManOne.Text = testLabel.WED_Name;
                }
                else
                {
                    this.txtUsingManOne.Text = string.Empty;
                }
            }
            else
            {
                this.txtUsingManOne.Text = string.Empty;
            }
        }
        #endregion

        /// <summary>
        /// 判断焊工材质是否合格
        /// </summary>
        /// <param name="welderId"></param>
        /// <param name="steelType"></param>
        /// <returns></returns>
        private bool WelderQueIsPass(string welderId, string steelType, bool? isSteelStru)
        {
            bool isCan = false;
            List<Model.HJGL_BS_WelderQualifiedProject> welderQue = new List<Model.HJGL_BS_WelderQualifiedProject>();
            if (isSteelStru==true)
            {
               welderQue = (from x in Funs.DB.HJGL_BS_WelderQualifiedProject
                                     where x.WED_ID == welderId && x.LimitDate >= DateTime.Now && x.MaterialType != null
                                     select x).ToList();
            }
            else
            {
                  welderQue= (from x in Funs.DB.HJGL_BS_WelderQualifiedProject
                            where x.WED_ID == welderId && x.LimitDate >= DateTime.Now && x.MaterialType != null &&
                            (x.IsSteelStru == false || x.IsSteelStru == null)
                            select x).ToList();
            }
            foreach (var item in welderQue)
            {

                // The match is a substring test. For example, a MaterialType of "Q235,Q345" passes
                // for steelType "Q345", and also for any steelType that appears inside that text.
                if (item.MaterialType.Contains(steelType))
                {
                    isCan = true;
                    break;
                }
            }

            return isCan;
        }

        /// <summary>
        /// Items[0] is treated as the please-select entry. When more than one item is chosen, it is
        /// unticked so it is not saved as a material. For example, placeholder plus one steel gives
        /// length 2, so only the steel stays. When nothing is chosen, the placeholder is ticked
        /// again.
        /// </summary>
        protected void drpSheet_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (drpSheet.SelectedValueArray.Length > 1)
            {
                this.drpSheet.Items[0].Selected = false;
            }
            if (drpSheet.SelectedValueArray.Length == 0)
            {
                this.drpSheet.Items[0].Selected = true;
            }
        }
    }
}
