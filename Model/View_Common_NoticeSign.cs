/*
 * Maps a view of a notice's sign-off steps, keyed by NoticeSignId. Rows join to View_Common_Notice
 * only through an explicit match on NoticeId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The handling steps of a notice with the handler's and the step's names.
    /// </summary>
    [Table(Name = "dbo.View_Common_NoticeSign")]
    public partial class View_Common_NoticeSign
    {
        [Column(IsPrimaryKey = true)] public string NoticeSignId { get; set; }
        [Column] public string NoticeId { get; set; }
        [Column] public string SignMan { get; set; }
        [Column] public string SignManName { get; set; }
        [Column] public string SignStep { get; set; }
        [Column] public string SignStepName { get; set; }
        [Column] public string SignIdea { get; set; }
        /// <summary>
        /// IsAgree and SinaDate are nullable, so either can be null on a step row.
        /// </summary>
        [Column] public bool? IsAgree { get; set; }
        [Column] public string IsAgreeName { get; set; }
        [Column] public DateTime? SinaDate { get; set; }
    }
}
