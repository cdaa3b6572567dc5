/*
 * Serves the edit page of a welding daily report. It loads the report header and its joints into a
 * form and an editable grid, and lets the user add joints through a child window or drop them. On
 * submit it checks welder qualifications, asks for confirmation when some fail, and then saves.
 * Submission runs btnSave_Click, then, if needed, a confirm dialog routed through
 * PageManager1_CustomEvent, then ComfirmSubmit. That writes the header, detaches the joints
 * previously tied to the report, reattaches the grid's joints with their welders and files each
 * into an open batch that matches the project's grouping setting. The report id lives in view
 * state, so it survives postbacks and becomes the key of a newly added report after its first
 * submit.
 */
namespace FineUIPro.Web.HJGL.WeldingManage
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using BLL;
    using Model;

    public partial class WeldReportEdit : PageBase
    {
        /// <summary>
        /// Key of the report being edited, kept in ViewState so every postback handler sees it. It
        /// is empty for a new report until ComfirmSubmit assigns a fresh id; from then on a later
        /// submit takes the update branch instead of adding a second report.
        /// </summary>
        public string DReportID
        {
            get
            {
                return (string)ViewState["DReportID"];
            }

            set
            {
                ViewState["DReportID"] = value;
            }
        }

        /// <summary>
        /// Builds the page only on the first request; postbacks keep control state, so rebinding
        /// here would discard the user's grid edits and selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Read from the request parameters; absent for a new report, in which case the
                // grid, header and amount lookups below receive no id.
                this.DReportID = Request.Params["DReportID"];
                this.drpProjectId.DataTextField = "ProjectCode";
                this.drpProjectId.DataValueField = "ProjectId";
                // Only projects returned for the current user are offered; the login project is
                // preselected here and PageInfoLoad later replaces it with the stored report's
                // project.
                this.drpProjectId.DataSource = BLL.Base_ProjectService.GetProjectListByUserId(this.CurrUser.UserId, "1");
                this.drpProjectId.DataBind();
                Funs.FineUIPleaseSelect(this.drpProjectId);
                this.drpProjectId.SelectedValue = this.CurrUser.LoginProjectId;

                // Code names use the display text as their value too, so the grid stores the text
                // itself.
                this.drpCodeName.DataTextField = "Text";
                this.drpCodeName.DataValueField = "Text";
                this.drpCodeName.DataSource = DropListService.HJGL_WLO_CODEItem();
                this.drpCodeName.DataBind();

                this.drpLocation.DataTextField = "Text";
                this.drpLocation.DataValueField = "Value";
                this.drpLocation.DataSource = DropListService.HJGL_JOT_LocationItem();
                this.drpLocation.DataBind();

                this.drpJointAttribute.DataTextField = "Text";
                this.drpJointAttribute.DataValueField = "Value";
                this.drpJointAttribute.DataSource = DropListService.HJGL_JointAttributeItem();
                this.drpJointAttribute.DataBind();

                // Welding methods are bound by name for both text and value, so the grid's WME_ID
                // cell holds the name chosen here.
                this.ddlWME_ID.DataTextField = "WME_Name";
                this.ddlWME_ID.DataValueField = "WME_Name";
                this.ddlWME_ID.DataSource = HJGL_WeldingMethodService.GetWeldMethodNameList();
                this.ddlWME_ID.DataBind();

                this.ddlWeldMat.DataTextField = "WMT_MatCode";
                this.ddlWeldMat.DataValueField = "WMT_MatCode";
                this.ddlWeldMat.DataSource = BLL.HJGL_ConsumablesService.GetMaterialList("2");//焊条
                this.ddlWeldMat.DataBind();
                // Both consumable lists get a please-select entry, so a joint may leave its filler
                // unset.
                Funs.FineUIPleaseSelect(this.ddlWeldMat);

                this.ddlWeldSilk.DataTextField = "WMT_MatCode";
                this.ddlWeldSilk.DataValueField = "WMT_MatCode";
                this.ddlWeldSilk.DataSource = BLL.HJGL_ConsumablesService.GetMaterialList("1");//焊丝
                this.ddlWeldSilk.DataBind();
                Funs.FineUIPleaseSelect(this.ddlWeldSilk);

                // The grid is filled first, then the header; CalculationAmount must come after
                // PageInfoLoad because it reads the weld date that PageInfoLoad writes into
                // txtJOT_WeldDate.
                List<Model.HJGL_SpRpWeldReportItem> weldItem = BLL.HJGL_WeldReportService.GetWeldReportItem(this.DReportID);
                this.BindGrid(weldItem);
                this.PageInfoLoad();
                this.CalculationAmount();
            }
        }

        /// <summary>
        /// Lists in lbAmount the codes of welders on this report's stored joints for whom
        /// GetWelderLimitDN reports a match on the weld date; the label stays hidden when the date
        /// is empty or no welder matches. Joints are read from the database by DReportID, not from
        /// the grid, so unsaved grid changes are not reflected.
        /// </summary>
        private void CalculationAmount()
        {
            this.lbAmount.Hidden = true;
            this.lbAmount.Text = string.Empty;
            // A date that cannot be parsed gives no value and skips the whole check, leaving the
            // label hidden.
            DateTime? WeldDate = Funs.GetNewDateTime(this.txtJOT_WeldDate.Text);
            string welderCode = string.Empty;
            if (WeldDate.HasValue)
            {
                List<HJGL_PW_JointInfo> joints = BLL.HJGL_PW_JointInfoService.GetJointInfoByDReportId(this.DReportID);
                foreach (var item in joints)
                {
                    // The joint's welder fields hold welder ids here, since ComfirmSubmit stores
                    // the grid's welder id cells into them.
                    bool isC = BLL.HJGL_PW_JointInfoService.GetWelderLimitDN(this.CurrUser.LoginProjectId, item.JOT_CellWelder, WeldDate.Value);
                    // When both roles are the same welder the first answer is reused, so no second
                    // lookup is made.
                    bool isF = isC;
                    if (item.JOT_FloorWelder != item.JOT_CellWelder)
                    {
                        isF = BLL.HJGL_PW_JointInfoService.GetWelderLimitDN(this.CurrUser.LoginProjectId, item.JOT_FloorWelder, WeldDate.Value);
                    }

                    // 当前项目存在该调整焊工记录，焊工存在该调整项目记录，并且调整日期小于显示焊接日期
                    if (isC || isF)
                    {
                        if (isC)
                        {
                            HJGL_BS_Welder wer = BLL.HJGL_PersonManageService.GetWelderByWenId(item.JOT_CellWelder);
                            if (wer != null)
                            {
                                // Each code ends with a full-width semicolon, and the Contains
                                // test keeps a welder who appears on several joints or in both
                                // roles from being listed twice. Example: W01 on two joints and
                                // W02 once give W01；W02；.
                                string weldCode = wer.WED_Code + "；";
                                if (!welderCode.Contains(weldCode))
                                {
                                    welderCode += weldCode;
                                }
                            }
                        }

                        if (isF)
                        {
                            HJGL_BS_Welder wer = BLL.HJGL_PersonManageService.GetWelderByWenId(item.JOT_FloorWelder);
                            if (wer != null)
                            {
                                string weldCode = wer.WED_Code + "；";
                                if (!welderCode.Contains(weldCode))
                                {
                                    welderCode += weldCode;
                                }
                            }
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(welderCode))
            {
                this.lbAmount.Text = welderCode;
                this.lbAmount.Hidden = false;
            }
        }

        /// <summary>
        /// Fills the header from the stored report or, for a new one, resets the form to the login
        /// project with today's dates, then binds the lists that depend on the project. The
        /// dependent lists read drpProjectId.SelectedValue after it has been set, so they follow
        /// the report's own project rather than the login project.
        /// </summary>
        private void PageInfoLoad()
        {
            // The project stays locked, so the welder, unit and recorder lists and the project
            // check in ComfirmSubmit all refer to one project.
            this.drpProjectId.Enabled = false;
            var report = BLL.HJGL_WeldReportService.GetWeldReportByDReportID(this.DReportID);
            if (report != null)
            {
                this.txtDailyReportNo.Text = report.JOT_DailyReportNo;
                this.txtJOT_WeldDate.Text = string.Format("{0:yyyy-MM-dd}", report.JOT_WeldDate);
                this.txtCHT_TableDate.Text = string.Format("{0:yyyy-MM-dd}", report.CHT_TableDate);
                this.txtJOT_Remark.Text = report.JOT_Remark;
                this.drpProjectId.SelectedValue = report.ProjectId;
            }
            else
            {
                // Reset clears the form fields, so the project and both dates are reapplied after
                // it.
                this.SimpleForm1.Reset();
                this.drpProjectId.SelectedValue = this.CurrUser.LoginProjectId;
                this.txtJOT_WeldDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                this.txtCHT_TableDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
            }

            this.drpCHT_Tabler.DataTextField = "UserName";
            this.drpCHT_Tabler.DataValueField = "UserId";
            this.drpCHT_Tabler.DataSource = BLL.Sys_UserService.GetUserListByProjectId(this.drpProjectId.SelectedValue);
            this.drpCHT_Tabler.DataBind();
            Funs.FineUIPleaseSelect(this.drpCHT_Tabler);
            // The super administrator gets no default recorder; anyone else is preselected as
            // recorder, and a stored report's recorder then overrides this below.
            if (this.CurrUser.UserId != BLL.Const.sysglyUserId)  //不是超级管理员，则默认记录人是登陆人
            {
                this.drpCHT_Tabler.SelectedValue = this.CurrUser.UserId;
            }

            this.drpCellWelderCode.Items.Clear();
            this.drpCellWelderCode.DataTextField = "Text";
            this.drpCellWelderCode.DataValueField = "Value";
            // Floor and cell welder lists both hold the project's welders and are bound separately
            // because each control needs its own items.
            this.drpCellWelderCode.DataSource = HJGL_PersonManageService.GetProjectWelderCodeList(this.drpProjectId.SelectedValue);
            this.drpCellWelderCode.DataBind();

            this.drpFloorWelderCode.Items.Clear();
            this.drpFloorWelderCode.DataTextField = "Text";
            this.drpFloorWelderCode.DataValueField = "Value";
            this.drpFloorWelderCode.DataSource = HJGL_PersonManageService.GetProjectWelderCodeList(this.drpProjectId.SelectedValue);
            this.drpFloorWelderCode.DataBind();

            this.drpUnit.Items.Clear();
            // Only the project's units of type ProjectUnitType_4 are offered; if none come back
            // the list stays empty, and ckSelect_Click then refuses to open the joint picker.
            var units = BLL.Base_UnitService.GetUnitsByProjectUnitType(this.drpProjectId.SelectedValue, BLL.Const.ProjectUnitType_4);
            if (units != null)
            {
                this.drpUnit.DataTextField = "UnitName";
                this.drpUnit.DataValueField = "UnitId";
                this.drpUnit.DataSource = units;
                this.drpUnit.DataBind();
            }

            if (report != null)
            {
                // The stored recorder is selected only if it is still among the project's users;
                // otherwise the default chosen above stays.
                if (!string.IsNullOrEmpty(report.CHT_Tabler))
                {
                    ListItem temp = this.drpCHT_Tabler.Items.FirstOrDefault(x => x.Value == report.CHT_Tabler);
                    if (temp != null)
                    {
                        this.drpCHT_Tabler.SelectedValue = report.CHT_Tabler;
                    }
                }

                // The unit of a saved report is locked, because ComfirmSubmit rejects any joint
                // whose drawing belongs to a different unit than the one selected.
                this.drpUnit.SelectedValue = report.BSU_ID;
                this.drpUnit.Enabled = false;
            }
        }

        /// <summary>
        /// The joints of the grid with what was typed in its cells (welders, position, sizes ...), one item a row.
        /// </summary>
        private List<Model.HJGL_SpRpWeldReportItem> CollectGridJointInfo()
        {
            List<Model.HJGL_SpRpWeldReportItem> items = new List<Model.HJGL_SpRpWeldReportItem>();
            // GetMergedData yields every row with its current cell values, including edits not yet
            // saved; each row's index points into DataKeys, whose first key is the joint id.
            foreach (Newtonsoft.Json.Linq.JObject row in Grid1.GetMergedData())
            {
                Newtonsoft.Json.Linq.JObject values = row.Value<Newtonsoft.Json.Linq.JObject>("values");
                int index = row.Value<int>("index");
                // Numeric cells arrive as text and are converted with Funs.GetNewDecimal; JOT_Sch
                // stays text because it is later joined into the joint description as typed.
                items.Add(new Model.HJGL_SpRpWeldReportItem
                {
                    JOT_ID = this.Grid1.DataKeys[index][0].ToString(),
                    ISO_IsoNo = values.Value<string>("ISO_IsoNo"),
                    JOT_JointNo = values.Value<string>("JOT_JointNo"),
                    JOT_CellWelderID = values.Value<string>("JOT_CellWelderID"),
                    JOT_CellWelder = values.Value<string>("JOT_CellWelder"),
                    JOT_FloorWelderID = values.Value<string>("JOT_FloorWelderID"),
                    JOT_FloorWelder = values.Value<string>("JOT_FloorWelder"),
                    WLO_CodeID = values.Value<string>("WLO_CodeID"),
                    WLO_Code = values.Value<string>("WLO_Code"),
                    JOT_JointAttribute = values.Value<string>("JOT_JointAttribute"),
                    JOT_Location = values.Value<string>("JOT_Location"),
                    JOT_DoneDin = Funs.GetNewDecimal(values.Value<string>("JOT_DoneDin")),
                    JOT_Dia = Funs.GetNewDecimal(values.Value<string>("JOT_Dia")),
                    JOT_Sch = values.Value<string>("JOT_Sch"),
                    JOT_Size = Funs.GetNewDecimal(values.Value<string>("JOT_Size")),
                    WME_ID = values.Value<string>("WME_ID"),
                    JOT_WeldMat = values.Value<string>("JOT_WeldMat"),
                    JOT_WeldSilk = values.Value<string>("JOT_WeldSilk"),
                });
            }
            return items;
        }

        /// <summary>
        /// Shows the given joints in Grid1: converts them to a table, applies the grid's column
        /// filters, then cuts out the current page.
        /// </summary>
        private void BindGrid(List<HJGL_SpRpWeldReportItem> GetWeldReportItem)
        {
            DataTable tb = this.LINQToDataTable(GetWeldReportItem);
            // RecordCount is taken before filtering, so the pager counts all supplied joints, not
            // only the filtered ones.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);
            DataTable table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }

        /// <summary>
        /// Rebinds from the grid's own current values instead of the database, so cell edits made
        /// before sorting are carried over.
        /// </summary>
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            List<Model.HJGL_SpRpWeldReportItem> repitems = CollectGridJointInfo();
            BindGrid(repitems);
        }

        /// <summary>
        /// 提交按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // errmsg gathers the numbers of joints whose welders fail the check, each followed by
            // a comma.
            string errmsg = string.Empty;
            List<Model.HJGL_SpRpWeldReportItem> repitems = CollectGridJointInfo();
            foreach (var item in repitems)
            {
                #region 焊口焊工资质验证
                bool isOK = false;
                // Joint type and steel come from the stored joint, while method, location,
                // diameter and schedule come from the edited grid row, so the check uses what the
                // user typed.
                var jointInfo = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(item.JOT_ID);
                var jointType = HJGL_WeldService.GetJointTypeByID(jointInfo.JOTY_ID);
                string weldtype = jointType.JOTY_Group;
                string floorWelder = item.JOT_FloorWelderID;
                string cellWelder = item.JOT_CellWelderID;
                decimal? dia = item.JOT_Dia;
                // Sch is held as text and parsed here for the thickness comparison; when it yields
                // no value, IsOK counts the thickness test as passed.
                decimal? sch = BLL.Funs.GetNewDecimal(item.JOT_Sch);
                string wme = item.WME_ID;
                string wmeCode = string.Empty;
                var weldmethods = HJGL_WeldingMethodService.GetWeldMethodByWMEID(item.WME_ID);
                if (weldmethods != null)
                {
                    wmeCode = weldmethods.WME_Code;
                }
                // A combined code such as A/B means two methods on one joint. An empty code splits
                // into one empty element, so it takes the single-method path, where IsOK treats
                // the method test as passed.
                string[] arrWme = wmeCode.Split('/');
                string location = item.JOT_Location;
                string ste = jointInfo.STE_ID;
                #region 焊口资质
                // Only the welder's current qualifications count: not marked as steel structure,
                // not expired, and with every field used for matching present, so IsOK and
                // TwoWmeIsOK can call Contains on them without null checks.
                var weldQualifyF = (from x in Funs.DB.HJGL_BS_WelderQualifiedProject
                                    where x.WED_ID == floorWelder
                                    && (x.IsSteelStru == false || x.IsSteelStru == null)
                                    && x.WeldingMethodId != null
                                    && x.LimitDate >= DateTime.Now
                                    && x.WeldingLocationId != null
                                    && x.MaterialType != null
                                    && x.WeldType != null
                                    && x.ThicknessMax != null
                                    && x.SizesMin != null
                                    select x).ToList();
                var weldQualifyC = (from x in Funs.DB.HJGL_BS_WelderQualifiedProject
                                    where x.WED_ID == cellWelder
                                    && (x.IsSteelStru == false || x.IsSteelStru == null)
                                    && x.WeldingMethodId != null
                                    && x.LimitDate >= DateTime.Now
                                    && x.WeldingLocationId != null
                                    && x.MaterialType != null
                                    && x.WeldType != null
                                    && x.ThicknessMax != null
                                    && x.SizesMin != null
                                    select x).ToList();
                // When one welder does both roles, the floor list alone is checked for one method;
                // for two methods that welder's records are passed in both roles, so the welder
                // needs a record covering each method. An empty list leaves isOK false.
                if (floorWelder == cellWelder)
                {
                    if (weldQualifyF != null && weldQualifyF.Count() > 0)
                    {
                        // 只有一种焊接方法，可以进行焊接
                        if (arrWme.Count() <= 1)
                        {
                            isOK = IsOK(weldQualifyF, wmeCode, location, weldtype, ste, dia, sch);
                        }
                        else
                        {
                            // 有两种焊接方法，每种方法都可以进行焊接
                            isOK = TwoWmeIsOK(weldQualifyF, weldQualifyC, arrWme[0], arrWme[1], location, weldtype, ste, dia, sch);
                        }
                    }
                }
                else
                {
                    // Different welders with one method must each pass IsOK on their own records;
                    // one failing is enough to report the joint.
                    bool isFOK = false, isCOK = false;
                    // 只有一种焊接方法，可以进行焊接
                    if (arrWme.Count() <= 1)
                    {
                        if (weldQualifyF != null && weldQualifyF.Count() > 0)
                        {
                            isFOK = IsOK(weldQualifyF, wmeCode, location, weldtype, ste, dia, sch);
                        }
                        if (weldQualifyC != null && weldQualifyC.Count() > 0)
                        {
                            isCOK = IsOK(weldQualifyC, wmeCode, location, weldtype, ste, dia, sch);
                        }
                        if (isFOK && isCOK)
                        {
                            isOK = true;
                        }
                    }
                    else
                    {
                        // With two methods the floor welder is matched to the first code and the
                        // cell welder to the second, in the order they appear in the combined
                        // code.
                        isOK = TwoWmeIsOK(weldQualifyF, weldQualifyC, arrWme[0], arrWme[1], location, weldtype, ste, dia, sch);
                    }
                }
                if (!isOK)
                {
                    errmsg = errmsg + jointInfo.JOT_JointNo + ",";
                }
                #endregion
                #endregion
            }
            // Failures do not block saving: the user is asked to confirm, and the answer comes
            // back to PageManager1_CustomEvent as Confirm_OK or Confirm_Cancel. Example: failures
            // on joints 3 and 5 build 3,5, and the trailing comma is cut before the message is
            // shown.
            if (errmsg != string.Empty)
            {
                errmsg = "焊口：" + errmsg.Substring(0, errmsg.Length - 1) + "中的焊工资质不符合！";
                PageContext.RegisterStartupScript(Confirm.GetShowReference(errmsg
                + "点击确定按钮继续提交日报，点取消按钮取消！", String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
            }
            else
            {
                // With no failures the report is saved without asking.
                this.ComfirmSubmit(true);
            }
        }

        /// <summary>
        /// 焊接检查资质
        /// </summary>
        /// <param name="welderQualifys"></param>
        /// <param name="wmeCode"></param>
        /// <param name="location"></param>
        /// <param name="weldType"></param>
        /// <param name="ste"></param>
        /// <param name="dia"></param>
        /// <param name="sch"></param>
        /// <returns></returns>
        private bool IsOK(List<HJGL_BS_WelderQualifiedProject> welderQualifys, string wmeCode, string location, string weldType, string ste, decimal? dia, decimal? sch)
        {
            // The result is true when a single qualification record satisfies all six tests at
            // once: method, position, joint type, steel type, size and thickness, each adding one
            // to count. Records are not combined, so a welder whose method is on one record and
            // whose position is on another still fails.
            bool isOK = false;
            foreach (var welderQualify in welderQualifys)
            {
                int count = 0;
                #region 焊接方法
                // The method match is a substring test of the joint's method code against the
                // record's method; a joint with no method code passes this test.
                if (!string.IsNullOrEmpty(wmeCode))
                {
                    if (wmeCode.Contains(welderQualify.WeldingMethodId))
                    {
                        count++;
                    }
                }
                else
                {
                    count++;
                }
                #endregion

                #region 不同位置的焊口，需要判断焊接位置
                // ALL on the record covers every position; otherwise the record's position list
                // must contain the joint's position, and a joint with no position passes.
                if (welderQualify.WeldingLocationId == "ALL")
                {
                    count++;
                }
                else
                {
                    if (!string.IsNullOrEmpty(location))
                    {
                        if (welderQualify.WeldingLocationId.Contains(location))
                        {
                            count++;
                        }
                    }
                    else
                    {
                        count++;// 如果location为空
                    }
                }
                #endregion

                #region 焊口类型验证
                if (!string.IsNullOrEmpty(weldType))
                {
                    if (welderQualify.WeldType.Contains(weldType))
                    {
                        count++;
                    }
                }
                else
                {
                    count++;// 如果焊口类型为空
                }
                #endregion

                #region 钢材类型验证
                // The steel is looked up again for each record. An unknown steel id passes, and a
                // steel with no type is compared as an empty string, which any MaterialType
                // contains.
                var steel = BLL.HJGL_MaterialService.GetSteelBySteID(ste);
                if (steel != null)
                {
                    if (welderQualify.MaterialType.Contains(steel.STE_SteelType ?? ""))
                    {
                        count++;
                    }
                }
                else
                {
                    count++;// 如果钢材类型为空
                }
                #endregion

                // For joint type 2 both the size and the thickness test count as passed, so the
                // total can still reach six.
                if (weldType != "2") // 管板接头焊缝 焊缝尺寸不作验证
                {
                    #region 尺寸验证 
                    if (welderQualify.SizesMin == 0)  //施焊范围最小值为0时，尺寸不作验证
                    {
                        count++;
                    }
                    else
                    {
                        if (dia.HasValue)
                        {
                            // Example: with SizesMin 25, a diameter of 20 fails this test, while a
                            // diameter of 25 or no diameter passes.
                            if (dia >= welderQualify.SizesMin)
                            {
                                count++;
                            }
                        }
                        else
                        {
                            count++;
                        }
                    }
                    #endregion

                    #region 厚度验证
                    if (welderQualify.ThicknessMax == 0)// 厚度为0时，厚度不作验证
                    {
                        count++;
                    }
                    else
                    {
                        if (sch.HasValue)
                        {
                            // Example: with ThicknessMax 10, a schedule of 8 or 10 passes and 12
                            // fails.
                            if (sch <= welderQualify.ThicknessMax)
                            {
                                count++;
                            }
                        }
                        else
                        {
                            count++;
                        }
                    }
                    #endregion
                }
                else
                {
                    count++;
                    count++;
                }

                //所有验证都通过，则资质合格，退出循环
                if (count == 6)
                {
                    // A record that fails only one test reaches five, and the loop moves on to the
                    // next record; no match at all returns false.
                    isOK = true;
                    break;
                }
            }
            return isOK;
        }

        /// <summary>
        /// Checks a joint welded with two methods: the floor welder needs a record for the first
        /// method and the cell welder one for the second, each also matching position, steel type
        /// and joint type. Unless the joint type is 2, each welder then needs such a record
        /// reaching the diameter. The thickness limit is then skipped by a zero-maximum record, or
        /// else the two welders' largest limits together must cover the schedule.
        /// </summary>
        private bool TwoWmeIsOK(List<HJGL_BS_WelderQualifiedProject> floorWelderQualifys, List<HJGL_BS_WelderQualifiedProject> cellWelderQualifys, string wmeCode1, string wmeCode2, string location, string weldType, string ste, decimal? dia, decimal? sch)
        {
            bool isOK = false;

            var thicknessMaxF = (decimal?)0;
            var thicknessMaxC = (decimal?)0;
            var steel = BLL.HJGL_MaterialService.GetSteelBySteID(ste);
            #region 一个焊口分别用不同方法进行焊接，两个焊工分别和两个方法建立联系
            // 焊口信息(焊接方法，位置，焊口类型，钢材类型)和焊工绑定的方法，位置，焊缝类型，钢材类型匹配
            // 地面焊工
            var qualifyF = floorWelderQualifys.Where(x => wmeCode1.Contains(x.WeldingMethodId) && (x.WeldingLocationId == "ALL" || location == null || location == "" || x.WeldingLocationId.Contains(location)) && (steel == null || x.MaterialType.Contains(steel.STE_SteelType ?? "")) && x.WeldType.Contains(weldType));
            // The cell welder's records are filtered the same way, but against the second method
            // code.
            var qualifyC = cellWelderQualifys.Where(x => wmeCode2.Contains(x.WeldingMethodId) && (x.WeldingLocationId == "ALL" || location == null || location == "" || x.WeldingLocationId.Contains(location)) && (steel == null || x.MaterialType.Contains(steel.STE_SteelType ?? "")) && x.WeldType.Contains(weldType));
            if (qualifyF.Count() > 0 && qualifyC.Count() > 0)
            {
                if (weldType != "2") // 管板接头焊缝 焊缝尺寸不作验证
                {
                    #region 尺寸验证 
                    // With no diameter the lifted comparison is false, so every record drops out
                    // and the joint fails here, whereas IsOK passes a missing diameter.
                    var qualifySizeF = qualifyF.Where(x => x.SizesMin <= dia);
                    var qualifySizeC = qualifyC.Where(x => x.SizesMin <= dia);
                    if (qualifySizeF.Count() > 0 && qualifySizeC.Count() > 0)
                    {
                        #region 焊缝厚度
                        var qualifyThicknessF = qualifySizeF.Where(x => x.ThicknessMax == 0);
                        var qualifyThicknessC = qualifySizeC.Where(x => x.ThicknessMax == 0);
                        // A zero maximum on a size-matching record of either welder is enough to
                        // skip the thickness check for both welders.
                        if (qualifyThicknessF.Count() > 0 || qualifyThicknessC.Count() > 0)  //厚度最大值为0时厚度不作验证
                        {
                            isOK = true;
                        }
                        else
                        {
                            // The two welders' largest limits are added together, because each
                            // deposits part of the thickness. Example: floor max 6 plus cell max 8
                            // gives 14, which covers sch 12. These maxima come from the records
                            // that passed the size filter.
                            thicknessMaxF = qualifySizeF.Max(x => x.ThicknessMax);
                            thicknessMaxC = qualifySizeC.Max(x => x.ThicknessMax);
                            // With no schedule value the comparison is false, so the joint fails.
                            if ((thicknessMaxF + thicknessMaxC) >= sch)
                            {
                                isOK = true;
                            }
                        }
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    // For joint type 2 it is enough that both welders matched method, position,
                    // steel and joint type.
                    isOK = true;
                }
            }
            #endregion

            return isOK;
        }

        /// <summary>
        /// 是否继续提交关闭窗体事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            // Receives the answer to the confirm dialog raised in btnSave_Click; only Confirm_OK
            // goes on to save.
            if (e.EventArgument == "Confirm_OK")
            {
                this.ComfirmSubmit(true);
            }
            else if (e.EventArgument == "Confirm_Cancel")
            {
                ShowNotify("提交日报取消！");
            }
        }

        /// <summary>
        /// Saves the report and its joints; when isSave is false it only shows a cancel notice.
        /// Checks run first: button permission, unique report number, required fields, and that
        /// every grid joint belongs to the chosen project and unit. Any failure returns before
        /// anything is written. Then the header is added or updated, the old joints are detached,
        /// the grid's joints are attached with their welders, and each is put into a batch.
        /// </summary>
        private void ComfirmSubmit(bool isSave)
        {
            if (isSave)
            {
                // Permission is looked up by a fixed menu key and the submit button name for the
                // current project and user.
                if (!CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "5TYHMD2F-2582-4DEB-6666-6E9DCFEFBGHO", "提交"))
                {
                    this.ShowNotify("您没有这个权限，请与管理员联系！", MessageBoxIcon.Warning);
                    return;
                }
                #region 日报编号不能重复
                if (BLL.HJGL_WeldReportService.IsExistDailyReportNO(this.txtDailyReportNo.Text, this.DReportID, this.CurrUser.LoginProjectId))
                {
                    this.ShowNotify("日报编号已存在，请重新录入！", MessageBoxIcon.Warning);
                    return;
                }
                #endregion

                #region 判断必填项是否为空
                if (string.IsNullOrEmpty(this.txtJOT_WeldDate.Text) || string.IsNullOrEmpty(this.txtDailyReportNo.Text.Trim()))
                {
                    ShowNotify("日报告号、焊接日期不能为空！", MessageBoxIcon.Warning);
                    return;
                }
                #endregion

                bool isPostBy = true;
                // Each grid row is checked against its stored joint and drawing, and the first
                // mismatch ends the loop.
                for (int i = 0; i < this.Grid1.Rows.Count; i++)
                {
                    string rowID = this.Grid1.DataKeys[i][0].ToString();
                    var joint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(rowID);
                    // The unit is compared through the joint's drawing record, since the unit is
                    // read from there.
                    var iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(joint.ISO_ID);
                    if (joint.ProjectId != this.drpProjectId.SelectedValue || iso.BSU_ID != this.drpUnit.SelectedValue)
                    {
                        isPostBy = false;
                        break;
                    }
                }

                if (!isPostBy)
                {
                    this.ShowNotify("日报明细中焊口不在所选项目或单位中，不能提交！", MessageBoxIcon.Warning);
                    return;
                }

                Model.HJGL_BO_WeldReportMain newWeldReport = new Model.HJGL_BO_WeldReportMain();
                newWeldReport.ProjectId = this.drpProjectId.SelectedValue;
                newWeldReport.JOT_DailyReportNo = this.txtDailyReportNo.Text.Trim();
                // A selection whose value is the text null leaves the unit unset.
                if (this.drpUnit.SelectedValue != "null")
                {
                    newWeldReport.BSU_ID = this.drpUnit.SelectedValue;
                }

                // An unparsable weld date falls back to the current time; an empty one was already
                // rejected above.
                DateTime? jotWeldDate = Funs.GetNewDateTime(this.txtJOT_WeldDate.Text);
                if (jotWeldDate.HasValue)
                {
                    newWeldReport.JOT_WeldDate = jotWeldDate.Value;
                }
                else
                {
                    newWeldReport.JOT_WeldDate = System.DateTime.Now;
                }

                if (this.drpCHT_Tabler.SelectedValue != "null")
                {
                    newWeldReport.CHT_Tabler = this.drpCHT_Tabler.SelectedValue;
                }

                newWeldReport.CHT_TableDate = BLL.Funs.GetNewDateTime(this.txtCHT_TableDate.Text);
                newWeldReport.JOT_Remark = this.txtJOT_Remark.Text.Trim();
                // An existing id means update; otherwise a new id is made and stored in DReportID,
                // so the joints below and any later submit use it.
                if (!string.IsNullOrEmpty(DReportID))
                {
                    newWeldReport.DReportID = this.DReportID;
                    BLL.HJGL_WeldReportService.UpdateWeldReport(newWeldReport);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "修改焊接日报信息");
                }
                else
                {
                    this.DReportID = SQLHelper.GetNewID(typeof(Model.HJGL_BO_WeldReportMain));
                    newWeldReport.DReportID = this.DReportID;
                    BLL.HJGL_WeldReportService.AddWeldReport(newWeldReport);
                    BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "添加焊接日报信息");
                }

                List<Model.HJGL_SpRpWeldReportItem> repitems = CollectGridJointInfo();
                // Joints still tied to this report in the database are loaded before the grid is
                // applied; this is how rows removed from the grid leave the report.
                List<HJGL_PW_JointInfo> oldJoints = BLL.HJGL_PW_JointInfoService.GetJointInfoByDReportId(DReportID);
                if (oldJoints.Count() > 0)
                {
                    // 后台清空DReportID,焊工信息和批
                    foreach (var oldJont in oldJoints)
                    {
                        // Each old joint loses its report link and both welders and is removed
                        // from its batch. Because the grid rows are reattached below, unchanged
                        // rows are detached and rewritten in the same submit.
                        var newJoint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(oldJont.JOT_ID);
                        if (newJoint != null)
                        {
                            newJoint.DReportID = null;
                            newJoint.JOT_CellWelder = null;
                            newJoint.JOT_FloorWelder = null;
                            BLL.HJGL_PW_JointInfoService.UpdateJointInfoByDReport(newJoint);
                        }
                        BLL.HJGL_BO_BatchDetailService.DeleteBatchDetail(oldJont.JOT_ID);
                    }
                }
                // 更新焊接信息到焊口信息
                string noWelderinfo = string.Empty;
                var se = BLL.Project_SysSetService.GetSysSetBySetId("5", this.drpProjectId.SelectedValue);//取得项目的设置信息。组批条件：0安装单位，1热处理情况2无损检测比例，3焊口类型，4材料类别，5材料类别，6执行标准，7是否特殊焊口，8焊工，9单线图，10支吊架编号,11试压包
                if (se != null)
                {
                    // The setting is a |-separated list of grouping codes, such as 1|3|8. Every
                    // listed code adds a batch match condition, and all except 7 and 8 also make
                    // their field required.
                    string setValue = se.SetValue;
                    string[] set = setValue.Split('|');
                    foreach (var item in repitems)
                    {
                        var jot = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(item.JOT_ID);
                        var iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(jot.ISO_ID);
                        // Only a joint with no report link is written. After the detaching above
                        // this includes the report's own joints, while a joint already on another
                        // report is left alone.
                        if (jot != null && string.IsNullOrEmpty(jot.DReportID))
                        {
                            // Both welders must be chosen and the joint must be in the selected
                            // project; otherwise the joint number is added to the result message.
                            if (!string.IsNullOrEmpty(item.JOT_CellWelderID) && !string.IsNullOrEmpty(item.JOT_FloorWelderID) && jot.ProjectId == this.drpProjectId.SelectedValue)
                            {
                                jot.DReportID = this.DReportID;
                                jot.JOT_JointStatus = "100";
                                jot.JOT_CellWelder = item.JOT_CellWelderID;
                                jot.JOT_FloorWelder = item.JOT_FloorWelderID;
                                jot.WLO_Code = item.WLO_CodeID;
                                jot.JOT_Size = item.JOT_Size;
                                jot.JOT_DoneDin = item.JOT_DoneDin;
                                jot.JOT_JointAttribute = item.JOT_JointAttribute;
                                jot.JOT_Location = item.JOT_Location;
                                jot.JOT_Sch = item.JOT_Sch;
                                jot.WME_ID = item.WME_ID;
                                jot.JOT_WeldMat = item.JOT_WeldMat;
                                jot.JOT_WeldSilk = item.JOT_WeldSilk;
                                // An empty diameter cell keeps the stored diameter.
                                if (item.JOT_Dia != null)
                                {
                                    jot.JOT_Dia = item.JOT_Dia;
                                }

                                //规格
                                if (jot.JOT_Dia.HasValue && !string.IsNullOrEmpty(jot.JOT_Sch))
                                {
                                    jot.JOT_JointDesc = "Φ" + jot.JOT_Dia.ToString() + "×" + item.JOT_Sch;
                                }

                                if (jot.WeldL.HasValue)
                                {
                                    jot.JOT_JointDesc = "L=" + jot.WeldL.Value.ToString();
                                }
                                BLL.HJGL_PW_JointInfoService.UpdateJointInfoByDReport(jot);
                                BLL.HJGL_PW_JointInfoService.UpdateJointNoAddG(jot.JOT_ID, jot.JOT_JointAttribute, "Add");
                            }
                            else
                            {
                                noWelderinfo = noWelderinfo + "焊口【" + jot.JOT_JointNo + "】未选择焊工。";
                            }
                        }

                        #region 批条件保存
                        // Batch grouping runs for every grid row, including one whose welder
                        // assignment was skipped above.
                        bool isadd = true;
                        // 0安装单位，1热处理情况2无损检测比例，3焊口类型，4材料类别，5材料类别，6执行标准，7是否特殊焊口，8焊工，9单线图，10支吊架编号,11试压包
                        foreach (var t in set)
                        {
                            if (t == "1")
                            {
                                if (String.IsNullOrEmpty(jot.InstallationId))
                                {
                                    isadd = false;
                                    break;
                                }
                            }
                            if (t == "2")
                            {
                                if (String.IsNullOrEmpty(jot.NDTR_ID))
                                {
                                    isadd = false;
                                    break;
                                }
                            }
                            if (t == "3")
                            {
                                if (String.IsNullOrEmpty(jot.JOTY_ID))
                                {
                                    isadd = false;
                                    break;
                                }
                            }
                            if (t == "4")
                            {
                                if (String.IsNullOrEmpty(iso.ISC_ID))
                                {
                                    isadd = false;
                                    break;
                                }
                            }
                            if (t == "5")
                            {
                                if (String.IsNullOrEmpty(iso.STE_ID))
                                {
                                    isadd = false;
                                    break;
                                }
                            }
                            if (t == "6")
                            {
                                if (String.IsNullOrEmpty(iso.ISO_Executive))
                                {
                                    isadd = false;
                                    break;
                                }
                            }
                            if (t == "9")
                            {
                                if (String.IsNullOrEmpty(jot.ISO_ID))
                                {
                                    isadd = false;
                                    break;
                                }
                            }
                            if (t == "10")
                            {
                                if (String.IsNullOrEmpty(iso.SER_ID))
                                {
                                    isadd = false;
                                    break;
                                }
                            }
                            if (t == "11")
                            {
                                if (String.IsNullOrEmpty(jot.PressureTestPackageNo))
                                {
                                    isadd = false;
                                    break;
                                }
                            }
                        }
                        if (isadd)
                        {
                            #region 获取该项目该批条件是否存在批，不存在新增
                            // Looks for an open batch of the project; each grouping code in the
                            // setting appends one equality filter, with its value passed as a
                            // parameter.
                            string sqlbatch = @"SELECT BatchId FROM dbo.HJGL_BO_Batch 
                                               WHERE (BatchIsClosed=0 OR BatchIsClosed IS NULL)
                                                      AND ProjectId = @ProjectId";
                            List<SqlParameter> listStrbatch = new List<SqlParameter>();
                            listStrbatch.Add(new SqlParameter("@ProjectId", this.drpProjectId.SelectedValue));
                            // 0安装单位，1热处理情况2无损检测比例，3焊口类型，4材料类别，5材料类别，6执行标准，7是否特殊焊口，8焊工，9单线图，10支吊架编号,11试压包
                            if (set.Contains("1"))
                            {
                                sqlbatch += " AND InstallationId =@InstallationId";
                                listStrbatch.Add(new SqlParameter("@InstallationId", jot.InstallationId));
                            }
                            if (set.Contains("2"))
                            {
                                sqlbatch += " AND NDTR_ID =@NDTR_ID";
                                listStrbatch.Add(new SqlParameter("@NDTR_ID", jot.NDTR_ID));
                            }
                            if (set.Contains("3"))
                            {
                                sqlbatch += " AND JOTY_ID =@JOTY_ID";
                                listStrbatch.Add(new SqlParameter("@JOTY_ID", jot.JOTY_ID));
                            }
                            if (set.Contains("4"))
                            {
                                sqlbatch += " AND ISC_ID =@ISC_ID";
                                listStrbatch.Add(new SqlParameter("@ISC_ID", iso.ISC_ID));
                            }
                            if (set.Contains("5"))
                            {
                                sqlbatch += " AND STE_ID =@STE_ID";
                                listStrbatch.Add(new SqlParameter("@STE_ID", iso.STE_ID));
                            }
                            if (set.Contains("6"))
                            {
                                sqlbatch += " AND ExecStandardId =@ExecStandardId";
                                listStrbatch.Add(new SqlParameter("@ExecStandardId", iso.ISO_Executive));
                            }
                            if (set.Contains("7"))
                            {
                                sqlbatch += " AND IsSpecial =@IsSpecial";
                                listStrbatch.Add(new SqlParameter("@IsSpecial", jot.IsSpecial));
                            }
                            if (set.Contains("8"))
                            {
                                // Grouping by welder uses the cell welder only, both in the search
                                // and in a new batch.
                                sqlbatch += " AND WED_ID =@WED_ID";
                                listStrbatch.Add(new SqlParameter("@WED_ID", item.JOT_CellWelderID));
                            }
                            if (set.Contains("9"))
                            {
                                sqlbatch += " AND ISO_ID =@ISO_ID";
                                listStrbatch.Add(new SqlParameter("@ISO_ID", jot.ISO_ID));
                            }
                            if (set.Contains("10"))
                            {
                                sqlbatch += " AND SER_ID =@SER_ID";
                                listStrbatch.Add(new SqlParameter("@SER_ID", iso.SER_ID));
                            }
                            if (set.Contains("11"))
                            {
                                sqlbatch += " AND TestPackage =@TestPackage";
                                listStrbatch.Add(new SqlParameter("@TestPackage", jot.PressureTestPackageNo));
                            }

                            SqlParameter[] paramListBatch = listStrbatch.ToArray();
                            DataTable tb = SQLHelper.GetDataTableRunText(sqlbatch, paramListBatch);

                            string batchId = string.Empty;
                            // If no open batch matches, a new one is created that records every
                            // grouping field and the whole setting, whichever codes are active;
                            // its code comes from SpGetFlowCode for the project. If several
                            // batches match, the first row returned is used.
                            if (tb.Rows.Count == 0)//获取该项目该批条件是否存在批，不存在新增
                            {
                                Model.HJGL_BO_Batch newBatch = new Model.HJGL_BO_Batch();
                                newBatch.BatchId = SQLHelper.GetNewID(typeof(Model.HJGL_BO_Batch));
                                batchId = newBatch.BatchId;
                                newBatch.BatchCode = BLL.SQLHelper.RunProcFlowCode("SpGetFlowCode", "dbo.HJGL_BO_Batch", "BatchCode", this.drpProjectId.SelectedValue);
                                newBatch.ProjectId = this.drpProjectId.SelectedValue;
                                newBatch.InstallationId = jot.InstallationId;
                                newBatch.BatchCondition = se.SetValue;
                                newBatch.NDTR_ID = jot.NDTR_ID;
                                newBatch.JOTY_ID = jot.JOTY_ID;
                                newBatch.ISC_ID = iso.ISC_ID;
                                newBatch.STE_ID = iso.STE_ID;
                                newBatch.ExecStandardId = iso.ISO_Executive;
                                newBatch.IsSpecial = jot.IsSpecial;
                                newBatch.WED_ID = item.JOT_CellWelderID;
                                newBatch.ISO_ID = jot.ISO_ID;
                                newBatch.SER_ID = iso.SER_ID;
                                newBatch.TestPackage = jot.PressureTestPackageNo;
                                newBatch.BatchStartDate = System.DateTime.Now.Date;
                                BLL.HJGL_BO_BatchService.AddBatch(newBatch);
                            }
                            else// 获取该项目该批条件已存在的批次Id
                            {
                                batchId = tb.Rows[0][0].ToString();
                            }
                            // A joint already in any batch is not added again.
                            var det = HJGL_BO_BatchDetailService.GetBatchDetailByJotId(item.JOT_ID);
                            if (det == null)
                            {
                                Model.HJGL_BO_BatchDetail detail = new Model.HJGL_BO_BatchDetail();
                                // The detail is inserted and submitted on its own. If that fails,
                                // it is queued for deletion, which in LINQ to SQL withdraws the
                                // pending insert from the shared context, and the joint is
                                // reported as not batched.
                                try
                                {
                                    detail.BatchDetailId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_BO_BatchDetail));
                                    detail.BatchId = batchId;
                                    detail.ISO_ID = jot.ISO_ID;
                                    detail.JOT_ID = item.JOT_ID;
                                    Funs.DB.HJGL_BO_BatchDetail.InsertOnSubmit(detail);
                                    Funs.DB.SubmitChanges();
                                }
                                catch
                                {
                                    Funs.DB.HJGL_BO_BatchDetail.DeleteOnSubmit(detail);
                                    noWelderinfo = noWelderinfo + "焊口【" + jot.JOT_JointNo + "】组批失败。";
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            noWelderinfo = noWelderinfo + "焊口【" + jot.JOT_JointNo + "】组批条件不能为空。";
                        }
                        #endregion
                    }
                }
                else
                {
                    // Without a grouping setting the header is saved and the old joints detached,
                    // but no grid joint is reattached or batched.
                    noWelderinfo += "请设置项目的组批条件";
                }
                // On full success the report id is written back to the parent window and this one
                // closes; otherwise the page stays open and lists every message, although
                // everything else was saved.
                if (string.IsNullOrEmpty(noWelderinfo))
                {
                    this.ShowNotify("提交成功！", MessageBoxIcon.Success);
                    PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(newWeldReport.DReportID) + ActiveWindow.GetHidePostBackReference());
                }
                else
                {
                    Alert.ShowInTop("提交完成，焊接明细中" + noWelderinfo, "提交结果", MessageBoxIcon.Warning);
                }
            }
            else
            {
                this.ShowNotify("提交日报取消！", MessageBoxIcon.Success);
            }
        }

        #region 添加焊接日报对应的焊口
        /// <summary>
        /// Runs when the joint picker window closes; hdItemsString then holds the #-separated
        /// selection saved through ckSelect_Click. A non-empty selection replaces the grid contents
        /// with the items returned for it, and a report number is proposed if none was typed.
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            List<string> strList = Funs.GetStrListByStr(this.hdItemsString.Text, '#');
            if (strList.Count() > 0)
            {
                List<HJGL_SpRpWeldReportItem> weldItemLists = BLL.HJGL_WeldReportService.GetWeldReportAddItem(this.hdItemsString.Text);
                this.BindGrid(weldItemLists);
                SetDailyReportNo();
            }
        }

        /// <summary>
        /// Fills the report number only when the box is empty. The number comes from
        /// SpGetNewCodeByProjectId, given a prefix built from the project code, a dash, the current
        /// year and month, and a dash.
        /// </summary>
        private void SetDailyReportNo()
        {
            string projectCode = BLL.Base_ProjectService.GetProjectCode(this.drpProjectId.SelectedValue);
            string mark = string.Empty;
            string date = System.DateTime.Now.ToString("yyyyMM");
            if (string.IsNullOrEmpty(this.txtDailyReportNo.Text))
            {
                mark = projectCode + "-" + date + "-";
                this.txtDailyReportNo.Text = BLL.SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.HJGL_BO_WeldReportMain", "JOT_DailyReportNo", this.drpProjectId.SelectedValue, mark);
            }
        }

        /// <summary>
        /// Removes the selected rows from the grid. Each joint leaves its batch unless that batch
        /// is closed; its report link and welders stay in the database until the next submit
        /// detaches the old joints and reattaches only the rows left in the grid.
        /// </summary>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (this.Grid1.SelectedRowIndexArray.Length > 0)
            {
                #region 日报提交焊口从审核的批中删除
                // The list is read before any row is removed, so the selected indexes still match
                // DataKeys.
                List<Model.HJGL_SpRpWeldReportItem> repitems = CollectGridJointInfo();
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    string rowID = this.Grid1.DataKeys[rowIndex][0].ToString();
                    // 如果焊口已经组批且批未关闭则从批中删除
                    var detail = BLL.HJGL_BO_BatchDetailService.GetBatchDetailByJotId(rowID);
                    if (detail != null)
                    {
                        var batch = BLL.HJGL_BO_BatchService.GetBatchById(detail.BatchId);
                        // An open batch is one whose closed flag is not true; a joint in a closed
                        // batch stays recorded there.
                        if (batch != null && (batch.BatchIsClosed != true || batch.BatchIsClosed == null))
                        {
                            BLL.HJGL_BO_BatchDetailService.DeleteBatchDetail(rowID);
                        }
                    }
                    Model.HJGL_SpRpWeldReportItem item = repitems.FirstOrDefault(x => x.JOT_ID == rowID);
                    if (item != null)
                    {
                        repitems.Remove(item);
                    }
                }
                #endregion

                BindGrid(repitems);
                this.ShowNotify("操作完成!", MessageBoxIcon.Success);
            }
        }
        #endregion

        /// <summary>
        /// Opens the joint picker with the current grid contents. jotIds joins the row ids with |,
        /// and jointList gives id|floorWelderId|cellWelderId per row joined by commas, with
        /// trailing separators cut. Example: two rows give a|b and a|f1|c1,b|f2|c2.
        /// </summary>
        protected void ckSelect_Click(object sender, EventArgs e)
        {
            string jotIds = string.Empty;
            string jointlist = string.Empty;
            var joints = CollectGridJointInfo();
            if (joints != null)
            {
                foreach (var item in joints)
                {
                    jotIds = jotIds + item.JOT_ID + "|";
                    jointlist = jointlist + item.JOT_ID + "|" + item.JOT_FloorWelderID + "|" + item.JOT_CellWelderID + ",";
                }
            }
            if (jotIds != string.Empty)
            {
                jotIds = jotIds.Substring(0, jotIds.Length - 1);
                jointlist = jointlist.Substring(0, jointlist.Length - 1);
            }

            // A unit must be chosen. The picker gets project, unit and report id joined by |, and
            // the state it returns is saved into hdItemsString for Window1_Close.
            if (!string.IsNullOrEmpty(this.drpUnit.SelectedValue) && this.drpUnit.SelectedValue != "null")
            {
                string strList = this.drpProjectId.SelectedValue + "|" + this.drpUnit.SelectedValue + "|" + this.DReportID;
                string window1 = string.Format("WeldReportItemEdit.aspx?strList={0}&jotIds={1}&jointList={2}", strList, jotIds, jointlist, "编辑 - ");
                PageContext.RegisterStartupScript(Window1.GetSaveStateReference(this.hdItemsString.ClientID)
                    + Window1.GetShowReference(window1));
            }
            else
            {
                Alert.ShowInTop("请选择单位！", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 转化ISO_Proess字段
        /// </summary>
        /// <param name="JOT_ID"></param>
        /// <returns></returns>
        protected string ConvertISProess(object JOT_ID)
        {
            // Maps the joint's IS_Proess flag to 是 for 1 and 否 for 0; a missing id, an unknown
            // joint or any other value gives an empty string.
            string propess = string.Empty;
            if (JOT_ID != null)
            {
                var joint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(JOT_ID.ToString());
                if (joint != null)
                {
                    if (joint.IS_Proess == "1")
                    {
                        propess = "是";
                    }
                    else if (joint.IS_Proess == "0")
                    {
                        propess = "否";
                    }
                }                
            }
            return propess;
        }

        protected string getDiaSize()
        {
            // Joins every row of the sch table as diameter|inch pairs separated by commas and
            // drops the final comma, giving a string like d1|i1,d2|i2.
            var result = "";

            var schTab = from x in BLL.Funs.DB.HJGL_BS_SchTab select x;

            foreach (var item in schTab)
            {
                result += item.BST_Dia.ToString() + "|" + item.BST_Inch.ToString() + ",";
            }
            var data = result.Substring(0, result.Length - 1);
            return data;
        }
    }
}
