// The designer of this window declares btnSubmit (提交) over Grid2 of film numbers, as the welding side's rating window
// does, whose btnSubmit_Click (HJGL/RepairManage/QualityRating) makes a repair notice record of each film rated 不合格;
// the handler is not in the repository: written here. Each film of the window's seam rated 不合格 that has no repair
// record yet (ReworkQualityRating.judgementDelete looks them up by rating and film) becomes one, R1, its own first
// record, with the fields the rework pages read (ReworkTestingMethod, ReworkQualityRating.UpdateAllStates, RTReportEdit).
using System;
using System.Linq;
using BLL;

namespace FineUIPro.Web.YLRQ.TestDataManagement
{
    public partial class QualityRating
    {
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            bool isRepair = false;
            foreach (var m in this.TrustItems())
            {
                var weld = Funs.DB.PV_WeldInformation.FirstOrDefault(x => x.WeldingId == m.WeldingId);
                foreach (var q in Funs.DB.PV_BO_QualityRating.Where(x => x.MethodId == m.MethodId && x.IsPass == "不合格").ToList())
                {
                    if (Funs.DB.PV_CH_RepairItemRecord.Any(x => x.QualityRatingId == q.QualityRatingId && x.FilmNum == q.FilmNum))
                    {
                        continue;
                    }
                    string id = SQLHelper.GetNewID(typeof(Model.PV_CH_RepairItemRecord));
                    Funs.DB.PV_CH_RepairItemRecord.InsertOnSubmit(new Model.PV_CH_RepairItemRecord
                    {
                        RepairItemRecordId = id, FirstRepairItemRecordId = id, QualityRatingId = q.QualityRatingId, MethodId = m.MethodId,
                        WeldingId = m.WeldingId, ProjectId = weld.ProjectId, FilmNum = q.FilmNum, RepairMark = "R1", DefectNature = q.DefectNature,
                        DefectResult = q.DefectResult, NdtId = m.NdtId, EntrustId = m.EntrustId, WmeId = weld.WmeId, Confirmation = 0,
                    });
                    isRepair = true;
                }
            }
            Funs.DB.SubmitChanges();
            this.BindGrid2();
            Alert.ShowInTop(isRepair ? "成功生成返修通知单！" : "无不合格的项，请提交！", isRepair ? MessageBoxIcon.Success : MessageBoxIcon.Warning);
        }

        /// <summary>The repair records made from the window's ratings.</summary>
        private void BindGrid2()
        {
            var methodIds = this.TrustItems().Select(x => x.MethodId).ToList();
            this.Grid2.DataSource = Funs.DB.PV_CH_RepairItemRecord.Where(x => methodIds.Contains(x.MethodId)).ToList();
            this.Grid2.DataBind();
        }
    }
}
