/*
 * Maps dbo.HJGL_BS_NDTRate rows through LINQ to SQL, keyed by NDTR_ID.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_NDTRate")]
    public partial class HJGL_BS_NDTRate
    {
        [Column(IsPrimaryKey = true)] public string NDTR_ID { get; set; }
        [Column] public string NDTR_Code { get; set; }
        [Column] public string NDTR_Name { get; set; }
        /// <summary>
        /// NDTR_Rate is an int?, so a NULL column reads back as null rather than 0.
        /// </summary>
        [Column] public int? NDTR_Rate { get; set; }
        [Column] public string NDTR_Remark { get; set; }
    }
}
