/*
 * Keeps the testing rate and level of each joint kind per piping class and execution standard in
 * HJGL_BS_WeldControl. Rows are inserted, updated field by field, deleted by WeldControlId, and
 * looked up by the pair of ISC_ID and ExecStandardId that callers use to find the rule for a
 * pipeline.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Weld testing rates and levels by piping class and execution standard (HJGL_BS_WeldControl).
    /// </summary>
    public static class HJGL_WeldControlService
    {
        public static Model.HJGL_BS_WeldControl GetWeldControlById(string id)
        {
            return Funs.DB.HJGL_BS_WeldControl.FirstOrDefault(e => e.WeldControlId == id);
        }

        public static void AddWeldControl(Model.HJGL_BS_WeldControl item)
        {
            var db = Funs.DB;
            // No id is generated here, so WeldControlId is set by the caller before inserting.
            db.HJGL_BS_WeldControl.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateWeldControl(Model.HJGL_BS_WeldControl item)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_WeldControl.FirstOrDefault(e => e.WeldControlId == item.WeldControlId);
            if (old != null)
            {
                // The key pair ISC_ID and ExecStandardId is copied along with the three rate and
                // level pairs, so an update can move the row to another class and standard.
                old.ExecStandardId = item.ExecStandardId;
                old.ISC_ID = item.ISC_ID;
                old.Joty_Rate = item.Joty_Rate;
                old.Joty_Level = item.Joty_Level;
                old.Joty_C_Rate = item.Joty_C_Rate;
                old.Joty_C_Level = item.Joty_C_Level;
                old.Joty_D_Rate = item.Joty_D_Rate;
                old.Joty_D_Level = item.Joty_D_Level;
                db.SubmitChanges();
            }
        }

        public static void DeleteWeldControlById(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_WeldControl.FirstOrDefault(e => e.WeldControlId == id);
            if (old != null)
            {
                db.HJGL_BS_WeldControl.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static Model.HJGL_BS_WeldControl GEtWeldControlByISCIDAndExecStandardId(string iscId, string execStandardId)
        {
            // Both ids must match; the first such row is returned, or null when no rule exists for
            // the pair.
            return Funs.DB.HJGL_BS_WeldControl.FirstOrDefault(e => e.ISC_ID == iscId && e.ExecStandardId == execStandardId);
        }

    }
}
