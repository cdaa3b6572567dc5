/*
 * Reads and writes electrode baking records (HJGL_ElectrodeBake) and their rows
 * (HJGL_ElectrodeBakeItem), both matched by ElectrodeID. Each write takes the data context from
 * Funs.DB once and submits its change on that same context. Deleting a record leaves its rows in
 * place; DeleteElectrodeBakeItem removes those rows separately.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Electrode baking records and their rows (HJGL_ElectrodeBake, HJGL_ElectrodeBakeItem).
    /// </summary>
    public static class ElectrodeBakeService
    {
        public static Model.HJGL_ElectrodeBake GetElecrodeBakeByElectrodeId(string electrodeId)
        {
            return Funs.DB.HJGL_ElectrodeBake.FirstOrDefault(x => x.ElectrodeID == electrodeId);
        }

        public static List<Model.HJGL_ElectrodeBakeItem> GetElecrodeBakeItemByElecrodeId(string electrodeId)
        {
            return (from x in Funs.DB.HJGL_ElectrodeBakeItem where x.ElectrodeID == electrodeId select x).ToList();
        }

        public static void AddElectrodeBake(Model.HJGL_ElectrodeBake bake)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_ElectrodeBake.InsertOnSubmit(bake);
            db.SubmitChanges();
        }

        public static void UpdateElectrodeBake(Model.HJGL_ElectrodeBake bake)
        {
            Model.SGGLDB db = Funs.DB;
            // The stored record is loaded and changed on the same context that submits it, so the
            // change is written; when no record has the id, nothing is saved and no error is
            // raised.
            Model.HJGL_ElectrodeBake old = db.HJGL_ElectrodeBake.FirstOrDefault(x => x.ElectrodeID == bake.ElectrodeID);
            if (old != null)
            {
                old.ProjectId = bake.ProjectId;
                old.UnitId = bake.UnitId;
                old.ElectrodeCode = bake.ElectrodeCode;
                old.ElectrodeDate = bake.ElectrodeDate;
                old.CompileMan = bake.CompileMan;
                old.CompileDate = bake.CompileDate;
                // A null EType keeps the stored value, so a form that does not send the type
                // cannot clear it. For example, an incoming null with "A" stored keeps "A".
                old.EType = bake.EType ?? old.EType;
                db.SubmitChanges();
            }
        }

        public static void DeleteElectrodeBake(string electrodeId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.HJGL_ElectrodeBake old = db.HJGL_ElectrodeBake.FirstOrDefault(x => x.ElectrodeID == electrodeId);
            if (old != null)
            {
                db.HJGL_ElectrodeBake.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static void AddElectrodeBakeItem(Model.HJGL_ElectrodeBakeItem item)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_ElectrodeBakeItem.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes every row of the record.
        /// </summary>
        public static void DeleteElectrodeBakeItem(string electrodeId)
        {
            Model.SGGLDB db = Funs.DB;
            var items = db.HJGL_ElectrodeBakeItem.Where(x => x.ElectrodeID == electrodeId).ToList();
            // SubmitChanges runs only when at least one row matched.
            if (items.Count > 0)
            {
                db.HJGL_ElectrodeBakeItem.DeleteAllOnSubmit(items);
                db.SubmitChanges();
            }
        }
    }
}
