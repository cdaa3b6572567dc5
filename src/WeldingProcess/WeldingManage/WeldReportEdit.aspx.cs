/*
 * Backs the edit page for a welding daily report. On first load it fills the lookup drop-downs,
 * loads the report header (or defaults for a new one) and binds the report's joints into Grid1.
 * Grid edits are never read straight into the database: CollectGridJointInfo reloads each listed
 * joint by its key and overlays the grid's edited values, and sorting, deleting and saving all
 * start from that list. Saving checks button permission, a unique report code and each joint's
 * welders against their unexpired qualifications, and writes nothing if any joint fails. Joints
 * are added through Window1, whose result comes back in hdItemsString and rebuilds the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Drawing;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.WeldingProcess.WeldingManage
{
    public partial class WeldReportEdit : PageBase
    {
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below runs only on the first request, so postbacks from grid, window and
            // button events do not rebind the lists or reload the header over the user's edits.
            if (!IsPostBack)
            {
                ///焊缝位置
                this.drpWeldingLocation.DataTextField = "WeldingLocationCode";
                // Text and value are both the location code, so the grid's location column works
                // with codes and CollectGridJointInfo resolves the ID later.
                this.drpWeldingLocation.DataValueField = "WeldingLocationCode";
                // Locations come sorted by code straight from the data context, and the first one
                // is preselected below.
                this.drpWeldingLocation.DataSource = from x in Funs.DB.Base_WeldingLocation
                                                     orderby x.WeldingLocationCode
                                                     select x;
                this.drpWeldingLocation.DataBind();
                this.drpWeldingLocation.SelectedIndex = 0;

                //接头形式
                this.drpJointAttribute.DataTextField = "Text";
                this.drpJointAttribute.DataValueField = "Value";
                // The joint attribute list comes from DropListService as Text/Value items rather
                // than from a table.
                this.drpJointAttribute.DataSource = DropListService.HJGL_JointAttributeItem();
                this.drpJointAttribute.DataBind();

                ///焊接方法
                this.drpWeldingMethod.DataTextField = "WeldingMethodCode";
                // As with locations, method codes serve as both text and value, and
                // CollectGridJointInfo later maps an edited code back to WeldingMethodId.
                this.drpWeldingMethod.DataValueField = "WeldingMethodCode";
                this.drpWeldingMethod.DataSource = from x in Funs.DB.Base_WeldingMethod
                                                   orderby x.WeldingMethodCode
                                                   select x;
                this.drpWeldingMethod.DataBind();

                // Fills the unit and installation lists and the header fields, either for the
                // report in the query string or with defaults for a new one.
                this.PageInfoLoad();

                // Joints are bound and checked only when an existing report is edited, so a new
                // report starts with an empty grid.
                if (!string.IsNullOrEmpty(Request.Params["WeldingDailyId"]))
                {
                    var q = Pipeline_WeldingDailyService.GetWeldingDailyItem(Request.Params["WeldingDailyId"]);
                    BindGrid(q);
                    // Runs after the header load because it reads the welding date from
                    // txtWeldingDate.
                    CalculationAmount();
                }
            }
        }
        #endregion

        #region 计算超期人员
        /// <summary>
        /// Lists the welders of this report's joints for whom GetWelderLimitDN returns true on the
        /// report date, and shows their codes in lbAmount. The label stays hidden when no welder is
        /// flagged or the date box cannot be parsed.
        /// </summary>
        private void CalculationAmount()
        {
            // The label is reset first so that a previous result does not stay visible when no
            // welder is flagged.
            this.lbAmount.Hidden = true;
            this.lbAmount.Text = string.Empty;
            var weldingDate = BLL.Funs.GetNewDateTime(this.txtWeldingDate.Text);
            string strs = string.Empty;
            if (weldingDate.HasValue)
            {
                // Joints are read from the saved report, not from the grid, so unsaved grid edits
                // do not affect this list.
                var weldJoints = Pipeline_WeldJointService.GetWeldlinesByWeldingDailyId(Request.Params["WeldingDailyId"]);
                foreach (var weldJoint in weldJoints)
                {
                    bool isError = Pipeline_WeldJointService.GetWelderLimitDN(Request.Params["WeldingDailyId"], weldJoint.CoverWelderId, weldingDate.Value);
                    // isError2 defaults to the cover welder's result, so a joint whose backing and
                    // cover welder are the same person is checked once, not twice.
                    bool isError2 = isError;
                    if (weldJoint.BackingWelderId != weldJoint.CoverWelderId)  //焊盖
                    {
                        isError2 = Pipeline_WeldJointService.GetWelderLimitDN(Request.Params["WeldingDailyId"], weldJoint.BackingWelderId, weldingDate.Value);
                    }
                    if (isError || isError2)
                    {
                        if (isError)
                        {
                            var welder = WelderService.GetWelderById(weldJoint.CoverWelderId);
                            if (welder != null)
                            {
                                // Each code is stored with a trailing full-width semicolon, and
                                // the Contains check keeps a welder from being listed twice across
                                // joints. For example, W01 on two joints gives just W01；.
                                string str = welder.WelderCode + "；";
                                if (!strs.Contains(str))
                                {
                                    strs += str;
                                }
                            }
                        }
                        if (isError2)
                        {
                            var welder = WelderService.GetWelderById(weldJoint.BackingWelderId);
                            if (welder != null)
                            {
                                string str = welder.WelderCode + "；";
                                if (!strs.Contains(str))
                                {
                                    strs += str;
                                }
                            }
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(strs))
            {
                this.lbAmount.Text = strs;
                this.lbAmount.Hidden = false;
            }
        }
        #endregion

        #region 载入页面信息
        /// <summary>
        /// 页面信息载入
        /// </summary>
        private void PageInfoLoad()
        {
            // An unknown or missing WeldingDailyId yields null and sends the page into new-report
            // mode in the else branch.
            var getWeldingDaily = Pipeline_WeldingDailyService.GetPipeline_WeldingDailyByWeldingDailyId(Request.Params["WeldingDailyId"]);
            if (getWeldingDaily != null)
            {
                // Unit and installation lists are scoped to the report's own project here, not to
                // the user's login project.
                BLL.Base_UnitService.InitProjectUnitDropDownList(this.drpUnit, true, getWeldingDaily.ProjectId, "5", Resources.Lan.PleaseSelect);
                BLL.Project_InstallationService.InitInstallationDropDownList(this.drpInstallation, true, getWeldingDaily.ProjectId, Resources.Lan.PleaseSelect);
                txtWeldingDailyCode.Text = getWeldingDaily.WeldingDailyCode;
                // A selection is set only when the stored value is non-empty; otherwise the
                // placeholder item stays selected.
                if (!string.IsNullOrEmpty(getWeldingDaily.UnitId))
                {
                    this.drpUnit.SelectedValue = getWeldingDaily.UnitId;
                }
                if (!string.IsNullOrEmpty(getWeldingDaily.InstallationId))
                {
                    this.drpInstallation.SelectedValue = getWeldingDaily.InstallationId;
                }
                this.txtWeldingDate.Text = string.Format("{0:yyyy-MM-dd}", getWeldingDaily.WeldingDate);
                // The tabler's user ID is kept in hdTablerId for saving, while the text box shows
                // only the name looked up from it.
                this.hdTablerId.Text = getWeldingDaily.Tabler;
                var user = Sys_UserService.GetUsersByUserId(getWeldingDaily.Tabler);
                if (user != null)
                {
                    this.txtTabler.Text = user.UserName;
                }
                this.txtTableDate.Text = string.Format("{0:yyyy-MM-dd}", getWeldingDaily.TableDate);
                this.txtRemark.Text = getWeldingDaily.Remark;
            }
            else
            {
                BLL.Base_UnitService.InitProjectUnitDropDownList(this.drpUnit, true, this.CurrUser.LoginProjectId, "5", Resources.Lan.PleaseSelect);
                BLL.Project_InstallationService.InitInstallationDropDownList(this.drpInstallation, true, this.CurrUser.LoginProjectId, Resources.Lan.PleaseSelect);              
                // Clears the form's fields before the defaults below are filled in, so the
                // defaults are what remains.
                SimpleForm1.Reset();
                this.txtTabler.Text = CurrUser.UserName;
                this.hdTablerId.Text = CurrUser.UserId;
                this.txtWeldingDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                txtTableDate.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                // The new report code uses a prefix of today's date as yyyyMMdd plus a hyphen. The
                // stored procedure is given the table, the code column, the login project and that
                // prefix.
                var startstr = string.Format("{0:yyyyMMdd}", DateTime.Now) + "-";
                this.txtWeldingDailyCode.Text = SQLHelper.RunProcNewId("SpGetThreeNumber", "dbo.Pipeline_WeldingDaily", "WeldingDailyCode", this.CurrUser.LoginProjectId, startstr);
               
            }
        }
        #endregion

        protected void drpUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #region 绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid(List<Model.SpWeldingDailyItem> GetWeldingDailyItem)
        {
            // The item list is converted to a DataTable so that the grid's filter and paging
            // helpers can work on it.
            DataTable tb = LINQToDataTable(GetWeldingDailyItem);
            // RecordCount is taken before filtering, so it counts every joint in the list rather
            // than only those that pass Grid1's filters.
            Grid1.RecordCount = tb.Rows.Count;
            tb = GetFilteredTable(Grid1.FilteredData, tb);

            // Only the current page of the filtered rows is bound.
            DataTable table = GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            //保存修改过的信息
            var updateList = CollectGridJointInfo(Request.Params["WeldingDailyId"]);
            // Rebinding from CollectGridJointInfo keeps unsaved grid edits across the sort
            // postback instead of reloading the stored joint values.
            BindGrid(updateList);
        }
        #endregion

        #region IsOK
        /// <summary>
        /// 焊工资格是否满足
        /// </summary>
        private bool IsOK(List<Model.Welder_WelderQualify> welderQualifys, string wmeCode, string location, string weldTypeGroup, string ste, decimal? dia, decimal? sch)
        {
            // Scores each qualification on six checks and returns true as soon as one scores all
            // six; an empty list returns false. A check passes when the joint value is null or
            // empty. The method passes when the joint's method code contains the qualification's
            // method as a substring. The location passes when the qualification says ALL or
            // contains the joint location. The weld type passes when it contains the group, and
            // the material when it contains the type looked up from ste.
            bool isOk = false;

            foreach (var x in welderQualifys)
            {
                int i = 0;
                if (!string.IsNullOrEmpty(wmeCode))
                {
                    if (wmeCode.Contains(x.WeldingMethod)) { i++; }
                }
                else
                {
                    i++;
                }

                if (x.WeldingLocation == "ALL") { i++; }
                else
                {
                    if (!string.IsNullOrEmpty(location))
                    {
                        if (x.WeldingLocation.Contains(location)) { i++; }
                    }
                    else
                    {
                        i++;
                    }
                }

                if (!string.IsNullOrEmpty(weldTypeGroup))
                {
                    if (x.WeldType.Contains(weldTypeGroup))
                    {
                        i++;
                    }
                }
                else
                {
                    i++;
                }

                // The material is looked up again for each qualification inside the loop, and an
                // unknown ste counts as a pass.
                var matSte = Base_MaterialService.GetMaterialByMaterialId(ste);
                if (matSte != null)
                {
                    if (x.MaterialType.Contains(matSte.MaterialType ?? ""))
                    {
                        i++;
                    }
                }
                else
                {
                    i++;
                }

                // For the group 角焊缝 the diameter and thickness checks are skipped and both count
                // as passed, which is why the else branch has two increments.
                if (weldTypeGroup != "角焊缝")
                {
                    // A SizesMin of 0 means no lower diameter limit. Otherwise the diameter must
                    // be at least SizesMin: SizesMin 25 passes Dia 50 but not Dia 20.
                    if (x.SizesMin == 0)
                    {
                        i++;
                    }
                    else
                    {
                        if (dia.HasValue)
                        {
                            if (dia >= x.SizesMin)
                            {
                                i++;
                            }
                        }
                        else
                        {
                            i++;
                        }
                    }
                    // A ThicknessMax of 0 means no upper limit. Otherwise the thickness must not
                    // exceed it: ThicknessMax 12 passes 10 but not 14.
                    if (x.ThicknessMax == 0)
                    {
                        i++;
                    }
                    else
                    {
                        if (sch.HasValue)
                        {
                            if (sch <= x.ThicknessMax)
                            {
                                i++;
                            }
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
                else
                {
                    i++;
                    i++;
                }

                //满足6个条件
                if (i == 6)
                {
                    // One qualification that meets all six checks is enough, so the loop stops at
                    // the first one.
                    isOk = true;
                    break;
                }
            }

            return isOk;
        }


        /// <summary>
        /// 两种方法焊接时，焊工资格是否满足(默认为打底和填充，盖面使用第二中方法)
        /// </summary>
        private bool TwoWmeIsOK(List<Model.Welder_WelderQualify> floorWelderQualifys,
            List<Model.Welder_WelderQualify> cellWelderQualifys, string wmeCode1, string wmeCode2, string location, string weldTypeGroup, string ste, decimal? dia, decimal? sch)
        {
            // Handles a joint welded with two methods. The first list must hold a qualification
            // for wmeCode1 and the second one for wmeCode2, each also matching location, material
            // and weld type. Unlike IsOK, an empty method code does not count as a pass here,
            // because a non-empty method cannot be contained in it.
            var isOk = false;
            decimal maxThickness1 = 0;
            decimal maxThickness2 = 0;            
            // The material is looked up once here, whereas IsOK repeats the lookup for each
            // qualification.
            var steel = Base_MaterialService.GetMaterialByMaterialId(ste);
            var OKWelderQualifys1 = floorWelderQualifys.Where(x => wmeCode1.Contains(x.WeldingMethod)
            && (x.WeldingLocation == "ALL" || location == null || location == "" || x.WeldingLocation.Contains(location))
            && (steel == null || x.MaterialType.Contains(steel.MaterialType ?? ""))
            && (weldTypeGroup == null || x.WeldType.Contains(weldTypeGroup)));
            var OKWelderQualifys2 = cellWelderQualifys.Where(x => wmeCode2.Contains(x.WeldingMethod)
            && (x.WeldingLocation == "ALL" || location == null || location == "" || x.WeldingLocation.Contains(location))
            && (steel == null || x.MaterialType.Contains(steel.MaterialType ?? ""))
            && (weldTypeGroup == null || x.WeldType.Contains(weldTypeGroup)));
            // Both methods need at least one matching qualification; otherwise the result stays
            // false.
            if (OKWelderQualifys1.Count() > 0 && OKWelderQualifys2.Count() > 0)
            {
                if (weldTypeGroup != "角焊缝")
                {
                    // With a null dia the comparison x.SizesMin <= dia is false for every row, so
                    // no qualification survives and the joint fails. In IsOK, by contrast, a
                    // missing diameter passes.
                    var dialimit1 = OKWelderQualifys1.Where(x => x.SizesMin <= dia);
                    var dialimit2 = OKWelderQualifys2.Where(x => x.SizesMin <= dia);
                    if (dialimit1.Count() > 0 && dialimit2.Count() > 0)
                    {
                        var ThicknessMaxlimit1 = dialimit1.Where(x => x.ThicknessMax == 0);
                        var ThicknessMaxlimit2 = dialimit2.Where(x => x.ThicknessMax == 0);
                        // If either method has a matching qualification with no thickness limit
                        // (ThicknessMax 0), the joint passes outright.
                        if (ThicknessMaxlimit1.Count() > 0 || ThicknessMaxlimit2.Count() > 0)
                        {
                            isOk = true;
                        }
                        else
                        {
                            // Otherwise the largest limit under each method is added and compared
                            // with the thickness. Limits 8 and 10 give 18, so Thickness 16 passes
                            // and 20 fails; a null sch makes the comparison false.
                            maxThickness1 = dialimit1.Max(x => x.ThicknessMax) ?? 0;
                            maxThickness2 = dialimit2.Max(x => x.ThicknessMax) ?? 0;
                            if (maxThickness1 + maxThickness2 >= sch)
                            {
                                isOk = true;
                            }
                        }
                    }
                }
                else
                {
                    // For the 角焊缝 group the diameter and thickness limits are not checked at all.
                    isOk = true;
                }
            }
            return isOk;
        }
        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Nothing is saved unless the user holds the save permission for the page key passed
            // here; otherwise only a notice is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "5TYHMD2F-2582-4DEB-905E-6E9DCFEFBGHO", "保存"))
            {
                string WeldingDailyId = Request.Params["WeldingDailyId"];
                // The code must be unique in the login project. The current report's own ID is
                // passed so that an edit does not clash with itself, and an empty string is passed
                // for a new report.
                bool isExist = Pipeline_WeldingDailyService.IsExistWeldingDailyCode(this.txtWeldingDailyCode.Text, !string.IsNullOrEmpty(WeldingDailyId)?WeldingDailyId:"", this.CurrUser.LoginProjectId);
                if (isExist)
                {
                    ShowNotify(Resources.Lan.WeldingReportExists, MessageBoxIcon.Warning);
                    return;
                }
                // This check runs after the uniqueness check, so an empty code is looked up first
                // before it is rejected.
                if (string.IsNullOrEmpty(this.txtWeldingDate.Text) || string.IsNullOrEmpty(this.txtWeldingDailyCode.Text.Trim()))
                {
                    ShowNotify(Resources.Lan.WeldingNumDateIsNotNull, MessageBoxIcon.Warning);
                    return;
                }

                #region 验证焊工资格
                string strS = string.Empty;
                //获取当前用户的焊口焊工
                var updateList = CollectGridJointInfo(WeldingDailyId);
                // Every grid joint is checked with its unsaved edits. Failures are gathered into
                // strS rather than stopping at the first, so the alert can list them all.
                foreach (var x in updateList)
                {
                    bool isOk = false;
                    var weldJoint = Pipeline_WeldJointService.GetWeldJointByWeldJointId(x.WeldJointId);
                    // The pipeline is read only to name a failed joint in the message.
                    var pipeline = Pipeline_PipelineService.GetPipelineByPipelineId(weldJoint.PipelineId);
                    // The weld type comes from the stored joint, while welders, sizes, method and
                    // location come from the grid edits.
                    var weldType = Base_WeldTypeService.GetWeldTypeByWeldTypeId(weldJoint.WeldTypeId);
                    string wgCode = weldType.WeldTypeGroup;
                    string wtCode = weldType.WeldTypeCode;
                    string floorWelder = x.BackingWelderId;
                    string cellWelder = x.CoverWelderId;
                    decimal? dia = x.Dia;
                    decimal? sch = x.Thickness;
                    var wmeCode = x.WeldingMethodCode;
                    // A method code such as A+B splits into two methods and takes the two-method
                    // path. A code without '+' yields one element, and parts after the second are
                    // not used.
                    var wmeCodeGroup = x.WeldingMethodCode.Split('+');
                    var location = x.WeldingLocationCode;
                    // Only the joint's first material is used in the qualification checks.
                    var ste = weldJoint.Material1Id;


                    // Joints whose weld type code is SOB need no welder qualification.
                    if (wtCode == "SOB")
                    {
                        //布置焊口    
                        isOk = true;
                    }
                    else
                    {
                        // Only qualifications with every listed field filled and a LimitDate not
                        // before the current time are considered, so expired or incomplete rows
                        // never count.
                        var floorWelderQualifys = (from z in Funs.DB.Welder_WelderQualify
                                                   where z.WelderId == floorWelder && z.WeldingMethod != null && z.WeldingLocation != null && z.MaterialType != null && z.WeldType != null && z.ThicknessMax != null && z.SizesMin != null && z.LimitDate>=DateTime.Now
                                                   select z).ToList();
                        var cellWelderQualifys = (from z in Funs.DB.Welder_WelderQualify
                                                  where z.WelderId == cellWelder && z.WeldingMethod != null && z.WeldingLocation != null && z.MaterialType != null && z.WeldType != null && z.ThicknessMax != null && z.SizesMin != null && z.LimitDate >= DateTime.Now
                                                  select z).ToList();
                        //判断是否具备资格（兼容打底和填充方法不一致的情况）
                        if (floorWelder == cellWelder)  //焊丝和焊压是同一个人时
                        {                           
                            // When one welder fills both roles, only that welder's list is tested,
                            // and an empty list leaves isOk false.
                            if (floorWelderQualifys != null && floorWelderQualifys.Count()>0)
                            {                                
                                if (wmeCodeGroup.Length <= 1)
                                {
                                    isOk = IsOK(floorWelderQualifys, wmeCodeGroup[0], location, wgCode, ste, dia, sch);
                                }
                                else
                                {
                                    // Both lists hold the same welder's qualifications here, since
                                    // cellWelderQualifys was queried for the same welder ID.
                                    isOk = TwoWmeIsOK(floorWelderQualifys, cellWelderQualifys, wmeCodeGroup[0], wmeCodeGroup[1], location, wgCode, ste, dia, sch);
                                }
                            }                                
                        }
                        else //填充和盖面不是同一个人时
                        {
                            //判断资格
                            bool isfloorWelderOK = false;
                            bool iscellWelderOK = false;
                            // With different welders and one method, each welder must pass IsOK
                            // alone, so an empty list for either welder fails the joint.
                            if (wmeCodeGroup.Length <= 1)
                            {
                                if (floorWelderQualifys != null && floorWelderQualifys.Count() > 0)
                                {
                                    isfloorWelderOK = IsOK(floorWelderQualifys, wmeCodeGroup[0], location, wgCode, ste, dia, sch);
                                }
                                if (cellWelderQualifys != null && cellWelderQualifys.Count() > 0)
                                {
                                    iscellWelderOK = IsOK(cellWelderQualifys, wmeCodeGroup[0], location, wgCode, ste, dia, sch);
                                }
                            }
                            else //焊接方法所需要的焊工操作资格
                            {
                                // With two methods, TwoWmeIsOK checks the backing welder for the
                                // first method and the cover welder for the second.
                                isOk = TwoWmeIsOK(floorWelderQualifys, cellWelderQualifys, wmeCodeGroup[0], wmeCodeGroup[1], location, wgCode, ste, dia, sch);
                            }

                            // In the two-method case both flags stay false, so this leaves the
                            // TwoWmeIsOK result untouched.
                            if (isfloorWelderOK && iscellWelderOK)   //打底填充和盖面方法均申请
                            {
                                isOk = true;
                            }
                        }
                    }
                            

                    

                    if (!isOk)
                    {
                        // Each failed joint adds pipelineCode：jointCode followed by a comma, for
                        // example P1：J3, so the alert lists them separated by commas.
                        strS = strS + pipeline.PipelineCode + "：" + weldJoint.WeldJointCode + ",";
                    }
                }
                // Saving happens only when every joint has passed; one failure blocks the header
                // and all joint updates.
                if (strS == string.Empty)
                #endregion
                {
                    #region 保存数据
                    Model.Pipeline_WeldingDaily newDaily = new Model.Pipeline_WeldingDaily();
                    newDaily.WeldingDailyCode = this.txtWeldingDailyCode.Text.Trim();
                    newDaily.ProjectId = this.CurrUser.LoginProjectId;
                    // A selection whose value is the literal "null" leaves InstallationId unset.
                    // The unit has no such check and is saved as selected.
                    if (this.drpInstallation.SelectedValue != "null")
                    {
                        newDaily.InstallationId = this.drpInstallation.SelectedValue;
                    }
                    newDaily.UnitId = this.drpUnit.SelectedValue;
                    // An unparseable welding date falls back to the current time rather than
                    // blocking the save.
                    var newDate = BLL.Funs.GetNewDateTime(this.txtWeldingDate.Text);
                    if (newDate.HasValue)
                    {
                        newDaily.WeldingDate = newDate.Value;
                    }
                    else
                    {
                        newDaily.WeldingDate = DateTime.Now;
                    }
                    
                    newDaily.Tabler = this.hdTablerId.Text;
                    newDaily.TableDate = BLL.Funs.GetNewDateTime(this.txtTableDate.Text);
                    newDaily.Remark = this.txtRemark.Text.Trim();

                    // A WeldingDailyId in the query string means an update; otherwise a new ID is
                    // generated and reused below to link the joints. Each branch writes its own
                    // log entry.
                    if (!string.IsNullOrEmpty(WeldingDailyId))
                    {
                        newDaily.WeldingDailyId = WeldingDailyId;
                        Pipeline_WeldingDailyService.UpdatePipeline_WeldingDaily(newDaily);
                        BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "5TYHMD2F-2582-4DEB-905E-6E9DCFEFBGHO", "修改", WeldingDailyId);
                    }
                    else
                    {
                        WeldingDailyId = SQLHelper.GetNewID(typeof(Model.Pipeline_WeldingDaily));
                        newDaily.WeldingDailyId = WeldingDailyId;
                        Pipeline_WeldingDailyService.AddPipeline_WeldingDaily(newDaily);
                        BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "5TYHMD2F-2582-4DEB-905E-6E9DCFEFBGHO", "增加", WeldingDailyId);
                    }
                    #endregion

                    #region 保存焊口焊接信息
                    // Joints are updated only after the header is written, because each one is
                    // linked to WeldingDailyId, which for a new report is generated just above.
                    foreach (var x in updateList)
                    {
                        var weldJoint = BLL.Pipeline_WeldJointService.GetWeldJointByWeldJointId(x.WeldJointId);
                        var pipeline = BLL.Pipeline_PipelineService.GetPipelineByPipelineId(weldJoint.PipelineId);
                        var weldType = BLL.Base_WeldTypeService.GetWeldTypeByWeldTypeId(x.WeldTypeId);
                        string wtCode = weldType.WeldTypeCode;
                        weldJoint.WeldingDailyId = WeldingDailyId;
                        weldJoint.WeldingDailyCode = this.txtWeldingDailyCode.Text.Trim();
                        weldJoint.CoverWelderId = x.CoverWelderId;
                        weldJoint.BackingWelderId = x.BackingWelderId;
                        weldJoint.Size = x.Size;
                        // DoneDin is set to the same edited Size value.
                        weldJoint.DoneDin = x.Size;
                        weldJoint.Dia = x.Dia;
                        weldJoint.Thickness = x.Thickness;
                        weldJoint.JointAttribute = x.JointAttribute;
                        weldJoint.JointArea = x.JointArea;
                        weldJoint.WeldingLocationId = x.WeldingLocationId;
                        weldJoint.WeldingMethodId = x.WeldingMethodId;
                        BLL.Pipeline_WeldJointService.UpdateWeldJoint(weldJoint);

                        // 更新焊工点口批
                        if (wtCode != "SOB")
                        {
                            // For joints other than SOB, the backing welder, joint and welding
                            // date are passed to InsertPointBatch; SOB joints stay out of it, as
                            // they do in the qualification check.
                            BLL.Batch_PointBatchItemService.InsertPointBatch(this.CurrUser.LoginProjectId, x.BackingWelderId, x.WeldJointId, newDaily.WeldingDate);
                        }
                    }
                    #endregion

                    ShowNotify(Resources.Lan.SaveSuccessfully, MessageBoxIcon.Success);
                    // Registers the script that hides the active window with a refresh once
                    // everything is written.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
                }
                else
                {
                    // The alert wraps strS between the no-qualification and condition messages,
                    // and no data has been written at this point.
                    Alert.ShowInTop(Resources.Lan.NoQualification + "【" + strS + "】" + Resources.Lan.WeldingConditions, Resources.Lan.SubmitResults, MessageBoxIcon.Warning);
                }

            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }

        }
        #endregion

        #region Window1关闭事件
        /// <summary>
        /// Window1关闭事件
        /// </summary>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // The grid is replaced by the items GetWeldReportAddItem builds from hdItemsString,
            // the field listed in Window1's save-state reference. This is the same service call
            // CollectGridJointInfo makes with joint IDs joined by @.
            List<Model.SpWeldingDailyItem> updateList = BLL.Pipeline_WeldingDailyService.GetWeldReportAddItem(this.hdItemsString.Text);
            BindGrid(updateList);
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            // Nothing happens when no row is selected.
            if (Grid1.SelectedRowIndexArray.Length > 0)
            {
                // The working list starts from the grid with its edits, so the rebind below keeps
                // edits on rows that are not deleted.
                var updateList = CollectGridJointInfo(Request.Params["WeldingDailyId"]);
                foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                {
                    // Selected indexes are grid row positions, mapped to joint IDs through the
                    // data keys.
                    string rowID = Grid1.DataKeys[rowIndex][0].ToString();
                    var delItem = updateList.FirstOrDefault(x => x.WeldJointId == rowID);
                    // A joint for which IsCheckedByWeldJoint returns true stays in the list and
                    // triggers the alert; the others are removed.
                    if (delItem != null && !Batch_NDEItemService.IsCheckedByWeldJoint(rowID))
                    {
                        updateList.Remove(delItem);
                        if (delItem != null)
                        {
                            // These writes take effect at once: NDE data is deleted, and the
                            // joint's report link and both welders are cleared in the database
                            // without the report being saved.
                            BLL.Batch_NDEItemService.DeleteAllNDEInfoToWeldJoint(delItem.WeldJointId);
                            var weldjoint = BLL.Pipeline_WeldJointService.GetWeldJointByWeldJointId(delItem.WeldJointId);
                            if (weldjoint != null)
                            {
                                weldjoint.WeldingDailyId = null;
                                weldjoint.WeldingDailyCode = null;
                                weldjoint.CoverWelderId = null;
                                weldjoint.BackingWelderId = null;
                                Pipeline_WeldJointService.UpdateWeldJoint(weldjoint);
                            }
                        }
                    }
                    else
                    {
                        Alert.ShowInTop("不能删除，已检测并审核！", MessageBoxIcon.Warning);
                    }
                }
                BindGrid(updateList);
                // The success notice appears after the loop whenever a row was selected, including
                // when some rows were refused.
                ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
            }
        }
        #endregion

        #region 单元格选择状态改变
        /// <summary>
        /// 单元格选择状态改变
        /// </summary>
        protected void ckSelect_Click(object sender, EventArgs e)
        {
            // Old cached grid data for this user is dropped before the current rows are written
            // under the same key.
            CacheMove("weldreportEdit" + CurrUser.UserId);
            string cacheValues = string.Empty;
            // Merged data is walked by position, and each entry is paired with the data key and
            // row at the same position i.
            JArray mergedData = Grid1.GetMergedData();
            int i = 0;
            foreach (JObject mergedRow in mergedData)
            {
                string rowID = Grid1.DataKeys[i][0].ToString();
                // Every field starts as the text null, so an absent value still holds its slot in
                // the pipe-separated record.
                string ste = "null";
                string ecine = "null";
                string limt = "null";
                string dme = "null";
                string dng = "null";
                string wal = "null";
                string jnt = "null";
                string wme = "null";

                //values 获取修改后的数值
                string status = mergedRow.Value<string>("status");
                JObject dic = mergedRow.Value<JObject>("values");
                // ste and ecine come from row columns 14 and 15 as bound, while the other six come
                // only from edited values in the merged row.
                if (Grid1.Rows[i].Values[14] != null)
                {
                    ste= Grid1.Rows[i].Values[14].ToString();
                }
                if (Grid1.Rows[i].Values[15] != null)
                {
                    ecine = Grid1.Rows[i].Values[15].ToString();
                }
                if (!string.IsNullOrEmpty(dic.Value<string>("JointAttribute")))
                {
                    limt = dic.Value<string>("JointAttribute").ToString();
                }
                if (!string.IsNullOrEmpty(dic.Value<string>("WeldingLocationCode")))
                {
                    dme = dic.Value<string>("WeldingLocationCode").ToString();
                }
                if (!string.IsNullOrEmpty(dic.Value<string>("Size")))
                {
                    dng = dic.Value<string>("Size").ToString();
                }
                if (!string.IsNullOrEmpty(dic.Value<string>("Dia")))
                {
                    wal = dic.Value<string>("Dia").ToString();
                }
                if (!string.IsNullOrEmpty(dic.Value<string>("Thickness")))
                {
                    jnt = dic.Value<string>("Thickness").ToString();
                }
                if (!string.IsNullOrEmpty(dic.Value<string>("WeldingMethodCode")))
                {
                    wme = dic.Value<string>("WeldingMethodCode").ToString();
                }
                // Each row becomes rowID|ste|ecine|limt|dme|dng|wal|jnt|wme followed by @. For
                // example, row J1 with only Dia edited to 10 and empty columns 14 and 15 gives
                // J1|null|null|null|null|null|10|null|null@.
                cacheValues = (cacheValues + rowID + ("|" + (ste + ("|" + (ecine + ("|" + (limt + ("|" + (dme + ("|" + (dng + ("|" + (wal + ("|" + (jnt + ("|" + (wme + "@")))))))))))))))));
                i++;
            }
            if (cacheValues != string.Empty)
            {
                // The final @ is cut off before storing. With no rows nothing is cached, and the
                // key stays removed.
                cacheValues = cacheValues.Substring(0, (cacheValues.Length - 1));
                // The key includes the user ID so that users of the page keep separate entries;
                // 600 is passed as the last argument.
                CacheSet(("weldreportEdit" + CurrUser.UserId), cacheValues, 600);
            }
            // Both unit and installation must be chosen, neither empty nor the "null" placeholder,
            // before the item window opens.
            if (!string.IsNullOrEmpty(this.drpUnit.SelectedValue) && this.drpUnit.SelectedValue != "null" && !string.IsNullOrEmpty(this.drpInstallation.SelectedValue) && this.drpInstallation.SelectedValue != "null")
            {
               // The child page receives installation, unit and report ID joined by |, and the
               // report ID is empty for a new report.
               var strList = this.drpInstallation.SelectedValue + "|" + this.drpUnit.SelectedValue + "|" + Request.Params["WeldingDailyId"];
				string weldID = String.Format("WeldReportItemEdit.aspx?strList={0}", strList, "编辑 - ");
				// The window's save state is tied to hdItemsString, which Window1_Close reads to
				// rebuild the grid.
				PageContext.RegisterStartupScript((Window1.GetSaveStateReference(new string[] { this.hdItemsString.ClientID}) + Window1.GetShowReference(weldID)));
			}
			else
			{
				Alert.ShowInTop(Resources.Lan.PleaseUnitAndInstallation, MessageBoxIcon.Warning);
			}
		}
        #endregion
    
        #region 收集表格焊口信息
        /// <summary>
        /// The joints on the grid with the values edited in it (welders, attribute, location, sizes, method).
        /// </summary>
        private List<Model.SpWeldingDailyItem> CollectGridJointInfo(string weldingDailyId)
        {
            // Row IDs are taken in grid order so that a merged row's index can be mapped back to
            // its joint.
            var ids = new List<string>();
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                ids.Add(Grid1.DataKeys[i][0].ToString());
            }
            // Joints are reloaded from the service by their IDs joined with @, so fields that were
            // not edited keep their stored values.
            var list = BLL.Pipeline_WeldingDailyService.GetWeldReportAddItem(string.Join("@", ids));
            JArray mergedData = Grid1.GetMergedData();
            foreach (JObject mergedRow in mergedData)
            {
                JObject values = mergedRow.Value<JObject>("values");
                int rowIndex = mergedRow.Value<int>("index");
                // Entries are skipped when their index lies past the collected IDs, when they
                // carry no edited values, or when their ID is not returned by the service.
                if (rowIndex >= ids.Count) continue;
                var item = list.FirstOrDefault(x => x.WeldJointId == ids[rowIndex]);
                if (item == null || values == null) continue;
                // A key present in values overwrites the item's field even when its value is null.
                if (values["CoverWelderId"] != null) item.CoverWelderId = values.Value<string>("CoverWelderId");
                if (values["BackingWelderId"] != null) item.BackingWelderId = values.Value<string>("BackingWelderId");
                if (values["JointAttribute"] != null) item.JointAttribute = values.Value<string>("JointAttribute");
                // An edited location code is mapped back to its ID. An unknown code sets
                // WeldingLocationId to null, which the save then writes to the joint.
                if (values["WeldingLocationCode"] != null)
                {
                    item.WeldingLocationCode = values.Value<string>("WeldingLocationCode");
                    var loc = Funs.DB.Base_WeldingLocation.FirstOrDefault(x => x.WeldingLocationCode == item.WeldingLocationCode);
                    item.WeldingLocationId = loc != null ? loc.WeldingLocationId : null;
                }
                if (values["WeldingMethodCode"] != null)
                {
                    item.WeldingMethodCode = values.Value<string>("WeldingMethodCode");
                    var wm = Funs.DB.Base_WeldingMethod.FirstOrDefault(x => x.WeldingMethodCode == item.WeldingMethodCode);
                    item.WeldingMethodId = wm != null ? wm.WeldingMethodId : null;
                }
                // Numbers arrive as strings and are parsed by Funs.GetNewDecimal.
                if (values["Size"] != null) item.Size = Funs.GetNewDecimal(values.Value<string>("Size"));
                if (values["Dia"] != null) item.Dia = Funs.GetNewDecimal(values.Value<string>("Dia"));
                if (values["Thickness"] != null) item.Thickness = Funs.GetNewDecimal(values.Value<string>("Thickness"));
            }
            return list;
        }

        private void CacheMove(string key)
        {
            // Removes the entry from the application-wide cache, which all requests share, so
            // callers build the key with the user ID.
            System.Web.HttpRuntime.Cache.Remove(key);
        }
        #endregion
    }
}
