/*
 * Maps dbo.EMC_Punishment rows, each keyed by PunishmentId and holding a ViolationClauseId string.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.EMC_Punishment")]
    public partial class EMC_Punishment
    {
        [Column(IsPrimaryKey = true)] public string PunishmentId { get; set; }
        [Column] public string ViolationClauseId { get; set; }
    }
}
