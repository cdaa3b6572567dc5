using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Construction standards (only the attachment path is read here).
    /// </summary>
    [Table(Name = "dbo.Common_ConstructionStandardList")]
    public partial class Common_ConstructionStandardList
    {
        [Column(IsPrimaryKey = true)] public string StandardId { get; set; }
        [Column] public string StandardName { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
