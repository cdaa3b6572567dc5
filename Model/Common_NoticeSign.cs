using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The handling steps of a notice: who handles it (SignMan), at which step, and when he signed (SinaDate).
    /// </summary>
    [Table(Name = "dbo.Common_NoticeSign")]
    public partial class Common_NoticeSign
    {
        [Column(IsPrimaryKey = true)] public string NoticeSignId { get; set; }
        [Column] public string NoticeId { get; set; }
        [Column] public string SignMan { get; set; }
        [Column] public string SignStep { get; set; }
        [Column] public string SignIdea { get; set; }
        [Column] public bool? IsAgree { get; set; }
        [Column] public DateTime? SinaDate { get; set; }
    }
}
