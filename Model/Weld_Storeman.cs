using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding material storemen (a user with the storeman role gets one).
    /// </summary>
    [Table(Name = "dbo.Weld_Storeman")]
    public partial class Weld_Storeman
    {
        [Column(IsPrimaryKey = true)] public string StoremanId { get; set; }
        [Column] public string UserId { get; set; }
        [Column] public string StoreCode { get; set; }
        [Column] public string StoreName { get; set; }
        [Column] public string IdentityCard { get; set; }
        [Column] public string SignatureUrl { get; set; }
        [Column] public string MyFinger { get; set; }
        [Column] public bool? IsFaceTrain { get; set; }
    }
}
