using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Users who get the evaluation e-mails.
    /// </summary>
    [Table(Name = "dbo.Sys_UserToEMial")]
    public partial class Sys_UserToEMial
    {
        [Column(IsPrimaryKey = true)] public string UserToEmailId { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public bool? IsLeader { get; set; }
    }
}
