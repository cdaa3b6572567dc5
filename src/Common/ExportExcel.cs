/*
 * Builds Excel downloads and writes them straight to HttpContext.Current.Response, so both methods
 * only work inside a request. An instance wraps an NPOI template workbook loaded from a path.
 * PPKToExcel writes one project's header data, A/B/C ratings for design, cost and schedule, dates,
 * progress, cost figures and remarks into fixed cells of that template, then streams the saved
 * workbook and ends the response. The static TablesToExcel needs no template: it builds a new
 * .xlsx with one sheet per DataTable and streams it the same way.
 */
using System.IO;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Web.UI;
using System.Linq;
using System;
using Newtonsoft.Json;
using FineUIPro;


namespace FineUIPro.Web.common
{
    public class ExportExcel : PageBase
    {
        /// <summary>
        /// Template workbook that every SetValue call writes into; it is set once by the
        /// constructor and saved by WriteToStream.
        /// </summary>
        BLL.Common.NPOIExcel excel = null;

        /// <summary>
        /// tempPath is the template file handed to NPOIExcel; PPKToExcel depends on that template's
        /// layout, since every cell it fills is a hard-coded position.
        /// </summary>
        public ExportExcel(string tempPath)
        {
            excel = new BLL.Common.NPOIExcel(tempPath);
        }

        private MemoryStream WriteToStream()
        {
            return excel.Save();
        }

       

      /// <summary>
        /// 项目监控
        /// </summary>
        public void PPKToExcel(string eprojectId, string fileName)
        {
            // Multiplier that turns the cost overrun ratio into a percentage for the cost data
            // block, e.g. 0.08 becomes 8.
            int xg = 100;
            
            HttpContext.Current.Response.ContentType = "application/vnd.ms-excel";
            // The file name is URL-encoded so that non-ASCII names survive the Content-Disposition
            // header.
            HttpContext.Current.Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", HttpUtility.UrlEncode(fileName)));
            HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
            // Discards page output buffered so far, so the response body carries only the workbook
            // bytes.
            HttpContext.Current.Response.Clear();

            // 强制重算以重绘图形
            excel.ActiveSheet.ForceFormulaRecalculation = true;

            // 设置边框
            ICellStyle style = excel.CreateCellStyle();
            style.BorderBottom = BorderStyle.Thin;
            style.BorderLeft = BorderStyle.Thin;
            style.BorderRight = BorderStyle.Thin;
            style.BorderTop = BorderStyle.Thin;
            style.WrapText = true;
            style.VerticalAlignment = VerticalAlignment.Center;

            // 设置底色
            ICellStyle styleColor = excel.CreateCellStyle();
            styleColor.FillForegroundColor = 55;
            styleColor.FillPattern = FillPattern.SolidForeground;
            styleColor.FillBackgroundColor = 55;
            styleColor.VerticalAlignment = VerticalAlignment.Center;

            // Cost data comes from the report for the current month (yyyy-MM); without one, the
            // cost rating and cost block stay empty. If the project is missing, the template goes
            // out with none of its cells filled.
            Model.Editor_EProject eproject = BLL.EProjectService.GeteProjectById(eprojectId);
            Model.Editor_CostReport costReport = BLL.CostReportService.GetCostReportByEProjectIdAndMonth(eprojectId, DateTime.Now.ToString("yyyy-MM"));
            if (eproject != null)
            {
                excel.SetValue(0, 9, DateTime.Now.ToString("yyyy-MM-dd"));
                excel.SetValue(1, 9, CurrUser.UserName);
                excel.SetValue(2, 9, eproject.ProjectControl_JobNo);
                excel.SetValue(3, 1, eproject.ProjectControl_JobTitle);
                excel.SetValue(3, 9, eproject.ProjectControl_BUCode);
                excel.SetValue(4, 9, eproject.ProjectControl_OrginalBudget);

                // 设计
                string isk = "";
                // Design rating from the quantities: any pending above 0 gives C; none pending but
                // some approved gives B; neither gives A. Example: pending 0, approved 3 gives B.
                // A negative pending quantity matches no branch and leaves the cell empty.
                if (BLL.Funs.GetNewDecimalOrZero(eproject.PM_SC_PendingQty.ToString()) > 0)
                {
                    isk = "C";
                }
                else if (BLL.Funs.GetNewDecimalOrZero(eproject.PM_SC_PendingQty.ToString()) == 0 && BLL.Funs.GetNewDecimalOrZero(eproject.PM_SC_ApprovedQty.ToString()) > 0)
                {
                    isk = "B";
                }
                else if (BLL.Funs.GetNewDecimalOrZero(eproject.PM_SC_ApprovedQty.ToString()) == 0 && BLL.Funs.GetNewDecimalOrZero(eproject.PM_SC_PendingQty.ToString()) == 0)
                {
                    isk = "A";
                }
                else
                {
                    isk = "";
                }
                excel.SetValue(6, 1, isk);

                // 成本
                string isc = "";
                // Cost rating uses the overrun ratio (ActualCost + CommittedPRPO + CommittedSSRs +
                // CostToComplete − OrginalBudget − ChangedBudget) / (OrginalBudget +
                // ChangedBudget); requiring a non-zero budget sum keeps the division defined.
                if (costReport != null && BLL.Funs.GetNewDecimalOrZero(costReport.OrginalBudget.ToString()) + BLL.Funs.GetNewDecimalOrZero(costReport.ChangedBudget.ToString()) != 0)
                {
                    double c = Convert.ToDouble((BLL.Funs.GetNewDecimalOrZero(costReport.ActualCost.ToString()) + BLL.Funs.GetNewDecimalOrZero(costReport.CommittedPRPO.ToString()) + BLL.Funs.GetNewDecimalOrZero(costReport.CommittedSSRs.ToString()) + BLL.Funs.GetNewDecimalOrZero(costReport.CostToComplete.ToString()) - BLL.Funs.GetNewDecimalOrZero(costReport.OrginalBudget.ToString()) - BLL.Funs.GetNewDecimalOrZero(costReport.ChangedBudget.ToString())) / (BLL.Funs.GetNewDecimalOrZero(costReport.OrginalBudget.ToString()) + BLL.Funs.GetNewDecimalOrZero(costReport.ChangedBudget.ToString())));
                    // Above 0.1 is C, above 0.05 up to 0.1 is B, anything lower is A. Example:
                    // budget 100 + 0 with forecast 108 gives 0.08, so B; a forecast under budget
                    // gives a negative ratio and A.
                    if (c > 0.1)
                    {
                        isc = "C";
                    }
                    else if (c > 0.05 && c <= 0.1)
                    {
                        isc = "B";
                    }
                    else if (c <= 0.05)
                    {
                        isc = "A";
                    }
                    else
                    {
                        isc = "";
                    }
                }
                excel.SetValue(6, 3, isc);

                // 进度
                TimeSpan ts = Convert.ToDateTime(eproject.CM_CC_RevisedEnd) - Convert.ToDateTime(eproject.ProjectControl_CM_SchEnd);
                double a = ts.Days;
                TimeSpan ws = Convert.ToDateTime(eproject.ProjectControl_CM_SchEnd) - Convert.ToDateTime(eproject.PM_MA_ProjectApproval);
                double b = ws.Days;
                // With zero planned days the double division gives infinity (C when late, A when
                // early), or NaN when both are zero; NaN fails every comparison and leaves the
                // cell empty.
                double isd = a / b;
                string ise = "";
                if (isd > 0.1)
                {
                    ise = "C";
                }
                else if (isd > 0.05 && isd <= 0.1)
                {
                    ise = "B";
                }
                else if (isd <= 0.05)
                {
                    ise = "A";
                }
                else
                {
                    ise = "";
                }
                excel.SetValue(6, 5, ise);



                // 采购
                excel.SetValue(6, 8, eproject.PM_SC_ApprovedQty);
                excel.SetValue(6, 9, eproject.PM_SC_ApprovedCost);
                excel.SetValue(7, 8, eproject.PM_SC_PendingQty);
                excel.SetValue(7, 9, eproject.PM_SC_PendingCost);
                // 设计
                excel.SetValue(10, 3, eproject.ProjectControl_CC_SchStart);
                excel.SetValue(10, 4, eproject.ProjectControl_CC_SchEnd);
                excel.SetValue(10, 6, eproject.ProjectControl_CC_Progress);
                // 施工
                excel.SetValue(11, 3, eproject.ProjectControl_CM_SchStart);
                excel.SetValue(11, 4, eproject.ProjectControl_CM_SchEnd);
                excel.SetValue(11, 6, eproject.ProjectControl_CM_Progress);
                // 项目预计启动
                excel.SetValue(12, 3, eproject.ProjectControl_LP_SchStart);
                excel.SetValue(12, 4, eproject.ProjectControl_LP_SchEnd);
                excel.SetValue(12, 6, eproject.ProjectControl_LP_Progress);
                excel.SetValue(12, 7, eproject.PM_LLEP_RevisedStart);
                excel.SetValue(12, 8, eproject.PM_LLEP_RevisedEnd);
                excel.SetValue(12, 9, eproject.PM_LLEP_ActualProgress);

                excel.SetValue(13, 6, eproject.CM_CC_RevisedStart);
                excel.SetValue(13, 7, eproject.CM_CC_RevisedEnd);
                excel.SetValue(13, 9, eproject.CM_CC_AcutalProgress);
                excel.SetValue(14, 6, eproject.CM_CM_RevisedStart);
                excel.SetValue(14, 7, eproject.CM_CM_RevisedEnd);
                excel.SetValue(14, 9, eproject.CM_CM_AcutalProgress);

                // 物料
                excel.SetValue(15, 4, eproject.ProjectControl_MS_MC);
                excel.SetValue(15, 7, eproject.CM_MA_MC);

                // ---成本数据---
                if (costReport != null)
                {
                    string isg = "";
                    if (costReport != null)
                    {
                        excel.SetValue(18, 0, costReport.OrginalBudget);
                        excel.SetValue(18, 1, costReport.ActualCost);
                        // Committed cost is shown as the sum of both commitment kinds; column 4
                        // holds the same overrun amount the rating uses, undivided.
                        excel.SetValue(18, 2, costReport.CommittedPRPO + costReport.CommittedSSRs);
                        excel.SetValue(18, 4, costReport.ActualCost + costReport.CommittedPRPO + costReport.CommittedSSRs + costReport.CostToComplete - costReport.OrginalBudget - costReport.ChangedBudget);
                        excel.SetValue(19, 3, costReport.CostToComplete);
                        // The percentage cell shows the cost rating's ratio times 100 with a %
                        // sign; it is empty when the budget sum is zero rather than dividing by
                        // zero.
                        decimal? isg1 = (costReport.OrginalBudget + costReport.ChangedBudget) == 0 ? (decimal?)null : (costReport.ActualCost + costReport.CommittedPRPO + costReport.CommittedSSRs + costReport.CostToComplete - costReport.OrginalBudget - costReport.ChangedBudget) / (costReport.OrginalBudget + costReport.ChangedBudget);
                        isg = isg1.HasValue ? Convert.ToString(isg1 * xg) + "%" : "";
                    }
                    excel.SetValue(18, 5, isg);
                }

                // 备注
                excel.SetValue(21, 0, eproject.PM_Remarks_Engineering);
                excel.SetValue(23, 0, eproject.PM_Remarks_Procurement);
                excel.SetValue(26, 0, eproject.CM_Remarks_Construction);
                excel.SetValue(28, 0, eproject.CM_Remarks_QualityHSE);
                // 责任人
                excel.SetValue(33, 0, eproject.ProjectControl_ProjectManager);
                excel.SetValue(35, 0, eproject.ProjectControl_ConstManager);
            }

            WriteToStream().ToArray();//这一句也必不可少，这是NPOI的工作机制决定的，也就是说仅仅获取streamWrite是不够的，还要执行这个操作才能实际的写数据到steam
            HttpContext.Current.Response.BinaryWrite(WriteToStream().ToArray());
            // Ends the request so the page lifecycle adds no markup after the file bytes.
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// 导出: a workbook of one sheet per table (the table's name), a header row of its column names, then its rows.
        /// </summary>
        public static void TablesToExcel(string fileName, params System.Data.DataTable[] tables)
        {
            // XSSF produces the .xlsx format, matching the content type and extension set below.
            XSSFWorkbook workbook = new XSSFWorkbook();
            foreach (System.Data.DataTable table in tables)
            {
                // Sheet names come from TableName, so each table should carry a distinct name that
                // is usable as a sheet name.
                ISheet sheet = workbook.CreateSheet(table.TableName);
                IRow header = sheet.CreateRow(0);
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    header.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
                }
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    // Data rows start at 1 because row 0 holds the header. Every value is written
                    // as text through ToString, so numbers and dates lose their cell types and
                    // DBNull becomes an empty string.
                    IRow row = sheet.CreateRow(r + 1);
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        row.CreateCell(c).SetCellValue(table.Rows[r][c].ToString());
                    }
                }
            }
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            // The download name is fileName plus the suffix from BLL.Funs.GetNewFileName and
            // .xlsx, URL-encoded as UTF-8.
            response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName + BLL.Funs.GetNewFileName() + ".xlsx", System.Text.Encoding.UTF8));
            using (MemoryStream stream = new MemoryStream())
            {
                // The workbook is serialized into memory first because BinaryWrite takes a byte
                // array.
                workbook.Write(stream);
                response.BinaryWrite(stream.ToArray());
            }
            response.End();
        }
    }
}
