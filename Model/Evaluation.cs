/*
 * Maps evaluation data to LINQ to SQL classes. FC_Score and Score_JournalEvaluation are written
 * one row per evaluation, with ids the database assigns. The other classes read report, view and
 * list data: SES report rows, honesty and timeliness averages, mail receivers, monthly overview
 * reports, users who have not evaluated, participation rates, safety awards and contractor
 * details. This file adds no table properties to SGGLDB for them.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.FC_Score")]
    public partial class FC_Score
    {
        /// <summary>
        /// FC_ScoreId is generated by the database. The value held before insert is not sent, and
        /// LINQ to SQL reads the new id back into the property after submitting.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int FC_ScoreId { get; set; }
        [Column] public string Contract_No { get; set; }
        /// <summary>
        /// Score1 to Score6, Honesty and Timely are nullable. An Average over one of them in a
        /// query skips nulls, so scores 4, null and 2 average to 3, not 2.
        /// </summary>
        [Column] public decimal? Score1 { get; set; }
        [Column] public decimal? Score2 { get; set; }
        [Column] public decimal? Score3 { get; set; }
        [Column] public decimal? Score4 { get; set; }
        [Column] public decimal? Score5 { get; set; }
        [Column] public decimal? Score6 { get; set; }
        /// <summary>
        /// The evaluator and the role are each stored as an id plus a name. Neither is linked by an
        /// association.
        /// </summary>
        [Column] public string UserId { get; set; }
        [Column] public string UserName { get; set; }
        [Column] public string Role { get; set; }
        [Column] public string RoleId { get; set; }
        [Column] public DateTime? DateIn { get; set; }
        [Column] public decimal? Honesty { get; set; }
        [Column] public decimal? Timely { get; set; }
        [Column] public string Remark { get; set; }
    }

    [Table(Name = "dbo.Score_JournalEvaluation")]
    public partial class Score_JournalEvaluation
    {
        /// <summary>
        /// JournalId is also database-generated and is read back after insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int JournalId { get; set; }
        /// <summary>
        /// SES_No and Contract_No are plain strings; no association ties a journal row to an
        /// FC_Score row.
        /// </summary>
        [Column] public string SES_No { get; set; }
        [Column] public string Contract_No { get; set; }
        [Column] public string Role { get; set; }
        [Column] public string Evaluate_UserId { get; set; }
        [Column] public string Evaluate_UserName { get; set; }
        [Column] public DateTime? Evaluate_Time { get; set; }
        [Column] public string Remark { get; set; }
    }

    [Table(Name = "dbo.FC_SESReportView")]
    public partial class FC_SESReportView
    {
        /// <summary>
        /// ID is an int key without IsDbGenerated, so an insert through this class would send
        /// whatever value ID holds.
        /// </summary>
        [Column(IsPrimaryKey = true)] public int ID { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string SES_No { get; set; }
        [Column] public string Requisitioner { get; set; }
        [Column] public string MainCoordinatorUser { get; set; }
        [Column] public string ContractAdminUser { get; set; }
        [Column] public string UserRepresentativeUser { get; set; }
        /// <summary>
        /// ViolationDegree, ShowViolationDegree, Blocked and Deleted are all strings, so filters on
        /// them compare text rather than bool values.
        /// </summary>
        [Column] public string ViolationDegree { get; set; }
        [Column] public string Blocked { get; set; }
        [Column] public string Deleted { get; set; }
        [Column] public string ShowViolationDegree { get; set; }
    }

    [Table(Name = "dbo.HonestyTimelyView")]
    public partial class HonestyTimelyView
    {
        /// <summary>
        /// Contract_No is the identity key. If the source returns two rows with the same
        /// Contract_No, a tracking context gives back the first object for both.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string Contract_No { get; set; }
        [Column] public decimal? Honesty { get; set; }
        [Column] public decimal? Timely { get; set; }
    }

    [Table(Name = "dbo.TAR_HonestyTimelyView")]
    public partial class TAR_HonestyTimelyView
    {
        /// <summary>
        /// Keyed the same way as HonestyTimelyView, with the same duplicate-key behaviour under
        /// tracking.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string Contract_No { get; set; }
        [Column] public decimal? Honesty { get; set; }
        [Column] public decimal? Timely { get; set; }
    }

    [Table(Name = "dbo.EmailUserView")]
    public partial class EmailUserView
    {
        /// <summary>
        /// The key is a Guid?, and rows with equal ConGuid share one object in a tracking context.
        /// </summary>
        [Column(IsPrimaryKey = true)] public Guid? ConGuid { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string UserName { get; set; }
        [Column] public string Email { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string Discipline { get; set; }
        /// <summary>
        /// UserType, EmailType and IsEvaluateType are non-nullable int. A NULL in those columns
        /// makes loading the row throw instead of yielding a default.
        /// </summary>
        [Column] public int UserType { get; set; }
        [Column] public int? DateYear { get; set; }
        [Column] public int? DateMonth { get; set; }
        [Column] public int EmailType { get; set; }
        [Column] public string EmailName { get; set; }
        [Column] public int IsEvaluateType { get; set; }
        [Column] public string IsEvaluateName { get; set; }
        /// <summary>
        /// IsSafetyEvaluate is int? and may load as null.
        /// </summary>
        [Column] public int? IsSafetyEvaluate { get; set; }
    }

    [Table(Name = "dbo.EmailUserLeaderView")]
    public partial class EmailUserLeaderView
    {
        /// <summary>
        /// Holds the same columns as EmailUserView in a different order. LINQ to SQL matches
        /// columns by name, so the order does not matter.
        /// </summary>
        [Column(IsPrimaryKey = true)] public Guid? ConGuid { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string UserName { get; set; }
        [Column] public string Email { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public int UserType { get; set; }
        [Column] public int? IsSafetyEvaluate { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public int? DateYear { get; set; }
        [Column] public int? DateMonth { get; set; }
        /// <summary>
        /// EmailType and IsEvaluateType are non-nullable int here too, so a NULL in the source
        /// fails the load.
        /// </summary>
        [Column] public int EmailType { get; set; }
        [Column] public string EmailName { get; set; }
        [Column] public int IsEvaluateType { get; set; }
        [Column] public string IsEvaluateName { get; set; }
    }

    [Table(Name = "dbo.FC_OverviewReport")]
    public partial class FC_OverviewReport
    {
        /// <summary>
        /// ID is database-generated and is read back after insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        /// <summary>
        /// AvgEvaScore1 is declared at the end of the class, but columns are matched by name, so
        /// its position changes nothing.
        /// </summary>
        [Column] public decimal? TotalAvgScore1 { get; set; }
        [Column] public decimal? AvgEvaScore2 { get; set; }
        [Column] public decimal? TotalAvgScore2 { get; set; }
        [Column] public decimal? AvgEvaScore3 { get; set; }
        [Column] public decimal? TotalAvgScore3 { get; set; }
        [Column] public decimal? AvgEvaScore4 { get; set; }
        [Column] public decimal? TotalAvgScore4 { get; set; }
        [Column] public decimal? AvgEvaScore5 { get; set; }
        [Column] public decimal? TotalAvgScore5 { get; set; }
        [Column] public decimal? AvgEvaScore6 { get; set; }
        [Column] public decimal? TotalAvgScore6 { get; set; }
        /// <summary>
        /// TimelyAvgSocre is spelled as its column is, because the property name is the mapped
        /// column name.
        /// </summary>
        [Column] public decimal? TimelyAvgSocre { get; set; }
        [Column] public decimal? HonestyAvgScore { get; set; }
        [Column] public decimal? CTSSAvgScore { get; set; }
        [Column] public decimal? CTSCAvgScore { get; set; }
        [Column] public decimal? MainCoordinatorAvgScore { get; set; }
        [Column] public decimal? UserRepresentativeAvgScore { get; set; }
        [Column] public decimal? CTSTAvgScore { get; set; }
        [Column] public decimal? CTEDAvgScore { get; set; }
        /// <summary>
        /// IsSafe is bool?, so a report row may be neither safe nor not safe. A filter with ==
        /// false leaves out rows where it is null.
        /// </summary>
        [Column] public bool? IsSafe { get; set; }
        /// <summary>
        /// ReportMonth is a string, so ordering by it compares text.
        /// </summary>
        [Column] public string ReportMonth { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string Work_Description { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string ContractorCN { get; set; }
        [Column] public string ContractorEN { get; set; }
        [Column] public string ContractorShortName { get; set; }
        [Column] public string Main_Coordinator { get; set; }
        [Column] public decimal? Total { get; set; }
        /// <summary>
        /// Participation_Rate, EvaluateNum and UserNum are all stored values, and the class derives
        /// none of them from the others.
        /// </summary>
        [Column] public decimal? Participation_Rate { get; set; }
        [Column] public int? EvaluateNum { get; set; }
        [Column] public int? UserNum { get; set; }
        [Column] public decimal? AvgEvaScore1 { get; set; }
    }

    [Table(Name = "dbo.FC_NoEvaluatedUser")]
    public partial class FC_NoEvaluatedUser
    {
        /// <summary>
        /// ID is database-generated.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string ReportMonth { get; set; }
        [Column] public bool? IsSafe { get; set; }
        [Column] public string NotEvaluatedFoNo { get; set; }
        [Column] public string Account { get; set; }
        [Column] public string UserName { get; set; }
        /// <summary>
        /// IsEvaluate is a string, while IsSafe beside it is bool?.
        /// </summary>
        [Column] public string IsEvaluate { get; set; }
        [Column] public string RoleName { get; set; }
        [Column] public string DepartName { get; set; }
    }

    [Table(Name = "dbo.FC_BigDepartEvaRate")]
    public partial class FC_BigDepartEvaRate
    {
        /// <summary>
        /// ID is database-generated.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string ReportMonth { get; set; }
        [Column] public string Depart { get; set; }
        [Column] public string Team { get; set; }
        /// <summary>
        /// The rate is a nullable decimal, and Participation_Rate_Type is a separate free string
        /// that the mapping does not check against the rate.
        /// </summary>
        [Column] public decimal? Participation_Rate { get; set; }
        [Column] public string Participation_Rate_Type { get; set; }
        [Column] public bool? IsSafe { get; set; }
    }

    [Table(Name = "dbo.SafetyPerformance")]
    public partial class SafetyPerformance
    {
        /// <summary>
        /// SafetyPerformanceId is a string key set by the caller. ContractorId is a plain string
        /// with no association.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string SafetyPerformanceId { get; set; }
        [Column] public string ContractorId { get; set; }
        /// <summary>
        /// Years and YearPrize are strings, so comparisons on Years compare text.
        /// </summary>
        [Column] public string Years { get; set; }
        [Column] public string YearPrize { get; set; }
        [Column] public decimal? Bonus { get; set; }
    }

    [Table(Name = "dbo.View_Contractor_Evaluation")]
    public partial class View_Contractor_Evaluation
    {
        /// <summary>
        /// ID is the int key and is not database-generated.
        /// </summary>
        [Column(IsPrimaryKey = true)] public int ID { get; set; }
        /// <summary>
        /// NCRTimes is int?, but the other count columns are strings. Sum or greater-than works on
        /// NCRTimes as numbers, while on the others it compares text, where "10" sorts before "9".
        /// </summary>
        [Column] public int? NCRTimes { get; set; }
        [Column] public string RectificationTimes { get; set; }
        [Column] public string GreenTimes { get; set; }
        [Column] public string YellowGreenTimes { get; set; }
        [Column] public string YellowTimes { get; set; }
        [Column] public string RedYellowTimes { get; set; }
        [Column] public string RedTimes { get; set; }
        [Column] public string NotAudit { get; set; }
        [Column] public string OthersNum { get; set; }
        /// <summary>
        /// TechnicalBonusMalus and Total are the only decimal values here; YearAvg and the price
        /// fields are text.
        /// </summary>
        [Column] public decimal? TechnicalBonusMalus { get; set; }
        [Column] public string Proposed { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public string FO_NO { get; set; }
        /// <summary>
        /// Validate_Date and Expire_Date are nullable, so a contract without dates loads with
        /// nulls.
        /// </summary>
        [Column] public DateTime? Validate_Date { get; set; }
        [Column] public DateTime? Expire_Date { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string VolumeAllocation { get; set; }
        [Column] public string Spending_commitment { get; set; }
        [Column] public string Forecasted { get; set; }
        [Column] public decimal? Total { get; set; }
        [Column] public string YearAvg { get; set; }
        [Column] public string IfExtend { get; set; }
        [Column] public string PreviousFO { get; set; }
        [Column] public string FC_Status { get; set; }
        [Column] public string ContractorId { get; set; }
        [Column] public string Enumeration { get; set; }
        [Column] public string PriceEvaluation1 { get; set; }
        [Column] public string PriceEvaluation2 { get; set; }
        [Column] public string PriceLevel { get; set; }
        [Column] public string InterviewTimes { get; set; }
        [Column] public string ReviewOfFC { get; set; }
        [Column] public string YearDiff { get; set; }
        /// <summary>
        /// BuyerId, Contract_Admin and Main_CoordinatorId are plain strings with no association to
        /// a user table.
        /// </summary>
        [Column] public string BuyerId { get; set; }
        [Column] public string Contract_Admin { get; set; }
        [Column] public string Main_CoordinatorId { get; set; }
    }

    [Table(Name = "dbo.View_FC_ContractManagement")]
    public partial class View_FC_ContractManagement
    {
        /// <summary>
        /// ID is a string key and is not database-generated.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string ID { get; set; }
        [Column] public string FileType { get; set; }
        [Column] public DateTime? OccurDate { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string Discipline { get; set; }
        /// <summary>
        /// The discipline and the contractor are each kept in several name forms, each its own
        /// column, and the mapping keeps them apart.
        /// </summary>
        [Column] public string DisciplineCN { get; set; }
        [Column] public string DisciplineEn { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string ContractorCN { get; set; }
        [Column] public string ContractorEn { get; set; }
        [Column] public string ContractorShortName { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string Contract_Admin { get; set; }
        [Column] public string Main_Coordinator { get; set; }
        [Column] public string MCDept { get; set; }
        [Column] public string User_Representative { get; set; }
        [Column] public string RenvetraDept { get; set; }
        /// <summary>
        /// UploadDate and OccurDate are separate nullable dates.
        /// </summary>
        [Column] public DateTime? UploadDate { get; set; }
        [Column] public string BycDept { get; set; }
    }

    [Table(Name = "dbo.View_FC_Contractor")]
    public partial class View_FC_Contractor
    {
        /// <summary>
        /// ID is a string key. FC_Status is free text, and Validate_Date and Expire_Date are
        /// nullable dates.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string ID { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public string ContractorShortName { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string FC_Status { get; set; }
        [Column] public DateTime? Validate_Date { get; set; }
        [Column] public DateTime? Expire_Date { get; set; }
    }

}
