/*
 * Maps dbo.HJGL_BS_SchTab rows through LINQ to SQL; each BST_ID key holds a nullable decimal
 * BST_Dia and BST_Inch.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_SchTab")]
    public partial class HJGL_BS_SchTab
    {
        [Column(IsPrimaryKey = true)] public string BST_ID { get; set; }
        [Column] public decimal? BST_Dia { get; set; }
        [Column] public decimal? BST_Inch { get; set; }
    }
}
