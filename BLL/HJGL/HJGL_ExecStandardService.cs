/*
 * Read-only lookups of execution standards: one row by id, or every row ordered by code for
 * selection lists.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Execution standards (HJGL_BS_ExecStandard).
    /// </summary>
    public static class HJGL_ExecStandardService
    {
        public static Model.HJGL_BS_ExecStandard GetExecStandardById(string id)
        {
            return Funs.DB.HJGL_BS_ExecStandard.FirstOrDefault(e => e.ExecStandardId == id);
        }

        public static List<Model.HJGL_BS_ExecStandard> GetExecStandardNameList()
        {
            // Loads every row in one query, sorted ascending by ExecStandardCode.
            return (from x in Funs.DB.HJGL_BS_ExecStandard orderby x.ExecStandardCode select x).ToList();
        }

    }
}
