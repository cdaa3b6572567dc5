/*
 * Maps rows of dbo.View_Job_List for LINQ to SQL queries, filling each property from the view
 * column of the same name; because no Name is set on any [Column], renaming a property changes the
 * column it reads. No member is marked IsPrimaryKey, so rows carry no identity and can't be
 * inserted, updated or deleted through SubmitChanges. The columns fall into families that differ
 * by type. The Date_ and IFC_ columns are string, so they reach callers as text. The Duration_,
 * Light_IFC_ and Act_Plan_ columns are decimal?, so they reach callers as nullable numbers.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Report view View_Job_List (db/58_report.sql): the columns the Report pages read.
    /// </summary>
    [Table(Name = "dbo.View_Job_List")]
    public partial class View_Job_List
    {
        /// <summary>
        /// Act_Plan_IFC and Act_Plan_MC are decimal?, and a NULL in the view reads as null, so
        /// arithmetic on them in C# must check HasValue first.
        /// </summary>
        [Column] public decimal? Act_Plan_IFC { get; set; }
        [Column] public decimal? Act_Plan_MC { get; set; }
        /// <summary>
        /// Cancel_Date is string, like every Date_ column below, so callers get text and must parse
        /// it before comparing dates in C#.
        /// </summary>
        [Column] public string Cancel_Date { get; set; }
        [Column] public string Date_Act_IFC { get; set; }
        [Column] public string Date_Act_MC { get; set; }
        [Column] public string Date_Act_Teco_Execution { get; set; }
        [Column] public string Date_Approval { get; set; }
        [Column] public string Date_As_Built { get; set; }
        [Column] public string Date_Budget { get; set; }
        [Column] public string Date_EHS_Review_Files { get; set; }
        [Column] public string Date_EHS_Review_Meeting { get; set; }
        [Column] public string Date_Estimate_Worksheet { get; set; }
        [Column] public string Date_FC { get; set; }
        [Column] public string Date_Plan_EHS_Review_Files { get; set; }
        [Column] public string Date_Plan_IFC { get; set; }
        [Column] public string Date_Plan_MC { get; set; }
        [Column] public string Date_Resource_Plan { get; set; }
        [Column] public string Date_Teco_Alarm_Study { get; set; }
        /// <summary>
        /// The Duration_ values are decimal? and null when the view column is NULL. Each shares its
        /// suffix with a Date_ column above, though nothing here derives one from the other.
        /// </summary>
        [Column] public decimal? Duration_Act_Teco_Execution { get; set; }
        [Column] public decimal? Duration_Approval { get; set; }
        [Column] public decimal? Duration_As_Built { get; set; }
        [Column] public decimal? Duration_Budget { get; set; }
        [Column] public decimal? Duration_EHS_Review_Files { get; set; }
        [Column] public decimal? Duration_EHS_Review_Meeting { get; set; }
        [Column] public decimal? Duration_Estimate_Worksheet { get; set; }
        [Column] public decimal? Duration_FC { get; set; }
        [Column] public decimal? Duration_Resource_Plan { get; set; }
        [Column] public decimal? Duration_Teco_Alarm_Study { get; set; }
        /// <summary>
        /// Equivalent_Qty is string, so a quantity arrives as text, not as a number.
        /// </summary>
        [Column] public string Equivalent_Qty { get; set; }
        [Column] public string Hold_Date { get; set; }
        /// <summary>
        /// The IFC_Act_, IFC_End_ and IFC_Start_ groups each list the same eleven discipline
        /// suffixes in the same order, all as strings. A discipline added to one group isn't added
        /// to the others by itself.
        /// </summary>
        [Column] public string IFC_Act_Architectral { get; set; }
        [Column] public string IFC_Act_Civil { get; set; }
        [Column] public string IFC_Act_Electrical { get; set; }
        [Column] public string IFC_Act_HVAC { get; set; }
        [Column] public string IFC_Act_Instrument { get; set; }
        [Column] public string IFC_Act_MasterPlanning { get; set; }
        [Column] public string IFC_Act_Mech_Equi { get; set; }
        [Column] public string IFC_Act_Piping { get; set; }
        [Column] public string IFC_Act_Plumbing { get; set; }
        [Column] public string IFC_Act_Process { get; set; }
        [Column] public string IFC_Act_Telecommunication { get; set; }
        [Column] public string IFC_End_Architectral { get; set; }
        [Column] public string IFC_End_Civil { get; set; }
        [Column] public string IFC_End_Electrical { get; set; }
        [Column] public string IFC_End_HVAC { get; set; }
        [Column] public string IFC_End_Instrument { get; set; }
        [Column] public string IFC_End_MasterPlanning { get; set; }
        [Column] public string IFC_End_Mech_Equi { get; set; }
        [Column] public string IFC_End_Piping { get; set; }
        [Column] public string IFC_End_Plumbing { get; set; }
        [Column] public string IFC_End_Process { get; set; }
        [Column] public string IFC_End_Telecommunication { get; set; }
        [Column] public string IFC_Start_Architectral { get; set; }
        [Column] public string IFC_Start_Civil { get; set; }
        [Column] public string IFC_Start_Electrical { get; set; }
        [Column] public string IFC_Start_HVAC { get; set; }
        [Column] public string IFC_Start_Instrument { get; set; }
        [Column] public string IFC_Start_MasterPlanning { get; set; }
        [Column] public string IFC_Start_Mech_Equi { get; set; }
        [Column] public string IFC_Start_Piping { get; set; }
        [Column] public string IFC_Start_Plumbing { get; set; }
        [Column] public string IFC_Start_Process { get; set; }
        [Column] public string IFC_Start_Telecommunication { get; set; }
        /// <summary>
        /// IsNeedFC is string, not bool?, so its value comes through as text rather than true or
        /// false.
        /// </summary>
        [Column] public string IsNeedFC { get; set; }
        /// <summary>
        /// The delay and remark columns come in numbered sets of three, each mapped on its own; no
        /// collection is built over them.
        /// </summary>
        [Column] public string Job_Delaybypersonel1 { get; set; }
        [Column] public string Job_Delaybypersonel2 { get; set; }
        [Column] public string Job_Delaybypersonel3 { get; set; }
        [Column] public string Job_Delaybyteam1 { get; set; }
        [Column] public string Job_Delaybyteam2 { get; set; }
        [Column] public string Job_Delaybyteam3 { get; set; }
        [Column] public string Job_Remark1 { get; set; }
        [Column] public string Job_Remark2 { get; set; }
        [Column] public string Job_Remark3 { get; set; }
        /// <summary>
        /// The Light_IFC_ columns are decimal? and repeat the eleven discipline suffixes of the
        /// IFC_ groups. Architectral keeps the view's spelling, because the property name is the
        /// column name.
        /// </summary>
        [Column] public decimal? Light_IFC_Architectral { get; set; }
        [Column] public decimal? Light_IFC_Civil { get; set; }
        [Column] public decimal? Light_IFC_Electrical { get; set; }
        [Column] public decimal? Light_IFC_HVAC { get; set; }
        [Column] public decimal? Light_IFC_Instrument { get; set; }
        [Column] public decimal? Light_IFC_MasterPlanning { get; set; }
        [Column] public decimal? Light_IFC_Mech_Equi { get; set; }
        [Column] public decimal? Light_IFC_Piping { get; set; }
        [Column] public decimal? Light_IFC_Plumbing { get; set; }
        [Column] public decimal? Light_IFC_Process { get; set; }
        [Column] public decimal? Light_IFC_Telecommunication { get; set; }
        [Column] public string PM_General_Priority { get; set; }
        [Column] public string PM_MA_JobReveive { get; set; }
        /// <summary>
        /// The ProjectControl_ columns are strings, except ProjectControl_OrginalBudget, which is
        /// decimal?.
        /// </summary>
        [Column] public string ProjectControl_BUCode { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        [Column] public string ProjectControl_JobStatus { get; set; }
        [Column] public string ProjectControl_JobTitle { get; set; }
        [Column] public string ProjectControl_JobType { get; set; }
        [Column] public string ProjectControl_LeadByName { get; set; }
        [Column] public decimal? ProjectControl_OrginalBudget { get; set; }
        [Column] public string ProjectControl_ProjectManager { get; set; }
    }
}
