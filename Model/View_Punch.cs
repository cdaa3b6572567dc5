/*
 * Maps rows of dbo.View_Punch by column name, with PunchId as the primary key, so a DataContext
 * keys its identity cache on it and hands back the same object for the same PunchId within that
 * context. The file also adds two nullable flag columns to the Editor_PM class.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>Punch items with their project's job number and state (1 open, 2 checked by the CTE checker).</summary>
    [Table(Name = "dbo.View_Punch")]
    public partial class View_Punch
    {
        [Column(IsPrimaryKey = true)] public string PunchId { get; set; }
        [Column] public string EProjectId { get; set; }
        [Column] public string ProjectControl_JobNo { get; set; }
        /// <summary>
        /// States is a string column, so filters must compare it with text values, not integers.
        /// </summary>
        [Column] public string States { get; set; }
        [Column] public string TagNo { get; set; }
        [Column] public string ClassId { get; set; }
        [Column] public string ClassName { get; set; }
        [Column] public string DisciplineId { get; set; }
        [Column] public string DisciplineName { get; set; }
        [Column] public string Area { get; set; }
        [Column] public string Description { get; set; }
        [Column] public string ActionType { get; set; }
        [Column] public string RespUnitPerson { get; set; }
        [Column] public string BYC_Person { get; set; }
        [Column] public DateTime? InitiatedByDate { get; set; }
        [Column] public string InitiatedByName { get; set; }
        [Column] public string ResiedById { get; set; }
        [Column] public string ResiedByName { get; set; }
        [Column] public DateTime? PlanedFinishDate { get; set; }
        [Column] public string CTECheckerId { get; set; }
        [Column] public string CTECheckerName { get; set; }
        [Column] public DateTime? CTECheckDate { get; set; }
        [Column] public string OwnerCheckerId { get; set; }
        [Column] public DateTime? OwnerCheckDate { get; set; }
        [Column] public string Remark { get; set; }
    }

    /// <summary>Editor_PM: whether the revised dates are actual ones (PM editor).</summary>
    public partial class Editor_PM
    {
        /// <summary>
        /// Nullable, so a row where the flag was never set reads as null; a plain if needs a test
        /// such as == true or GetValueOrDefault().
        /// </summary>
        [Column] public bool? RevisedStartIsAct { get; set; }
        [Column] public bool? RevisedEndIsAct { get; set; }
    }
}
