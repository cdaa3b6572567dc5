/*
 * Maps dbo.Base_Contractor: contractor names in several forms, a vendor number and a remark, keyed
 * by ContractorId.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Base_Contractor")]
    public partial class Base_Contractor
    {
        [Column(IsPrimaryKey = true)] public string ContractorId { get; set; }
        [Column] public string ContractorName { get; set; }
        [Column] public string ContractorShortName { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string ContractorCN { get; set; }
        [Column] public string VendorNumber { get; set; }
        [Column] public string Remark { get; set; }
    }
}
