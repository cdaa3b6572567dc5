/*
 * Handles the edit and export actions of the SES related-data page. The edit button, its menu item
 * and a grid double-click all take the same path, opening an edit window for the row the grid
 * reports as selected. Export does not read the grid. It loads View_FC_SESRelatedData again,
 * narrows it with filter values kept in hidden fields, and fills the FC_List sheet of a template
 * workbook one record per row. The result is saved in a fresh folder and then streamed to the
 * browser as a download.
 */
using System;
using System.IO;
using System.Linq;
namespace FineUIPro.Web.SES
{
    public partial class SESRelatedData : PageBase
    {
        /// <summary>
        /// Opens the edit page in Window1 with the grid's SelectedRowID as the id query parameter.
        /// With nothing selected it alerts in the parent frame and returns. Only the single
        /// SelectedRowID value is passed on, so one record is edited even when several rows are
        /// selected.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInParent("Please select at least one record!");
                return;
            }
            string id = Grid1.SelectedRowID;
            // RegisterStartupScript queues the client script, so the window opens in the browser
            // after this postback returns.
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("SESRelatedDataEdit.aspx?id={0}", id, "编辑 - ")));

        }

        /// <summary>
        /// 业主修改菜单按钮点击事件
        /// </summary>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            // Passing null sender and args works because btnEdit_Click reads neither; it depends
            // only on Grid1's current selection.
            this.btnEdit_Click(null, null);
        }
        /// <summary>
        /// Reuses the edit button path, so the row edited is whatever Grid1 reports as selected
        /// when the event runs.
        /// </summary>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.btnEdit_Click(null, null);
        }
        #region 删除
        /// <summary>
        /// 判断是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool judgementDelete(string id, bool isShow)
        {
            string content = string.Empty;//验证结果
            if (string.IsNullOrEmpty(content))
            {
                return true;
            }
            else
            {
                if (isShow)
                {
                    Alert.ShowInTop(content);
                }

                return false;
            }
        }
        #endregion

        #region 导出
        /// <summary>
        /// Builds an Excel export in five steps: copy the template into memory, load and filter the
        /// records, write one sheet row per record, save the file under a new folder, then send
        /// that file as the response.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Server.MapPath("~/") gives the application's physical root, and both the template
            // and the per-export folders sit under its File\Excel directory.
            string rootPath = Server.MapPath("~/");
            //模板原路径
            string oldFileUrl = rootPath + "File\\Excel\\" + "FC_List.xlsx";

            //模板新路径
            string newTemplatePath = rootPath + "File\\Excel\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + "\\";
            #region
            // The folder name comes from the current time to the second and a unique suffix, so
            // each export has its own folder and out.xlsx.
            if (!Directory.Exists(newTemplatePath))
            {
                Directory.CreateDirectory(newTemplatePath);
            }
            #endregion
            // The file name is always out.xlsx; the path stays unique because the folder around it
            // is new for each export.
            string fileUrl = newTemplatePath + "out.xlsx";

            // The template is opened read-only and loaded into memory. All edits go to the
            // workbook object and are saved to fileUrl, so FC_List.xlsx itself is never rewritten.
            NPOI.XSSF.UserModel.XSSFWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(new FileStream(oldFileUrl, FileMode.Open, FileAccess.Read), false);
            // The template must have a sheet named FC_List. If it does not, GetSheet returns null
            // and the first use of sheet below throws.
            NPOI.XSSF.UserModel.XSSFSheet sheet = (NPOI.XSSF.UserModel.XSSFSheet)workbook.GetSheet("FC_List");


            // The styles and font are created once and shared by every cell they are given to, so
            // the workbook's style count does not grow with the number of rows.
            NPOI.SS.UserModel.IDataFormat format = workbook.CreateDataFormat();

            NPOI.SS.UserModel.ICellStyle cellStyleNumber = workbook.CreateCellStyle();
            // For example, an Actual_Budget of 1234.5 is stored as the number 1234.5 and shown as
            // 1,234.50.
            cellStyleNumber.DataFormat = format.GetFormat("#,##0.00");

            NPOI.SS.UserModel.ICellStyle cellStyleTime = workbook.CreateCellStyle();
            cellStyleTime.DataFormat = format.GetFormat("yyyy/m/d");

            // Only column 0 receives this font below; the other columns keep whatever style their
            // cells already have.
            NPOI.XSSF.UserModel.XSSFFont fontSans = (NPOI.XSSF.UserModel.XSSFFont)workbook.CreateFont();
            fontSans.FontName = "sans-serif";
            fontSans.FontHeightInPoints = 10;

            //sheet
            var FCList = BLL.Funs.DB.View_FC_SESRelatedData.OrderByDescending(x => x.FC_Status).ToList();
            // FCList starts as the whole view, ordered by FC_Status descending. Each non-empty
            // hidden field narrows it further in memory, so the filters combine with AND. Where
            // keeps the order, so the export rows follow FC_Status order.
            if(!string.IsNullOrEmpty(this.hdConstRecords.Text.Trim()))
            {
                // ConstRecords and DisciplineId must match the trimmed text exactly. The other
                // fields use Contains, a case-sensitive substring match.
                FCList = FCList.Where(x => x.ConstRecords == this.hdConstRecords.Text.Trim()).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdFoNo.Text.Trim()))
            {
                // For example, hdFoNo "12" matches an FO_NO of "A1234".
                FCList = FCList.Where(x => x.FO_NO.Contains(this.hdFoNo.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdDiscipline.Text.Trim()))
            {
                FCList = FCList.Where(x => x.DisciplineId == this.hdDiscipline.Text.Trim()).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdContractor.Text.Trim()))
            {
                FCList = FCList.Where(x => x.ContractorId.Contains(this.hdContractor.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdContractAdmin.Text.Trim()))
            {
                FCList = FCList.Where(x => x.Contract_AdminId.Contains(this.hdContractAdmin.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdBuyer.Text.Trim()))
            {
                FCList = FCList.Where(x => x.Buyer.Contains(this.hdBuyer.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdMainCoord.Text.Trim()))
            {
                FCList = FCList.Where(x => x.Main_CoordinatorId.Contains(this.hdMainCoord.Text.Trim())).ToList();
            }
            if (!string.IsNullOrEmpty(this.hdMCDepartment.Text.Trim()))
            {
                FCList = FCList.Where(x => x.MCDept.Contains(this.hdMCDepartment.Text.Trim())).ToList();
            }
            // Only the values Valid, Expired Soon and Expired filter by date; any other text
            // leaves the list unchanged.
            if (!string.IsNullOrEmpty(this.hdFCStatus.Text.Trim()))
            {
                if (this.hdFCStatus.Text.Trim() == "Valid")
                {
                    // A null Expire_Date makes the lifted comparison false. Records with no expiry
                    // date are therefore dropped by the Valid and Expired filters, and Expired
                    // Soon excludes them explicitly.
                    FCList = FCList.Where(x => x.Expire_Date > DateTime.Now).ToList();
                }
                else if (this.hdFCStatus.Text.Trim() == "Expired Soon")
                {
                    // Keeps records that expire within the next six months. If a record expires in
                    // 4 months, subtracting 6 months gives a date 2 months ago, which is before
                    // now, so it is kept. If it expires in 8 months, subtracting 6 gives a date 2
                    // months ahead, so it is dropped.
                    FCList = FCList.Where(x => x.Expire_Date.HasValue && x.Expire_Date.Value.AddMonths(-6) <= DateTime.Now && x.Expire_Date > DateTime.Now).ToList();
                }
                else if (this.hdFCStatus.Text.Trim() == "Expired")
                {
                    // Expired uses a strict less-than, so a record whose Expire_Date equals
                    // DateTime.Now at that moment falls under none of the three filters.
                    FCList = FCList.Where(x => x.Expire_Date < DateTime.Now).ToList();
                }
            }
            // With no matching records, the sheet keeps only what the template holds, and that
            // file is still saved and downloaded.
            if (FCList.Count > 0)
            {
                // Row 0 holds the template's header row. Records fill rows 1, 2, 3 and on, one per
                // record.
                int r = 1;//第一列数据起始位置
                foreach (var TS in FCList)
                {
                    // GetRow returns null for a row the template never defined, so the row is
                    // created. A row that already exists in the template is reused in place.
                    if (sheet.GetRow(r) == null)
                    {
                        sheet.CreateRow(r);
                    }

                    // Each column below follows the same pattern. An existing template cell is
                    // kept with its formatting and only its value is overwritten; a missing cell
                    // is created first.
                    if (sheet.GetRow(r).GetCell(0) == null)
                    {
                        sheet.GetRow(r).CreateCell(0);
                    }
                    sheet.GetRow(r).GetCell(0).SetCellValue(TS.FO_NO.ToString());
                    sheet.GetRow(r).GetCell(0).CellStyle.SetFont(fontSans);

                    if (sheet.GetRow(r).GetCell(1) == null)
                    {
                        sheet.GetRow(r).CreateCell(1);
                    }
                    sheet.GetRow(r).GetCell(1).SetCellValue(TS.Discipline);                    //描述

                    if (sheet.GetRow(r).GetCell(2) == null)
                    {
                        sheet.GetRow(r).CreateCell(2);
                    }
                    sheet.GetRow(r).GetCell(2).SetCellValue(TS.FOType);                        //采购类型

                    if (sheet.GetRow(r).GetCell(3) == null)
                    {
                        sheet.GetRow(r).CreateCell(3);
                    }
                    sheet.GetRow(r).GetCell(3).SetCellValue(TS.Pricing_Scheme);

                    if (sheet.GetRow(r).GetCell(4) == null)
                    {
                        sheet.GetRow(r).CreateCell(4);
                    }
                    sheet.GetRow(r).GetCell(4).SetCellValue(TS.Contractor);                    //供应商

                    if (sheet.GetRow(r).GetCell(5) == null)
                    {
                        sheet.GetRow(r).CreateCell(5);
                    }
                    sheet.GetRow(r).GetCell(5).SetCellValue(TS.Vendor_NO);                    //供应商

                    if (sheet.GetRow(r).GetCell(6) == null)
                    {
                        sheet.GetRow(r).CreateCell(6);
                    }
                    sheet.GetRow(r).GetCell(6).SetCellValue(TS.Item);

                    if (sheet.GetRow(r).GetCell(7) == null)
                    {
                        sheet.GetRow(r).CreateCell(7);
                    }
                    sheet.GetRow(r).GetCell(7).SetCellValue(TS.DisciplineCategory);

                    if (sheet.GetRow(r).GetCell(8) == null)
                    {
                        sheet.GetRow(r).CreateCell(8);
                    }
                    sheet.GetRow(r).GetCell(8).SetCellValue(TS.Currency);

                    if (sheet.GetRow(r).GetCell(9) == null)
                    {
                        sheet.GetRow(r).CreateCell(9);
                    }
                    sheet.GetRow(r).GetCell(9).SetCellValue(TS.Material_Group);

                    if (sheet.GetRow(r).GetCell(10) == null)
                    {
                        sheet.GetRow(r).CreateCell(10);
                    }
                    sheet.GetRow(r).GetCell(10).SetCellValue(TS.Purchase_Group);

                    if (sheet.GetRow(r).GetCell(11) == null)
                    {
                        sheet.GetRow(r).CreateCell(11);
                    }
                    sheet.GetRow(r).GetCell(11).SetCellValue(TS.Cost_Element);

                    if (sheet.GetRow(r).GetCell(12) == null)
                    {
                        sheet.GetRow(r).CreateCell(12);
                    }
                    sheet.GetRow(r).GetCell(12).SetCellValue(TS.Type);

                    if (sheet.GetRow(r).GetCell(13) == null)
                    {
                        sheet.GetRow(r).CreateCell(13);
                    }
                    sheet.GetRow(r).GetCell(13).SetCellValue(TS.Contract_Admin);

                    if (sheet.GetRow(r).GetCell(14) == null)
                    {
                        sheet.GetRow(r).CreateCell(14);
                    }
                    sheet.GetRow(r).GetCell(14).SetCellValue(TS.Cost_Checker);

                    if (sheet.GetRow(r).GetCell(15) == null)
                    {
                        sheet.GetRow(r).CreateCell(15);
                    }
                    sheet.GetRow(r).GetCell(15).SetCellValue(TS.Buyer);

                    if (sheet.GetRow(r).GetCell(16) == null)
                    {
                        sheet.GetRow(r).CreateCell(16);
                    }
                    sheet.GetRow(r).GetCell(16).SetCellValue(TS.Main_Coordinator);

                    if (sheet.GetRow(r).GetCell(17) == null)
                    {
                        sheet.GetRow(r).CreateCell(17);
                    }
                    sheet.GetRow(r).GetCell(17).SetCellValue(TS.MCDept);

                    if (sheet.GetRow(r).GetCell(18) == null)
                    {
                        sheet.GetRow(r).CreateCell(18);
                    }
                    sheet.GetRow(r).GetCell(18).SetCellValue(TS.User_Representative);

                    if (sheet.GetRow(r).GetCell(19) == null)
                    {
                        sheet.GetRow(r).CreateCell(19);
                    }
                    // When Validate_Date is null, nothing is written here. A new cell stays blank,
                    // and an existing template cell keeps its content. Dates are stored as Excel
                    // date values and shown with the yyyy/m/d style.
                    if (TS.Validate_Date.HasValue)
                    {
                        sheet.GetRow(r).GetCell(19).SetCellValue(TS.Validate_Date.Value);
                        sheet.GetRow(r).GetCell(19).CellStyle = cellStyleTime;
                    }

                    if (sheet.GetRow(r).GetCell(20) == null)
                    {
                        sheet.GetRow(r).CreateCell(20);
                    }
                    // Expire_Date follows the same rule: a null leaves the cell untouched, and a
                    // value is written as a date with the date style.
                    if (TS.Expire_Date.HasValue)
                    {
                        sheet.GetRow(r).GetCell(20).SetCellValue(TS.Expire_Date.Value);
                        sheet.GetRow(r).GetCell(20).CellStyle = cellStyleTime;
                    }

                    if (sheet.GetRow(r).GetCell(21) == null)
                    {
                        sheet.GetRow(r).CreateCell(21);
                    }
                    sheet.GetRow(r).GetCell(21).SetCellValue(TS.FC_Status);

                    if (sheet.GetRow(r).GetCell(22) == null)
                    {
                        sheet.GetRow(r).CreateCell(22);
                    }
                    sheet.GetRow(r).GetCell(22).SetCellValue(TS.Contract_Person);

                    if (sheet.GetRow(r).GetCell(23) == null)
                    {
                        sheet.GetRow(r).CreateCell(23);
                    }
                    sheet.GetRow(r).GetCell(23).SetCellValue(TS.Contract_Tel);

                    if (sheet.GetRow(r).GetCell(24) == null)
                    {
                        sheet.GetRow(r).CreateCell(24);
                    }
                    // A null Allocation becomes an empty string, so the cell always holds text.
                    sheet.GetRow(r).GetCell(24).SetCellValue(TS.Allocation != null? TS.Allocation : "");

                    if (sheet.GetRow(r).GetCell(25) == null)
                    {
                        sheet.GetRow(r).CreateCell(25);
                    }
                    // The ratio is written as formatted text, not as a number. For example, 0.125
                    // becomes "12.50%". A null gives an empty string.
                    sheet.GetRow(r).GetCell(25).SetCellValue(TS.VolumeAllocation.HasValue ? ((double)TS.VolumeAllocation.Value*100).ToString("0.00")+"%" : "");

                    if (sheet.GetRow(r).GetCell(26) == null)
                    {
                        sheet.GetRow(r).CreateCell(26);
                    }
                    // A null budget is written as 0, so a missing budget and a zero budget look
                    // the same. The value is numeric and uses the #,##0.00 style.
                    sheet.GetRow(r).GetCell(26).SetCellValue(TS.Actual_Budget.HasValue ? (double)TS.Actual_Budget.Value : 0);
                    sheet.GetRow(r).GetCell(26).CellStyle = cellStyleNumber;

                    if (sheet.GetRow(r).GetCell(27) == null)
                    {
                        sheet.GetRow(r).CreateCell(27);
                    }
                    sheet.GetRow(r).GetCell(27).SetCellValue(TS.Connectedtransaction);
                    if (sheet.GetRow(r).GetCell(28) == null)
                    {
                        sheet.GetRow(r).CreateCell(28);
                    }
                    // ExceedLimit goes in as text through ToString, or as an empty string when it
                    // is null.
                    sheet.GetRow(r).GetCell(28).SetCellValue(TS.ExceedLimit.HasValue ? TS.ExceedLimit.ToString() : "");

                    if (sheet.GetRow(r).GetCell(29) == null)
                    {
                        sheet.GetRow(r).CreateCell(29);
                    }
                    sheet.GetRow(r).GetCell(29).SetCellValue(TS.RemainingDuration);

                    if (sheet.GetRow(r).GetCell(30) == null)
                    {
                        sheet.GetRow(r).CreateCell(30);
                    }
                    sheet.GetRow(r).GetCell(30).SetCellValue(TS.Email);

                    if (sheet.GetRow(r).GetCell(31) == null)
                    {
                        sheet.GetRow(r).CreateCell(31);
                    }
                    sheet.GetRow(r).GetCell(31).SetCellValue(TS.MainHead);

                    if (sheet.GetRow(r).GetCell(32) == null)
                    {
                        sheet.GetRow(r).CreateCell(32);
                    }
                    sheet.GetRow(r).GetCell(32).SetCellValue(TS.MainHeadContact);

                    if (sheet.GetRow(r).GetCell(33) == null)
                    {
                        sheet.GetRow(r).CreateCell(33);
                    }
                    sheet.GetRow(r).GetCell(33).SetCellValue(TS.SafetyOfficer);

                    if (sheet.GetRow(r).GetCell(34) == null)
                    {
                        sheet.GetRow(r).CreateCell(34);
                    }
                    sheet.GetRow(r).GetCell(34).SetCellValue(TS.SafetyOfficerContact);

                    if (sheet.GetRow(r).GetCell(35) == null)
                    {
                        sheet.GetRow(r).CreateCell(35);
                    }
                    sheet.GetRow(r).GetCell(35).SetCellValue(TS.ProjectManager);

                    if (sheet.GetRow(r).GetCell(36) == null)
                    {
                        sheet.GetRow(r).CreateCell(36);
                    }
                    sheet.GetRow(r).GetCell(36).SetCellValue(TS.ProjectManagerContact);

                    if (sheet.GetRow(r).GetCell(37) == null)
                    {
                        sheet.GetRow(r).CreateCell(37);
                    }
                    sheet.GetRow(r).GetCell(37).SetCellValue(TS.ConstRecords);
                    if (sheet.GetRow(r).GetCell(38) == null)
                    {
                        sheet.GetRow(r).CreateCell(38);
                    }
                    sheet.GetRow(r).GetCell(38).SetCellValue(TS.Remark);
                    // r moves on once per record, so row r + 1 is always the next free data row.
                    r++;
                }
            }

            // This makes Excel recalculate the sheet's formulas when the file opens, so any
            // formulas in the template reflect the newly written rows.
            sheet.ForceFormulaRecalculation = true;
            // OpenWrite does not truncate an existing file; the folder is new, so out.xlsx is too.
            using (FileStream fss = File.OpenWrite(fileUrl))
            {
                workbook.Write(fss);//向打开的这个Excel文件中写入表单并保存。
            }

            // The file is measured only after the using block has closed its stream, so the length
            // sent in the Content-Length header is that of the complete saved file.
            System.IO.FileInfo file = new System.IO.FileInfo(fileUrl);
            // Clear discards any page output already buffered, so the response body is only the
            // workbook. The download name is FC_List followed by a timestamp. End stops the page
            // after WriteFile, so no page markup is appended to the file.
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            // 添加头信息，为"文件下载/另存为"对话框指定默认文件名
            Response.AddHeader("Content-Disposition", "attachment; filename=FC_List" + Server.UrlEncode(DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            // 添加头信息，指定文件大小，让浏览器能够显示下载进度
            Response.AddHeader("Content-Length", file.Length.ToString());
            // 指定返回的是一个不能被客户端读取的流，必须被下载
            Response.ContentType = "application/ms-excel";
            // 把文件流发送到客户端
            Response.WriteFile(file.FullName);
            // 停止页面的执行
            Response.End();
        }
        #endregion
    }
}
