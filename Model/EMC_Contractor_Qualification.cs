/*
 * Maps dbo.EMC_Contractor_Qualification for LINQ to SQL: one qualification of a contractor, with a
 * validity window and an attachment path.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// A qualification of the contractor of a framework contract (FoId: FC_SESRelatedData.ID).
    /// </summary>
    [Table(Name = "dbo.EMC_Contractor_Qualification")]
    public partial class EMC_Contractor_Qualification
    {
        [Column(IsPrimaryKey = true)] public string QueId { get; set; }
        /// <summary>
        /// An int? matching the int FC_SESRelatedData.ID; null leaves the qualification tied to no
        /// contract.
        /// </summary>
        [Column] public int? FoId { get; set; }
        [Column] public string QueType { get; set; }
        [Column] public string QueName { get; set; }
        [Column] public string QueDef { get; set; }
        [Column] public DateTime? LimitStartDate { get; set; }
        [Column] public DateTime? LimitEndDate { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
