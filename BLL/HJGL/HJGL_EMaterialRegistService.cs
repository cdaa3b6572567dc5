/*
 * Keeps weld material issue registers and their rows in the Funs.DB context, submitting each
 * change at once. A register and its rows are written and deleted by separate calls. Deleting a
 * register leaves its rows, which DeleteEMaterialRegistItem removes by register id. Inserts store
 * the object as given, with no id assigned here.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Weld material issue registers and their rows (HJGL_EMaterialRegist, HJGL_EMaterialRegistItem).
    /// </summary>
    public static class HJGL_EMaterialRegistService
    {
        public static Model.HJGL_EMaterialRegist GetEMaterialRegistByID(string id)
        {
            return Funs.DB.HJGL_EMaterialRegist.FirstOrDefault(x => x.EMaterialRegistId == id);
        }

        public static void AddEMaterialRegist(Model.HJGL_EMaterialRegist x)
        {
            Model.SGGLDB db = Funs.DB;
            // No id is made here, so the caller must set EMaterialRegistId before adding.
            db.HJGL_EMaterialRegist.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        public static void UpdateEMaterialRegist(Model.HJGL_EMaterialRegist x)
        {
            Model.SGGLDB db = Funs.DB;
            // Only the listed header fields are copied onto the stored register; an unknown id
            // changes nothing.
            var old = db.HJGL_EMaterialRegist.FirstOrDefault(y => y.EMaterialRegistId == x.EMaterialRegistId);
            if (old != null)
            {
                old.ProjectId = x.ProjectId;
                old.UnitName = x.UnitName;
                old.EMaterialRegistCode = x.EMaterialRegistCode;
                old.EMaterialRegistDate = x.EMaterialRegistDate;
                old.DeliveryMan = x.DeliveryMan;
                old.CompileMan = x.CompileMan;
                old.CompileDate = x.CompileDate;
                db.SubmitChanges();
            }
        }

        public static void DeleteEMaterialRegist(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // Removes the register alone, not its rows; an unknown id does nothing.
            var old = db.HJGL_EMaterialRegist.FirstOrDefault(x => x.EMaterialRegistId == id);
            if (old != null)
            {
                db.HJGL_EMaterialRegist.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static void AddEMaterialRegistItem(Model.HJGL_EMaterialRegistItem x)
        {
            Model.SGGLDB db = Funs.DB;
            // Inserted as given; the row's own id and its EMaterialRegistId come from the caller.
            db.HJGL_EMaterialRegistItem.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        /// <summary>
        /// Deletes every row of the record.
        /// </summary>
        public static void DeleteEMaterialRegistItem(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // Rows are loaded first, so SubmitChanges is skipped when the register has none.
            var rows = db.HJGL_EMaterialRegistItem.Where(x => x.EMaterialRegistId == id).ToList();
            if (rows.Count > 0)
            {
                db.HJGL_EMaterialRegistItem.DeleteAllOnSubmit(rows);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes every row of the record (of the project's register).
        /// </summary>
        public static void DeleteEMaterialRegistItem(string projectId, string id)
        {
            // Delegates to the one-argument overload, so rows are chosen by record id alone.
            DeleteEMaterialRegistItem(id);
        }
    }
}
