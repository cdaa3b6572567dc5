using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table Base_Medium.
    /// </summary>
    [Table(Name = "dbo.Base_Medium")]
    public partial class Base_Medium
    {
        [Column(IsPrimaryKey = true)] public string MediumId { get; set; }
        [Column] public string MediumCode { get; set; }
    }
}
