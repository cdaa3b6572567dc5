/*
 * Imports welding procedures from the first sheet of an uploaded Excel file. Each data row is read
 * cell by cell through Text, and its materials, welding method and standard are looked up in the
 * database. A row with no failed lookup is saved at once as a new record. A row with a failure is
 * skipped and described in one message, so a file can be partly imported. The import is logged,
 * and the window closes only when no row failed.
 */
using BLL;
using NPOI.SS.UserModel;
using System;
using System.Linq;

namespace FineUIPro.Web.HJGLServer.WeldingManage
{
    /// <summary>
    /// 导入 of the welding procedures (WeldingProcedure's 导入): the first sheet of an Excel file whose columns are
    /// those of the list and its 导出 (序号, 焊评编号, 编制日期, 材质1, 类别1, 组别1, 材质2 ... 备注), one procedure a row
    /// under a header row. 材质, 焊接方法 and 焊评标准 are found by name or code; 类别 and 组别 come with the 材质.
    /// </summary>
    public partial class WeldingProcedureIn : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void imgbtnImport_Click(object sender, EventArgs e)
        {
            if (!this.FileExcel.HasFile)
            {
                Alert.ShowInTop("请您选择Excel文件！", MessageBoxIcon.Warning);
                return;
            }
            // WorkbookFactory accepts both .xls and .xlsx content, and only sheet 0 is read.
            ISheet sheet = WorkbookFactory.Create(this.FileExcel.PostedFile.InputStream).GetSheetAt(0);
            string errorInfos = string.Empty;
            int count = 0;
            // Row 0 is the header. LastRowNum is the zero-based index of the last row, so the loop
            // includes that row.
            for (int i = 1; i <= sheet.LastRowNum; i++)
            {
                IRow row = sheet.GetRow(i);
                // A row never written comes back null. That row, and any row without a code in
                // column 1, is skipped without being reported.
                if (row == null || string.IsNullOrEmpty(Text(row, 1)))
                {
                    continue;
                }
                string errorInfo = string.Empty;
                string steelName1 = Text(row, 3), steelName2 = Text(row, 6), methodName = Text(row, 14), standardCode = Text(row, 22);
                Model.HJGL_WeldingProcedure_WeldingProcedure newWeldingProcedure = new Model.HJGL_WeldingProcedure_WeldingProcedure();
                newWeldingProcedure.WeldingProcedureCode = Text(row, 1);
                newWeldingProcedure.CompileDate = Funs.GetNewDateTime(Text(row, 2));
                // Material 1 is matched by name or code and is looked up even when its cell is
                // empty, so an empty cell is reported as 材质1[] not found. Columns 4, 5, 7 and 8
                // are not read.
                var steel1 = Funs.DB.HJGL_BS_Steel.FirstOrDefault(x => x.STE_Name == steelName1 || x.STE_Code == steelName1);
                if (steel1 == null)
                {
                    errorInfo += "材质1[" + Text(row, 3) + "]不存在；";
                }
                else
                {
                    newWeldingProcedure.STE_ID1 = steel1.STE_ID;
                }
                // Material 2 is optional: only a non-empty cell is looked up.
                if (!string.IsNullOrEmpty(Text(row, 6)))
                {
                    var steel2 = Funs.DB.HJGL_BS_Steel.FirstOrDefault(x => x.STE_Name == steelName2 || x.STE_Code == steelName2);
                    if (steel2 == null)
                    {
                        errorInfo += "材质2[" + Text(row, 6) + "]不存在；";
                    }
                    else
                    {
                        newWeldingProcedure.STE_ID2 = steel2.STE_ID;
                    }
                }
                newWeldingProcedure.Specifications = Text(row, 9);
                newWeldingProcedure.WeldingModel = Text(row, 10);
                newWeldingProcedure.WeldingGrade = Text(row, 11);
                newWeldingProcedure.WeldingSpecifications = Text(row, 12);
                newWeldingProcedure.WeldingPosition = Text(row, 13);
                if (!string.IsNullOrEmpty(Text(row, 14)))
                {
                    // The welding method is also optional and matches by name or code.
                    var method = Funs.DB.HJGL_BS_WeldMethod.FirstOrDefault(x => x.WME_Name == methodName || x.WME_Code == methodName);
                    if (method == null)
                    {
                        errorInfo += "焊接方法[" + Text(row, 14) + "]不存在；";
                    }
                    else
                    {
                        newWeldingProcedure.WeldingMethodId = method.WME_ID;
                    }
                }
                newWeldingProcedure.MinImpactDia = Funs.GetNewDecimal(Text(row, 15));
                newWeldingProcedure.MaxImpactDia = Funs.GetNewDecimal(Text(row, 16));
                newWeldingProcedure.MinImpactThickness = Funs.GetNewDecimal(Text(row, 17));
                newWeldingProcedure.MaxImpactThickness = Funs.GetNewDecimal(Text(row, 18));
                newWeldingProcedure.NoMinImpactThickness = Funs.GetNewDecimal(Text(row, 19));
                newWeldingProcedure.NoMaxImpactThickness = Funs.GetNewDecimal(Text(row, 20));
                // Only the exact text 是 sets heat treatment; any other text, empty included, gives
                // false.
                newWeldingProcedure.IsHotTreatment = Text(row, 21) == "是";
                if (!string.IsNullOrEmpty(Text(row, 22)))
                {
                    // The standard matches by code only.
                    var standard = Funs.DB.HJGL_BS_Standard.FirstOrDefault(x => x.StandardCode == standardCode);
                    if (standard == null)
                    {
                        errorInfo += "焊评标准[" + Text(row, 22) + "]不存在；";
                    }
                    else
                    {
                        newWeldingProcedure.StandardId = standard.StandardId;
                    }
                }
                newWeldingProcedure.JointType = Text(row, 23);
                newWeldingProcedure.Motorization = Text(row, 24);
                newWeldingProcedure.ProtectiveGas = Text(row, 25);
                newWeldingProcedure.Stretching = Text(row, 26);
                newWeldingProcedure.Bend = Text(row, 27);
                newWeldingProcedure.ToAttack = Text(row, 28);
                newWeldingProcedure.Others = Text(row, 29);
                newWeldingProcedure.Remark = Text(row, 30);
                // A row is saved only when all of its lookups succeeded. Each saved row gets a new
                // id and is added at once, so rows saved before a later failure stay saved.
                if (string.IsNullOrEmpty(errorInfo))
                {
                    newWeldingProcedure.WeldingProcedureId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_WeldingProcedure));
                    BLL.HJGL_WeldingManage_WeldingProcedureService.AddWeldingProcedure(newWeldingProcedure);
                    count++;
                }
                else
                {
                    // Reported row numbers are one-based, as Excel shows them: loop index 1, the
                    // first data row, is reported as 第2行.
                    errorInfos += "第" + (i + 1) + "行：" + errorInfo + "</br>";
                }
            }
            // The log entry is written even when no row was imported.
            BLL.Sys_LogService.AddLog(Const.System_2, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "导入焊接工艺评定台账");
            if (!string.IsNullOrEmpty(errorInfos))
            {
                // With failures, the window stays open and the alert gives the saved count and
                // each failed row.
                Alert.ShowInTop("导入" + count + "条；" + errorInfos, MessageBoxIcon.Warning);
            }
            else
            {
                ShowNotify("导入成功" + count + "条！", MessageBoxIcon.Success);
                // Without failures, the window closes and posts back so the page under it can
                // reload.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
        }

        /// <summary>
        /// A cell's text as the sheet shows it (a date as yyyy-MM-dd).
        /// </summary>
        private static string Text(IRow row, int column)
        {
            // A missing cell skips the date check. A numeric cell with a date format reads as
            // year-month-day text. Any other cell reads as the sheet displays it, trimmed, e.g.
            // 12.50 for a two-decimal cell holding 12.5.
            ICell cell = row.GetCell(column);
            if (cell != null && cell.CellType == CellType.Numeric && DateUtil.IsCellDateFormatted(cell))
            {
                return string.Format("{0:yyyy-MM-dd}", cell.DateCellValue);
            }
            return new DataFormatter().FormatCellValue(cell).Trim();
        }
    }
}
