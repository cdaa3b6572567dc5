/*
 * Maps dbo.Base_Item, a list of items with a remark, keyed by ItemId.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_Item")]
    public partial class Base_Item
    {
        [Column(IsPrimaryKey = true)] public string ItemId { get; set; }
        [Column] public string Item { get; set; }
        [Column] public string Remark { get; set; }
    }
}
