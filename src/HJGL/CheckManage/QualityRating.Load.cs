// The code-behind of this window has no Page_Load and no BindGrid, which its handlers call: written here.
// The window opens from RTQualityRating with BatchId, ISO_ID and NDT (the testing method's id); its grid shows the
// ratings saved for the trust items of that batch, pipeline and method and, for a trust item not rated yet, the
// default row GetDefaultAddRow makes (one film, rated I, 合格).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL;

namespace FineUIPro.Web.HJGL.CheckManage
{
    public partial class QualityRating
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.BatchId = Request.Params["BatchId"];
                this.ISO_ID = Request.Params["ISO_ID"];
                this.NDT = Request.Params["NDT"];
                this.drpEquipment.DataTextField = "EquipmentName";
                this.drpEquipment.DataValueField = "EquipmentId";
                this.drpEquipment.DataSource = BLL.HJGL_EquipmentService.GetEquipmentList();
                this.drpEquipment.DataBind();
                Funs.FineUIPleaseSelect(this.drpEquipment);
                // Phased array has no films (GetDefaultAddRow): its film column is hidden, which the saving reads.
                var testing = BLL.HJGL_TestingService.GetTestingByTestingId(this.NDT);
                this.Grid1.Columns[5].Hidden = (testing != null ? testing.NDT_Code : this.NDT) == "PAUT";

                var items = this.TrustItems();
                this.drpJointNo.Items.Clear();
                foreach (var item in items)
                {
                    var joint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(item.JOT_ID);
                    this.drpJointNo.Items.Add(new ListItem(joint != null ? joint.JOT_JointNo : item.JOT_ID, item.CH_TrustItemID));
                }
                var first = items.FirstOrDefault();
                if (first != null)
                {
                    this.txtShootMan.Text = first.ShootMan;
                    this.txtShootDate.Text = first.ShootDate.HasValue ? string.Format("{0:yyyy-MM-dd}", first.ShootDate) : string.Empty;
                    if (!string.IsNullOrEmpty(first.EquipmentId))
                    {
                        this.drpEquipment.SelectedValue = first.EquipmentId;
                    }
                }
                qualityRatings = new List<Model.QualityRatingItem>();
                loadCH_TrustItemIDs = new List<string>();
                foreach (var item in items)
                {
                    loadCH_TrustItemIDs.Add(item.CH_TrustItemID);
                    if (!Funs.DB.HJGL_BO_QualityRating.Any(x => x.CH_TrustItemID == item.CH_TrustItemID))
                    {
                        this.GetDefaultAddRow(1, item.CH_TrustItemID);
                    }
                }
                this.BindGrid();
            }
        }

        /// <summary>The trust items of the window: the joints of the pipeline in the batch's trusts of the testing method.</summary>
        private List<Model.HJGL_CH_TrustItem> TrustItems()
        {
            return (from x in Funs.DB.HJGL_CH_TrustItem
                    join t in Funs.DB.HJGL_CH_Trust on x.CH_TrustID equals t.CH_TrustID
                    join j in Funs.DB.HJGL_PW_JointInfo on x.JOT_ID equals j.JOT_ID
                    join n in Funs.DB.HJGL_BS_NDTType on t.CH_NDTMethod equals n.NDT_ID
                    where t.BatchId == this.BatchId && j.ISO_ID == this.ISO_ID && (n.NDT_Code == this.NDT || n.NDT_ID == this.NDT)
                    orderby j.JOT_JointNo
                    select x).ToList();
        }

        /// <summary>
        /// 绑定评级行: the saved ratings of the window's trust items, then the default rows of those not rated, by joint and film.
        /// </summary>
        private void BindGrid()
        {
            var itemIds = this.TrustItems().Select(x => x.CH_TrustItemID).ToList();
            var saved = (from x in Funs.DB.HJGL_BO_QualityRating where itemIds.Contains(x.CH_TrustItemID) select x).ToList();
            DataTable table = this.LINQToDataTable(saved);
            foreach (string column in new[] { "ProjectCode", "ISO_IsoNo", "JOT_JointNo", "JOT_QualifiedLevel", "WED_Code" })
            {
                table.Columns.Add(column);
            }
            if (qualityRatings != null)
            {
                foreach (var item in qualityRatings.Where(x => itemIds.Contains(x.CH_TrustItemID) && !saved.Any(s => s.QualityRatingId == x.QualityRatingId)))
                {
                    DataRow row = table.NewRow();
                    row["QualityRatingId"] = item.QualityRatingId;
                    row["CH_TrustItemID"] = item.CH_TrustItemID;
                    row["FilmNum"] = item.FilmNum;
                    row["IsPass"] = item.IsPass;
                    row["DefectResult"] = item.DefectResult;
                    row["SignMan"] = item.SignMan;
                    row["SignDate"] = (object)item.SignDate ?? DBNull.Value;
                    table.Rows.Add(row);
                }
            }
            foreach (DataRow row in table.Rows)
            {
                this.FillJoint(row, (string)row["CH_TrustItemID"]);
            }
            // Rows of one trust item stay next to each other (the saving closes a trust item's group when the id changes).
            table.DefaultView.Sort = "JOT_JointNo, CH_TrustItemID, FilmNum";
            this.Grid1.DataSource = table.DefaultView.ToTable();
            this.Grid1.DataBind();
        }

        /// <summary>Project, pipeline, joint, its welder and acceptance level of a trust item, as GetDefaultAddRow shows them.</summary>
        private void FillJoint(DataRow row, string trustItemId)
        {
            var trustItem = BLL.HJGL_TrustManageEditService.GetCH_TrustItemById(trustItemId);
            if (trustItem == null)
            {
                return;
            }
            var trust = BLL.HJGL_TrustManageEditService.GetCH_TrustByID(trustItem.CH_TrustID);
            if (trust != null)
            {
                row["ProjectCode"] = BLL.Base_ProjectService.GetProjectCode(trust.ProjectId);
            }
            var joint = BLL.HJGL_PW_JointInfoService.GetJointInfoByJotID(trustItem.JOT_ID);
            if (joint != null)
            {
                var iso = BLL.HJGL_PW_IsoInfoService.GetIsoInfoByIsoInfoId(joint.ISO_ID);
                row["ISO_IsoNo"] = iso != null ? iso.ISO_IsoNo : null;
                row["JOT_JointNo"] = joint.JOT_JointNo;
                row["JOT_QualifiedLevel"] = joint.JOT_QualifiedLevel;
                var welder = string.IsNullOrEmpty(joint.JOT_CellWelder) ? null : BLL.HJGL_PersonManageService.GetWelderByWenId(joint.JOT_CellWelder);
                row["WED_Code"] = welder != null ? welder.WED_Code : null;
            }
        }
    }
}
