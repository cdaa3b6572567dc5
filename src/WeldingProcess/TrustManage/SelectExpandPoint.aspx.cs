/*
 * Lets a user pick weld joints in one point batch for extended inspection and link them to a
 * repaired joint from another batch. Page_Load builds the candidate list and the batch dropdown
 * once. Choosing a batch fills the repaired-joint dropdown, and choosing a joint copies its trust
 * code into txtTrustCode; txtMark's blur handler then appends the mark to that code.
 * btnAccept_Click marks each newly chosen row with state "2", suffixes its weld joint code, clears
 * the batch's IsTrust flag and writes a log entry. The batch id is kept in ViewState so that
 * postbacks after the first load still know it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
using Newtonsoft.Json.Linq;
using Model;

namespace FineUIPro.Web.WeldingProcess.TrustManage
{
    /// <summary>
    /// 选择要扩透的焊口
    /// </summary>
    public partial class SelectExpandPoint : PageBase
    {
        #region 批量口ID
        /// <summary>
        /// 批量口ID
        /// </summary>
        public string PointBatchId
        {
            get
            {
                // Returns null until Page_Load has stored the request parameter on the first load.
                return (string)ViewState["PointBatchId"];
            }
            set
            {
                ViewState["PointBatchId"] = value;
            }
        }
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Read only on the first request; later postbacks rely on the ViewState copy.
                this.PointBatchId = Request.Params["PointBatchId"];
                Batch_PointBatch pointBatch = Batch_PointBatchService.GetPointBatchById(PointBatchId);
                if (pointBatch != null)
                {
                    this.lbTitle.Text = "当前批号：" + pointBatch.PointBatchCode;
                    // First set of candidates: joints in this batch that are not cut, not repaired
                    // and have no point state yet.
                    var pointBatchItems = Funs.DB.View_Batch_PointBatchItem.Where(x => x.PointBatchId == PointBatchId && x.CutDate == null && x.RepairDate == null && x.PointState == null).ToList();

                    // 返修未口，也能扩口
                    var pointBatchItems2 = Funs.DB.View_Batch_PointBatchItem.Where(x => x.PointBatchId == PointBatchId && x.CutDate == null && x.RepairDate == null && x.PointState != null).ToList();
                   
                    // A joint that already has a point state stays a candidate only while its
                    // trust is unfinished. With no trust item it is added. With exactly one, it is
                    // added if that trust item has no NDE item, or has at least one NDE item whose
                    // SubmitDate is still null. Joints with two or more trust items are never
                    // added.
                    foreach (var item in pointBatchItems2)
                    {
                        var trustItems = Funs.DB.Batch_BatchTrustItem.Where(x => x.PointBatchItemId == item.PointBatchItemId);
                        if (trustItems.Count() == 1)
                        {
                            var trustItem = trustItems.FirstOrDefault();
                            if (trustItem != null)
                            {
                                // The NDE item is matched on the trust item's TrustBatchItemId, which
                                // the NDE item records as its TrustBatchItemId.
                                var ndeitem = Funs.DB.Batch_NDEItem.Where(x => x.TrustBatchItemId == trustItem.TrustBatchItemId);
                                if (ndeitem.Count() == 0)
                                {
                                    pointBatchItems.Add(item);
                                }
                                else
                                {
                                    var ndeitem2 = ndeitem.FirstOrDefault(x => x.SubmitDate == null);
                                    if (ndeitem2 != null)
                                    {
                                        pointBatchItems.Add(item);
                                    }
                                }
                            }
                        }
                        if (trustItems.Count() == 0)
                        {
                            pointBatchItems.Add(item);
                        }

                    }

                    // With no candidates the grid is left unbound and empty.
                    if (pointBatchItems.Count() > 0)
                    {
                        this.BindGrid(pointBatchItems);
                    }

                    // 扩透的批次
                    var pointBatchItemss = from x in Funs.DB.Batch_PointBatchItem
                                           join y in Funs.DB.Batch_PointBatch
                                             on x.PointBatchId equals y.PointBatchId
                                           where y.ProjectId == this.CurrUser.LoginProjectId
                                            && x.RepairDate != null && y.DetectionTypeId == pointBatch.DetectionTypeId
                                           select new { x.PointBatchId, y.PointBatchCode };
                    // Offers every batch of the current project with the same detection type that
                    // holds at least one repaired joint. The join yields one row per repaired
                    // item, so Distinct collapses them to one entry per batch.
                    this.drpPointBatch.DataValueField = "PointBatchId";
                    this.drpPointBatch.DataTextField = "PointBatchCode";
                    this.drpPointBatch.DataSource = pointBatchItemss.Distinct();
                    this.drpPointBatch.DataBind();
                    Funs.FineUIPleaseSelect(this.drpPointBatch);
                }
            }
        }

        private void BindGrid(List<View_Batch_PointBatchItem> pointBatchItemRepairs)
        {
            // The second OrderBy becomes the primary key, so rows sort by WeldJointCode.
            // PipelineCode only orders rows with equal joint codes, because LINQ ordering is
            // stable.
            this.Grid1.DataSource = pointBatchItemRepairs.OrderBy(x => x.PipelineCode).OrderBy(x => x.WeldJointCode);
            this.Grid1.DataBind();

            string strSelect = string.Empty;
            // Each row's item is re-read by its data key. Rows in state "2" (already chosen for
            // extension) are preselected, and rows in state "1" cannot be selected.
            for (int i = 0; i < this.Grid1.Rows.Count; i++)
            {
                var pointBatchItem = BLL.Batch_PointBatchItemService.GetPointBatchItemByPointBatchItemId(this.Grid1.Rows[i].DataKeys[0].ToString());
                if (pointBatchItem != null)
                {
                    if (pointBatchItem.PointState == "2")
                    {
                        strSelect += (pointBatchItem.PointBatchItemId + ",");
                    }
                    else if (pointBatchItem.PointState == "1")
                    {
                        this.Grid1.Rows[i].RowSelectable = false;
                    }
                }
            }

            if (!string.IsNullOrEmpty(strSelect))
            {
                // Drops the trailing comma before splitting, e.g. "a,b," becomes "a,b" and then
                // ["a","b"].
                strSelect = strSelect.Substring(0, strSelect.Length - 1);
                this.Grid1.SelectedRowIDArray = strSelect.Split(',');
            }
        }

        /// <summary>
        /// 选择批次
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpPointBatch_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection handlers treat the value "null" as nothing selected, so the
            // placeholder leaves the dependent dropdown untouched.
            if (this.drpPointBatch.SelectedValue != "null")
            {
                // Lists only the repaired joints of the chosen batch. Each is shown by weld joint
                // code and keyed by point batch item id, which btnAccept_Click stores as
                // ToPointBatchItemId.
                var pointBatchItems = from x in Funs.DB.Batch_PointBatchItem
                                      join y in Funs.DB.Pipeline_WeldJoint
                                        on x.WeldJointId equals y.WeldJointId
                                      where x.PointBatchId == drpPointBatch.SelectedValue && x.RepairDate != null
                                      select new { x.PointBatchItemId, y.WeldJointCode };
                this.drpPointBatchItem.DataValueField = "PointBatchItemId";
                this.drpPointBatchItem.DataTextField = "WeldJointCode";
                this.drpPointBatchItem.DataSource = pointBatchItems.ToList();
                this.drpPointBatchItem.DataBind();
                Funs.FineUIPleaseSelect(this.drpPointBatchItem);
            }
        }

        /// <summary>
        /// 选择批次下焊口自动带出委托单号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void drpPointBatchItem_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.drpPointBatchItem.SelectedValue != "null")
            {
                // Only the first trust item's trust is used; with no trust item the box keeps its
                // previous text.
                var trustItems = Funs.DB.Batch_BatchTrustItem.Where(x => x.PointBatchItemId == drpPointBatchItem.SelectedValue);
                if (trustItems.Count() > 0)
                {
                    var trust = Batch_BatchTrustService.GetBatchTrustById(trustItems.First().TrustBatchId);
                    if (trust != null)
                    {
                        this.txtTrustCode.Text = trust.TrustBatchCode;
                    }
                }
            }
        }

        /// <summary>
        /// 标识焊口标记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void txtMark_OnBlur(object sender, EventArgs e)
        {
            // Appends on every blur. For example, trust code "T001" and mark "K1" give "T001K1",
            // and blurring again gives "T001K1K1".
            this.txtTrustCode.Text = this.txtTrustCode.Text + this.txtMark.Text.Trim();
        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAccept_Click(object sender, EventArgs e)
        {
            Model.SGGLDB db = Funs.DB;
            string[] ids = this.Grid1.SelectedRowIDArray;
            if (this.drpPointBatch.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择扩透焊口对应的批次！", MessageBoxIcon.Warning);
                return;
            }
            if (this.drpPointBatchItem.SelectedValue == "null")
            {
                Alert.ShowInTop("请选择扩透焊口对应的返修口！", MessageBoxIcon.Warning);
                return;
            }

            // Both values are required because the mark is appended to the trust code and to the
            // weld joint code below.
            if (string.IsNullOrEmpty(this.txtTrustCode.Text) || string.IsNullOrEmpty(this.txtMark.Text))
            {
                Alert.ShowInTop("请填写委托单号或焊口标识！", MessageBoxIcon.Warning);
                return;
            }

            // Walks every grid row but changes only selected rows whose state is still null.
            // Preselected state "2" rows are therefore not marked or suffixed a second time.
            for (int i = 0; i < this.Grid1.Rows.Count; i++)
            {
                string pointBatchItemId = this.Grid1.Rows[i].DataKeys[0].ToString();
                Batch_PointBatchItem pointBatchItem = BLL.Funs.DB.Batch_PointBatchItem.FirstOrDefault(x => x.PointBatchItemId == pointBatchItemId);
                if (pointBatchItem != null)
                {
                    if (ids.Contains(pointBatchItemId))
                    {
                        if (pointBatchItem.PointState == null)
                        {
                            pointBatchItem.PointDate = DateTime.Now;
                            pointBatchItem.PointState = "2";
                            pointBatchItem.IsBuildTrust = false;
                            pointBatchItem.IsCheckRepair = false;                           
                            pointBatchItem.JointMark = this.txtMark.Text.Trim();
                            pointBatchItem.ToPointBatchItemId = this.drpPointBatchItem.SelectedValue;
                            pointBatchItem.Remark = this.txtRemark.Text.Trim();
                            // Prevents a double suffix when the blur handler has already appended
                            // the mark: "T001K1" with mark "K1" is kept as is, while "T001"
                            // becomes "T001K1".
                            if (this.txtTrustCode.Text.Contains(this.txtMark.Text.Trim()))
                            {
                                pointBatchItem.TrustBatchCode = this.txtTrustCode.Text.Trim();
                            }
                            else
                            {
                                pointBatchItem.TrustBatchCode = this.txtTrustCode.Text + this.txtMark.Text.Trim();
                            }
                            
                            db.SubmitChanges();

                            //给焊口标识添加扩透标识
                            var jot = db.Pipeline_WeldJoint.FirstOrDefault(x => x.WeldJointId == pointBatchItem.WeldJointId);
                            if (jot != null)
                            {
                                // The unsuffixed code is saved in OldWeldJointCode before the mark
                                // is appended, e.g. "W12" becomes "W12K1".
                                jot.OldWeldJointCode = jot.WeldJointCode;
                                jot.WeldJointCode = jot.WeldJointCode + this.txtMark.Text.Trim();
                                db.SubmitChanges();
                            }
                        }
                    }
                }
            }

            var pointBatch = BLL.Batch_PointBatchService.GetPointBatchById(this.PointBatchId);
            if (pointBatch != null)
            {
                // Runs even when no row was changed.
                pointBatch.IsTrust = false;
                Batch_PointBatchService.UpdatePointBatch(pointBatch);
            }

            //添加日志
            BLL.Sys_LogService.AddLog(Const.System_3, this.CurrUser.LoginProjectId, this.CurrUser.UserId, "3ACE25CE-C5CE-4CEC-AD27-0D5CF1DF2F01", "重新选择扩口", this.PointBatchId);

            // Hides the active dialog window and triggers a postback through the reference FineUI
            // returns.
            PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
