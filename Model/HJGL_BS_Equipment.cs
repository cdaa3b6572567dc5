using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_Equipment")]
    public partial class HJGL_BS_Equipment
    {
        [Column(IsPrimaryKey = true)] public string EquipmentId { get; set; }
        [Column] public string EquipmentCode { get; set; }
        [Column] public string EquipmentName { get; set; }
        [Column] public string FilmModel { get; set; }
        [Column] public string FocalSize { get; set; }
        [Column] public string IntensifyingWay { get; set; }
        [Column] public string LineEnergy { get; set; }
    }
}
