/*
 * Maps rows of the report view dbo.View_Report_DocumentationStatusMC_OUT by column name. It holds
 * every column of the MC status view and adds prefixed discipline columns, an outsourcing type,
 * approval fields and detail-engineering schedule fields. No primary key is set, so LINQ to SQL
 * treats these rows as read-only. Almost everything arrives as text, so any typed use needs
 * parsing.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_Report_DocumentationStatusMC_OUT (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_Report_DocumentationStatusMC_OUT")]
    public partial class View_Report_DocumentationStatusMC_OUT
    {
        /// <summary>
        /// The prefixed columns from A1_Instrument to P4_Piping are separate columns from
        /// unprefixed ones such as Instrument or Piping, so each pair is read independently and
        /// neither is derived from the other.
        /// </summary>
        [Column] public string A1_Instrument { get; set; }
        [Column] public string A2_Electrical { get; set; }
        [Column] public string A3_Telec { get; set; }
        [Column] public string ALLS { get; set; }
        [Column] public string ApprAct { get; set; }
        [Column] public string ApprSch { get; set; }
        [Column] public string Architectral { get; set; }
        [Column] public string C1_Civil { get; set; }
        [Column] public string C2_MasterPlanning { get; set; }
        [Column] public string C3_Architectral { get; set; }
        [Column] public string C4_HVAC { get; set; }
        [Column] public string Civil { get; set; }
        [Column] public string Communication { get; set; }
        /// <summary>
        /// The detail-engineering schedule and actual dates, including the PROJ_DE_ columns below,
        /// are mapped as strings. Sorting or comparing them in C# therefore orders by text, not by
        /// date, so parse them before any date arithmetic.
        /// </summary>
        [Column] public string Detail_Eng_Civil_Sch_End { get; set; }
        [Column] public string Detail_Eng_Civil_Sch_Start { get; set; }
        [Column] public string Detail_Eng_Mech_EI_Sch_End { get; set; }
        [Column] public string Detail_Eng_Mech_EI_Sch_Start { get; set; }
        [Column] public string Electrical { get; set; }
        [Column] public string Equipment { get; set; }
        [Column] public string HSE { get; set; }
        [Column] public string HVAC { get; set; }
        [Column] public string Instrument { get; set; }
        [Column] public string MC { get; set; }
        [Column] public string MasterpLanning { get; set; }
        [Column] public string OutSourceType { get; set; }
        [Column] public string P1_Process { get; set; }
        [Column] public string P2_Mech_Equi { get; set; }
        [Column] public string P3_Plumbing_FF { get; set; }
        [Column] public string P4_Piping { get; set; }
        [Column] public string PM_General_CDI { get; set; }
        /// <summary>
        /// PM_MA_JobReveive is the one column typed as DateTime?, and it is null when the view
        /// gives no date.
        /// </summary>
        [Column] public DateTime? PM_MA_JobReveive { get; set; }
        [Column] public string PROJ_DE_CIVIL_ACU_END_DATE { get; set; }
        [Column] public string PROJ_DE_CIVIL_ACU_START_DATE { get; set; }
        [Column] public string PROJ_DE_ME_ACU_END_DATE { get; set; }
        [Column] public string PROJ_DE_ME_SCH_END_DATE { get; set; }
        [Column] public string Phase { get; set; }
        [Column] public string Piping { get; set; }
        [Column] public string Plumbling { get; set; }
        [Column] public string Process { get; set; }
        [Column] public string ProjectControl_BUCode { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
        [Column] public string ProjectControl_JobType { get; set; }
        [Column] public string ProjectControl_LeadByName { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
        [Column] public string ProjectControl_TDCManager { get; set; }
    }
}
