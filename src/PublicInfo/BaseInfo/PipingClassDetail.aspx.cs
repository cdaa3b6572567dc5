/*
 * Shows and maintains the condition rows of one piping class, whose ID arrives in the
 * PipingClassId request parameter and drives the label, the grid query, new-row links and the
 * import. BindGrid reads the rows from a view and is rerun by the paging, sort and window-close
 * handlers. Rows can be edited in pop-ups, deleted, or replaced in bulk from an uploaded Excel
 * sheet: the import validates every row first and only when no row has errors deletes all existing
 * rows of the class and inserts the parsed ones. A template workbook can be downloaded from the
 * same folder the uploads are saved in.
 */
using BLL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using Model;
using System.Collections.Generic;

namespace FineUIPro.Web.PublicInfo.BaseInfo
{
    public partial class PipingClassDetail : PageBase
    {
        #region 加载页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {                
                this.ddlPageSize.SelectedValue = this.Grid1.PageSize.ToString();
                // The class ID comes from the query string on every request; the page has no
                // stored copy of it.
                string pipingClassId = Request.Params["PipingClassId"];
                if (!string.IsNullOrEmpty(pipingClassId))
                {
                    var getPipingClass = BLL.Base_PipingClassService.GetPipingClassByPipingClassId(pipingClassId);
                    if (getPipingClass != null)
                    {
                        // The label text is later compared with each imported row's class code, so
                        // if the ID is missing or unknown the label stays empty and every
                        // non-empty code in the sheet is rejected.
                        this.lbPipingClassCode.Text = getPipingClass.PipingClassCode;
                    }
                }
                this.BindGrid();     
            }
        }

        #region 绑定表格
        /// <summary>
        /// 绑定表格
        /// </summary>
        private void BindGrid()
        {
            // Size and Thickness are built as "min-max" text for display, e.g. SizeMin 50 and
            // SizeMax 100 give "50-100" in the decimal's own scale; under SQL Server's default
            // setting a NULL bound makes the whole text NULL.
            string strSql = @"SELECT PipingClassDetailId
                                    ,PipingClassId
                                    ,WeldTypeId
                                    ,DetectionTypeId
                                    ,DetectionRateId
                                    ,AcceptLevel
                                    ,SizeMin
                                    ,SizeMax
                                    ,ThicknessMin
                                    ,ThicknessMax
                                    ,PipingClassCode
                                    ,PipingClassName
                                    ,WeldTypeCode
                                    ,DetectionTypeCode
                                    ,DetectionRateCode
                                    ,(convert(varchar, SizeMin) + '-' + (convert(varchar, SizeMax))) as Size
									,(convert(varchar, ThicknessMin) + '-' + (convert(varchar, ThicknessMax))) as Thickness FROM dbo.View_Base_PipingClassDetail WHERE PipingClassId=@PipingClassId";
            List<SqlParameter> listStr = new List<SqlParameter>();           
            // Only rows of the class named in the request are returned; no other filter exists on
            // this page.
            listStr.Add(new SqlParameter("@PipingClassId", Request.Params["PipingClassId"]));
            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // Total count is set before GetPagedDataTable cuts out the current page so the pager
            // knows the page count.
            Grid1.RecordCount = tb.Rows.Count;
            var table = this.GetPagedDataTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        /// <summary>
        /// 分页下拉选项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_PageIndexChange(object sender, GridPageEventArgs e)
        {            
            this.BindGrid();
        }

        /// <summary>
        /// 每页记录数下拉改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddlPageSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Page size must change before rebinding so the new size takes effect at once.
            this.Grid1.PageSize = Convert.ToInt32(ddlPageSize.SelectedValue);
            this.BindGrid();
        }

        /// <summary>
        /// 排序 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            this.BindGrid();
        }

        /// <summary>
        /// 关闭弹出窗口后刷新Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, EventArgs e)
        {
            // Rebinding after the pop-up closes shows rows added or edited there.
            this.BindGrid();            
        }
        #endregion

        #region 增加、编辑
        #region 增加
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnNew_Click(object sender, EventArgs e)
        {
            if (this.GetButtonPower("增加"))
            {
                // The class ID is passed on so the new row is created under the class being
                // viewed.
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipingClassDetailEdit.aspx?PipingClassId={0}", Request.Params["PipingClassId"], "新增 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuEdit_Click(object sender, EventArgs e)
        {
            this.EditData();
        }

        /// <summary>
        /// 编辑数据方法
        /// </summary>
        private void EditData()
        {
            // Selection is checked before rights, so the selection prompt wins over the rights
            // prompt.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop(Resources.Lan.SelectLeastOneRecord, MessageBoxIcon.Warning);
                return;
            }
            // Edit rights open the edit page, otherwise view rights open the read-only page,
            // otherwise access is refused.
            if (this.GetButtonPower("修改"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipingClassDetailEdit.aspx?PipingClassDetailId={0}", Grid1.SelectedRowID, "编辑 - ")));
            }
            else if (this.GetButtonPower("查看"))
            {
                PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipingClassDetailView.aspx?PipingClassDetailId={0}", Grid1.SelectedRowID, "查看 - ")));
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }
        #endregion
        #endregion

        #region 删除

        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnMenuDelete_Click(object sender, EventArgs e)
        {
            if (this.GetButtonPower("删除"))
            {
                if (Grid1.SelectedRowIndexArray.Length > 0)
                {
                    string strs = string.Empty;
                    foreach (int rowIndex in Grid1.SelectedRowIndexArray)
                    {
                        // The first data key of each selected row is the detail row ID used for
                        // lookup and deletion.
                        string id = Grid1.DataKeys[rowIndex][0].ToString();
                        var getData = BLL.Base_PipingClassDetailService.GetPipingClassDetailById(id);
                        if (getData != null)
                        {
                            // A row is deleted only when the check returns an empty string.
                            string result = judgementDelete(id);
                            if (string.IsNullOrEmpty(result))
                            {
                                BLL.Base_PipingClassDetailService.DeletePipingClassDetailById(id);
                            }
                        }
                    }
                    // The grid is rebound once after the loop so deleted rows disappear.
                    BindGrid();
                    if (!string.IsNullOrEmpty(strs))
                    {
                        Alert.ShowInTop(strs, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        ShowNotify(Resources.Lan.DeletedSuccessfully, MessageBoxIcon.Success);
                    }
                }
            }
            else
            {
                Alert.ShowInTop(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 判断能否删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string judgementDelete(string id)
        {
            string strResult = string.Empty;

            
            return strResult;
        }
        #endregion

        #region 查看
        /// <summary>
        /// 查看
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnView_Click(object sender, EventArgs e)
        {
            PageContext.RegisterStartupScript(Window1.GetShowReference(String.Format("PipingClassDetailView.aspx?PipingClassDetailId={0}", Grid1.SelectedRowID, "查看 - ")));
        }
        #endregion

        /// <summary>
        /// 按钮权限
        /// </summary>
        /// <param name="button"></param>
        /// <returns></returns>
        private bool GetButtonPower(string button)
        {
            // Uses the same menu key as the piping class list, so rights on this page follow that
            // menu's buttons.
            return BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "8IDKGJE2-09B1-1234-VC6D-865CE48F0005", button);
        }

        #region 文件下载
        /// <summary>
        /// 文件下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnDownLoad_Click(object sender, EventArgs e)
        {
            // The template lives under the application root in File\Excel, the same folder uploads
            // are written to.
            string rootPath = Server.MapPath("~/");
            string initFullPath = rootPath + @"File\Excel\PipeClass.xlsx";
            string filePath = @"File\Excel\PipeClass.xlsx";
            string fileName = Path.GetFileName(filePath);
            // FileInfo.Length throws if the template file is missing; the exception is not caught
            // here.
            System.IO.FileInfo file = new System.IO.FileInfo(initFullPath);
            long fileSize = file.Length;
            Response.ClearContent();
            // The name is URL-encoded as UTF-8 so the browser gets a valid header value and offers
            // a download instead of showing the file.
            Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
            Response.ContentType = "excel/plain";
            Response.ContentEncoding = System.Text.Encoding.UTF8;
            Response.AddHeader("Content-Length", fileSize.ToString().Trim());
            // TransmitFile streams the file from disk without loading it into memory; the byte
            // range is the whole file.
            Response.TransmitFile(initFullPath, 0, fileSize);
            // Response.End stops the rest of the page so no page markup is appended to the file.
            Response.End();
        }
        #endregion

        #region Excel导入
        /// <summary>
        /// 文件上传目录
        /// </summary>
        private string initPath = "File\\Excel\\";
        /// <summary>
        /// Collects all validation messages of one import, separated by &lt;/br&gt;, so they can be
        /// shown in one notice; it is also passed by reference to the Excel reader, which fills it
        /// when reading fails.
        /// </summary>
        public string errorInfos = string.Empty;

        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            string value = string.Empty;
            errorInfos = string.Empty;
            List<Model.Base_PipingClassDetail> detailss = new List<Model.Base_PipingClassDetail>();
            // The target class is taken from the request, not from the sheet; the sheet's class
            // code only has to match the label.
            string pipingClassId = Request.Params["PipingClassId"];

            try
            {
                // Without a posted file nothing is saved or changed.
                if (!fuAttachUrl.HasFile)
                {
                    ShowNotify("请选择 Excel 文件!", MessageBoxIcon.Warning);
                    return;
                }

                // The extension is lower-cased before the check, so ".XLSX" is accepted as well as
                // ".xlsx".
                string extension = Path.GetExtension(fuAttachUrl.FileName).ToString().Trim().ToLower();
                if (extension != ".xls" && extension != ".xlsx")
                {
                    ShowNotify("只能选择 Excel 文件!", MessageBoxIcon.Warning);
                    return;
                }

                if (detailss != null)
                {
                    detailss.Clear();
                }

                if (!string.IsNullOrEmpty(errorInfos))
                {
                    errorInfos = string.Empty;
                }

                string rootPath = Server.MapPath("~/"); //获取当前路径的绝对路径                
                string initFullPath = rootPath + initPath;
                if (!Directory.Exists(initFullPath)) //检查是否有该路径，如果没有则创建。
                {
                    Directory.CreateDirectory(initFullPath);
                }
                // A newly generated name keeps the original extension and avoids overwriting
                // earlier uploads or the template; it is kept in the hidden field.
                this.hdFileName.Text = BLL.Funs.GetNewFileName() + extension;
                string fileFullName = initFullPath + this.hdFileName.Text;
                fuAttachUrl.PostedFile.SaveAs(fileFullName);
                string path = rootPath + initPath + this.hdFileName.Text;
                // The saved copy, not the upload stream, is read; any reader error is put into
                // errorInfos and ends the import before parsing rows.
                DataSet ds = BLL.Common.NPOIHelper.ExcelToDataSet(path, ref errorInfos, true);
                if (!string.IsNullOrEmpty(errorInfos))
                {
                    ShowNotify(errorInfos, MessageBoxIcon.Warning);
                    return;
                }
                if (ds.Tables.Count > 0)
                {
                    // Every row is checked and every problem recorded before anything is written,
                    // so one import reports all bad rows at once.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        Model.Base_PipingClassDetail newDetail = new Model.Base_PipingClassDetail();
                        // A missing column makes the DataRow indexer throw, which is reported by
                        // the catch block at the end.
                        string pipingClassCode = ds.Tables[0].Rows[i]["PipingClassCode"].ToString();
                        if (pipingClassCode != null && !string.IsNullOrEmpty(pipingClassCode))
                        {
                            if (pipingClassCode == this.lbPipingClassCode.Text.Trim())
                            {
                                newDetail.PipingClassId = pipingClassId;
                            }
                            else
                            {
                                // The +2 turns the zero-based index into a sheet row number with
                                // one header row: i = 0 is reported as row 2.
                                errorInfos += (i + 2) + "行, 管道等级代号和选择的不一至!</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, 管道等级代号不能为空!</br>";
                        }
                        string weldTypeCode = ds.Tables[0].Rows[i]["WeldTypeCode"].ToString();
                        if (weldTypeCode != null && !string.IsNullOrEmpty(weldTypeCode))
                        {
                            // Each code is resolved to its ID by an exact match in its lookup
                            // table; an unknown code is an error for that row.
                            var getData = Funs.DB.Base_WeldType.FirstOrDefault(x => x.WeldTypeCode == weldTypeCode);
                            if (getData != null)
                            {
                                newDetail.WeldTypeId = getData.WeldTypeId;
                            }
                            else
                            {
                                errorInfos += (i + 2) + "行, 焊缝类型代号不存在!</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, 焊缝类型代号不能为空!</br>";
                        }
                        string detectionTypeCode = ds.Tables[0].Rows[i]["DetectionTypeCode"].ToString();
                        if (detectionTypeCode != null && !string.IsNullOrEmpty(detectionTypeCode))
                        {
                            var getData = Funs.DB.Base_DetectionType.FirstOrDefault(x => x.DetectionTypeCode == detectionTypeCode);
                            if (getData != null)
                            {
                                newDetail.DetectionTypeId = getData.DetectionTypeId;
                            }
                            else
                            {
                                errorInfos += (i + 2) + "行, 探伤类型代号不存在!</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, 探伤类型代号不能为空!</br>";
                        }
                        string detectionRateCode = ds.Tables[0].Rows[i]["DetectionRateCode"].ToString();
                        if (detectionRateCode != null && !string.IsNullOrEmpty(detectionRateCode))
                        {
                            var getData = Funs.DB.Base_DetectionRate.FirstOrDefault(x => x.DetectionRateCode == detectionRateCode);
                            if (getData != null)
                            {
                                newDetail.DetectionRateId = getData.DetectionRateId;
                            }
                            else
                            {
                                errorInfos += (i + 2) + "行, 探伤比例代号不存在!</br>";
                            }
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, 探伤比例代号不能为空!</br>";
                        }
                        // GetNewDecimal yields null for text that is empty or not a number, and
                        // null is treated as an error; e.g. "12.5" is kept, "abc" and "" are
                        // reported.
                        var diaMin = BLL.Funs.GetNewDecimal(ds.Tables[0].Rows[i]["DiaMin"].ToString());
                        if (diaMin != null)
                        {
                            newDetail.SizeMin = diaMin;
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [DiaMin] 不能为空并且为数字型!</br>";
                        }
                        var diaMax = BLL.Funs.GetNewDecimal(ds.Tables[0].Rows[i]["DiaMax"].ToString());
                        if (diaMax != null)
                        {
                            newDetail.SizeMax = diaMax;
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [DiaMax] 不能为空并且为数字型!</br>";
                        }
                        var thicknessMin = BLL.Funs.GetNewDecimal(ds.Tables[0].Rows[i]["ThicknessMin"].ToString());
                        if (thicknessMin != null)
                        {
                            newDetail.ThicknessMin = thicknessMin;
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [ThicknessMin] 不能为空并且为数字型!</br>";
                        }
                        var thicknessMax = BLL.Funs.GetNewDecimal(ds.Tables[0].Rows[i]["ThicknessMax"].ToString());
                        if (thicknessMax != null)
                        {
                            newDetail.ThicknessMax = thicknessMax;
                        }
                        else
                        {
                            errorInfos += (i + 2) + "行, [ThicknessMax] 不能为空并且为数字型!</br>";
                        }
                        // An empty AcceptLevel is allowed and leaves the level unset; a non-empty
                        // one must be one of the five Roman numerals.
                        string acceptLevel = ds.Tables[0].Rows[i]["AcceptLevel"].ToString();
                        if (!string.IsNullOrEmpty(acceptLevel))
                        {
                            if (acceptLevel != "Ⅰ" && acceptLevel != "Ⅱ" && acceptLevel != "Ⅲ" && acceptLevel != "Ⅳ" && acceptLevel != "Ⅴ")
                            {
                                errorInfos += (i + 2) + "行, [AcceptLevel] 格式应为Ⅰ，Ⅱ，Ⅲ，Ⅳ，Ⅴ五种!</br>";
                            }
                            else
                            {
                                newDetail.AcceptLevel = acceptLevel;
                            }
                        }
                        // Rows with errors are still added, but the error check below stops the
                        // import before any of them is saved.
                        detailss.Add(newDetail);
                    }
                    // Any error aborts the whole import, so existing rows are left untouched.
                    if (!string.IsNullOrEmpty(errorInfos))
                    {
                        ShowNotify(errorInfos, MessageBoxIcon.Warning);
                        return;
                    }
                    // If the sheet has no data rows, nothing is deleted and the success message is
                    // still shown.
                    if (detailss.Count > 0)
                    {
                        // The import replaces all existing rows of the class rather than merging
                        // with them.
                        BLL.Base_PipingClassDetailService.DeleteAllPipingClassDetail(pipingClassId);
                        foreach (var r in detailss)
                        {
                            // Each row is copied into a fresh entity with a newly generated ID,
                            // and the class ID is set again from the request.
                            Model.Base_PipingClassDetail newDetail = new Model.Base_PipingClassDetail();
                            newDetail.PipingClassDetailId = SQLHelper.GetNewID(typeof(Model.Base_PipingClassDetail));
                            newDetail.PipingClassId = pipingClassId;
                            newDetail.WeldTypeId = r.WeldTypeId;
                            newDetail.DetectionTypeId = r.DetectionTypeId;
                            newDetail.DetectionRateId = r.DetectionRateId;
                            newDetail.SizeMin = r.SizeMin;
                            newDetail.SizeMax = r.SizeMax;
                            newDetail.ThicknessMin = r.ThicknessMin;
                            newDetail.ThicknessMax = r.ThicknessMax;
                            newDetail.AcceptLevel = r.AcceptLevel;
                            BLL.Base_PipingClassDetailService.AddPipingClassDetail(newDetail);
                        }
                    }
                    ShowNotify("导入成功!", MessageBoxIcon.Success);
                    // Hides the window this page is shown in and posts back to the page that
                    // opened it.
                    PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
                }
                else
                {
                    // Reached when the reader returned no tables at all.
                    ShowAlert("No data!", MessageBoxIcon.Warning);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception during saving, reading or writing is shown in an alert with its
                // message in quotes; rows already written before the failure stay written.
                ShowAlert("'" + ex.Message + "'", MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
