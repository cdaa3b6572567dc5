/*
 * Reads piping classes from HJGL_BS_IsoClass, either one row by its ISC_ID or every row ordered by
 * ISC_IsoCode for pick lists; nothing here writes to the database.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Piping classes (HJGL_BS_IsoClass).
    /// </summary>
    public static class HJGL_PipingClassService
    {
        public static Model.HJGL_BS_IsoClass GetPipingClassByPipingClassId(string id)
        {
            return Funs.DB.HJGL_BS_IsoClass.FirstOrDefault(e => e.ISC_ID == id);
        }

        public static List<Model.HJGL_BS_IsoClass> GetIsoClassNameList()
        {
            return (from x in Funs.DB.HJGL_BS_IsoClass orderby x.ISC_IsoCode select x).ToList();
        }

    }
}
