using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Testing equipment (HJGL_BS_Equipment).
    /// </summary>
    public static class HJGL_EquipmentService
    {
        public static Model.HJGL_BS_Equipment GetEquipmentById(string equipmentId)
        {
            return Funs.DB.HJGL_BS_Equipment.FirstOrDefault(x => x.EquipmentId == equipmentId);
        }

        public static List<Model.HJGL_BS_Equipment> GetEquipmentList()
        {
            return Funs.DB.HJGL_BS_Equipment.OrderBy(x => x.EquipmentCode).ToList();
        }
    }
}
