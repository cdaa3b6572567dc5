/*
 * Maps dbo.Base_HyperLinkSet, stored links with a name, URL string and remark, keyed by
 * HyperLinkId.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_HyperLinkSet")]
    public partial class Base_HyperLinkSet
    {
        [Column(IsPrimaryKey = true)] public string HyperLinkId { get; set; }
        [Column] public string HyperLinkName { get; set; }
        [Column] public string HyperLinkUrl { get; set; }
        [Column] public string Remark { get; set; }
    }
}
