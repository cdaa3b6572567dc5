// The code-behind of this window has no Page_Load and no BindGrid, which its handlers call: written here.
// The window opens from RTQualityRating/NonRTQualityRating with EntrustCode, WeldingId and NdtId; its grid shows the
// seam's ratings saved for that trust and, for a trust item not rated yet, the default row GetDefaultAddRow makes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;
using Model;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class QualityRating
    {
        /// <summary>
        /// Setup runs only on the first load. The trust code, seam and testing method from the
        /// query string go into the page's EntrustCode, WeldingId and NdtId, which TrustItems
        /// filters by.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.EntrustCode = Request.Params["EntrustCode"];
                this.WeldingId = Request.Params["WeldingId"];
                this.NdtId = Request.Params["NdtId"];
                this.drpEquipment.DataTextField = "EquipmentName";
                this.drpEquipment.DataValueField = "EquipmentId";
                this.drpEquipment.DataSource = BLL.HJGL_EquipmentService.GetEquipmentList();
                this.drpEquipment.DataBind();
                Funs.FineUIPleaseSelect(this.drpEquipment);

                // One query feeds both the joint dropdown and the default rows below. Each entry
                // shows the weld code, or the raw WeldingId when no weld record matches, and uses
                // the MethodId as its value.
                var methods = this.TrustItems();
                this.drpJointNo.Items.Clear();
                foreach (var m in methods)
                {
                    var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(x => x.WeldingId == m.WeldingId);
                    this.drpJointNo.Items.Add(new ListItem(weld != null ? weld.WeldingCode : m.WeldingId, m.MethodId));
                }
                // Shooting man, date and equipment come from the first trust item alone. With no
                // trust items they are left untouched, and a null ShootDate leaves the date box
                // empty.
                var first = methods.FirstOrDefault();
                if (first != null)
                {
                    this.txtShootMan.Text = first.ShootMan;
                    this.txtShootDate.Text = first.ShootDate.HasValue ? string.Format("{0:yyyy-MM-dd}", first.ShootDate) : string.Empty;
                    if (!string.IsNullOrEmpty(first.EquipmentId))
                    {
                        this.drpEquipment.SelectedValue = first.EquipmentId;
                    }
                }
                // Both pending lists are reset before GetDefaultAddRow runs, and BindGrid appends
                // the entries of qualityRatings that are not yet saved.
                qualityRatings = new List<PV_QualityRatingItem>();
                loadCH_TrustItemIDs = new List<string>();
                foreach (var m in methods)
                {
                    // A trust item gets a default row only when it has no saved rating, with one
                    // call per such item. An item with any saved rating gets none.
                    if (!Funs.DB.PV_BO_QualityRating.Any(x => x.MethodId == m.MethodId))
                    {
                        this.GetDefaultAddRow(1, m.MethodId);
                    }
                }
                this.BindGrid();
                this.BindGrid2();
            }
        }

        /// <summary>The trust items of the window: the seam's testing methods under the trust code and method.</summary>
        private List<PV_ManagementMethod> TrustItems()
        {
            return (from x in Funs.DB.PV_ManagementMethod
                    where x.EntrustCode == this.EntrustCode && x.NdtId == this.NdtId && x.WeldingId == this.WeldingId
                    select x).ToList();
        }

        private void BindGrid()
        {
            var methodIds = this.TrustItems().Select(x => x.MethodId).ToList();
            // Takes the saved ratings of all the window's trust items, ordered by film number.
            // LINQToDataTable turns them into rows before the display-only columns are added.
            var saved = (from x in Funs.DB.PV_BO_QualityRating where methodIds.Contains(x.MethodId) orderby x.FilmNum select x).ToList();
            DataTable table = this.LINQToDataTable(saved);
            foreach (string column in new[] { "ProjectCode", "WeldingCode", "WedCode", "MethodLevel", "Delete" })
            {
                table.Columns.Add(column);
            }
            foreach (DataRow row in table.Rows)
            {
                this.FillSeam(row, (string)row["MethodId"]);
            }
            if (qualityRatings != null)
            {
                // Pending entries that belong to this window are appended after the saved rows,
                // unless their QualityRatingId is already saved. For example, saved Q1 with
                // pending Q1 and Q2 shows Q1 once, from the database, and then Q2.
                foreach (var item in qualityRatings.Where(x => methodIds.Contains(x.MethodId) && !saved.Any(s => s.QualityRatingId == x.QualityRatingId)))
                {
                    DataRow row = table.NewRow();
                    row["QualityRatingId"] = item.QualityRatingId;
                    row["MethodId"] = item.MethodId;
                    row["FilmNum"] = item.FilmNum;
                    row["IsPass"] = item.IsPass;
                    row["DefectResult"] = item.DefectResult;
                    row["SignMan"] = item.SignMan;
                    // A null SignDate is stored as DBNull.Value, which is the DataTable's value
                    // for no data.
                    row["SignDate"] = (object)item.SignDate ?? DBNull.Value;
                    this.FillSeam(row, item.MethodId);
                    table.Rows.Add(row);
                }
            }
            this.Grid1.DataSource = table;
            this.Grid1.DataBind();
        }

        /// <summary>Project, seam, welders and acceptance level of a trust item, as GetDefaultAddRow shows them.</summary>
        private void FillSeam(DataRow row, string methodId)
        {
            // When the MethodId matches no trust item, the display columns stay empty.
            var trustItem = Funs.DB.PV_ManagementMethod.FirstOrDefault(x => x.MethodId == methodId);
            if (trustItem == null)
            {
                return;
            }
            var project = BLL.Base_ProjectService.GetProjectByProjectId(trustItem.ProjectId);
            var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(x => x.WeldingId == trustItem.WeldingId);
            var method = Funs.DB.PV_TestMethod.FirstOrDefault(x => x.Ndt_Id == trustItem.NdtId);
            // The project code comes from the trust item's project, else from the weld's project,
            // and otherwise stays null.
            row["ProjectCode"] = project != null ? project.ProjectCode : (weld != null ? BLL.Base_ProjectService.GetProjectCode(weld.ProjectId) : null);
            row["WeldingCode"] = weld != null ? weld.WeldingCode : null;
            row["MethodLevel"] = method != null ? method.Ndt_Level : null;
            if (weld != null && !string.IsNullOrEmpty(weld.BackingWelderId))
            {
                // BackingWelderId holds comma-separated welder IDs. For example, two IDs give the
                // codes of the welders found, joined by commas in query order, and an ID with no
                // welder adds nothing.
                var ids = weld.BackingWelderId.Split(',').ToList();
                row["WedCode"] = string.Join(",", Funs.DB.HJGL_BS_Welder.Where(x => ids.Contains(x.WED_ID)).Select(x => x.WED_Code).ToList());
            }
        }
    }
}
