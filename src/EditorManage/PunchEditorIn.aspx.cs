/*
 * Imports punch records for one project from an uploaded Excel sheet, and also offers a template
 * for download. btnDownLoad_Click asks for confirmation, and the PageManager1 custom event then
 * streams the template file. btnImport_Click saves the upload under initPath and reads it into a
 * DataSet. It validates each row against the discipline and priority constants and the project
 * list, and numbers tag codes from one generated value. Rows are collected in memory and inserted
 * in a single submit, and only when no row reported an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BLL;
using System.IO;

namespace FineUIPro.Web.EditorManage
{
    public partial class PunchEditorIn : PageBase
    {

        #region 定义项
        /// <summary>
        /// 存放附件的临时目录
        /// </summary>
        private string initPath = "File\\Excel\\";
        #endregion

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Nothing is prepared on first load; all work happens in the button and custom-event
            // handlers.
            if (!IsPostBack)
            {

            }
        }
        /// <summary>
        /// 下载模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {
            // The confirm dialog's OK and Cancel raise PageManager1 custom events with the
            // arguments "Confirm_OK" and "Confirm_Cancel", and only OK is handled.
            PageContext.RegisterStartupScript(Confirm.GetShowReference("Are you sure to download the import template?", String.Empty,
              MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
        }

        /// <summary>
        /// 确认下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            if (e.EventArgument == "Confirm_OK")
            {
                // The template is the fixed file PunchIn.xlsx in File\Excel under the site root,
                // the same folder that uploads are saved to.
                string url = Server.MapPath("~/") + "File\\Excel\\PunchIn.xlsx";
                string fileName = Path.GetFileName("File\\Excel\\PunchIn.xlsx");
                FileInfo info = new FileInfo(url);
                // The length is read first because it is sent as Content-Length and also bounds
                // TransmitFile; a missing template makes FileInfo.Length throw.
                long fileSize = info.Length;
                Response.ClearContent();

                // The file name is URL-encoded as UTF-8 and sent as the attachment name.
                Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.ContentType = "excel/plain";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                Response.AddHeader("Content-Length", fileSize.ToString().Trim());
                Response.TransmitFile(url, 0, fileSize);
                // Response.End stops the rest of the page lifecycle, so nothing is written after
                // the file bytes.
                Response.End();
            }
        }

        /// <summary>
        /// 导入清单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // errorInfos collects one HTML line per problem, each ending in </br>, and is shown as
            // one notification.
            string errorInfos = string.Empty;
            List<Model.Editor_Punch> newPunchs = new List<Model.Editor_Punch>();
            try
            {
                if (!fuAttachUrl.HasFile)
                {
                    ShowNotify("Please select Excel file!", MessageBoxIcon.Warning);
                    return;
                }
                // Only the extension of the uploaded name is checked, after lower-casing, so
                // ".XLSX" passes as well.
                string fileExtension = Path.GetExtension(fuAttachUrl.FileName).ToString().Trim().ToLower();
                if (fileExtension != ".xls" && fileExtension != ".xlsx")
                {
                    ShowNotify("Only Excel files can be selected!", MessageBoxIcon.Warning);
                    return;
                }
                if (newPunchs != null)
                {
                    newPunchs.Clear();
                }
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    errorInfos = string.Empty;
                }
                string rootPath = Server.MapPath("~/");
                string initFullPath = rootPath + initPath;
                if (!Directory.Exists(initFullPath))
                {
                    Directory.CreateDirectory(initFullPath);
                }
                // The upload is stored under a new name from Funs.GetNewFileName plus the original
                // extension, and that name is kept in hdFileName.
                this.hdFileName.Text = Funs.GetNewFileName() + fileExtension;
                string filePath = initFullPath + this.hdFileName.Text;
                // 保存文件到服务器
                fuAttachUrl.PostedFile.SaveAs(filePath);

                // Any message NPOIHelper returns through errorInfos stops the import before a row
                // is read. Columns are then read by header text such as "Job No", "Area" and
                // "Priority", so a sheet missing one of them throws and ends in the outer catch.
                DataSet ds = BLL.Common.NPOIHelper.ExcelToDataSet(rootPath + initPath + this.hdFileName.Text, ref errorInfos, true);
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    ShowNotify(errorInfos, MessageBoxIcon.Warning);
                    return;
                }
                

                // The constants and all projects are loaded into memory once, so the row loop
                // matches against lists instead of querying per row.
                var punchDisciplines = BLL.Funs.DB.Base_Const.Where(x => x.GroupId == "PunchDetails-Discipline").ToList();
                var punchClasss = BLL.Funs.DB.Base_Const.Where(x => x.GroupId == "Resourses-Class").ToList();

                var eProjects = BLL.Funs.DB.Editor_EProject.Select(x => x).ToList();
                if (ds.Tables.Count > 0)
                {
                    string tagNo = string.Empty;
                    // Every row must belong to the project the page was opened for; each row's
                    // project, found by job number, is compared with this eProjectId.
                    string eProjectId = Request.Params["eProjectId"];
                    // Table row r is reported as sheet row r + 2 because the first sheet row holds
                    // the headers; for example, r = 0 is reported as row 2.
                    for (int r = 0; r < ds.Tables[0].Rows.Count; r++)
                    {
                        Model.Editor_Punch newPunch = new Model.Editor_Punch();

                        #region 项目
                        string jobno = ds.Tables[0].Rows[r]["Job No"].ToString();
                        // Job numbers are matched exactly, and the first project with that job
                        // number is used.
                        var eProject = eProjects.Where(x => x.ProjectControl_JobNo == jobno).FirstOrDefault();
                        if (eProject != null)
                        {
                            if (eProject.EProjectId == eProjectId)
                            {
                                newPunch.EProjectId = eProject.EProjectId;
                                // Only the first data row asks the stored procedure for a tag;
                                // each later row adds its index to that tag's number. For example,
                                // if row 0 gets "JOB-007", row r = 3 gets 7 + 3 = 10, padded to
                                // three digits as "JOB-010".
                                if (r == 0)
                                {

                                    tagNo = BLL.SQLHelper.RunProcNewId("SpGetNewCodeByJobNo3", "dbo.Editor_Punch", "TagNo", jobno + "-");
                                    newPunch.TagNo = tagNo;
                                }
                                else
                                {
                                    string[] oldTags = tagNo.Split(new char[] { '-' });
                                    // oldTags[1] is the text after the first hyphen;
                                    // Convert.ToInt32 throws if it is not numeric, and the outer
                                    // catch reports that.
                                    string newTagNo = (Convert.ToInt32(oldTags[1]) + r).ToString().PadLeft(3, '0');
                                    string tagNo1 = oldTags[0] + "-" + newTagNo;
                                    newPunch.TagNo = tagNo1;
                                }

                            }
                            else
                            {
                                // Row errors are collected rather than returned, so every row is
                                // checked and all problems are reported together.
                                errorInfos += "第" + (r + 2) + "行,所选的项目和导入的项目不一致！</br>";
                            }

                        }
                        else
                        {
                            errorInfos += "第" + (r + 2) + "行,项目不存在！</br>";
                        }
                        #endregion

                        #region  Area 区域
                        string area = ds.Tables[0].Rows[r]["Area"].ToString();
                        // Area, action and priority are required; discipline is optional but must
                        // match a known constant when given.
                        if (area != null && !string.IsNullOrEmpty(area))
                        {
                            newPunch.Area = area;
                        }
                        else
                        {
                            errorInfos += "第" + (r + 2) + "行,Area 为空！</br>";
                        }
                        #endregion

                        #region  Discipline 类别  
                        string discipline = ds.Tables[0].Rows[r]["Discipline"].ToString();
                        if (discipline != null && !string.IsNullOrEmpty(discipline))
                        {
                            // Discipline is matched against the full ConstText of the
                            // "PunchDetails-Discipline" constants, and the cell text becomes
                            // DisciplineName.
                            var constDiscpline = punchDisciplines.Where(x => x.ConstText == discipline).FirstOrDefault();
                            if (constDiscpline != null)
                            {
                                newPunch.DisciplineId = constDiscpline.ConstId;
                                newPunch.DisciplineName = discipline;
                            }
                            else
                            {
                                errorInfos += "第" + (r + 2) + "行,Discipline 类别不存在！</br>";
                            }
                        }
                        #endregion

                        #region Description 描述
                        newPunch.Description = ds.Tables[0].Rows[r]["Description"].ToString();
                        #endregion

                        #region  ActionType 类型
                        string actionType = ds.Tables[0].Rows[r]["Action to be taken"].ToString();
                        if (actionType != null && !string.IsNullOrEmpty(actionType))
                        {
                            newPunch.ActionType = actionType;
                        }
                        else
                        {
                            errorInfos += "第" + (r + 2) + "行,Action to be taken 为空！</br>";
                        }
                        #endregion

                        #region Class  优先级
                        string cla = ds.Tables[0].Rows[r]["Priority"].ToString();
                        if (cla != null && !string.IsNullOrEmpty(cla))
                        {
                            // Priority is matched against the part of each ConstText before its
                            // first colon, so a cell "A" matches a constant whose text is "A:
                            // ...". ClassName takes ConstValue, not the text.
                            var constClass = punchClasss.Where(x => cla == x.ConstText.Split(new char[] { ':' })[0]).FirstOrDefault();
                            if (constClass != null)
                            {
                                newPunch.ClassId = constClass.ConstId;
                                newPunch.ClassName = constClass.ConstValue;
                            }
                            else
                            {
                                errorInfos += "第" + (r + 2) + "行,Priority 不存在！</br>";
                            }
                        }
                        else
                        {
                            errorInfos += "第" + (r + 2) + "行,Priority 为空！</br>";
                        }
                        #endregion
                        // These text columns are copied as read, empty cells included, without
                        // checks.
                        newPunch.RespUnitPerson = ds.Tables[0].Rows[r]["Responsible Contractor"].ToString();
                        newPunch.BYC_Person = ds.Tables[0].Rows[r]["Responsible BYC person"].ToString();
                        newPunch.InitiatedByName = ds.Tables[0].Rows[r]["Initiated By Name"].ToString();

                        #region InitiatedBy Date 发起日期
                        string initiatedbydate = ds.Tables[0].Rows[r]["Initiated By Date"].ToString();
                        if (initiatedbydate != null && !string.IsNullOrEmpty(initiatedbydate))
                        {
                            // If Funs.GetNewDateTime throws while converting a date cell, that row
                            // gets an error and the import does not end there.
                            try
                            {
                                newPunch.InitiatedByDate = Funs.GetNewDateTime(initiatedbydate);
                            }
                            catch (Exception)
                            {
                                errorInfos += "第" + (r + 2) + "行，发起日期格式必须为日期格式</br>";
                            }
                        }
                        #endregion

                        #region Planed Finish Date 预计完成日期    
                        string endDate = ds.Tables[0].Rows[r]["Expected Finish Date"].ToString();
                        if (endDate != null && !string.IsNullOrEmpty(endDate))
                        {
                            try
                            {
                                newPunch.PlanedFinishDate = Funs.GetNewDateTime(endDate);
                            }
                            catch (Exception)
                            {
                                errorInfos += "第" + (r + 2) + "行，Expected Finish Date格式必须为日期格式</br>";
                            }
                        }
                        #endregion

                        #region  ResiedBy 当前登录人员
                        // Every imported row is raised by the current user, and that decides later
                        // who may edit or delete it.
                        newPunch.ResiedById = this.CurrUser.UserId;
                        newPunch.ResiedByName = this.CurrUser.UserName;
                        #endregion

                        newPunch.Remark = ds.Tables[0].Rows[r]["Remark"].ToString();
                        // Each row gets its own new id, and the CTE checker and check date are
                        // left unset.
                        newPunch.PunchId = SQLHelper.GetNewID(typeof(Model.Editor_Punch));

                        newPunchs.Add(newPunch);
                    }
                    // One bad row discards the whole batch; the notice stays for 10000 ms so the
                    // list of rows can be read.
                    if (!string.IsNullOrEmpty(errorInfos))
                    {
                        ShowNotify(errorInfos, MessageBoxIcon.Warning, 10000);
                        return;
                    }

                    if (newPunchs.Count > 0)
                    {
                        // All collected rows are queued and written by one SubmitChanges call.
                        BLL.Funs.DB.Editor_Punch.InsertAllOnSubmit(newPunchs);
                        BLL.Funs.DB.SubmitChanges();
                    }

                    ShowNotify("Import success!", MessageBoxIcon.Success);
                    // Closing with a postback lets the opening page reload its grid.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }

                else
                {
                    // A DataSet without tables imports nothing.
                    ShowAlert("No data!", MessageBoxIcon.Warning);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any other exception, such as a missing column header or a failed database write,
                // is shown in quotes as an alert.
                ShowAlert("'" + ex.Message + "'", MessageBoxIcon.Warning);
            }
        }
    }
}
