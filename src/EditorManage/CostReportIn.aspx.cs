/*
 * Lets a user download a fixed Excel cost report template and import a filled-in copy as monthly
 * cost reports. The download button only opens a confirmation dialog, and its OK answer comes back
 * through PageManager1_CustomEvent, which streams the template file. The import saves the upload
 * under the app's File\Excel folder, reads it into a DataSet with NPOIHelper, and checks every row
 * before writing anything. If all rows pass, each project and month record is inserted or updated,
 * and the matching project's cost control fields are overwritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using BLL.Common;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Text;
using Model;
using NPOI.SS.Formula.Functions;

namespace FineUIPro.Web.EditorManage
{
    public partial class CostReportIn : PageBase
    {
        #region
        /// <summary>
        /// Folder relative to the application root; the trailing backslash lets a file name be
        /// appended directly, as the import does when it builds the save path.
        /// </summary>
        private string initPath = "File\\Excel\\";
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #region btnDownLoad_Click下载Excel模板
        /// <summary>
        /// 下载Excel模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {
            // Only the OK button leads anywhere: it raises the custom event "Confirm_OK" on
            // PageManager1, which the handler below uses to send the file.
            PageContext.RegisterStartupScript(Confirm.GetShowReference("Are you sure to download the import template?", String.Empty, MessageBoxIcon.Question, PageManager1.GetCustomEventReference(false, "Confirm_OK"), PageManager1.GetCustomEventReference("Confirm_Cancel")));
        }

        /// <summary>
        /// Handles PageManager1's custom events and reacts only to "Confirm_OK", so any other
        /// argument, including the cancel event, does nothing.
        /// </summary>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            if (e.EventArgument == "Confirm_OK")
            {
                // Builds the physical path of the template from the application root, so the
                // template must exist at File\Excel\CostReport.xlsx under the site.
                string url = Server.MapPath("~/") + "File\\Excel\\CostReport.xlsx";
                // Yields "CostReport.xlsx", the name the browser offers when it saves the file.
                string fileName = Path.GetFileName("File\\Excel\\CostReport.xlsx");  // 指定下载的文件名
                FileInfo info = new FileInfo(url);
                long fileSize = info.Length;
                Response.ClearContent();
                // The name is URL-encoded as UTF-8 so that characters outside ASCII survive in the
                // header.
                Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                Response.ContentType = "excel/plain";
                Response.ContentEncoding = System.Text.Encoding.UTF8;
                // Content-Length comes from the file's size on disk, matching the byte range sent
                // by TransmitFile.
                Response.AddHeader("Content-Length", fileSize.ToString().Trim());
                Response.TransmitFile(url, 0, fileSize);
                // Ends the response so that no page markup is appended after the file bytes.
                Response.End();
            }
        }
        #endregion

        #region 导入Excel数据文件
        /// <summary>
        /// 导入Excel数据文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // errorInfos is local to each import, so messages from an earlier or concurrent
            // import are never shown.
            string errorInfos = string.Empty;
            List<Model.Editor_CostReport> lists = new List<Model.Editor_CostReport>();
            try
            {
                if (!fuAttachUrl.HasFile)
                {
                    ShowNotify("Please select Excel file!", MessageBoxIcon.Warning);
                    return;
                }
                // The extension is lower-cased before the check, so "Report.XLSX" gives ".xlsx"
                // and is accepted.
                string fileExtension = Path.GetExtension(fuAttachUrl.FileName).ToString().Trim().ToLower();
                if (fileExtension != ".xls" && fileExtension != ".xlsx")
                {
                    ShowNotify("Only Excel files can be selected!", MessageBoxIcon.Warning);
                    return;
                }
                if (lists != null)
                {
                    lists.Clear();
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
                // The upload is saved under a newly generated name plus the original extension,
                // and that name is kept in the hidden field.
                this.hdFileName.Text = Funs.GetNewFileName() + fileExtension;
                string filePath = initFullPath + this.hdFileName.Text;

                fuAttachUrl.PostedFile.SaveAs(filePath);
                // The file is read back from the path it was just saved to; any message NPOIHelper
                // writes into errorInfos stops the import before rows are examined.
                DataSet ds = BLL.Common.NPOIHelper.ExcelToDataSet(rootPath + initPath + this.hdFileName.Text, ref errorInfos,true);
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    ShowNotify(errorInfos, MessageBoxIcon.Warning);
                    return;
                }
                // Only rows with a non-empty Month and JOB_NO pass this filter, so blank rows at
                // the end of a sheet are dropped, and the loop index counts filtered rows.
                DataRow[] dr = ds.Tables[0].Select("Month <>'' and JOB_NO <>''");
                if (dr.Length > 0)
                {
                    // Each row is checked field by field, and every failure is added to errorInfos
                    // instead of stopping, so one pass reports all bad rows together.
                    for (int i = 0; i < dr.Length; i++)
                    {
                        Model.Editor_CostReport newCostReport = new Model.Editor_CostReport();
                        if (dr[i]["Month"] != null && !string.IsNullOrEmpty(dr[i]["Month"].ToString()))
                        {
                            try
                            {
                                // Month must be exactly six digits in yyyyMM form; for example
                                // "202403" parses to March 2024 and is stored again as "202403",
                                // while "2024-03" fails and is reported.
                                newCostReport.Monthly = (DateTime.ParseExact(dr[i]["Month"].ToString(), "yyyyMM", null)).ToString("yyyyMM");
                            }
                            catch (Exception ex)
                            {
                                errorInfos += (i + 2).ToString() + "line，[Month]Must be in datetime format</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2).ToString() + "Line, [Month] cannot be empty</br>";
                        }

                        Model.Editor_EProject project;
                        if (dr[i]["JOB_NO"] != null && !string.IsNullOrEmpty(dr[i]["JOB_NO"].ToString()))
                        {
                            // JOB_NO is resolved to a project, and only that project's id is kept
                            // on the report.
                            project = BLL.EProjectService.GeteProjectByJobNO(dr[i]["JOB_NO"].ToString());
                            if (project != null)
                            {
                                newCostReport.EProjectId = project.EProjectId;
                            }
                            else
                            {
                                errorInfos += (i + 2).ToString() + "Line, [JOB_NO] not exist</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2).ToString() + "Line, [JOB_NO] cannot be empty</br>";
                        }

                        if (dr[i]["BUDGET_ORG"] != null && !string.IsNullOrEmpty(dr[i]["BUDGET_ORG"].ToString()))
                        {
                            try
                            {
                                // Parsing uses the server's current culture, so the decimal
                                // separator must match it; an empty cell is stored as 0, not
                                // treated as an error.
                                newCostReport.OrginalBudget = decimal.Parse(dr[i]["BUDGET_ORG"].ToString());
                            }
                            catch (Exception ex)
                            {
                                errorInfos += (i + 2).ToString() + "line，[BUDGET_ORG] Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            newCostReport.OrginalBudget = 0;
                        }

                        if (dr[i]["Budget_CHK"] != null && !string.IsNullOrEmpty(dr[i]["Budget_CHK"].ToString()))
                        {
                            try
                            {
                                newCostReport.ChangedBudget = decimal.Parse(dr[i]["Budget_CHK"].ToString());
                            }
                            catch (Exception ex)
                            {
                                errorInfos += (i + 2).ToString() + "line，[Budget_CHK]Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            newCostReport.ChangedBudget = 0;
                        }

                        if (dr[i]["ACTUAL"] != null && !string.IsNullOrEmpty(dr[i]["ACTUAL"].ToString()))
                        {
                            try
                            {
                                newCostReport.ActualCost = decimal.Parse(dr[i]["ACTUAL"].ToString());
                            }
                            catch (Exception ex)
                            {
                                errorInfos += (i + 2).ToString() + "line，[ACTUAL]Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            newCostReport.ActualCost = 0;
                        }

                        if (dr[i]["Commit_PO"] != null && !string.IsNullOrEmpty(dr[i]["Commit_PO"].ToString()))
                        {
                            try
                            {
                                newCostReport.CommittedPRPO = decimal.Parse(dr[i]["Commit_PO"].ToString());
                            }
                            catch (Exception ex)
                            {
                                errorInfos += (i + 2).ToString() + "line，[Commit_PO]Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            newCostReport.CommittedPRPO = 0;
                        }

                        if (dr[i]["Commit_SSR"] != null && !string.IsNullOrEmpty(dr[i]["Commit_SSR"].ToString()))
                        {
                            try
                            {
                                newCostReport.CommittedSSRs = decimal.Parse(dr[i]["Commit_SSR"].ToString());
                            }
                            catch (Exception ex)
                            {
                                errorInfos += (i + 2).ToString() + "line，[Commit_SSR] Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            newCostReport.CommittedSSRs = 0;
                        }

                        if (dr[i]["Cost_To_CMPT"] != null && !string.IsNullOrEmpty(dr[i]["Cost_To_CMPT"].ToString()))
                        {
                            try
                            {
                                newCostReport.CostToComplete = decimal.Parse(dr[i]["Cost_To_CMPT"].ToString());
                            }
                            catch (Exception ex)
                            {
                                errorInfos += (i + 2).ToString() + "line，[Cost_To_CMPT] Must be in numeric format</br>";
                            }
                        }
                        else
                        {
                            newCostReport.CostToComplete = 0;
                        }
                        // Each row gets a fresh id even if it will later update an existing
                        // record, where this id is not used.
                        newCostReport.CostReportId = SQLHelper.GetNewID(typeof(Editor_CostReport));
                        lists.Add(newCostReport);
                    }

                    // Validation is all-or-nothing: one bad row means nothing is written to the
                    // database.
                    if (!string.IsNullOrEmpty(errorInfos))
                    {
                        ShowAlert(errorInfos, MessageBoxIcon.Warning);
                        return;
                    }
                    List<Model.Editor_CostReport> newCostReports = new List<Model.Editor_CostReport>();
                    foreach (var item in lists)
                    {
                        // A record is matched by project and month, so importing the same month
                        // again overwrites its figures instead of adding a second record.
                        var item1 = BLL.CostReportService.GetCostReportByEProjectIdAndMonth(item.EProjectId, item.Monthly);
                        if (item1 == null)
                        {
                            // Removes an earlier queued row for the same project and month, so the
                            // last such row in the file wins; with two rows for job A and 202403,
                            // only the second is inserted.
                            newCostReports.RemoveAll(x => x.EProjectId == item.EProjectId && x.Monthly == item.Monthly);
                            newCostReports.Add(item);
                        }
                        else
                        {
                            // The record is loaded again through Funs.DB and changed there,
                            // because SubmitChanges on Funs.DB writes only changes to objects that
                            // context tracks.
                            var costReport = Funs.DB.Editor_CostReport.FirstOrDefault(x => x.CostReportId == item1.CostReportId);
                            if (costReport != null)
                            {
                                costReport.EProjectId = item.EProjectId;
                                costReport.Monthly = item.Monthly;
                                costReport.OrginalBudget = item.OrginalBudget;
                                costReport.ChangedBudget = item.ChangedBudget;
                                costReport.ActualCost = item.ActualCost;
                                costReport.CommittedPRPO = item.CommittedPRPO;
                                costReport.CommittedSSRs = item.CommittedSSRs;
                                costReport.CostToComplete = item.CostToComplete;
                                // Each update is saved at once, while new records wait and are
                                // inserted together below.
                                Funs.DB.SubmitChanges();
                            }
                        }
                    }
                    if (newCostReports.Count > 0)
                    {
                        Funs.DB.Editor_CostReport.InsertAllOnSubmit(newCostReports);
                        Funs.DB.SubmitChanges();

                    }

                    // Project totals are overwritten from every imported row in order, so for a
                    // project with rows for 202402 and then 202403, the 202403 figures are what
                    // stay on the project.
                    foreach (var item in lists)
                    {
                        var project = EProjectService.GeteProjectById(item.EProjectId);
                        project.EProjectId = item.EProjectId;
                        project.ProjectControl_OrginalBudget = item.OrginalBudget;
                        project.ProjectControl_ChangedBudget = item.ChangedBudget;
                        project.ProjectControl_Actual = item.ActualCost;
                        project.ProjectControl_CommittedPRPO = item.CommittedPRPO;
                        project.ProjectControl_CommittedSSRs = item.CommittedSSRs;
                        project.PM_General_CostToComplete = item.CostToComplete;
                        project.ModifyDate = DateTime.Now;
                        // Marks the project as changed by the current user at the current server
                        // time.
                        project.ModifyPerson = CurrUser.UserId;
                        BLL.EProjectService.UpdateOrginalBudget(project);
                    }

                    ShowNotify("Import success!", MessageBoxIcon.Success);
                    // Closes the window hosting this page and posts back its parent, so the parent
                    // can reload the imported data.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
                else
                {
                    ShowAlert("No data!", MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Any unexpected exception, such as a missing column in the sheet, is shown to the
                // user in quotes instead of failing the page.
                ShowAlert("'" + ex.Message + "'", MessageBoxIcon.Warning);
            }
        }
        #endregion

    }

}
