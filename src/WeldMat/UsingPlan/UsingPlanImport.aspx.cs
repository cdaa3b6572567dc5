/*
 * Serves the Excel template for material requisition plans (领料计划) and imports a filled-in copy as
 * Weld_UsingPlan records. Downloading is a two-step exchange: btnDownLoad_Click shows a confirm
 * box, and PageManager1_CustomEvent streams the file when OK raises "Confirm_OK". btnImport_Click
 * saves the upload under initPath and reads it with NPOIHelper. It then checks every row against
 * projects, weld materials, units, teams, welders, steels and time slots, collecting all messages
 * in errorInfos. Rows are inserted only if no row produced a message, and newly saved plans can
 * then be flagged for a second confirmation.
 */
using AspNet = System.Web.UI.WebControls;
using BLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.WeldMat.UsingPlan
{
    public partial class UsingPlanImport : PageBase
    {
        /// <summary>
        /// Nothing is prepared on first load; all work happens in the button handlers and in the
        /// custom event raised by the confirm box.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }
        }

        /// <summary>
        /// 下载模板文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {
            // The confirm box's OK and Cancel buttons raise PageManager1 custom events with the
            // arguments "Confirm_OK" and "Confirm_Cancel". Only "Confirm_OK" is acted on in
            // PageManager1_CustomEvent, so Cancel just closes the box.
            this.PageContext.RegisterStartupScript(Confirm.GetShowReference("确定要下载模板吗?", String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
        }


        ////模板上传文档根目录
        private string initPath = "File\\Excel\\";

        /// <summary>
        /// Handles the custom events registered by btnDownLoad_Click and ignores every argument
        /// except "Confirm_OK".
        /// </summary>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            if (e.EventArgument == "Confirm_OK")
            {
                string path = Server.MapPath("~/");
                // url is the physical path used for reading and sending the file, while attachUrl
                // serves only to extract the download name.
                string url = path + "File\\Excel\\领料计划导入模板.xlsx";
                string attachUrl = "File\\Excel\\领料计划导入模板.xlsx";

                string fileName = System.IO.Path.GetFileName(attachUrl);
                System.IO.FileInfo fi = new System.IO.FileInfo(url);
                long fLength = fi.Length;
                // 设置强制下载标头  
                Response.ClearContent();
                // The file name is URL-encoded as UTF-8 so that the Chinese name survives inside
                // the HTTP header.
                Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.ContentType = "excel/plain";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // 添加头信息，指定文件大小，让浏览器能够显示下载进度  
                Response.AddHeader("Content-Length", fLength.ToString().Trim());
                // 指定返回的是一个不能被客户端读取的流，必须被下载  
                Response.TransmitFile(url, 0, fLength);
                // 把缓冲区的输出数据刷新到输出端  
                Response.End();
            }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string errorInfos = string.Empty;

        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            string strJob = string.Empty;
            errorInfos = string.Empty;
            // Every parsed row is gathered here, but the list is written to the database only when
            // errorInfos is still empty after the last row.
            var newFlows = new List<Model.Weld_UsingPlan>();
            try
            {
                if (this.fuAttachUrl.HasFile == false)
                {
                    ShowNotify("请选择Excel文件!", MessageBoxIcon.Warning);
                    return;
                }
                // The extension is trimmed and lower-cased, so ".XLSX" passes the check as well as
                // ".xlsx".
                string houzhui = System.IO.Path.GetExtension(fuAttachUrl.FileName).ToString().Trim().ToLower();
                if (!(houzhui == ".xls" || houzhui == ".xlsx"))
                {
                    ShowNotify("只能选择Excel文件!", MessageBoxIcon.Warning);
                    return;
                }

                #region   2.删除里面的数据
                //删除新增
                if (newFlows != null)
                {
                    newFlows.Clear();
                }
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    errorInfos = string.Empty;
                }
                #endregion

                #region    1.文件存储到服务器
                string path = Server.MapPath("~/");
                string filepath = path + initPath;
                if (!System.IO.Directory.Exists(filepath))
                {
                    System.IO.Directory.CreateDirectory(filepath);
                }

                // The upload is stored under a newly generated name plus the original extension,
                // not under the user's file name. The name is kept in hdFileName and used again to
                // build the read path below.
                this.hdFileName.Text = BLL.Funs.GetNewFileName() + houzhui;
                string saveUrl = filepath + this.hdFileName.Text;
                fuAttachUrl.PostedFile.SaveAs(saveUrl);
                #endregion

                #region  3.删除之后读取本地Excel文件中的数据
                // This is the same path that SaveAs just wrote to.
                string rootPath = path + initPath + this.hdFileName.Text;
                //读取本地Excel文件中的数据
                DataSet userDs = BLL.Common.NPOIHelper.ExcelToDataSet(rootPath, ref errorInfos, true);
                // A read error aborts the import before any row is examined and shows only that
                // message.
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    ShowNotify(errorInfos, MessageBoxIcon.Warning);
                    return;
                }
                #endregion

                #region  4. 有数据执行导入操作
                // Only the first table of the DataSet is processed.
                if (userDs.Tables[0].Rows.Count > 0)
                {
                    #region 5.对Datable数据添加到待返回的list
                    // Each row is checked field by field, and a failure does not stop the loop, so
                    // one run reports every bad cell of every row. Row numbers are reported as i +
                    // 2: index 0 is shown as row 2, the line below the header.
                    for (int i = 0; i < userDs.Tables[0].Rows.Count; i++)
                    {
                        #region 数据定义
                        // The item is added to newFlows even when some of its fields failed. Such
                        // rows are never saved, because any message in errorInfos blocks the
                        // insert.
                        Model.Weld_UsingPlan newItem = new Model.Weld_UsingPlan();
                        #endregion

                        #region 施工号
                        string projectId = string.Empty;
                        if (userDs.Tables[0].Rows[i]["施工号"] != null && !string.IsNullOrEmpty(userDs.Tables[0].Rows[i]["施工号"].ToString()))
                        {
                            // The project is looked up by its code, and the first match is used.
                            // If the lookup fails, projectId stays empty, so the unit, team and
                            // welder lookups below, which all filter by projectId, also fail and
                            // add their own messages.
                            var project = Funs.DB.Base_Project.Where(x => x.ProjectCode == userDs.Tables[0].Rows[i]["施工号"].ToString());
                            if (project.Count() > 0)
                            {
                                newItem.ProjectId = project.First().ProjectId;
                                projectId = project.First().ProjectId;
                            }
                            else
                            {
                                errorInfos += (i + 2) + "行, [施工号] 不存在</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [施工号] 不能为空</br>";
                        }

                        #endregion

                        #region 焊材牌号

                        string SteelType = string.Empty;
                        string weldTypeId = string.Empty;
                        // Both the grade and the 规格 column are required, and they must match one
                        // Weld_WeldInfo together. SteelType feeds the welder qualification check,
                        // and weldTypeId feeds the quantity limits further down.
                        if (userDs.Tables[0].Rows[i]["焊材牌号"] != null && !string.IsNullOrEmpty(userDs.Tables[0].Rows[i]["焊材牌号"].ToString()) && userDs.Tables[0].Rows[i]["规格"] != null && !string.IsNullOrEmpty(userDs.Tables[0].Rows[i]["规格"].ToString()))
                        {
                            var weld = Funs.DB.Weld_WeldInfo.Where(x => x.WeldName == userDs.Tables[0].Rows[i]["焊材牌号"].ToString() && x.WeldSpec == userDs.Tables[0].Rows[i]["规格"].ToString());
                            if (weld.Count() > 0)
                            {
                                newItem.WeldId = weld.First().WeldId;
                                SteelType = weld.First().SteelType;
                                weldTypeId = weld.First().WeldTypeId;
                            }
                            else
                            {
                                errorInfos += (i + 2) + "行, [焊材牌号和规格] 不存在</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "Line, [焊材牌号和规格] 不能为空</br>";
                        }

                        #endregion

                        #region 使用单位
                        string unitId = string.Empty;
                        if (userDs.Tables[0].Rows[i]["使用单位"] != null && !string.IsNullOrEmpty(userDs.Tables[0].Rows[i]["使用单位"].ToString()))
                        {
                            // The unit name must belong to a unit linked to this row's project
                            // through Project_Unit. The unit's id is kept for the team lookup.
                            var unit = from x in Funs.DB.Project_Unit
                                       join y in Funs.DB.Base_Unit on x.UnitId equals y.UnitId
                                       where x.ProjectId == projectId && y.UnitName == userDs.Tables[0].Rows[i]["使用单位"].ToString()
                                       select x;
                            if (unit.Count() > 0)
                            {
                                newItem.UsingUnit = unit.First().UnitId;
                                unitId = unit.First().UnitId;
                            }
                            else
                            {
                                errorInfos += (i + 2) + "行, [使用单位] 不存在</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [使用单位] 不能为空</br>";
                        }
                        #endregion

                        #region 使用位置
                        // The position is stored as free text without further checks.
                        if (userDs.Tables[0].Rows[i]["使用位置"] != null && !string.IsNullOrEmpty(userDs.Tables[0].Rows[i]["使用位置"].ToString()))
                        {
                            newItem.UsePosition = userDs.Tables[0].Rows[i]["使用位置"].ToString();
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [使用位置] 不能为空</br>";
                        }
                        #endregion

                        #region 是否钢结构
                        bool? isSteelStru = null;
                        if (userDs.Tables[0].Rows[i]["是否钢结构"] != null && !string.IsNullOrEmpty(userDs.Tables[0].Rows[i]["是否钢结构"].ToString()))
                        {
                            // Only the exact values "是" and "否" are accepted. Any other value
                            // leaves isSteelStru null, and WelderQueIsPass treats null the same as
                            // false.
                            if (userDs.Tables[0].Rows[i]["是否钢结构"].ToString() != "是" && userDs.Tables[0].Rows[i]["是否钢结构"].ToString() != "否")
                            {
                                errorInfos += (i + 2) + "行, [是否钢结构] 请填写是或否</br>";
                            }
                            else
                            {
                                if (userDs.Tables[0].Rows[i]["是否钢结构"].ToString() == "是")
                                {
                                    newItem.IsSteelStru = true;
                                    isSteelStru = true;
                                }
                                else
                                {
                                    newItem.IsSteelStru = false;
                                    isSteelStru = false;
                                }
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [是否钢结构] 不能为空</br>";
                        }
                        #endregion

                        #region 焊接班组
                        if (userDs.Tables[0].Rows[i]["焊工班组"] != null && !string.IsNullOrEmpty(userDs.Tables[0].Rows[i]["焊工班组"].ToString()))
                        {
                            // The team must belong to both the project and the unit found above
                            // for the same row.
                            var team = from x in Funs.DB.Base_TeamGroup
                                       where x.ProjectId == projectId && x.UnitId == unitId && x.TeamGroupName == userDs.Tables[0].Rows[i]["焊工班组"].ToString()
                                       select x;
                            if (team.Count() > 0)
                            {
                                newItem.TeamGroupId = team.First().TeamGroupId;
                            }
                            else
                            {
                                errorInfos += (i + 2) + "行, [焊工班组] 不存在</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [焊工班组] 不能为空</br>";
                        }
                        #endregion

                        #region 领料人
                        string welerId = string.Empty;
                        if (userDs.Tables[0].Rows[i]["领料人"] != null && !string.IsNullOrEmpty(userDs.Tables[0].Rows[i]["领料人"].ToString()))
                        {
                            // The name must match a welder assigned to this project. The welder
                            // must also hold a current qualification for the material's steel
                            // type, as checked in WelderQueIsPass.
                            var pw = from x in Funs.DB.Project_Welder
                                     join y in Funs.DB.HJGL_BS_Welder on x.WED_ID equals y.WED_ID
                                     where x.ProjectId == projectId && y.WED_Name == userDs.Tables[0].Rows[i]["领料人"].ToString()
                                     select x;
                            if (pw.Count() > 0)
                            {
                                if (WelderQueIsPass(pw.First().WED_ID, SteelType, isSteelStru))
                                {
                                    newItem.UsingManOne = pw.First().WED_ID;
                                    welerId = newItem.UsingManOne;
                                }
                                else
                                {
                                    errorInfos += (i + 2) + "行, [焊工] 资质不符合</br>";
                                }
                            }
                            else
                            {
                                errorInfos += (i + 2) + "行, [领料人] 不存在</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [领料人] 不能为空</br>";
                        }
                        #endregion

                        #region 数量
                        if (userDs.Tables[0].Rows[i]["数量"] != null && !string.IsNullOrEmpty(userDs.Tables[0].Rows[i]["数量"].ToString()))
                        {
                            // Any exception inside this block is reported as the "must be numeric"
                            // message, not only a failed decimal conversion.
                            try
                            {
                                decimal amount = Convert.ToDecimal(userDs.Tables[0].Rows[i]["数量"].ToString());
                                newItem.Amount = amount;

                                var speci = BLL.Funs.DB.Weld_Specifications.Where(x => x.WeldTypeId == weldTypeId && x.Specifications == userDs.Tables[0].Rows[i]["规格"].ToString());
                                Model.Weld_WeldType weldType = BLL.WeldTypeService.GetWeldTypeById(weldTypeId);
                                Model.HJGL_BS_Welder welders = BLL.HJGL_PersonManageService.GetWelderByWenId(welerId);
                                // A welder with MaxHanTiao set has personal limits, chosen by the
                                // weld type name. Names containing 焊条 use MaxHanTiao, and names
                                // containing 焊丝 use MaxWeldingWire. For example, with MaxHanTiao 5
                                // and an electrode type, an amount of 6 is rejected. If
                                // MaxWeldingWire is null, the lifted comparison is false and no
                                // wire limit applies.
                                if (welders != null && welders.MaxHanTiao != null)
                                {
                                    if (weldType.WeldTypeName.Contains("焊条"))
                                    {
                                        if (amount > welders.MaxHanTiao)//超过领取数量
                                        {
                                            errorInfos += (i + 2) + "行, [数量] 超过该焊工最大领用数量</br>";
                                        }
                                    }
                                    if (weldType.WeldTypeName.Contains("焊丝"))
                                    {
                                        if (amount > welders.MaxWeldingWire)
                                        {
                                            errorInfos += (i + 2) + "行, [数量] 超过该焊工最大领用数量</br>";
                                        }
                                    }

                                }
                                else
                                {
                                    // Only without a personal limit does the specification's
                                    // MaxUsingNum for this weld type and 规格 cap the amount. No cap
                                    // applies if no specification matches or its maximum is null.
                                    if (speci.Count() > 0 && speci.First().MaxUsingNum !=null)//判断领用数量是否超过最大发放数量
                                    {
                                        if (amount > speci.First().MaxUsingNum)//超过领取数量
                                        {
                                            errorInfos += (i + 2) + "行, [数量] 超过最大领用数量</br>";
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                errorInfos += (i + 2) + "行, [数量] 必须为数据型</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [数量] 不能为空</br>";
                        }
                        #endregion

                        #region 领取时间段
                        if (userDs.Tables[0].Rows[i]["时间段"] != null && !string.IsNullOrEmpty(userDs.Tables[0].Rows[i]["时间段"].ToString()))
                        {
                            string strTime = userDs.Tables[0].Rows[i]["时间段"].ToString();
                            // The text must equal the Value of one entry returned by
                            // DropListService.OrderTimeList().
                            if (BLL.DropListService.OrderTimeList().Any(x => x.Value == strTime))
                            {
                                newItem.OrderTime = strTime;
                            }
                            else
                            {
                                errorInfos += (i + 2) + "行, [时间段] 录入不正确</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [时间段] 不能为空</br>";
                        }
                        #endregion

                        #region 焊件材质
                        if (userDs.Tables[0].Rows[i]["焊件材质"] != null && !string.IsNullOrEmpty(userDs.Tables[0].Rows[i]["焊件材质"].ToString()))
                        {
                            // The cell is split on commas only, without trimming, so every piece
                            // must equal an STE_Code exactly. The first unknown code stops the
                            // loop and rejects the whole cell.
                            string[] stes = userDs.Tables[0].Rows[i]["焊件材质"].ToString().Split(',');
                            string strNames = string.Empty;
                            string strIds = string.Empty;
                            bool isRight = true;
                            if (stes.Count() > 0)
                            {
                                foreach (var item in stes)
                                {
                                    var ste = BLL.Funs.DB.HJGL_BS_Steel.Where(x => x.STE_Code == item);
                                    if (ste.Count() > 0)
                                    {
                                        strIds += ste.First().STE_ID + ",";
                                        strNames += ste.First().STE_Code + ",";
                                    }
                                    else
                                    {
                                        isRight = false;
                                        break;
                                    }
                                }
                            }

                            if (isRight)
                            {
                                if (strIds.Length > 0 && strNames.Length > 0)
                                {
                                    // The trailing comma is cut from both lists. For example, the
                                    // codes "A,B" give STE_Name "A,B" and STE_ID with the two
                                    // matching ids in the same order.
                                    newItem.STE_ID = strIds.Substring(0, strIds.Length - 1);
                                    newItem.STE_Name = strNames.Substring(0, strNames.Length - 1);
                                }
                            }
                            else
                            {
                                errorInfos += (i + 2) + "行, [焊件材质] 不存在</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [焊件材质] 不能为空</br>";
                        }

                        #endregion

                        // The key, the input and order dates (today, without time), the input user
                        // and the status flags are set for every row. OrderDate is what the
                        // second-confirmation check below looks up.
                        newItem.UsingPlanId = SQLHelper.GetNewID(typeof(Model.Weld_UsingPlan));
                        newItem.InPutDate = System.DateTime.Now.Date;
                        newItem.OrderDate = System.DateTime.Now.Date;
                        newItem.InPutMan = this.CurrUser.UserId;
                        newItem.IsCancel = false;
                        newItem.IsSubmit = true;
                        newFlows.Add(newItem);
                    }

                    #endregion

                    #region 6.检查完整性，返回
                    // Import is all or nothing: any message shows the full list, and no row is
                    // inserted. The uploaded copy stays in the folder either way.
                    if (!string.IsNullOrEmpty(errorInfos))
                    {
                        ShowAlert(errorInfos, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        //调用新增
                        if (newFlows.Count > 0)
                        {
                            // All rows are queued and written together by a single SubmitChanges.
                            BLL.Funs.DB.Weld_UsingPlan.InsertAllOnSubmit(newFlows);
                            BLL.Funs.DB.SubmitChanges();


                            //二次确认
                            foreach (var item in newFlows)
                            {
                                // The lookup runs after SubmitChanges, so the plans just saved are
                                // already in the database. When the welder has more than two plans
                                // for the same order date and time slot, each of them whose
                                // IsNeedConfirm is still null is marked true. For example, three
                                // plans in one slot cause all unmarked ones among them to be
                                // flagged.
                                var listPlam = BLL.UsingPlanService.GetWelderCurTimePlan(item.UsingManOne, item.OrderDate, item.OrderTime);
                                if (listPlam != null && listPlam.Count() > 2)
                                {
                                    var isNeedPlan = listPlam.Where(x => x.IsNeedConfirm == null);
                                    foreach (var item1 in isNeedPlan)
                                    {
                                        BLL.UsingPlanService.UpdateIsNeedConfirm(item1.UsingPlanId, true); //二次确认标识
                                    }
                                }

                            }


                        }
                        ShowNotify("导入成功!", MessageBoxIcon.Success);
                        // Closes the hosting window and triggers a postback in its parent.
                        PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                    }
                    #endregion
                }
                else
                {
                    ShowAlert("没有数据!", MessageBoxIcon.Warning);
                    return;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any other exception, including a database failure during the insert, is shown as
                // a quoted message instead of an error page.
                ShowAlert("'" + ex.Message + "'", MessageBoxIcon.Warning);
            }


        }

        /// <summary>
        /// Returns true when the welder has at least one qualification with LimitDate not yet
        /// passed whose MaterialType contains steelType. For steel-structure rows every such
        /// qualification counts. Otherwise only those with IsSteelStru false or null count, so a
        /// welder holding only steel-structure qualifications fails a non-steel-structure row.
        /// </summary>
        private bool WelderQueIsPass(string welderId, string steelType, bool? isSteelStru)
        {
            string welderId1 = welderId;
            bool result = false;
            List<Model.HJGL_BS_WelderQualifiedProject> welderQues = new List<Model.HJGL_BS_WelderQualifiedProject>();

            if (isSteelStru == true)
            {
                welderQues = Funs.DB.HJGL_BS_WelderQualifiedProject.Where(x => x.WED_ID == welderId1 && x.LimitDate >= DateTime.Now && x.MaterialType != null).ToList();
            }
            else
            {
                welderQues = Funs.DB.HJGL_BS_WelderQualifiedProject.Where(x => x.WED_ID == welderId1 && x.LimitDate >= DateTime.Now && x.MaterialType != null && (x.IsSteelStru == false || x.IsSteelStru == null)).ToList();
            }
            foreach (var item in welderQues)
            {
                if (item.MaterialType.Contains(steelType))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
    }
}
