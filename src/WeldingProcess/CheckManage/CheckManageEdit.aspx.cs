/*
 * Loads one NDE record and its detail rows into an editable grid, lets the user adjust them, and
 * saves the header plus every ticked row. The record id comes from the request and is kept in
 * ViewState. On first load the dropdowns are filled, then PageInfoLoad merges the stored detail
 * rows with any trust-batch items they do not cover. Changing the unit, installation, detection
 * type, pipeline code or trust batch rebuilds the batch list or the grid. A custom postback copies
 * film and report dates into the grid. On save, the header is added or updated, then each ticked
 * row is inserted or updated.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Linq;
using ModelLan = Resources.Lan;

namespace FineUIPro.Web.WeldingProcess.CheckManage
{
    public partial class CheckManageEdit : PageBase
    {
        /// <summary>
        /// Kept in ViewState so the id survives postbacks. It is null for a new record until
        /// btnSave_Click assigns a generated id. PageInfoLoad uses it to choose between loading and
        /// resetting, and btnSave_Click uses it to choose between update and add.
        /// </summary>
        public string NDEID
        {
            get
            {
                return (string)ViewState["NDEID"];
            }
            set
            {
                ViewState["NDEID"] = value;
            }
        }
        /// <summary>
        /// The first request builds the controls and loads data. A later postback here only reacts
        /// to the "UPDATEDate" event argument; other postbacks are handled by the control event
        /// handlers further down.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The cast assumes the grid has a column with this id that is a CheckBoxField. Its
                // header text becomes icon markup followed by a label.
                CheckBoxField ckb = this.Grid1.FindColumn("ckbIsSelected") as CheckBoxField;
                ckb.HeaderText = "<i class=\"f-icon f-grid-checkbox f-iconfont f-checkbox myheadercheckbox\"></i>&nbsp;选择";
                // When no record is found for this id, PageInfoLoad resets the form instead of
                // loading it.
                this.NDEID = Request.Params["NDEID"];
                // drpUnit and drpNDEUnit are both filled from the project's unit list. They pass
                // different filter arguments ("5" and "4"), and each list gets a placeholder item.
                BLL.Base_UnitService.InitProjectUnitDropDownList(drpUnit, true, this.CurrUser.LoginProjectId, "5", Resources.Lan.PleaseSelect);
                BLL.Base_UnitService.InitProjectUnitDropDownList(drpNDEUnit, true, this.CurrUser.LoginProjectId, "4", Resources.Lan.PleaseSelect);
                BLL.Project_InstallationService.InitInstallationDropDownList(drpInstallation, true, this.CurrUser.LoginProjectId, ModelLan.PleaseSelect);

                BLL.Base_DetectionTypeService.InitDetectionTypeDropDownList(drpDetectionType, Resources.Lan.PleaseSelect, true, string.Empty);

                // Five fixed grades whose text and value are the same numeral, so the stored
                // JudgeGrade is the numeral itself.
                ListItem[] name = new ListItem[5];
                name[0] = new ListItem("Ⅰ", "Ⅰ");
                name[1] = new ListItem("Ⅱ", "Ⅱ");
                name[2] = new ListItem("Ⅲ", "Ⅲ");
                name[3] = new ListItem("Ⅳ", "Ⅳ");
                name[4] = new ListItem("Ⅴ", "Ⅴ");
                this.drpJudgeGrade.DataTextField = "Text";
                this.drpJudgeGrade.DataValueField = "Value";
                this.drpJudgeGrade.DataSource = name;
                this.drpJudgeGrade.DataBind();

                // Only a cookie value of exactly "zh-CN" gives Chinese defect names; any other
                // value gives English names. BindGrid and CollectGridNDEItem make the same test,
                // because names shown in the grid are later parsed back to ids in that same
                // language.
                HttpCookie cookie = Request.Cookies["SelectLan"];
                if (cookie["lan"] == "zh-CN") /// 中文
                {
                    BLL.Base_DefectService.InitDefectDropDownList(drpCheckDefects, false, string.Empty);
                }
                else
                {
                    BLL.Base_DefectService.InitEngDefectDropDownList(drpCheckDefects, false, string.Empty);
                }
                // Must run after the dropdowns are bound, since it sets SelectedValue on them.
                this.PageInfoLoad();
            }
            else
            {
                // "UPDATEDate" is the only custom event argument handled here.
                String eventArgument = GetRequestEventArgument();
                if (eventArgument == "UPDATEDate")
                {
                    UpdateDate();
                }
            }
        }
        /// <summary>
        /// Copies the dates held in the hidden changeFilmDate and changeReportDate boxes into grid
        /// columns 6 and 7 of ticked rows, then commits and clears the boxes. Nothing happens when
        /// the grid has no rows. Rows that are not ticked are never changed in either mode.
        /// </summary>
        private void UpdateDate()
        {
            if (this.Grid1.Rows.Count > 0)
            {
                string fileDate = string.Empty;
                string rateDate = string.Empty;
                DateTime? filmDate = null;
                DateTime? rateFilmDate = null;
                if (!string.IsNullOrEmpty(this.changeFilmDate.Text))
                {
                    // Keeps the 11 characters starting at index 4, so the text must be at least 15
                    // characters long. That slice is parsed by Convert.ToDateTime using the
                    // current culture.
                    fileDate = this.changeFilmDate.Text.Substring(4, 11);
                    filmDate = Convert.ToDateTime(fileDate);
                }
                if (!string.IsNullOrEmpty(this.changeReportDate.Text))
                {
                    rateDate = this.changeReportDate.Text.Substring(4, 11);
                    rateFilmDate = Convert.ToDateTime(rateDate);
                }
                bool isPipe = true;
                // This first pass only decides the mode. If the row named by changeId is already
                // stored, isPipe becomes false and the dates go only to that row. Otherwise
                // they go only to unsaved rows, and only when the matching "apply to all" box is
                // ticked.
                for (int j = 0; j < this.Grid1.Rows.Count; j++)
                {
                    // The first data key of each row is its NDEItemID.
                    string id = this.Grid1.Rows[j].DataKeys[0].ToString();
                    if (this.changeId.Text == id)
                    {
                        Model.Batch_NDEItem nDEItem = BLL.Batch_NDEItemService.GetNDEItemById(id);
                        if (nDEItem != null)
                        {
                            isPipe = false;
                            break;
                        }
                    }
                }
                for (int i = 0; i < this.Grid1.Rows.Count; i++)
                {
                    string NDEItemId = this.Grid1.Rows[i].DataKeys[0].ToString();
                    // GetCheckedState(i) reads the client-side tick of row i, including changes
                    // not yet saved.
                    CheckBoxField column = (CheckBoxField)this.Grid1.FindColumn("ckbIsSelected");
                    bool isChecked = column.GetCheckedState(i);
                    if (isChecked)
                    {
                        if (isPipe == true)
                        {
                            // In this mode only unsaved rows, those with no stored item, get the
                            // bulk dates. Ticked rows that are already stored keep their values.
                            Model.Batch_NDEItem nDEItem = BLL.Batch_NDEItemService.GetNDEItemById(NDEItemId);
                            if (nDEItem == null)
                            {
                                if (this.ckAllFilmDate.Checked)
                                {
                                    if (filmDate != null)
                                    {
                                        // Column 6 takes the film date and column 7 the report
                                        // date, both formatted as yyyy-MM-dd. These are the same
                                        // indexes BindGrid locks once a row has a SubmitDate.
                                        this.Grid1.Rows[i].Values[6] = string.Format("{0:yyyy-MM-dd}", filmDate);
                                    }
                                }
                                if (this.ckAllReportDate.Checked)
                                {
                                    if (rateFilmDate != null)
                                    {
                                        this.Grid1.Rows[i].Values[7] = string.Format("{0:yyyy-MM-dd}", rateFilmDate);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // This branch writes the dates only into the edited row (changeId),
                            // which is stored. Unlike the branch above, it ignores the "apply to
                            // all" boxes.
                            if (NDEItemId == this.changeId.Text)
                            {
                                if (filmDate != null)
                                {
                                    this.Grid1.Rows[i].Values[6] = string.Format("{0:yyyy-MM-dd}", filmDate);
                                }
                                if (rateFilmDate != null)
                                {
                                    this.Grid1.Rows[i].Values[7] = string.Format("{0:yyyy-MM-dd}", rateFilmDate);
                                }
                            }
                        }
                    }
                }
                // CommitChanges sends the modified cell values to the client. The hidden boxes are
                // then cleared so a later UPDATEDate postback does not apply the same dates again.
                this.Grid1.CommitChanges();
                this.changeFilmDate.Text = string.Empty;
                this.changeReportDate.Text = string.Empty;
                this.changeId.Text = string.Empty;
            }
        }
        /// <summary>
        /// Fills the header fields from the stored view, builds the grid rows and disables the
        /// trust-batch choice. When no record is found, it only resets the form and defaults the
        /// date to today.
        /// </summary>
        private void PageInfoLoad()
        {
            var nDEItem = BLL.Batch_NDEService.GetNDEViewById(this.NDEID);
            if (nDEItem != null)
            {
                this.txtNDECode.Text = nDEItem.NDECode;
                if (!string.IsNullOrEmpty(nDEItem.UnitId))
                {
                    this.drpUnit.SelectedValue = nDEItem.UnitId;
                }
                if (!string.IsNullOrEmpty(nDEItem.InstallationId))
                {
                    this.drpInstallation.SelectedValue = nDEItem.InstallationId;
                }
                if (nDEItem.NDEDate != null)
                {
                    this.txtNDEDate.Text = string.Format("{0:yyyy-MM-dd}", nDEItem.NDEDate);
                }
                if (!string.IsNullOrEmpty(nDEItem.NDEUnit))
                {
                    this.drpNDEUnit.SelectedValue = nDEItem.NDEUnit;
                }
                if (!string.IsNullOrEmpty(nDEItem.DetectionTypeId))
                {
                    this.drpDetectionType.SelectedValue = nDEItem.DetectionTypeId;
                }
                drpBatchTrust.DataValueField = "TrustBatchId";
                drpBatchTrust.DataTextField = "TrustBatchCode";
                // The batch list holds only this record's own batch, and the list is disabled.
                // This means an opened record cannot be moved to another batch.
                var batchTrustList = (from x in BLL.Funs.DB.Batch_BatchTrust where x.TrustBatchId == nDEItem.TrustBatchId select x).ToList();
                drpBatchTrust.DataSource = batchTrustList;
                drpBatchTrust.DataBind();
                drpBatchTrust.SelectedValue = nDEItem.TrustBatchId;
                drpBatchTrust.Enabled = false;
                if (!string.IsNullOrEmpty(nDEItem.TrustBatchId))
                {
                    this.drpBatchTrust.SelectedValue = nDEItem.TrustBatchId;
                }
                // Stored detail rows for this record. They stay in the list and are extended
                // below.
                var nDEItems = BLL.Batch_NDEItemService.GetViewNDEItem(this.NDEID);
                // Only rows not cancelled (IsCancelTrust false or null) count as covering a
                // trust-batch item. The trust item of a cancelled row is therefore offered again
                // as a new row.
                List<string> ndeItemIds = (from x in nDEItems where x.IsCancelTrust == false || x.IsCancelTrust == null select x.TrustBatchItemId).ToList();
                var viewBatchTrust = BLL.Batch_BatchTrustItemService.GetViewBatchTrustItem(drpBatchTrust.SelectedValue);
                // Example: stored rows cover trust items A and B, with B cancelled, and the batch
                // has A, B and C. Then ndeItemIds is {A}, so new rows are added for B and C next
                // to the stored A and B.
                foreach (var item in viewBatchTrust)
                {
                    if (!ndeItemIds.Contains(item.TrustBatchItemId))
                    {
                        var ndeItem = new Model.View_Batch_NDEItem();
                        // A freshly generated id has no stored Batch_NDEItem. BindGrid therefore
                        // leaves the row unticked and editable, and saving it inserts a new item.
                        // The report number here is the plain batch code, without the suffix added
                        // in drpBatchTrust_SelectedIndexChanged.
                        ndeItem.NDEItemID = BLL.SQLHelper.GetNewID(typeof(Model.Batch_NDEItem));
                        ndeItem.PipelineCode = item.PipelineCode;
                        ndeItem.WeldJointCode = item.WeldJointCode;
                        ndeItem.WorkAreaCode = item.WorkAreaCode;
                        ndeItem.WelderCode = item.WelderCode;
                        ndeItem.NDEReportNo = item.TrustBatchCode;
                        ndeItem.TrustBatchItemId = item.TrustBatchItemId;
                        nDEItems.Add(ndeItem);
                    }
                }

                this.BindGrid(nDEItems);
            }
            else
            {
                // New record: the form is cleared and the test date defaults to today.
                SimpleForm1.Reset();
                this.txtNDEDate.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
            }
        }
        /// <summary>
        /// This handler and the three below work the same way. They clear the trust-batch list.
        /// Only when unit, installation and detection type are all off the "null" placeholder do
        /// they refill it, filtered also by the trimmed pipeline code, then select the placeholder
        /// and empty the grid. If any of the three is still the placeholder, the list stays empty
        /// and the grid keeps its rows.
        /// </summary>
        protected void drpUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.drpBatchTrust.Items.Clear();
            if (this.drpUnit.SelectedValue != "null" && this.drpInstallation.SelectedValue != "null" && this.drpDetectionType.SelectedValue != "null")
            {
                BLL.Batch_BatchTrustService.InitTrustBatchDropDownList(this.drpBatchTrust, true, this.drpUnit.SelectedValue, this.drpInstallation.SelectedValue, this.drpDetectionType.SelectedValue, this.txtPipelineCode.Text.Trim(), Resources.Lan.PleaseSelect);
                this.drpBatchTrust.SelectedValue = "null";
                this.Grid1.DataSource = null;
                this.Grid1.DataBind();
            }
        }

        /// <summary>
        /// 装置下拉菜单绑定后执行
        /// </summary> 
        protected void drpInstallation_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.drpBatchTrust.Items.Clear();
            if (this.drpUnit.SelectedValue != "null" && this.drpInstallation.SelectedValue != "null" && this.drpDetectionType.SelectedValue != "null")
            {
                BLL.Batch_BatchTrustService.InitTrustBatchDropDownList(this.drpBatchTrust, true, this.drpUnit.SelectedValue, this.drpInstallation.SelectedValue, this.drpDetectionType.SelectedValue, this.txtPipelineCode.Text.Trim(), Resources.Lan.PleaseSelect);
                this.drpBatchTrust.SelectedValue = "null";
                this.Grid1.DataSource = null;
                this.Grid1.DataBind();
            }
        }

        /// <summary>
        /// 检测类型下拉菜单绑定后执行
        /// </summary>
        protected void drpDetectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.drpBatchTrust.Items.Clear();
            if (this.drpUnit.SelectedValue != "null" && this.drpInstallation.SelectedValue != "null" && this.drpDetectionType.SelectedValue != "null")
            {
                BLL.Batch_BatchTrustService.InitTrustBatchDropDownList(this.drpBatchTrust, true, this.drpUnit.SelectedValue, this.drpInstallation.SelectedValue, this.drpDetectionType.SelectedValue, this.txtPipelineCode.Text.Trim(), Resources.Lan.PleaseSelect);
                this.drpBatchTrust.SelectedValue = "null";
                this.Grid1.DataSource = null;
                this.Grid1.DataBind();
            }
        }

        #region 输入管线号绑定委托批号
        /// <summary>
        /// 输入管线绑定后执行
        /// </summary>
        protected void txtPipelineCode_TextChanged(object sender, EventArgs e)
        {
            this.drpBatchTrust.Items.Clear();
            if (this.drpUnit.SelectedValue != "null" && this.drpInstallation.SelectedValue != "null" && this.drpDetectionType.SelectedValue != "null")
            {
                BLL.Batch_BatchTrustService.InitTrustBatchDropDownList(this.drpBatchTrust, true, this.drpUnit.SelectedValue, this.drpInstallation.SelectedValue, this.drpDetectionType.SelectedValue, this.txtPipelineCode.Text.Trim(), Resources.Lan.PleaseSelect);
                this.drpBatchTrust.SelectedValue = "null";
                this.Grid1.DataSource = null;
                this.Grid1.DataBind();
            }
        }
        #endregion

        /// <summary>
        /// 委托批绑定后执行
        /// </summary>
        protected void drpBatchTrust_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a real batch copies its text into the NDE code and takes the test unit from
            // the batch when one is set. It then builds one new, unsaved row per trust-batch item.
            // Unlike PageInfoLoad, no stored rows are merged in.
            if (this.drpBatchTrust.SelectedValue != "null")
            {
                this.txtNDECode.Text = this.drpBatchTrust.SelectedText;
                var objTrustBatch = BLL.Batch_BatchTrustService.GetBatchTrustById(this.drpBatchTrust.SelectedValue);
                if (objTrustBatch != null && objTrustBatch.NDEUuit != null)
                {
                    this.drpNDEUnit.SelectedValue = objTrustBatch.NDEUuit;
                }
                var nDEItems = new List<Model.View_Batch_NDEItem>();
                var trustBatchItems = BLL.Batch_BatchTrustItemService.GetViewBatchTrustItem(this.drpBatchTrust.SelectedValue);
                foreach (var item in trustBatchItems)
                {
                    var nDEItem = new Model.View_Batch_NDEItem();
                    nDEItem.NDEItemID = BLL.SQLHelper.GetNewID(typeof(Model.Batch_NDEItem));
                    nDEItem.PipelineCode = item.PipelineCode;
                    nDEItem.WeldJointCode = item.WeldJointCode;
                    nDEItem.WorkAreaCode = item.WorkAreaCode;
                    nDEItem.WelderCode = item.WelderCode;
                    // TrustType "2" appends "K1" and "3" appends "R1"; any other type keeps the
                    // batch code unchanged. Example: batch code "X" with type "3" gives report
                    // number "XR1".
                    if (item.TrustType == "2")
                    {
                        nDEItem.NDEReportNo = item.TrustBatchCode + "K1";
                    }
                    else if (item.TrustType == "3")
                    {
                        nDEItem.NDEReportNo = item.TrustBatchCode + "R1";
                    }
                    else
                    {
                        nDEItem.NDEReportNo = item.TrustBatchCode;
                    }
                    nDEItem.TrustBatchItemId = item.TrustBatchItemId;
                    nDEItems.Add(nDEItem);
                }
                this.BindGrid(nDEItems);
            }
        }
        /// <summary>
        /// Converts the rows to a table and sets RecordCount to the count before filtering. It then
        /// applies the grid's filter and paging, and only the resulting page is bound. The loop
        /// below only touches rows of that page that already have a stored item.
        /// </summary>
        private void BindGrid(List<Model.View_Batch_NDEItem> nDEItems)
        {
            var table = this.LINQToDataTable(nDEItems);
            Grid1.RecordCount = table.Rows.Count;
            table = GetFilteredTable(Grid1.FilteredData, table);
            var tablePage = GetPagedDataTable(Grid1, table);
            Grid1.DataSource = tablePage;
            Grid1.DataBind();

            HttpCookie cookie = Request.Cookies["SelectLan"];
            for (var i = 0; i < Grid1.Rows.Count; i++)
            {
                // Same key as Rows[i].DataKeys[0], the row's NDEItemID.
                var nDEItemId = Grid1.DataKeys[i][0].ToString();
                Model.Batch_NDEItem nDEItem = BLL.Batch_NDEItemService.GetNDEItemById(nDEItemId);
                if (nDEItem != null)
                {
                    if (cookie["lan"] == "zh-CN") /// 中文
                    {
                        // Column 12 shows the defect names for the stored defect id string, in the
                        // language chosen by the cookie.
                        Grid1.Rows[i].Values[12] = BLL.Base_DefectService.GetDefectNameStrByDefectIdStr(nDEItem.CheckDefects);
                    }
                    else
                    {
                        Grid1.Rows[i].Values[12] = BLL.Base_DefectService.GetDefectEngNameStrByDefectIdStr(nDEItem.CheckDefects);
                    }
                   
                    // Stored rows are pre-ticked in column 0, so CollectGridNDEItem includes them
                    // on save unless the user unticks them.
                    Grid1.Rows[i].Values[0] = "True";
                    if (nDEItem.SubmitDate != null)
                    {
                        // Once a row has a SubmitDate, cells 6 through 15 get the uneditable
                        // style.
                        Grid1.Rows[i].CellCssClasses[6] = "f-grid-cell-uneditable";
                        Grid1.Rows[i].CellCssClasses[7] = "f-grid-cell-uneditable";
                        Grid1.Rows[i].CellCssClasses[8] = "f-grid-cell-uneditable";
                        Grid1.Rows[i].CellCssClasses[9] = "f-grid-cell-uneditable";
                        Grid1.Rows[i].CellCssClasses[10] = "f-grid-cell-uneditable";
                        Grid1.Rows[i].CellCssClasses[11] = "f-grid-cell-uneditable";
                        Grid1.Rows[i].CellCssClasses[12] = "f-grid-cell-uneditable";
                        Grid1.Rows[i].CellCssClasses[13] = "f-grid-cell-uneditable";
                        Grid1.Rows[i].CellCssClasses[14] = "f-grid-cell-uneditable";
                        Grid1.Rows[i].CellCssClasses[15] = "f-grid-cell-uneditable";
                    }
                }
            }
        }
        /// <summary>
        /// 保存按钮
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The save runs only when the user holds the "保存" right for this fixed menu id in the
            // current project. Otherwise only a notice is shown.
            if (BLL.CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CDECC461-1897-4D88-BD13-0824E540F565", "保存"))
            {
                // The NDE code must be unique within the project. The current record is excluded
                // by its id, and a new record passes an empty id.
                if (BLL.Batch_NDEService.IsExistNDECode(this.txtNDECode.Text, !string.IsNullOrEmpty(this.NDEID) ? this.NDEID : "", this.CurrUser.LoginProjectId))
                {
                    ShowNotify(ModelLan.IsExistNDECode, MessageBoxIcon.Warning);
                }
                else
                {
                    // Date and code are required; a code made only of spaces counts as empty.
                    if (string.IsNullOrEmpty(this.txtNDEDate.Text) || string.IsNullOrEmpty(this.txtNDECode.Text.Trim()))
                    {
                        ShowNotify(ModelLan.NDEDateAndNDECodeNotNull, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        Model.Batch_NDE nDE = new Model.Batch_NDE();
                        // "null" is the placeholder value of these dropdowns. When it is selected,
                        // the matching field is left unset.
                        if (this.drpBatchTrust.SelectedValue != "null")
                        {
                            nDE.TrustBatchId = this.drpBatchTrust.SelectedValue;
                        }
                        nDE.ProjectId = this.CurrUser.LoginProjectId;
                        if (this.drpUnit.SelectedValue != "null")
                        {
                            nDE.UnitId = this.drpUnit.SelectedValue;
                        }
                        if (this.drpInstallation.SelectedValue != "null")
                        {
                            nDE.InstallationId = this.drpInstallation.SelectedValue;
                        }
                        if (this.drpNDEUnit.SelectedValue != "null")
                        {
                            nDE.NDEUnit = this.drpNDEUnit.SelectedValue;
                        }
                        nDE.NDECode = this.txtNDECode.Text.Trim();
                        nDE.NDEDate = BLL.Funs.GetNewDateTime(this.txtNDEDate.Text.Trim());
                        nDE.NDEMan = this.CurrUser.UserId;
                        // After an add, the new id stays in ViewState. A second save from the same
                        // page therefore updates this header instead of inserting another one.
                        if (!string.IsNullOrEmpty(this.NDEID))
                        {
                            nDE.NDEID = this.NDEID;
                            BLL.Batch_NDEService.UpdateNDE(nDE);
                            BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CDECC461-1897-4D88-BD13-0824E540F565", "保存", this.NDEID);
                        }
                        else
                        {
                            this.NDEID = BLL.SQLHelper.GetNewID(typeof(Model.Batch_NDE));
                            nDE.NDEID = this.NDEID;
                            BLL.Batch_NDEService.AddNDE(nDE);
                            BLL.Sys_LogService.AddLog(BLL.Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "CDECC461-1897-4D88-BD13-0824E540F565", "保存", this.NDEID);
                        }
                        // Only rows ticked in the grid are returned.
                        var nDEItems = CollectGridNDEItem();
                        string errorInfos = string.Empty;
                        foreach (var item in nDEItems)
                        {
                            // A row whose id is not stored is inserted under this record. A stored
                            // row is updated only when it belongs to this record; one belonging to
                            // another record is skipped.
                            Model.Batch_NDEItem nDEItem = BLL.Batch_NDEItemService.GetNDEItemById(item.NDEItemID);
                            if (nDEItem == null)
                            {
                                Model.Batch_NDEItem newNDEItem = new Model.Batch_NDEItem();
                                newNDEItem.NDEItemID = item.NDEItemID;
                                newNDEItem.NDEID = this.NDEID;
                                newNDEItem.TrustBatchItemId = item.TrustBatchItemId;
                                newNDEItem.DetectionTypeId = item.DetectionTypeId;
                                newNDEItem.RequestDate = item.RequestDate;
                                newNDEItem.RepairLocation = item.RepairLocation;

                                newNDEItem.TotalFilm = item.TotalFilm;                          //　总底片数量    totalFilm
                                newNDEItem.PassFilm = item.PassFilm;                            //  合格底片数量    passFilm
                                newNDEItem.CheckResult = item.CheckResult;
                                newNDEItem.NDEReportNo = item.NDEReportNo;                      //  无损检测报告编号  rateReportCode
                                newNDEItem.FilmDate = item.FilmDate;                            //  底片日期        filmDate
                                newNDEItem.ReportDate = item.ReportDate;                        //  评片日期        reportDate
                                newNDEItem.SubmitDate = item.SubmitDate;                        //  提交日期        submitDate
                                newNDEItem.CheckDefects = item.CheckDefects;
                                newNDEItem.JudgeGrade = item.JudgeGrade;
                                newNDEItem.Remark = item.Remark;
                                BLL.Batch_NDEItemService.AddNDEItem(newNDEItem);
                            }
                            else if (nDEItem.NDEID == this.NDEID)
                            {
                                // The update leaves TrustBatchItemId and DetectionTypeId as
                                // stored. Only the editable result fields are overwritten.
                                nDEItem.RequestDate = item.RequestDate;
                                nDEItem.RepairLocation = item.RepairLocation;
                                nDEItem.TotalFilm = item.TotalFilm;                          //　总底片数量    totalFilm
                                nDEItem.PassFilm = item.PassFilm;                            //  合格底片数量    passFilm
                                nDEItem.CheckResult = item.CheckResult;
                                nDEItem.NDEReportNo = item.NDEReportNo;                      //  无损检测报告编号  rateReportCode
                                nDEItem.FilmDate = item.FilmDate;                            //  底片日期        filmDate
                                nDEItem.ReportDate = item.ReportDate;                        //  评片日期        reportDate
                                nDEItem.SubmitDate = item.SubmitDate;                        //  提交日期        submitDate
                                nDEItem.CheckDefects = item.CheckDefects;
                                nDEItem.JudgeGrade = item.JudgeGrade;
                                nDEItem.Remark = item.Remark;
                                BLL.Batch_NDEItemService.UpdateNDEItem(nDEItem);
                            }
                        }
                        if (string.IsNullOrEmpty(errorInfos))
                        {
                            ShowNotify(ModelLan.SubmitSuccessful, MessageBoxIcon.Success);
                            // On success the dialog window is hidden and the page that opened it
                            // is refreshed.
                            PageContext.RegisterStartupScript(ActiveWindow.GetHideRefreshReference());
                        }
                        else
                        {
                            Alert.ShowInTop(Resources.Lan.SCTD + errorInfos, Resources.Lan.SubmitResults, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            else
            {
                ShowNotify(Resources.Lan.NoPrivilegePrompt, MessageBoxIcon.Warning);
            }
           
        }

        /// <summary>
        /// 从Grid收集选中的检测明细
        /// </summary>
        /// <returns></returns>
        private List<Model.View_Batch_NDEItem> CollectGridNDEItem()
        {
            // GetMergedData returns every grid row as a JSON object with its status, its current
            // cell values and its row index. The index is used to read the tick state of that same
            // row.
            var nDEItems = new List<Model.View_Batch_NDEItem>();
            var gridItems =Grid1.GetMergedData();
            foreach (Newtonsoft.Json.Linq.JObject mergedRow in gridItems)
            {
                string status = mergedRow.Value<string>("status");
                var values = mergedRow.Value<Newtonsoft.Json.Linq.JObject>("values");
                int index = mergedRow.Value<int>("index");
                CheckBoxField column = (CheckBoxField)this.Grid1.FindColumn("ckbIsSelected");
                bool isChecked = column.GetCheckedState(index);
                if (isChecked)
                {
                    var nDEItem = new Model.View_Batch_NDEItem();
                    nDEItem.NDEItemID = values.Value<string>("NDEItemID");
                    nDEItem.TrustBatchItemId = values.Value<string>("TrustBatchItemId");
                    // The detection type comes from the header dropdown, not from the row, so
                    // every collected row gets the same value.
                    nDEItem.DetectionTypeId = this.drpDetectionType.SelectedValue;
                    nDEItem.RepairLocation = values.Value<string>("RepairLocation");
                    nDEItem.TotalFilm = BLL.Funs.GetNewInt(values.Value<string>("TotalFilm"));
                    nDEItem.PassFilm = BLL.Funs.GetNewInt(values.Value<string>("PassFilm"));
                    string checkResultString = values.Value<string>("CheckResultStr");
                    // The result text is matched against the localized Qualified and Unqualified
                    // strings: Qualified gives "1", Unqualified gives "2", and any other text
                    // gives null.
                    if (checkResultString == ModelLan.Qualified)
                    {
                        nDEItem.CheckResult = "1";
                    }
                    else if (checkResultString == ModelLan.Unqualified)
                    {
                        nDEItem.CheckResult = "2";
                    }
                    else
                    {
                        nDEItem.CheckResult = null;
                    }
                    nDEItem.NDEReportNo = values.Value<string>("NDEReportNo");
                    // The three dates are read back from the grid text, so a date written by
                    // UpdateDate is saved only if its row is ticked.
                    nDEItem.FilmDate = BLL.Funs.GetNewDateTime(values.Value<string>("FilmDate"));
                    nDEItem.ReportDate = BLL.Funs.GetNewDateTime(values.Value<string>("ReportDate"));
                    nDEItem.SubmitDate = BLL.Funs.GetNewDateTime(values.Value<string>("SubmitDate"));
                     
                    string Defectidlist = string.Empty;
                    // Defect names shown in the grid are turned back into an id string, using the
                    // same language test as BindGrid. This keeps the names shown and the names
                    // parsed in one language.
                    var defectStr = values.Value<string>("CheckDefects");
                    HttpCookie cookie = Request.Cookies["SelectLan"];
                    if (cookie["lan"] == "zh-CN") /// 中文
                    {
                        Defectidlist = BLL.Base_DefectService.GetDefectIdStrByDefectNameStr(defectStr);
                    }
                    else
                    {
                        Defectidlist = BLL.Base_DefectService.GetDefectIdStrByDefectEngNameStr(defectStr);
                    }
                    nDEItem.CheckDefects = Defectidlist;
                    // JudgeGrade is saved as the numeral text chosen from drpJudgeGrade.
                    nDEItem.JudgeGrade = values.Value<string>("JudgeGrade");
                    nDEItem.Remark = values.Value<string>("Remark");
                    nDEItems.Add(nDEItem);
                }
            }
            return nDEItems;
        }
    }
}
