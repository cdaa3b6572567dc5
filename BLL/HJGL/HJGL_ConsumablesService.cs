using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding consumables (rods and wires) (HJGL_BS_WeldMaterial).
    /// </summary>
    public static class HJGL_ConsumablesService
    {
        public static Model.HJGL_BS_WeldMaterial getConsumablesByConsumablesId(string id)
        {
            return Funs.DB.HJGL_BS_WeldMaterial.FirstOrDefault(e => e.WMT_ID == id);
        }

        /// <summary>
        /// Consumables of one kind (WMT_MatType "1" or "2").
        /// </summary>
        public static List<Model.HJGL_BS_WeldMaterial> GetMaterialList(string matType)
        {
            return (from x in Funs.DB.HJGL_BS_WeldMaterial where x.WMT_MatType == matType orderby x.WMT_MatCode select x).ToList();
        }

    }
}
