// The designer of this window declares btnSubmit (提交) over Grid2 of film numbers, as the welding side's rework rating
// window does, whose btnSubmit_Click (HJGL/RepairManage/QualityRating) makes the next repair notice record (R1 → R2 → R3)
// of each film rated 不合格; the handler is not in the repository: written here. The new record points back to the one
// repaired (OldRepairItemRecordId) and to the first (FirstRepairItemRecordId), its MethodId is the rework method rated,
// as UpdateAllStates walks them back; judgementDelete looks it up by the rework rating and film.
using System;
using System.Linq;
using BLL;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class ReworkQualityRating
    {
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            bool isRepair = false;
            var repair = Funs.DB.PV_CH_RepairItemRecord.FirstOrDefault(x => x.RepairItemRecordId == this.RepairItemRecordId);
            foreach (var m in this.TrustItems())
            {
                foreach (var q in Funs.DB.PV_BO_QualityRating.Where(x => x.MethodId == m.ReworkId && x.IsPass == "不合格").ToList())
                {
                    if (Funs.DB.PV_CH_RepairItemRecord.Any(x => x.QualityRatingId == q.QualityRatingId && x.FilmNum == q.FilmNum))
                    {
                        continue;
                    }
                    Funs.DB.PV_CH_RepairItemRecord.InsertOnSubmit(new Model.PV_CH_RepairItemRecord
                    {
                        RepairItemRecordId = SQLHelper.GetNewID(typeof(Model.PV_CH_RepairItemRecord)), OldRepairItemRecordId = repair.RepairItemRecordId,
                        FirstRepairItemRecordId = repair.FirstRepairItemRecordId, QualityRatingId = q.QualityRatingId, MethodId = m.ReworkId,
                        WeldingId = m.WeldingId, ProjectId = repair.ProjectId, FilmNum = q.FilmNum, RepairMark = repair.RepairMark == "R1" ? "R2" : repair.RepairMark == "R2" ? "R3" : null,
                        DefectNature = q.DefectNature, DefectResult = q.DefectResult, NdtId = m.NdtId, EntrustId = m.EntrustId, WmeId = repair.WmeId, Confirmation = 0,
                    });
                    isRepair = true;
                }
            }
            Funs.DB.SubmitChanges();
            this.BindGrid2();
            Alert.ShowInTop(isRepair ? "成功生成返修通知单！" : "无不合格的项，请提交！", isRepair ? MessageBoxIcon.Success : MessageBoxIcon.Warning);
        }

        /// <summary>The repair records made from the window's rework ratings.</summary>
        private void BindGrid2()
        {
            var repairId = this.RepairItemRecordId;
            this.Grid2.DataSource = Funs.DB.PV_CH_RepairItemRecord.Where(x => x.OldRepairItemRecordId == repairId).ToList();
            this.Grid2.DataBind();
        }
    }
}
