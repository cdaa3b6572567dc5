/*
 * Maps dbo.HJGL_CH_HotProessTrust rows through LINQ to SQL; HotProessTrustId is the key, also
 * carried by HJGL_CH_HotProessTrustItem and HJGL_CH_HotProessResult.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Heat treatment trusts.
    /// </summary>
    [Table(Name = "dbo.HJGL_CH_HotProessTrust")]
    public partial class HJGL_CH_HotProessTrust
    {
        [Column(IsPrimaryKey = true)] public string HotProessTrustId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string HotProessTrustCode { get; set; }
        [Column] public string ProjectName { get; set; }
        [Column] public string ConstructionNo { get; set; }
        [Column] public string TrustUnitId { get; set; }
        /// <summary>
        /// TrstManId is mapped under exactly that name, since its Column attribute gives none.
        /// </summary>
        [Column] public string TrstManId { get; set; }
        [Column] public string TrustType { get; set; }
        /// <summary>
        /// IsPrint is a bool?, so a row never marked reads null rather than false.
        /// </summary>
        [Column] public bool? IsPrint { get; set; }
            [Column] public DateTime? CreateDate { get; set; }
}
}
