/*
 * Maps dbo.HJGL_BS_MaterialStandard rows through LINQ to SQL; MaterialStandardId is the string
 * key, with a code and a name per standard.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_MaterialStandard")]
    public partial class HJGL_BS_MaterialStandard
    {
        [Column(IsPrimaryKey = true)] public string MaterialStandardId { get; set; }
        [Column] public string MaterialStandardCode { get; set; }
        [Column] public string MaterialStandardName { get; set; }
    }
}
