using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<Editor_EProject> Editor_EProject => GetTable<Editor_EProject>();
        public Table<Editor_CostReport> Editor_CostReport => GetTable<Editor_CostReport>();
    }

    [Table(Name = "dbo.Editor_EProject")]
    public partial class Editor_EProject
    {
        [Column(IsPrimaryKey = true)] public string EProjectId { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobTitle { get; set; }
        [Column] public string ProjectControl_BUCode { get; set; }
        [Column] public decimal? ProjectControl_OrginalBudget { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
        [Column] public string ProjectControl_ConstManager { get; set; }
        [Column] public DateTime? ProjectControl_CC_SchStart { get; set; }
        [Column] public DateTime? ProjectControl_CC_SchEnd { get; set; }
        [Column] public decimal? ProjectControl_CC_Progress { get; set; }
        [Column] public DateTime? ProjectControl_CM_SchStart { get; set; }
        [Column] public DateTime? ProjectControl_CM_SchEnd { get; set; }
        [Column] public decimal? ProjectControl_CM_Progress { get; set; }
        [Column] public DateTime? ProjectControl_LP_SchStart { get; set; }
        [Column] public DateTime? ProjectControl_LP_SchEnd { get; set; }
        [Column] public decimal? ProjectControl_LP_Progress { get; set; }
        [Column] public DateTime? ProjectControl_MS_MC { get; set; }
        [Column] public int? PM_SC_ApprovedQty { get; set; }
        [Column] public decimal? PM_SC_ApprovedCost { get; set; }
        [Column] public int? PM_SC_PendingQty { get; set; }
        [Column] public decimal? PM_SC_PendingCost { get; set; }
        [Column] public DateTime? PM_MA_ProjectApproval { get; set; }
        [Column] public DateTime? PM_LLEP_RevisedStart { get; set; }
        [Column] public DateTime? PM_LLEP_RevisedEnd { get; set; }
        [Column] public decimal? PM_LLEP_ActualProgress { get; set; }
        [Column] public string PM_Remarks_Engineering { get; set; }
        [Column] public string PM_Remarks_Procurement { get; set; }
        [Column] public DateTime? CM_CC_RevisedStart { get; set; }
        [Column] public DateTime? CM_CC_RevisedEnd { get; set; }
        [Column] public decimal? CM_CC_AcutalProgress { get; set; }
        [Column] public DateTime? CM_CM_RevisedStart { get; set; }
        [Column] public DateTime? CM_CM_RevisedEnd { get; set; }
        [Column] public decimal? CM_CM_AcutalProgress { get; set; }
        [Column] public DateTime? CM_MA_MC { get; set; }
        [Column] public string CM_Remarks_Construction { get; set; }
        [Column] public string CM_Remarks_QualityHSE { get; set; }
    }

    [Table(Name = "dbo.Editor_CostReport")]
    public partial class Editor_CostReport
    {
        [Column(IsPrimaryKey = true)] public string CostReportId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string Monthly { get; set; }
        [Column] public decimal? OrginalBudget { get; set; }
        [Column] public decimal? ChangedBudget { get; set; }
        [Column] public decimal? ActualCost { get; set; }
        [Column] public decimal? CommittedPRPO { get; set; }
        [Column] public decimal? CommittedSSRs { get; set; }
        [Column] public decimal? CostToComplete { get; set; }
    }
}
