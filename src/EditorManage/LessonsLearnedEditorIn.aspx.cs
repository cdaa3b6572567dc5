/*
 * Imports lessons-learned rows from an uploaded Excel file into the project given by eProjectId,
 * and offers the blank template for download. The download is done in two steps: a confirm dialog
 * raises the custom event Confirm_OK, which PageManager1_CustomEvent handles by streaming the
 * file. The import saves the upload under a new name, reads it into a DataSet and checks every
 * row. It then drops repeated ids and ids the project already has, and inserts the rest in one
 * submit. Lastly, a large enough project budget triggers an email.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using BLL;
using System.Collections.Specialized;

namespace FineUIPro.Web.EditorManage
{
    public partial class LessonsLearnedEditorIn : PageBase
    {
        #region 上传路径
        /// <summary>
        /// 上传路径
        /// </summary>
        private string initPath = "File\\Excel\\";
        #endregion

        #region 加载
        /// <summary>
        /// Nothing to set up; all the work happens in the button and custom-event handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #endregion

        #region 下载模板
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {
            // OK raises the custom event "Confirm_OK". Cancel raises "Confirm_Cancel", which the
            // handler ignores.
            PageContext.RegisterStartupScript(Confirm.GetShowReference("Are you sure to download the import template?", String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
        }

        /// <summary>
        /// 确认框关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            if (e.EventArgument == "Confirm_OK")
            {
                // The template is read from a fixed path under the application root; its size
                // fills Content-Length.
                String newUrl = Server.MapPath("~/") + "File\\Excel\\LessonsLearned.xlsx";

                string fileName = Path.GetFileName("File\\Excel\\LessonsLearned.xlsx");
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(newUrl);
                long fileSize = fileInfo.Length;

                Response.ClearContent();
                
                Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
                Response.ContentType = "excel/plain";
                Response.ContentEncoding = Encoding.UTF8;

                Response.AddHeader("Content-Length", fileSize.ToString().Trim());
                Response.TransmitFile(newUrl, 0, fileSize);
                // Response.End ends the request here, so nothing else of the page is rendered
                // after the file.
                Response.End();
            }
        }
        #endregion

        #region 导入
        /// <summary>
        /// 导入按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // Original budgets above this amount (10,000,000) trigger the email after the import.
            const int MaxLength = 10000000;

            string errorInfos = string.Empty;
            List<Model.Editor_LessonsLearned> lessonsLearnedLists = new List<Model.Editor_LessonsLearned>();
            try
            {
                if (!fuAttachUrl.HasFile)
                {
                    ShowNotify("Please select Excel file!", MessageBoxIcon.Warning);
                    return;
                }
                string fileExtension = System.IO.Path.GetExtension(fuAttachUrl.FileName).ToString().Trim().ToLower();
                if (fileExtension != ".xls" && fileExtension != ".xlsx")
                {
                    ShowNotify("Only Excel files can be selected!", MessageBoxIcon.Warning);
                    return;
                }

                if (lessonsLearnedLists != null) //清空list
                {
                    lessonsLearnedLists.Clear();
                }
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    errorInfos = string.Empty;
                }

                #region 获取文件
                string rootPath = Server.MapPath("~/");
                string uploadfilepath = rootPath + initPath;
                if (!System.IO.Directory.Exists(uploadfilepath))
                {
                    System.IO.Directory.CreateDirectory(uploadfilepath);
                }
                // The upload is saved under a freshly generated name, keeping only its extension.
                // The name is stored in hdFileName, and the saved file is what gets parsed.
                this.hdFileName.Text = BLL.Funs.GetNewFileName() + fileExtension;
                string filePath = uploadfilepath + this.hdFileName.Text;
                fuAttachUrl.PostedFile.SaveAs(filePath);
                #region 取得EXCLE数据存入Table
                DataSet ds = BLL.Common.NPOIHelper.ExcelToDataSet(rootPath + initPath + this.hdFileName.Text, ref errorInfos, true);
                #endregion
                // Any read error from NPOIHelper stops the import before any row is checked.
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    ShowNotify(errorInfos, MessageBoxIcon.Warning);
                    return;
                }
                #region 从Table到List
                if (ds.Tables.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Model.Editor_LessonsLearned newLessonsLearneds = new Model.Editor_LessonsLearned();
                        string lessonsLearnedsId = ds.Tables[0].Rows[i]["Lessons ID"].ToString();
                        if (lessonsLearnedsId != null && !string.IsNullOrEmpty(lessonsLearnedsId))
                        {
                            newLessonsLearneds.Id = lessonsLearnedsId;
                        }
                        else
                        {
                            errorInfos += (i + 2).ToString() + "Line, [Lessons ID] cannot be empty</br>";
                        }

                        if (ds.Tables[0].Rows[i]["Entry Date"] != null && !string.IsNullOrEmpty(ds.Tables[0].Rows[i]["Entry Date"].ToString()))
                        {
                            try
                            {
                                // A date that cannot be parsed is recorded as a row error instead
                                // of stopping the loop.
                                newLessonsLearneds.EntryDate = Funs.GetNewDateTime(ds.Tables[0].Rows[i]["Entry Date"].ToString());
                            }
                            catch (Exception)
                            {

                                errorInfos += (i + 2).ToString() + "line，[Entry Date]Must be in datetime format</br>";
                            }
                            
                        }
                        newLessonsLearneds.AppliedDiscip = ds.Tables[0].Rows[i]["Applied Discip"].ToString();
                        newLessonsLearneds.Stage = ds.Tables[0].Rows[i]["Stage"].ToString();
                        newLessonsLearneds.Keyword = ds.Tables[0].Rows[i]["KeyWord"].ToString();


                        string userName = ds.Tables[0].Rows[i]["Post By"].ToString().Trim();

                        if (string.IsNullOrEmpty(userName))
                        {
                            errorInfos += (i + 2).ToString() + "Line, [Post By]cannot be empty</br>";
                        }
                        else
                        {
                            // Post By must match an existing user name; the stored value is that
                            // user's UserName.
                            var userInfo = Sys_UserService.GetUserByUserName(userName);
                            if (userInfo == null)
                            {
                                errorInfos += (i + 2).ToString() + "Line, No corresponding user account found.<br/>";
                            }
                            else
                            {
                                newLessonsLearneds.PostBy = userInfo.UserName;
                            }
                        }
                        newLessonsLearneds.Description = ds.Tables[0].Rows[i]["Description"].ToString();
                        newLessonsLearneds.RootCause = ds.Tables[0].Rows[i]["Root Cause"].ToString();
                        newLessonsLearneds.LessonLearned = ds.Tables[0].Rows[i]["Best Practise & Lesson Learned"].ToString();

                        string eProjectId = Request.Params["eProjectId"];
                        // Only a null eProjectId is skipped; an empty value is still assigned. The
                        // project is looked up again for every row to fill JobNo.
                        if (eProjectId != null)
                        {
                            newLessonsLearneds.EProjectId = eProjectId;
                            var project = EProjectService.GeteProjectById(eProjectId);
                            if (project != null)
                            {
                                newLessonsLearneds.JobNo = project.ProjectControl_JobNo;
                            }
                        }

                        newLessonsLearneds.LessonsLearnedId = BLL.SQLHelper.GetNewID(typeof(Model.Editor_LessonsLearned));
                        lessonsLearnedLists.Add(newLessonsLearneds);
                    }
                    if (!string.IsNullOrEmpty(errorInfos))
                    {
                        ShowNotify(errorInfos, MessageBoxIcon.Warning, 10000);
                        return;
                    }

                    // Keeps only the first row for each Id. The inner loop runs from the end
                    // toward i, so RemoveAt never shifts an index it has yet to visit. For
                    // example, Ids A, B, A, A become A, B: index 3 is removed first, then index 2.
                    for (int i = 0; i < lessonsLearnedLists.Count; i++)
                    {
                        for (int j = lessonsLearnedLists.Count - 1; j > i; j--)
                        {
                            if (lessonsLearnedLists[i].Id == lessonsLearnedLists[j].Id)
                            {
                                lessonsLearnedLists.RemoveAt(j);
                            }
                        }
                    }

                    var lessonsLearnedListsInfo = new List<Model.Editor_LessonsLearned>();
                    for (int i = 0; i < lessonsLearnedLists.Count; i++)
                    {
                        // Rows whose Id already exists in the same project are left out. Existing
                        // records are not updated.
                        var newlessonsLearnedInfo = LessonsLearnedService.GetLessonsLearnedByEprojectIdAndId(lessonsLearnedLists[i].EProjectId, lessonsLearnedLists[i].Id);
                        if (newlessonsLearnedInfo == null)
                        {
                            lessonsLearnedListsInfo.Add(lessonsLearnedLists[i]);
                        }
                    }

                    if (lessonsLearnedListsInfo.Count > 0)
                    {
                        // All new rows are inserted together through the shared data context and
                        // committed in one SubmitChanges.
                        BLL.Funs.DB.Editor_LessonsLearned.InsertAllOnSubmit(lessonsLearnedListsInfo);
                        BLL.Funs.DB.SubmitChanges();
                    }

                    #region 大于阈值发送邮件提醒
                    var eProject = BLL.EProjectService.GeteProjectById(Request.Params["eProjectId"]);
                    if (eProject != null)
                    {
                        // The email check runs after the insert, whether or not any new row was
                        // written.
                        if (BLL.Funs.GetNewDecimal(eProject.ProjectControl_OrginalBudget.ToString()) > MaxLength)
                        {
                            NameValueCollection nameValue = new NameValueCollection();

                            nameValue.Add("projectName", eProject.ProjectControl_JobTitle.ToString().Trim());
                            nameValue.Add("projectNo", eProject.ProjectControl_JobNo.ToString().Trim());
                            nameValue.Add("projectBUCode", eProject.ProjectControl_BUCode);

                            // The project name, number and BU code are passed as the named values
                            // for the "LLP" email.
                            EmailSendMessage(eProject, "LLP", nameValue, "1", "0");
                        }
                    }

                    #endregion

                    ShowNotify("Import success!", MessageBoxIcon.Success);
                    // Closes the dialog with a postback so the page that opened it can refresh its
                    // grid.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
                else
                {
                    ShowAlert("No data!", MessageBoxIcon.Warning);

                }
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception, including a failed save or upload, is shown as an alert with its
                // message in quotes.
                ShowAlert("'" + ex.Message + "'", MessageBoxIcon.Warning);
            }

        }
        #endregion


    }
}
