/*
 * Read-only lookups of testing equipment rows: one row by id, or every row sorted by code.
 */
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
            // Returns null when no row has this id; if ids repeat, the first match is taken.
            return Funs.DB.HJGL_BS_Equipment.FirstOrDefault(e => e.EquipmentId == equipmentId);
        }

        public static List<Model.HJGL_BS_Equipment> GetEquipmentList()
        {
            return (from x in Funs.DB.HJGL_BS_Equipment orderby x.EquipmentCode select x).ToList();
        }
    }
}
