/*
 * Reads pipe components, either all of them ordered by COM_Code or one by COM_ID.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Pipe components a joint joins (HJGL_BS_Component).
    /// </summary>
    public static class HJGL_ComponentsService
    {
        public static List<Model.HJGL_BS_Component> GetComponentNameList()
        {
            // An empty table gives an empty list, not null.
            return Funs.DB.HJGL_BS_Component.OrderBy(x => x.COM_Code).ToList();
        }

        public static Model.HJGL_BS_Component GetComponentByComID(string comId)
        {
            // Null when no component has this id.
            return Funs.DB.HJGL_BS_Component.FirstOrDefault(x => x.COM_ID == comId);
        }
    }
}
