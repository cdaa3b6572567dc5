/*
 * Builds an .xlsx export of contract file records for the contracts ticked in Grid1, saves it on
 * the server and sends it back as a download. The file-type drop-down decides the shape of the
 * workbook: a real type id gives one sheet for that type, and the "null" value gives one sheet for
 * each entry the drop-list service returns. On every sheet, the type's display text picks both the
 * header row and the data-row layout through two matching if/else chains that compare it with
 * fixed Chinese names, so the two chains must stay in step. For each ticked contract, the handler
 * loads the main record and uses a service count to choose a path. With files, it writes one row
 * per row of View_FC_ContractManagementLists; without files, it writes a single row holding only
 * the contract number. With nothing ticked, the handler shows an alert and returns; otherwise it
 * saves the workbook, puts the saved file's length into the response headers and ends the response
 * after the file.
 */
using BLL;
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.SES
{
    public partial class SESRelatedData : PageBase
    {
        /// <summary>
        /// Event handler for the export button, and it does everything inline: creating the folder,
        /// building, saving and streaming the workbook. It reads Grid1's ticked row IDs and
        /// drpExportFileType's selected value and text, so those controls must already hold the
        /// user's choice when the postback arrives. On success the handler finishes with
        /// Response.End, so no page output follows the workbook bytes for this request.
        /// </summary>
        protected void btnNCRExport_Click(object sender, EventArgs e)
        {
            // Exports go under File\Excel\ in the site root, each in its own folder named by the
            // current time and a unique suffix, so the fixed file name "out1.xlsx" never repeats
            // within one folder.
            string fileDic = Server.MapPath("~/") + "File\\Excel\\";
            //创建文件夹
            string path = fileDic + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            // The folder name is a 14-digit yyyyMMddHHmmss stamp in 24-hour form, an underscore
            // and a 32-character hex GUID ("N" format has no hyphens). This test is therefore
            // practically always true, and two exports started in the same second still get
            // separate folders.
            if (!Directory.Exists(path))
            {
                // Directory.CreateDirectory also creates any missing parent folders, so
                // File\Excel\ under the site root does not have to exist first. Nothing in this
                // handler removes the folder or the saved workbook afterwards, so each export
                // stays on disk.
                Directory.CreateDirectory(path);
            }
            // The workbook is written to disk here first and then streamed back from this path.
            // The Content-Length header is taken from the size of the saved file.
            string filePath = path + "out1.xlsx";

            // Row 0 is the header row. Each data row increments this counter before writing, so
            // data starts at row 1. For example, two files for the first contract land on rows 1
            // and 2.
            int rowNun = 0;
            // XSSFWorkbook produces the .xlsx (Office Open XML) format, which matches the ".xlsx"
            // extension used for the saved file and the download name.
            var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
            //创建Excel 2007工作表
            string exportName = string.Empty;
            // The literal "null" is the drop-down value meaning no type was chosen. Any other
            // value is a file type id, and this branch writes a single sheet for that type.
            if (drpExportFileType.SelectedValue != "null")  //查询所选的文件类型
            {
                // The sheet takes the type's display text as its name. The same text is then used
                // for the download file name and to choose the column layout below.
                NPOI.XSSF.UserModel.XSSFSheet sheetData = (NPOI.XSSF.UserModel.XSSFSheet)book.CreateSheet(drpExportFileType.SelectedText);
                // exportName keeps the selected type's display text for the rest of this branch.
                // At the end it becomes the first part of the download name in the
                // Content-Disposition header, followed by an underscore and a timestamp, for
                // example NCR_ and then the stamp and ".xlsx".
                exportName = drpExportFileType.SelectedText;
                #region excel数据填充之头部填充
                // Column widths are in units of 1/256 of a character, so 12 * 256 = 3072 gives a
                // column about 12 characters wide. Only columns 0 to 6 are set. Columns 7 and 8,
                // which some types use, keep the default width.
                sheetData.SetColumnWidth(0, 12 * 256); //设置列宽
                // 15 * 256 = 3840 units, about 15 characters. Column 1 holds the type text in the
                // four renewal-style layouts, the file number in the eight-type layout and the
                // audit number in the audit layout.
                sheetData.SetColumnWidth(1, 15 * 256);
                // 28 * 256 = 7168 units, about 28 characters. Column 2 holds FileName in the
                // renewal, supplement, share and extension layouts, the type text in the
                // eight-type layout and the contractor type in the audit layout.
                sheetData.SetColumnWidth(2, 28 * 256);
                // 20 * 256 = 5120 units. Column 3 holds the uploader in the four renewal-style
                // layouts, the occurrence date in the eight-type layout and the contractor name in
                // the audit layout.
                sheetData.SetColumnWidth(3, 20 * 256);
                // 50 * 256 = 12800 units, the widest column set here. Column 4 holds the
                // contractor name in the renewal, supplement, share and extension layouts, the
                // audit date in the audit layout and RenvetraDeptName in the eight-type layout.
                sheetData.SetColumnWidth(4, 50 * 256);
                // 20 * 256 = 5120 units. Column 5 holds PreviousFO, InitialBudget, StartDate,
                // AuditResult or the uploader, depending on which layout the type text selects.
                sheetData.SetColumnWidth(5, 20 * 256);
                // Column 6 is the last column given an explicit width. The renewal, audit and
                // eight-type layouts end at column 6, so on those sheets every used column is
                // sized. The supplement, share and extension layouts run past it.
                sheetData.SetColumnWidth(6, 20 * 256);
                //在第一行创建列表头  所有关于Sheet中行列的创建参考POI官方文档
                if (drpExportFileType.SelectedText == "合同续签")
                {
                    // Every row and cell is fetched and created only when missing, so writing to a
                    // position that already exists overwrites the value instead of adding a
                    // duplicate cell.
                    if (sheetData.GetRow(rowNun) == null)//创建行
                    {
                        // A sheet just returned by CreateSheet has no rows, so in practice this
                        // creates row 0. The guard only has an effect when row 0 already exists,
                        // and then the header is written over the existing cells.
                        sheetData.CreateRow(rowNun);
                    }
                    // GetCell returns null for a column never created on the row, which holds for
                    // every header column of a new sheet. Calling SetCellValue on that null would
                    // throw a NullReferenceException, so each create step must run before its
                    // write.
                    if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                    {
                        // Each new cell starts blank. The SetCellValue(string) call that follows
                        // turns it into a text cell holding the header label.
                        sheetData.GetRow(rowNun).CreateCell(0);
                    }

                    // The renewal layout is the only one whose first header reads "FO合同号". The
                    // other layouts read "合同号", but every layout puts the contract number in
                    // column 0.
                    sheetData.GetRow(rowNun).GetCell(0).SetCellValue("FO合同号");
                    // The header label written here and the literal type text written by the data
                    // step are separate strings. Changing one does not change the other, so both
                    // have to be edited together.
                    if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(1);
                    }

                    sheetData.GetRow(rowNun).GetCell(1).SetCellValue("文件类型");
                    if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(2);
                    }

                    // 文件编号 labels column 2 in the renewal layout and pairs with the view's
                    // FileName field in the data rows. The file number shown is whatever the view
                    // stores in FileName.
                    sheetData.GetRow(rowNun).GetCell(2).SetCellValue("文件编号");
                    if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(3);
                    }

                    // 上传人 labels column 3 and pairs with UploadManName in the renewal data rows.
                    // Columns 1 to 4 of the supplement, share and extension layouts carry these
                    // same labels.
                    sheetData.GetRow(rowNun).GetCell(3).SetCellValue("上传人");
                    if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(4);
                    }

                    // 承包商名称 labels column 4, the 50-character column, and pairs with the view's
                    // Contractor field in the data rows.
                    sheetData.GetRow(rowNun).GetCell(4).SetCellValue("承包商名称");
                    if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(5);
                    }

                    // 上一轮合同号 in column 5 appears only in the renewal layout. It pairs with
                    // PreviousFO, which no other layout writes.
                    sheetData.GetRow(rowNun).GetCell(5).SetCellValue("上一轮合同号");
                    if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(6);
                    }

                    // 备注 closes the renewal layout at column 6 and pairs with Remark, so the
                    // renewal sheet uses seven columns, 0 to 6, all of them with explicit widths.
                    sheetData.GetRow(rowNun).GetCell(6).SetCellValue("备注");
                }
                else if (drpExportFileType.SelectedText == "费用增补")
                {
                    // The supplement header is created with the same guard-then-create steps as
                    // the renewal header. The sheet is just as new, so row 0 and every cell are
                    // created here.
                    if (sheetData.GetRow(rowNun) == null)//创建行
                    {
                        sheetData.CreateRow(rowNun);
                    }
                    if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(0);
                    }

                    // From here the supplement header matches the renewal header in columns 0 to 4
                    // apart from the column 0 label. Those columns are filled from the same
                    // fields: FO_NO, the type literal, FileName, UploadManName and Contractor.
                    sheetData.GetRow(rowNun).GetCell(0).SetCellValue("合同号");
                    if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(1);
                    }

                    // 文件类型 labels column 1. In the supplement data rows this column receives the
                    // literal text 费用增补 and not a value from the view.
                    sheetData.GetRow(rowNun).GetCell(1).SetCellValue("文件类型");
                    if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(2);
                    }

                    sheetData.GetRow(rowNun).GetCell(2).SetCellValue("文件编号");
                    if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(3);
                    }

                    sheetData.GetRow(rowNun).GetCell(3).SetCellValue("上传人");
                    if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(4);
                    }

                    // Contractor names go in column 4 here as in the renewal layout, so the
                    // 50-character width serves both.
                    sheetData.GetRow(rowNun).GetCell(4).SetCellValue("承包商名称");
                    if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(5);
                    }

                    // The fee-supplement layout has nine columns (0 to 8): three budget columns
                    // followed by the remark.
                    sheetData.GetRow(rowNun).GetCell(5).SetCellValue("Initial budget");
                    if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(6);
                    }

                    // Supplemented Budget labels column 6 and pairs with the nullable
                    // SupplementedBudget field, which the data rows write as text.
                    sheetData.GetRow(rowNun).GetCell(6).SetCellValue("Supplemented Budget");
                    if (sheetData.GetRow(rowNun).GetCell(7) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(7);
                    }

                    // Total Budget in column 7 is past the last explicit width, so it uses the
                    // sheet's default width even though it holds an amount.
                    sheetData.GetRow(rowNun).GetCell(7).SetCellValue("Total Budget");
                    if (sheetData.GetRow(rowNun).GetCell(8) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(8);
                    }

                    // 备注 lands in column 8, the highest column any layout in this method reaches.
                    // Only supplement data rows write to column 8.
                    sheetData.GetRow(rowNun).GetCell(8).SetCellValue("备注");
                }
                else if (drpExportFileType.SelectedText == "份额变更")
                {
                    if (sheetData.GetRow(rowNun) == null)//创建行
                    {
                        sheetData.CreateRow(rowNun);
                    }
                    if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(0);
                    }

                    // The share-change header shares its labels for columns 0 to 5 with the
                    // supplement header, so Initial budget is in column 5 on both sheets and is
                    // filled from the same field.
                    sheetData.GetRow(rowNun).GetCell(0).SetCellValue("合同号");
                    if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(1);
                    }

                    sheetData.GetRow(rowNun).GetCell(1).SetCellValue("文件类型");
                    if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(2);
                    }

                    sheetData.GetRow(rowNun).GetCell(2).SetCellValue("文件编号");
                    if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(3);
                    }

                    sheetData.GetRow(rowNun).GetCell(3).SetCellValue("上传人");
                    if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(4);
                    }

                    sheetData.GetRow(rowNun).GetCell(4).SetCellValue("承包商名称");
                    if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(5);
                    }

                    // This Initial budget label is the same text as on the supplement sheet and
                    // pairs with InitialBudget in the share data rows.
                    sheetData.GetRow(rowNun).GetCell(5).SetCellValue("Initial budget");
                    if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(6);
                    }

                    // The share-change layout replaces the supplement and total columns with a
                    // single allocation column, so the remark moves to column 7.
                    sheetData.GetRow(rowNun).GetCell(6).SetCellValue("Current allocation(%)");
                    if (sheetData.GetRow(rowNun).GetCell(7) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(7);
                    }

                    // 备注 at column 7 gives the share layout eight columns, 0 to 7. Column 7 keeps
                    // the default width, like every column past 6.
                    sheetData.GetRow(rowNun).GetCell(7).SetCellValue("备注");
                }
                else if (drpExportFileType.SelectedText == "短期续延")
                {
                    if (sheetData.GetRow(rowNun) == null)//创建行
                    {
                        sheetData.CreateRow(rowNun);
                    }
                    if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(0);
                    }

                    // The short-extension header keeps the common labels for columns 0 to 4. Only
                    // columns 5 to 7 differ from the supplement and share layouts.
                    sheetData.GetRow(rowNun).GetCell(0).SetCellValue("合同号");
                    if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(1);
                    }

                    // 文件类型 labels column 1. The extension data rows fill it with the literal 短期续延.
                    sheetData.GetRow(rowNun).GetCell(1).SetCellValue("文件类型");
                    if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(2);
                    }

                    sheetData.GetRow(rowNun).GetCell(2).SetCellValue("文件编号");
                    if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(3);
                    }

                    sheetData.GetRow(rowNun).GetCell(3).SetCellValue("上传人");
                    if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(4);
                    }

                    sheetData.GetRow(rowNun).GetCell(4).SetCellValue("承包商名称");
                    if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(5);
                    }

                    // The short-extension layout holds the start and end dates in columns 5 and 6,
                    // and the remark in column 7.
                    sheetData.GetRow(rowNun).GetCell(5).SetCellValue("开始时间");
                    if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(6);
                    }

                    // 结束时间 pairs with EndDate. Start and end go in separate text cells, and no
                    // duration is computed from them.
                    sheetData.GetRow(rowNun).GetCell(6).SetCellValue("结束时间");
                    if (sheetData.GetRow(rowNun).GetCell(7) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(7);
                    }

                    // 备注 at column 7 closes the extension layout, giving it eight columns, 0 to 7.
                    sheetData.GetRow(rowNun).GetCell(7).SetCellValue("备注");
                }
                else if (drpExportFileType.SelectedText == "承包商EHSQ审计报告")
                {
                    #region 承包商EHSQ审计报告
                    // The audit-report header is a seven-column layout, 0 to 6, and it shares no
                    // column order with the other layouts apart from the contract number in column
                    // 0.
                    if (sheetData.GetRow(rowNun) == null)//创建行
                    {
                        sheetData.CreateRow(rowNun);
                    }
                    if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(0);
                    }

                    // The audit-report layout has no file-type column. Column 1 is headed "审计编号"
                    // and is later filled from FileName, and the uploader is the last column
                    // instead of a remark.
                    sheetData.GetRow(rowNun).GetCell(0).SetCellValue("合同号");
                    if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(1);
                    }

                    sheetData.GetRow(rowNun).GetCell(1).SetCellValue("审计编号");
                    if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(2);
                    }

                    // 承包商类型 labels column 2 and pairs with ContractorType, a field that only the
                    // audit layout writes.
                    sheetData.GetRow(rowNun).GetCell(2).SetCellValue("承包商类型");
                    if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(3);
                    }

                    // The audit layout puts the contractor name in column 3, one place left of the
                    // renewal-style layouts, because it has no type-text column ahead of it.
                    sheetData.GetRow(rowNun).GetCell(3).SetCellValue("承包商名称");
                    if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(4);
                    }

                    // 审计日期 labels column 4 and pairs with AuditDate. The data rows write that date
                    // as yyyy-MM-dd text, or leave the cell empty when it is null.
                    sheetData.GetRow(rowNun).GetCell(4).SetCellValue("审计日期");
                    if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(5);
                    }

                    // 审计结果 labels column 5 and pairs with AuditResult, which is written as the
                    // view stores it, with no formatting.
                    sheetData.GetRow(rowNun).GetCell(5).SetCellValue("审计结果");
                    if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(6);

                    }

                    // 上传人 in column 6 ends the audit layout. Here the uploader takes the place the
                    // remark has in other layouts, and no remark column exists.
                    sheetData.GetRow(rowNun).GetCell(6).SetCellValue("上传人");
                    #endregion
                }
                else if (drpExportFileType.SelectedText == "NCR"
                   || drpExportFileType.SelectedText == "合同约谈"
                   || drpExportFileType.SelectedText == "开工会"
                   || drpExportFileType.SelectedText == "会议纪要"
                   || drpExportFileType.SelectedText == "停工整改报告"
                   || drpExportFileType.SelectedText == "合同终止"
                   || drpExportFileType.SelectedText == "组织架构"
                   || drpExportFileType.SelectedText == "框架承包商评估表")
                {
                    #region NCR,合同约谈,开工会,会议纪要,停工整改报告,合同终止,组织架构,框架承包商评估表
                    // One header serves all eight types named in the condition above, so each of
                    // those sheets gets the same seven labels.
                    if (sheetData.GetRow(rowNun) == null)//创建行
                    {
                        sheetData.CreateRow(rowNun);
                    }

                    if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(0);
                    }

                    // For these eight types, column 1 is the file number and column 2 is the file
                    // type. This is the reverse of the renewal, supplement, share and extension
                    // layouts, so data rows must follow the same swapped order.
                    sheetData.GetRow(rowNun).GetCell(0).SetCellValue("合同号");
                    if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(1);
                    }

                    // 文件编号 is in column 1 in this layout, so the eight-type data rows write
                    // FileName to column 1 rather than column 2.
                    sheetData.GetRow(rowNun).GetCell(1).SetCellValue("文件编号");
                    if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(2);
                    }

                    sheetData.GetRow(rowNun).GetCell(2).SetCellValue("文件类型");
                    if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(3);
                    }
                    // 发生日期 labels column 3 and pairs with OccurDate, written as yyyy-MM-dd text or
                    // left empty when null.
                    sheetData.GetRow(rowNun).GetCell(3).SetCellValue("发生日期");
                    if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(4);
                    }

                    // BYC负责部门 labels column 4, the 50-character column, and pairs with the view
                    // field RenvetraDeptName.
                    sheetData.GetRow(rowNun).GetCell(4).SetCellValue("BYC负责部门");
                    if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(5);
                    }

                    // 上传人 sits in column 5 in this layout, two places right of its column 3
                    // position in the renewal-style layouts.
                    sheetData.GetRow(rowNun).GetCell(5).SetCellValue("上传人");
                    if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                    {
                        sheetData.GetRow(rowNun).CreateCell(6);
                    }

                    // 备注 closes this seven-column layout at column 6 and pairs with Remark. If the
                    // type text matches none of the six header branches, no header row is written
                    // at all.
                    sheetData.GetRow(rowNun).GetCell(6).SetCellValue("备注");
                    #endregion
                }
                #endregion
                #region excel数据填充
                // Nothing is exported unless at least one grid row is ticked. When none are
                // ticked, the method returns at the alert below and no workbook file is written.
                if (Grid1.SelectedRowIndexArray.Count() > 0)
                {
                    // Rows follow the order of the grid's selected row IDs. Each ID is a key of
                    // the main contract record.
                    foreach (object selectedDataID in this.Grid1.SelectedRowIDArray)  //数据获取（读取标主表ID）
                    {
                        // The main record is loaded only for its ID and FO_NO. FO_NO fills column
                        // 0 when the contract has no files of the chosen type.
                        Model.FC_SESRelatedData tbo = BLL.SESRelatedDataService.GetSESRelatedDataById(selectedDataID.ToString());  //通过数据ID获取合同号FO_NO
                        // This count only decides between the two paths. The rows actually written
                        // come from the view query just below, filtered by the same record and the
                        // same type id.
                        if (BLL.ContractManagementService.GetContractManagementByDataIdFileType(selectedDataID.ToString(), this.drpExportFileType.SelectedValue).Count > 0)
                        {
                            //通过主表ID获取二次关联表
                            var varContractManagement = (from x in Funs.DB.View_FC_ContractManagementLists 
                                                         where x.FC_ID == tbo.ID && x.FileTypeId == drpExportFileType.SelectedValue select x).ToList();
                            
                            // Each view row is one file of the chosen type for this contract. The
                            // query has no ordering clause, so rows arrive in the order the
                            // database returns them. For example, if contract A has two files, B
                            // none and C one, rows 1 and 2 hold A's files, row 3 holds B's
                            // contract number only and row 4 holds C's file.
                            foreach (var item in varContractManagement)  //二次关联表中获取数据
                            {
                                // Incremented before writing, so the first data row is row 1, just
                                // under the header row, and each file gets its own row.
                                rowNun++;
                                // rowNun only grows within this branch, so each new index has no
                                // row yet and the row is created here. The same null checks then
                                // create every cell before it is written.
                                if (sheetData.GetRow(rowNun) == null) //创建行
                                {
                                    sheetData.CreateRow(rowNun);
                                }
                                // Column 0 is filled before the layout chain runs. Even a type
                                // text that matches none of the branches below still gets its
                                // contract number on every data row, while the other columns stay
                                // empty.
                                if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                                {
                                    sheetData.GetRow(rowNun).CreateCell(0);
                                }

                                // The view row's FO_NO fills column 0 for every type. Which other
                                // columns are filled depends on the type's text, and it must match
                                // the header branch chosen above.
                                sheetData.GetRow(rowNun).GetCell(0).SetCellValue(item.FO_NO);
                                // This chain must test the same texts as the header chain above. A
                                // type that gets a header but no data branch keeps only column 0
                                // filled on its rows.
                                if (drpExportFileType.SelectedText == "合同续签")
                                {
                                    if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(1);
                                    }

                                    // Column 1 repeats the type name as literal text, matching the
                                    // "文件类型" header, instead of reading it from the view.
                                    sheetData.GetRow(rowNun).GetCell(1).SetCellValue("合同续签");
                                    // Cells 2 to 6 of the renewal row are each created only when
                                    // missing. The steps match the header code, but they run on
                                    // the data row chosen by rowNun.
                                    if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(2);
                                    }

                                    // SetCellValue with a string makes a text cell, so a file
                                    // number that looks numeric stays text in Excel and keeps any
                                    // leading zeros.
                                    sheetData.GetRow(rowNun).GetCell(2).SetCellValue(item.FileName);
                                    if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(3);
                                    }

                                    sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.UploadManName);
                                    if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(4);
                                    }

                                    // Contractor fills column 4, the widest column set for this
                                    // sheet.
                                    sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.Contractor);
                                    if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(5);
                                    }

                                    // PreviousFO is written exactly as the view returns it. The
                                    // code does not look up or check the earlier contract.
                                    sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.PreviousFO);
                                    if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(6);
                                    }

                                    // Remark fills column 6 and completes the seven-cell renewal
                                    // row, matching the renewal header column for column.
                                    sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.Remark);
                                }
                                else if (drpExportFileType.SelectedText == "费用增补")
                                {
                                    // The supplement row reuses the renewal row's first five
                                    // columns. It then adds three amounts and a remark in columns
                                    // 5 to 8.
                                    if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(1);
                                    }

                                    // The literal 费用增补 fills the 文件类型 column, so every supplement
                                    // row shows the same text in column 1.
                                    sheetData.GetRow(rowNun).GetCell(1).SetCellValue("费用增补");
                                    if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(2);
                                    }

                                    sheetData.GetRow(rowNun).GetCell(2).SetCellValue(item.FileName);
                                    if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(3);
                                    }

                                    sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.UploadManName);
                                    if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(4);
                                    }

                                    // Contractor again goes in column 4, in the same position as
                                    // in the renewal row.
                                    sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.Contractor);
                                    if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(5);
                                    }

                                    // Nullable amounts are written as text: null becomes an empty
                                    // cell, and anything else becomes decimal.ToString() under the
                                    // server's culture. For example, 1500.50 is written as
                                    // "1500.50". Excel therefore treats these cells as text, not
                                    // numbers.
                                    sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.InitialBudget == null ? "": ((decimal)item.InitialBudget).ToString());
                                    if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(6);
                                    }

                                    // SupplementedBudget follows the same null-to-empty rule. A
                                    // zero amount is not null, so it becomes "0", or "0.00" when
                                    // the stored decimal carries two places, since
                                    // decimal.ToString keeps the scale.
                                    sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.SupplementedBudget == null ? "": ((decimal)item.SupplementedBudget).ToString());
                                    if (sheetData.GetRow(rowNun).GetCell(7) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(7);
                                    }

                                    // TotalBudget is taken from the view row, and this code does
                                    // not add InitialBudget and SupplementedBudget itself. The
                                    // three cells show exactly the stored values.
                                    sheetData.GetRow(rowNun).GetCell(7).SetCellValue(item.TotalBudget == null ? "": ((decimal)item.TotalBudget).ToString());
                                    if (sheetData.GetRow(rowNun).GetCell(8) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(8);
                                    }

                                    // Remark goes to column 8. Supplement rows are the only data
                                    // rows that reach that column.
                                    sheetData.GetRow(rowNun).GetCell(8).SetCellValue(item.Remark);
                                }
                                else if (drpExportFileType.SelectedText == "份额变更")
                                {
                                    if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(1);
                                    }

                                    // The literal 份额变更 fills column 1 under the share header's
                                    // 文件类型 label.
                                    sheetData.GetRow(rowNun).GetCell(1).SetCellValue("份额变更");
                                    if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(2);
                                    }

                                    sheetData.GetRow(rowNun).GetCell(2).SetCellValue(item.FileName);
                                    if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(3);
                                    }

                                    sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.UploadManName);
                                    if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(4);
                                    }

                                    sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.Contractor);
                                    if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(5);
                                    }

                                    // InitialBudget in column 5 uses the same conversion as in the
                                    // supplement row: an empty cell when null, otherwise
                                    // decimal.ToString text.
                                    sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.InitialBudget == null ? "" : ((decimal)item.InitialBudget).ToString());
                                    if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(6);
                                    }

                                    // The allocation value goes in unchanged under the "(%)"
                                    // header. No scaling is applied here.
                                    sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.CurrentAllocation == null ? "": ((decimal)item.CurrentAllocation).ToString());
                                    if (sheetData.GetRow(rowNun).GetCell(7) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(7);
                                    }

                                    // Remark ends the share row at column 7, one column earlier
                                    // than in the supplement row, because the share layout has one
                                    // value column where the supplement layout has two.
                                    sheetData.GetRow(rowNun).GetCell(7).SetCellValue(item.Remark);
                                }
                                else if (drpExportFileType.SelectedText == "短期续延")
                                {
                                    if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(1);
                                    }

                                    // The literal 短期续延 fills the 文件类型 column for every extension
                                    // row.
                                    sheetData.GetRow(rowNun).GetCell(1).SetCellValue("短期续延");
                                    if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(2);
                                    }

                                    sheetData.GetRow(rowNun).GetCell(2).SetCellValue(item.FileName);
                                    if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(3);
                                    }

                                    // UploadManName goes to column 3 in all four renewal-style
                                    // layouts, including this one.
                                    sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.UploadManName);
                                    if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(4);
                                    }

                                    sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.Contractor);
                                    if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(5);
                                    }

                                    // Dates are written as yyyy-MM-dd text, for example
                                    // "2020-03-07". A null date gives an empty cell.
                                    sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.StartDate == null ? "":String.Format("{0:yyyy-MM-dd}", item.StartDate));
                                    if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(6);
                                    }

                                    // EndDate uses the same format. The hyphens in yyyy-MM-dd are
                                    // literal characters, so the text does not follow the server
                                    // culture's date separator.
                                    sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.EndDate == null ? "": String.Format("{0:yyyy-MM-dd}", item.EndDate));
                                    if (sheetData.GetRow(rowNun).GetCell(7) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(7);
                                    }

                                    // Remark closes the extension row at column 7, matching the
                                    // extension header's 备注.
                                    sheetData.GetRow(rowNun).GetCell(7).SetCellValue(item.Remark);
                                }
                                else if (drpExportFileType.SelectedText == "承包商EHSQ审计报告")
                                {
                                    #region 承包商EHSQ审计报告
                                    // The audit row writes no type literal. Its columns 1 to 6
                                    // come straight from view fields.
                                    if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(1);
                                    }

                                    // In the audit layout, FileName goes into column 1 under the
                                    // "审计编号" header.
                                    sheetData.GetRow(rowNun).GetCell(1).SetCellValue(item.FileName);
                                    if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(2);
                                    }

                                    // Column 2 holds ContractorType here, where the renewal-style
                                    // layouts put FileName and the eight-type layout puts the type
                                    // text.
                                    sheetData.GetRow(rowNun).GetCell(2).SetCellValue(item.ContractorType);

                                    if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(3);
                                    }

                                    // Contractor fills column 3, under the audit header's 承包商名称.
                                    sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.Contractor);
                                    if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(4);
                                    }

                                    // AuditDate becomes yyyy-MM-dd text under 审计日期. A null date
                                    // leaves the cell empty.
                                    sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.AuditDate == null ? "": String.Format("{0:yyyy-MM-dd}", item.AuditDate));
                                    if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(5);
                                    }

                                    // AuditResult is written unchanged in column 5.
                                    sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.AuditResult);
                                    if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                    {
                                        sheetData.GetRow(rowNun).CreateCell(6);
                                    }

                                    // UploadManName closes the audit row at column 6. Audit rows
                                    // never write Remark.
                                    sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.UploadManName);
                                    #endregion
                                }
                                else if (drpExportFileType.SelectedText == "NCR"
                                 || drpExportFileType.SelectedText == "合同约谈"
                                 || drpExportFileType.SelectedText == "开工会"
                                 || drpExportFileType.SelectedText == "会议纪要"
                                 || drpExportFileType.SelectedText == "停工整改报告"
                                 || drpExportFileType.SelectedText == "合同终止"
                                 || drpExportFileType.SelectedText == "组织架构"
                                 || drpExportFileType.SelectedText == "框架承包商评估表")
                                {
                                    #region NCR,合同约谈,开工会,会议纪要,停工整改报告,合同终止,组织架构,框架承包商评估表
                                    // The eight sub-branches differ only in the literal type text
                                    // written to column 2. Every other column is filled from the
                                    // same fields.
                                    if (drpExportFileType.SelectedText == "NCR")
                                    {
                                        // Each of the eight sub-branches starts by creating column
                                        // 1. The checks create cells 1 to 6 in order before
                                        // writing, the same as the header code.
                                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(1);
                                        }

                                        // FileName goes to column 1 under 文件编号, the reverse of the
                                        // renewal-style rows, which put FileName in column 2.
                                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue(item.FileName);
                                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(2);
                                        }

                                        // The literal NCR matches the text this sub-branch tests,
                                        // so column 2 always equals the selected type's display
                                        // text, which is also the sheet name.
                                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("NCR");
                                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(3);
                                        }
                                        // The occurrence date uses the same yyyy-MM-dd text form,
                                        // and a null date gives an empty cell.
                                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", item.OccurDate));
                                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(4);
                                        }

                                        // RenvetraDeptName fills column 4 under the BYC负责部门
                                        // header.
                                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.RenvetraDeptName);
                                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(5);
                                        }

                                        // UploadManName goes to column 5 in all eight of these
                                        // layouts.
                                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.UploadManName);
                                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(6);
                                        }

                                        // Remark fills column 6, the last column of the eight-type
                                        // layout.
                                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.Remark);
                                    }
                                    else if (drpExportFileType.SelectedText == "合同约谈")
                                    {
                                        // The 合同约谈 sub-branch repeats the NCR sequence cell for
                                        // cell. Only the literal written to column 2 differs.
                                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(1);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue(item.FileName);
                                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(2);
                                        }

                                        // 合同约谈 goes in column 2. Columns 1 and 3 to 6 take the
                                        // same fields as in the NCR sub-branch.
                                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("合同约谈");
                                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(3);
                                        }
                                        // OccurDate follows the same rule as everywhere in this
                                        // group: yyyy-MM-dd text, or an empty cell for null.
                                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", item.OccurDate));
                                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(4);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.RenvetraDeptName);
                                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(5);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.UploadManName);
                                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(6);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.Remark);
                                    }
                                    else if (drpExportFileType.SelectedText == "开工会")
                                    {
                                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(1);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue(item.FileName);
                                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(2);
                                        }

                                        // 开工会 is written as the type text, and every other cell
                                        // matches the NCR sub-branch field for field.
                                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("开工会");
                                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(3);
                                        }
                                        // A null OccurDate leaves column 3 empty for this row. The
                                        // row itself is still written with its other fields.
                                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", item.OccurDate));
                                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(4);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.RenvetraDeptName);
                                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(5);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.UploadManName);
                                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(6);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.Remark);
                                    }
                                    else if (drpExportFileType.SelectedText == "会议纪要")
                                    {
                                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(1);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue(item.FileName);
                                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(2);
                                        }

                                        // 会议纪要 fills column 2. The other six cells follow the
                                        // shared eight-type pattern.
                                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("会议纪要");
                                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(3);
                                        }
                                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", item.OccurDate));
                                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(4);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.RenvetraDeptName);
                                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(5);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.UploadManName);
                                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(6);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.Remark);
                                    }
                                    else if (drpExportFileType.SelectedText == "停工整改报告")
                                    {
                                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(1);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue(item.FileName);
                                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(2);
                                        }

                                        // 停工整改报告 fills column 2 for this type's rows.
                                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("停工整改报告");
                                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(3);
                                        }
                                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", item.OccurDate));
                                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(4);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.RenvetraDeptName);
                                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(5);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.UploadManName);
                                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(6);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.Remark);
                                    }
                                    else if (drpExportFileType.SelectedText == "合同终止")
                                    {
                                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(1);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue(item.FileName);
                                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(2);
                                        }

                                        // 合同终止 fills column 2 for this type's rows.
                                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("合同终止");
                                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(3);
                                        }

                                        // The date goes under 发生日期 in column 3, in the same
                                        // yyyy-MM-dd text form as the other seven types.
                                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", item.OccurDate));
                                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(4);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.RenvetraDeptName);
                                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(5);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.UploadManName);
                                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(6);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.Remark);
                                    }
                                    else if (drpExportFileType.SelectedText == "组织架构")
                                    {
                                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(1);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue(item.FileName);
                                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(2);
                                        }

                                        // 组织架构 fills column 2 for this type's rows.
                                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("组织架构");
                                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(3);
                                        }
                                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", item.OccurDate));
                                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(4);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.RenvetraDeptName);
                                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(5);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.UploadManName);
                                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(6);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.Remark);
                                    }
                                    else if (drpExportFileType.SelectedText == "框架承包商评估表")
                                    {
                                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(1);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue(item.FileName);
                                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(2);
                                        }

                                        // 框架承包商评估表 is the last of the eight names. The header
                                        // condition, this group's condition and these sub-branch
                                        // tests all list the same eight texts, and they must be
                                        // changed together.
                                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("框架承包商评估表");
                                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(3);
                                        }
                                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue(item.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", item.OccurDate));
                                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(4);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue(item.RenvetraDeptName);
                                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(5);
                                        }

                                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue(item.UploadManName);
                                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(rowNun).CreateCell(6);
                                        }

                                        // Once Remark is written the row is complete. The loop
                                        // moves to the next file and increments rowNun again, so
                                        // each file takes the row below the previous one.
                                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue(item.Remark);
                                    }
                                    #endregion
                                }
                            }
                        }
                        else
                        {
                            // A selected contract with no files of this type still gets one row
                            // containing only its contract number, so every ticked contract
                            // appears on the sheet.
                            rowNun++;
                            // For example, if the previous contract's files ended on row 2, this
                            // contract's number goes on row 3, and every other column of that row
                            // stays empty.
                            if (sheetData.GetRow(rowNun) == null) //创建行
                            {
                                sheetData.CreateRow(rowNun);
                            }
                            if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                            {
                                sheetData.GetRow(rowNun).CreateCell(0);
                            }

                            // The number comes from the main record's FO_NO, not from the view,
                            // because the view is not read on this path.
                            sheetData.GetRow(rowNun).GetCell(0).SetCellValue(tbo.FO_NO);
                        }
                    }
                }
                else
                {
                    // ShowInTop shows a warning to the user. The return leaves the dated folder
                    // already created but writes no file and sends no download.
                    Alert.ShowInTop("请勾选要导出的合同！", MessageBoxIcon.Warning);
                    // Returning here skips both the save and the Response calls at the end of the
                    // method, so the user sees only the warning and receives no file.
                    return;
                }
                #endregion
            }
            else //查询所选的文件类型不存在(导出全部合同的文件类型)
            {
                // This placeholder sheet is never added to the workbook. Each pass of the loop
                // replaces it with a sheet created from the book.
                NPOI.XSSF.UserModel.XSSFSheet sheetData = new NPOI.XSSF.UserModel.XSSFSheet();
                //遍历文件下拉框的所有合同类型
                ListItem[] fileType = BLL.DropListService.getConFileTypeDropList();
                // The header row index rowNun is still 0 here and is never incremented in this
                // branch, so every sheet's header sits on row 0.
                for (int i = 0; i < fileType.Length; i++)
                {
                    // Sheets are added in array order, so the workbook's tabs follow the order of
                    // the drop list. CreateSheet rejects a name already in the workbook, so every
                    // entry's Text must be distinct.
                    ListItem item = fileType[i];
                    //创建文件头部
                    sheetData = (NPOI.XSSF.UserModel.XSSFSheet)book.CreateSheet(item.Text);
                    #region excel数据填充之头部填充
                    // Column widths are in units of 1/256 of a character, the same as in the
                    // single-type branch.
                    sheetData.SetColumnWidth(0, 12 * 256); //设置列宽
                    // These widths repeat the single-type branch. Column widths belong to a sheet,
                    // not to the workbook, so each new sheet needs its own calls.
                    sheetData.SetColumnWidth(1, 15 * 256);
                    sheetData.SetColumnWidth(2, 28 * 256);
                    sheetData.SetColumnWidth(3, 20 * 256);
                    sheetData.SetColumnWidth(4, 50 * 256);
                    sheetData.SetColumnWidth(5, 20 * 256);
                    sheetData.SetColumnWidth(6, 20 * 256);
                    //在第一行创建列表头  所有关于Sheet中行列的创建参考POI官方文档
                    if (item.Text == "合同续签")
                    {
                        // Each sheet is new, so row 0 does not exist yet and is created here for
                        // every type in turn.
                        if (sheetData.GetRow(rowNun) == null)//创建行
                        {
                            sheetData.CreateRow(rowNun);
                        }
                        if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(0);
                        }

                        // This renewal header repeats the single-type copy label for label. Any
                        // change to one copy has to be made to the other so both exports stay
                        // alike.
                        sheetData.GetRow(rowNun).GetCell(0).SetCellValue("FO合同号");
                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(1);
                        }

                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue("文件类型");
                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(2);
                        }

                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("文件编号");
                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(3);
                        }

                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue("上传人");
                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(4);
                        }

                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue("承包商名称");
                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(5);
                        }

                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue("上一轮合同号");
                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(6);
                        }

                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue("备注");
                    }
                    else if (item.Text == "费用增补")
                    {
                        if (sheetData.GetRow(rowNun) == null)//创建行
                        {
                            sheetData.CreateRow(rowNun);
                        }
                        if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(0);
                        }

                        // The supplement header again runs to column 8. Only this type's sheet
                        // reaches that column.
                        sheetData.GetRow(rowNun).GetCell(0).SetCellValue("合同号");
                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(1);
                        }

                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue("文件类型");
                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(2);
                        }

                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("文件编号");
                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(3);
                        }

                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue("上传人");
                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(4);
                        }

                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue("承包商名称");
                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(5);
                        }

                        // Initial budget labels column 5 on both the supplement and share sheets
                        // of this workbook.
                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue("Initial budget");
                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(6);
                        }

                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue("Supplemented Budget");
                        if (sheetData.GetRow(rowNun).GetCell(7) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(7);
                        }

                        sheetData.GetRow(rowNun).GetCell(7).SetCellValue("Total Budget");
                        if (sheetData.GetRow(rowNun).GetCell(8) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(8);
                        }

                        // 备注 at column 8 closes the supplement sheet's header, matching Remark in
                        // its data rows.
                        sheetData.GetRow(rowNun).GetCell(8).SetCellValue("备注");
                    }
                    else if (item.Text == "份额变更")
                    {
                        if (sheetData.GetRow(rowNun) == null)//创建行
                        {
                            sheetData.CreateRow(rowNun);
                        }
                        if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(0);
                        }

                        sheetData.GetRow(rowNun).GetCell(0).SetCellValue("合同号");
                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(1);
                        }

                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue("文件类型");
                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(2);
                        }

                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("文件编号");
                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(3);
                        }

                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue("上传人");
                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(4);
                        }

                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue("承包商名称");
                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(5);
                        }

                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue("Initial budget");
                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(6);
                        }

                        // Current allocation(%) labels column 6 on the share sheet and pairs with
                        // CurrentAllocation in its rows.
                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue("Current allocation(%)");
                        if (sheetData.GetRow(rowNun).GetCell(7) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(7);
                        }

                        sheetData.GetRow(rowNun).GetCell(7).SetCellValue("备注");
                    }
                    else if (item.Text == "短期续延")
                    {
                        if (sheetData.GetRow(rowNun) == null)//创建行
                        {
                            sheetData.CreateRow(rowNun);
                        }
                        if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(0);
                        }

                        sheetData.GetRow(rowNun).GetCell(0).SetCellValue("合同号");
                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(1);
                        }

                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue("文件类型");
                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(2);
                        }

                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("文件编号");
                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(3);
                        }

                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue("上传人");
                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(4);
                        }

                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue("承包商名称");
                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(5);
                        }

                        // 开始时间 and 结束时间 occupy columns 5 and 6 on the extension sheet, with 备注
                        // after them in column 7.
                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue("开始时间");
                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(6);
                        }

                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue("结束时间");
                        if (sheetData.GetRow(rowNun).GetCell(7) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(7);
                        }

                        sheetData.GetRow(rowNun).GetCell(7).SetCellValue("备注");
                    }
                    else if (item.Text == "承包商EHSQ审计报告")
                    {
                        #region 承包商EHSQ审计报告
                        if (sheetData.GetRow(rowNun) == null)//创建行
                        {
                            sheetData.CreateRow(rowNun);
                        }
                        if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(0);
                        }

                        // The audit sheet's header has no type-text column and no remark column,
                        // as in the single-type branch.
                        sheetData.GetRow(rowNun).GetCell(0).SetCellValue("合同号");
                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(1);
                        }

                        // 审计编号 labels column 1. The audit rows below fill it from FileName.
                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue("审计编号");
                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(2);
                        }

                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("承包商类型");
                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(3);
                        }

                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue("承包商名称");
                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(4);
                        }

                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue("审计日期");
                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(5);
                        }

                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue("审计结果");
                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(6);

                        }

                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue("上传人");
                        #endregion
                    }
                    else if (item.Text == "NCR"
                         || item.Text == "合同约谈"
                         || item.Text == "开工会"
                         || item.Text == "会议纪要"
                         || item.Text == "停工整改报告"
                         || item.Text == "合同终止"
                         || item.Text == "组织架构"
                         || item.Text == "框架承包商评估表")
                    {
                        #region NCR,合同约谈,开工会,会议纪要,停工整改报告,合同终止,组织架构,框架承包商评估表
                        // Each of the eight sheets in this group gets its own copy of the same
                        // seven labels. The drop list entries pick which sheets exist.
                        if (sheetData.GetRow(rowNun) == null)//创建行
                        {
                            sheetData.CreateRow(rowNun);
                        }

                        if (sheetData.GetRow(rowNun).GetCell(0) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(0);
                        }

                        sheetData.GetRow(rowNun).GetCell(0).SetCellValue("合同号");
                        if (sheetData.GetRow(rowNun).GetCell(1) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(1);
                        }

                        sheetData.GetRow(rowNun).GetCell(1).SetCellValue("文件编号");
                        if (sheetData.GetRow(rowNun).GetCell(2) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(2);
                        }

                        // 文件类型 in column 2 receives the type literal in the data rows, while 文件编号
                        // in column 1 receives FileName.
                        sheetData.GetRow(rowNun).GetCell(2).SetCellValue("文件类型");
                        if (sheetData.GetRow(rowNun).GetCell(3) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(3);
                        }
                        sheetData.GetRow(rowNun).GetCell(3).SetCellValue("发生日期");
                        if (sheetData.GetRow(rowNun).GetCell(4) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(4);
                        }

                        sheetData.GetRow(rowNun).GetCell(4).SetCellValue("BYC负责部门");
                        if (sheetData.GetRow(rowNun).GetCell(5) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(5);
                        }

                        sheetData.GetRow(rowNun).GetCell(5).SetCellValue("上传人");
                        if (sheetData.GetRow(rowNun).GetCell(6) == null)//创建列
                        {
                            sheetData.GetRow(rowNun).CreateCell(6);
                        }

                        // 备注 closes the eight-type header. A type whose Text matches none of these
                        // branches gets a sheet with no header row.
                        sheetData.GetRow(rowNun).GetCell(6).SetCellValue("备注");
                        #endregion
                    }
                    #endregion
                    #region excel数据填充
                    // The selection check runs inside the loop, so with nothing ticked it returns
                    // on the first type, before any file is written.
                    if (Grid1.SelectedRowIndexArray.Count() > 0)
                    {
                        // Each sheet keeps its own row counter starting at 0, so the data on every
                        // sheet begins at row 1 under its own header.
                        int row = 0;
                        // The ticked contracts are walked again for every type, so the main-record
                        // lookup and the file count run once per contract per type. With 3 ticked
                        // contracts and 4 types, each call runs 12 times.
                        foreach (object selectedDataID in this.Grid1.SelectedRowIDArray)  //数据获取（读取标主表ID）
                        {
                            // tbo supplies ID for the view filter and FO_NO for the contract-only
                            // row written when the count is zero.
                            Model.FC_SESRelatedData tbo = BLL.SESRelatedDataService.GetSESRelatedDataById(selectedDataID.ToString());  //通过数据ID获取合同号FO_NO
                            // The filter uses the drop-list entry's Value as the file type id. Its
                            // Text is used only for the sheet name and the layout choice.
                            if (BLL.ContractManagementService.GetContractManagementByDataIdFileType(selectedDataID.ToString(), item.Value).Count > 0)
                            {
                                //通过主表ID获取二次关联表
                                var varContractManagement = (from x in Funs.DB.View_FC_ContractManagementLists 
                                                             where x.FC_ID == tbo.ID && x.FileTypeId == item.Value select x).ToList();
                                
                                // One contract's files of this type are written on consecutive
                                // rows. For example, on the NCR sheet two files for the first
                                // contract go on rows 1 and 2, and the next contract starts at row
                                // 3.
                                foreach (var itemtbo in varContractManagement)  //二次关联表中获取数据
                                {
                                    #region
                                    // Incremented before writing, so the first file for this type
                                    // goes on row 1.
                                    row++;
                                    // row only grows within a sheet, so GetRow returns null and a
                                    // new row is created for each file.
                                    if (sheetData.GetRow(row) == null) //创建行
                                    {
                                        sheetData.CreateRow(row);
                                    }
                                    if (sheetData.GetRow(row).GetCell(0) == null)//创建列
                                    {
                                        sheetData.GetRow(row).CreateCell(0);
                                    }

                                    // itemtbo.FO_NO fills column 0 on every sheet before the
                                    // layout chain runs.
                                    sheetData.GetRow(row).GetCell(0).SetCellValue(itemtbo.FO_NO);
                                    // The layout for each data row is chosen from item.Text, the
                                    // same text that chose this sheet's header. Header and data
                                    // stay aligned only while both chains list the same names.
                                    if (item.Text == "合同续签")
                                    {
                                        if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(1);
                                        }

                                        // The literal 合同续签 fills the 文件类型 column of the renewal
                                        // sheet.
                                        sheetData.GetRow(row).GetCell(1).SetCellValue("合同续签");
                                        if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(2);
                                        }

                                        sheetData.GetRow(row).GetCell(2).SetCellValue(itemtbo.FileName);
                                        if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(3);
                                        }

                                        sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.UploadManName);
                                        if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(4);
                                        }

                                        sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.Contractor);
                                        if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(5);
                                        }

                                        // PreviousFO appears only on the renewal sheet, in column
                                        // 5.
                                        sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.PreviousFO);
                                        if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(6);
                                        }

                                        // Remark ends the renewal row at column 6.
                                        sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.Remark);
                                    }
                                    else if (item.Text == "费用增补")
                                    {
                                        if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(1);
                                        }

                                        // The literal 费用增补 fills column 1 on the supplement sheet.
                                        sheetData.GetRow(row).GetCell(1).SetCellValue("费用增补");
                                        if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(2);
                                        }

                                        sheetData.GetRow(row).GetCell(2).SetCellValue(itemtbo.FileName);
                                        if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(3);
                                        }

                                        sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.UploadManName);
                                        if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(4);
                                        }

                                        sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.Contractor);
                                        if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(5);
                                        }

                                        // Amounts are text cells here too, as in the single-type
                                        // branch. Excel's SUM skips text cells, so these amounts
                                        // are not added up until they are converted to numbers.
                                        sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.InitialBudget == null ? "":((decimal)itemtbo.InitialBudget).ToString());
                                        if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(6);
                                        }

                                        sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.SupplementedBudget == null ? "": ((decimal)itemtbo.SupplementedBudget).ToString());
                                        if (sheetData.GetRow(row).GetCell(7) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(7);
                                        }

                                        // TotalBudget is taken from the view row, and the other
                                        // two amounts are not added here.
                                        sheetData.GetRow(row).GetCell(7).SetCellValue(itemtbo.TotalBudget == null ? "":((decimal)itemtbo.TotalBudget).ToString());
                                        if (sheetData.GetRow(row).GetCell(8) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(8);
                                        }

                                        // Remark goes to column 8, the last column of the
                                        // supplement sheet.
                                        sheetData.GetRow(row).GetCell(8).SetCellValue(itemtbo.Remark);
                                    }
                                    else if (item.Text == "份额变更")
                                    {
                                        if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(1);
                                        }

                                        // The literal 份额变更 fills column 1 on the share sheet.
                                        sheetData.GetRow(row).GetCell(1).SetCellValue("份额变更");
                                        if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(2);
                                        }

                                        sheetData.GetRow(row).GetCell(2).SetCellValue(itemtbo.FileName);
                                        if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(3);
                                        }

                                        sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.UploadManName);
                                        if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(4);
                                        }

                                        sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.Contractor);
                                        if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(5);
                                        }

                                        sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.InitialBudget == null ? "":((decimal)itemtbo.InitialBudget).ToString());
                                        if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(6);
                                        }

                                        // CurrentAllocation is written without scaling. A stored
                                        // 25 reads as 25 under the (%) header, and a stored 0.25
                                        // reads as 0.25.
                                        sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.CurrentAllocation == null ? "":((decimal)itemtbo.CurrentAllocation).ToString());
                                        if (sheetData.GetRow(row).GetCell(7) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(7);
                                        }

                                        // Remark ends the share row at column 7.
                                        sheetData.GetRow(row).GetCell(7).SetCellValue(itemtbo.Remark);
                                    }
                                    else if (item.Text == "短期续延")
                                    {
                                        if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(1);
                                        }

                                        // The literal 短期续延 fills column 1 on the extension sheet.
                                        sheetData.GetRow(row).GetCell(1).SetCellValue("短期续延");
                                        if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(2);
                                        }

                                        sheetData.GetRow(row).GetCell(2).SetCellValue(itemtbo.FileName);
                                        if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(3);
                                        }

                                        sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.UploadManName);
                                        if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(4);
                                        }

                                        sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.Contractor);
                                        if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(5);
                                        }

                                        // StartDate and EndDate follow the same rule as in the
                                        // single-type branch: yyyy-MM-dd text, or an empty cell
                                        // for null.
                                        sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.StartDate == null ? "":String.Format("{0:yyyy-MM-dd}", itemtbo.StartDate));
                                        if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(6);
                                        }

                                        sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.EndDate == null ? "": String.Format("{0:yyyy-MM-dd}", itemtbo.EndDate));
                                        if (sheetData.GetRow(row).GetCell(7) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(7);
                                        }

                                        // Remark ends the extension row at column 7.
                                        sheetData.GetRow(row).GetCell(7).SetCellValue(itemtbo.Remark);
                                    }
                                    else if (item.Text == "承包商EHSQ审计报告")
                                    {
                                        #region 承包商EHSQ审计报告
                                        if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(1);
                                        }

                                        // FileName goes to column 1 on the audit sheet, under
                                        // 审计编号.
                                        sheetData.GetRow(row).GetCell(1).SetCellValue(itemtbo.FileName);
                                        if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(2);
                                        }

                                        // ContractorType fills column 2. No other sheet writes
                                        // that field.
                                        sheetData.GetRow(row).GetCell(2).SetCellValue(itemtbo.ContractorType);

                                        if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(3);
                                        }

                                        sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.Contractor);
                                        if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(4);
                                        }

                                        // AuditDate uses the same yyyy-MM-dd text form with
                                        // literal hyphens.
                                        sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.AuditDate == null ? "":String.Format("{0:yyyy-MM-dd}", itemtbo.AuditDate));
                                        if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(5);
                                        }

                                        // AuditResult is written unchanged in column 5.
                                        sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.AuditResult);
                                        if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                        {
                                            sheetData.GetRow(row).CreateCell(6);
                                        }

                                        // UploadManName closes the audit row at column 6, in place
                                        // of a remark.
                                        sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.UploadManName);
                                        #endregion
                                    }
                                    else if (item.Text == "NCR"
                                     || item.Text == "合同约谈"
                                     || item.Text == "开工会"
                                     || item.Text == "会议纪要"
                                     || item.Text == "停工整改报告"
                                     || item.Text == "合同终止"
                                     || item.Text == "组织架构"
                                     || item.Text == "框架承包商评估表")
                                    {
                                        #region NCR,合同约谈,开工会,会议纪要,停工整改报告,合同终止,组织架构,框架承包商评估表
                                        // Within the eight-type group, only the literal in column
                                        // 2 changes from type to type. This test on item.Text
                                        // picks which literal is written.
                                        if (item.Text == "NCR")
                                        {
                                            if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(1);
                                            }

                                            sheetData.GetRow(row).GetCell(1).SetCellValue(itemtbo.FileName);
                                            if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(2);
                                            }

                                            // NCR goes in column 2 and matches this sheet's name,
                                            // since both come from the same item.Text.
                                            sheetData.GetRow(row).GetCell(2).SetCellValue("NCR");
                                            if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(3);
                                            }
                                            sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", itemtbo.OccurDate));
                                            if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(4);
                                            }

                                            // RenvetraDeptName fills column 4 under the department
                                            // header.
                                            sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.RenvetraDeptName);
                                            if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(5);
                                            }

                                            sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.UploadManName);
                                            if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(6);
                                            }

                                            // Remark is the last cell of the row on every sheet in
                                            // this group.
                                            sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.Remark);
                                        }
                                        else if (item.Text == "合同约谈")
                                        {
                                            if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(1);
                                            }

                                            sheetData.GetRow(row).GetCell(1).SetCellValue(itemtbo.FileName);
                                            if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(2);
                                            }

                                            // 合同约谈 fills column 2 on its own sheet, and the other
                                            // cells repeat the NCR pattern.
                                            sheetData.GetRow(row).GetCell(2).SetCellValue("合同约谈");
                                            if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(3);
                                            }
                                            sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", itemtbo.OccurDate));
                                            if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(4);
                                            }

                                            sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.RenvetraDeptName);
                                            if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(5);
                                            }

                                            sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.UploadManName);
                                            if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(6);
                                            }

                                            sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.Remark);
                                        }
                                        else if (item.Text == "开工会")
                                        {
                                            if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(1);
                                            }

                                            sheetData.GetRow(row).GetCell(1).SetCellValue(itemtbo.FileName);
                                            if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(2);
                                            }

                                            // 开工会 fills column 2 on its own sheet.
                                            sheetData.GetRow(row).GetCell(2).SetCellValue("开工会");
                                            if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(3);
                                            }
                                            sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", itemtbo.OccurDate));
                                            if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(4);
                                            }

                                            sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.RenvetraDeptName);
                                            if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(5);
                                            }

                                            sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.UploadManName);
                                            if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(6);
                                            }

                                            sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.Remark);
                                        }
                                        else if (item.Text == "会议纪要")
                                        {
                                            if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(1);
                                            }

                                            sheetData.GetRow(row).GetCell(1).SetCellValue(itemtbo.FileName);
                                            if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(2);
                                            }

                                            // 会议纪要 fills column 2 on its own sheet.
                                            sheetData.GetRow(row).GetCell(2).SetCellValue("会议纪要");
                                            if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(3);
                                            }
                                            sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", itemtbo.OccurDate));
                                            if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(4);
                                            }

                                            sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.RenvetraDeptName);
                                            if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(5);
                                            }

                                            sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.UploadManName);
                                            if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(6);
                                            }

                                            sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.Remark);
                                        }
                                        else if (item.Text == "停工整改报告")
                                        {
                                            if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(1);
                                            }

                                            sheetData.GetRow(row).GetCell(1).SetCellValue(itemtbo.FileName);
                                            if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(2);
                                            }

                                            // 停工整改报告 fills column 2 on its own sheet.
                                            sheetData.GetRow(row).GetCell(2).SetCellValue("停工整改报告");
                                            if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(3);
                                            }
                                            sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", itemtbo.OccurDate));
                                            if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(4);
                                            }

                                            sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.RenvetraDeptName);
                                            if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(5);
                                            }

                                            sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.UploadManName);
                                            if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(6);
                                            }

                                            sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.Remark);
                                        }
                                        else if (item.Text == "合同终止")
                                        {
                                            if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(1);
                                            }

                                            sheetData.GetRow(row).GetCell(1).SetCellValue(itemtbo.FileName);
                                            if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(2);
                                            }

                                            // 合同终止 fills column 2 on its own sheet.
                                            sheetData.GetRow(row).GetCell(2).SetCellValue("合同终止");
                                            if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(3);
                                            }

                                            sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", itemtbo.OccurDate));
                                            if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(4);
                                            }

                                            sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.RenvetraDeptName);
                                            if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(5);
                                            }

                                            sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.UploadManName);
                                            if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(6);
                                            }

                                            sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.Remark);
                                        }
                                        else if (item.Text == "组织架构")
                                        {
                                            if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(1);
                                            }

                                            sheetData.GetRow(row).GetCell(1).SetCellValue(itemtbo.FileName);
                                            if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(2);
                                            }

                                            // 组织架构 fills column 2 on its own sheet.
                                            sheetData.GetRow(row).GetCell(2).SetCellValue("组织架构");
                                            if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(3);
                                            }
                                            sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", itemtbo.OccurDate));
                                            if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(4);
                                            }

                                            sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.RenvetraDeptName);
                                            if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(5);
                                            }

                                            sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.UploadManName);
                                            if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(6);
                                            }

                                            sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.Remark);
                                        }
                                        else if (item.Text == "框架承包商评估表")
                                        {
                                            if (sheetData.GetRow(row).GetCell(1) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(1);
                                            }

                                            sheetData.GetRow(row).GetCell(1).SetCellValue(itemtbo.FileName);
                                            if (sheetData.GetRow(row).GetCell(2) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(2);
                                            }

                                            // 框架承包商评估表 fills column 2 on its own sheet, the last
                                            // name in this group.
                                            sheetData.GetRow(row).GetCell(2).SetCellValue("框架承包商评估表");
                                            if (sheetData.GetRow(row).GetCell(3) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(3);
                                            }
                                            sheetData.GetRow(row).GetCell(3).SetCellValue(itemtbo.OccurDate == null ? "":String.Format("{0:yyyy-MM-dd}", itemtbo.OccurDate));
                                            if (sheetData.GetRow(row).GetCell(4) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(4);
                                            }

                                            sheetData.GetRow(row).GetCell(4).SetCellValue(itemtbo.RenvetraDeptName);
                                            if (sheetData.GetRow(row).GetCell(5) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(5);
                                            }

                                            sheetData.GetRow(row).GetCell(5).SetCellValue(itemtbo.UploadManName);
                                            if (sheetData.GetRow(row).GetCell(6) == null)//创建列
                                            {
                                                sheetData.GetRow(row).CreateCell(6);
                                            }

                                            // After this last field, control goes to the next file
                                            // for this contract, then to the next ticked contract,
                                            // and finally to the next type's sheet.
                                            sheetData.GetRow(row).GetCell(6).SetCellValue(itemtbo.Remark);
                                        }
                                        #endregion
                                    }
                                    #endregion
                                }
                            }
                            else
                            {
                                // A contract with no files of this type gets a row containing only
                                // its contract number on this type's sheet, so each sheet lists
                                // every ticked contract.
                                row++;
                                // For example, if the previous contract had files on rows 1 and 2
                                // of this sheet, this contract-only row is row 3, and its other
                                // columns stay empty.
                                if (sheetData.GetRow(row) == null) //创建行
                                {
                                    sheetData.CreateRow(row);
                                }
                                if (sheetData.GetRow(row).GetCell(0) == null)//创建列
                                {
                                    sheetData.GetRow(row).CreateCell(0);
                                }

                                // tbo.FO_NO comes from the main record because the view is not
                                // read on this path.
                                sheetData.GetRow(row).GetCell(0).SetCellValue(tbo.FO_NO);
                            }
                        }
                    }
                    else
                    {
                        // The warning text matches the single-type branch. With nothing ticked, it
                        // appears while the first sheet is being built.
                        Alert.ShowInTop("请勾选要导出的合同！", MessageBoxIcon.Warning);
                        // This return skips the save and the download, so the sheets already built
                        // exist only in memory and are dropped along with the workbook object.
                        return;
                    }
                    #endregion
                }
                // When every type is exported, the download name uses this fixed prefix instead of
                // a type name.
                exportName = "合同管理";
            }

            // The using block closes the file before it is measured and streamed below. Without
            // it, the length could be read before the write finishes.
            using (var fs = File.OpenWrite(filePath))
            {
                // NPOI serialises the whole workbook to the stream at this point. Until then, the
                // sheets exist only in memory.
                book.Write(fs);//向打开的这个Excel文件中写入表单并保存。  
            }

            // The length is read after the file is closed, so the Content-Length header matches
            // the bytes sent.
            FileInfo fi = new System.IO.FileInfo(filePath);
            // Clear discards any page output already buffered, so only the workbook bytes reach
            // the client.
            Response.Clear();
            // Charset sets the charset parameter that ASP.NET appends to the Content-Type header
            // sent with the file.
            Response.Charset = "GB2312";
            // ContentEncoding governs text written through the response's writer. The workbook
            // bytes sent by WriteFile pass through unchanged.
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The "attachment" disposition makes the browser download the file instead of
            // displaying it. Only the timestamp and extension part of the name passes through
            // UrlEncode.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + exportName + "_" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            // 添加头信息，指定文件大小，让浏览器能够显示下载进度  
            Response.AddHeader("Content-Length", fi.Length.ToString());
            // 指定返回的是一个不能被客户端读取的流，必须被下载  
            Response.ContentType = "application/ms-excel";
            // 把文件流发送到客户端  
            Response.WriteFile(fi.FullName);
            // Response.End stops the request right after the file, so no page markup is appended
            // to the workbook bytes.
            Response.End();
        }
    }
}
