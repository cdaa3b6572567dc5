/*
 * Maps dbo.PV_ManagementMethod rows for LINQ to SQL, one test method record per MethodId, carrying
 * entrust, shooting, feedback and printing details. Status fields are nullable ints, and ids such
 * as DetectionTimeId, EntrustId and WeldingId are plain strings with no mapped association.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.PV_ManagementMethod")]
    public partial class PV_ManagementMethod
    {
        /// <summary>
        /// This is the key. Id below is an ordinary column, so identity tracking and updates use
        /// only MethodId.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string MethodId { get; set; }
        [Column] public string CreateId { get; set; }
        [Column] public DateTime? CreateTime { get; set; }
        /// <summary>
        /// This is a nullable int, so the mapping allows any number or null. The meaning of each
        /// value is not defined here.
        /// </summary>
        [Column] public int? DetectionStatus { get; set; }
        [Column] public string DetectionTimeId { get; set; }
        [Column] public string EntrustCode { get; set; }
        [Column] public DateTime? EntrustData { get; set; }
        [Column] public string EntrustId { get; set; }
        [Column] public string EntrustPeople { get; set; }
        [Column] public int? EntrustStatus { get; set; }
        [Column] public string EquipmentId { get; set; }
        [Column] public DateTime? FeedbackData { get; set; }
        [Column] public string FeedbackPeople { get; set; }
        [Column] public string FilmingLocation { get; set; }
        [Column] public string GrooveType { get; set; }
        [Column] public string Id { get; set; }
        [Column] public string NdtCode { get; set; }
        [Column] public string NdtId { get; set; }
        [Column] public string Printer { get; set; }
        [Column] public DateTime? PrinterDate { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string Remarks { get; set; }
        [Column] public DateTime? ShootDate { get; set; }
        [Column] public string ShootMan { get; set; }
        [Column] public string TestStandardId { get; set; }
        /// <summary>
        /// This is a nullable flag. UnableCheckReason is a separate column that the mapping does
        /// not tie to it.
        /// </summary>
        [Column] public bool? UnableCheck { get; set; }
        [Column] public string UnableCheckReason { get; set; }
        [Column] public string WeldingId { get; set; }
        [Column] public string WmeId { get; set; }
    }
}
