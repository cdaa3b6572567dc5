/*
 * Maintains material receipt headers: lookup by id, insert, update of all header fields, and
 * delete. Each write submits at once on the context held in a local, and update and delete skip
 * silently when the id is not found.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Material receipts (HJGL_Match_InStorage).
    /// </summary>
    public static class HJGL_Match_InStorageService
    {
        public static Model.HJGL_Match_InStorage GetHJGL_Match_InStorageByInStorageId(string id)
        {
            return Funs.DB.HJGL_Match_InStorage.FirstOrDefault(x => x.InStorageId == id);
        }

        public static void AddHJGL_Match_InStorage(Model.HJGL_Match_InStorage x)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_Match_InStorage.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        public static void UpdateHJGL_Match_InStorage(Model.HJGL_Match_InStorage x)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_Match_InStorage.FirstOrDefault(y => y.InStorageId == x.InStorageId);
            if (old != null)
            {
                // Every header field except the key is copied, State and ProjectId included, and
                // null values overwrite stored ones.
                old.ProjectId = x.ProjectId;
                old.InStorageCode = x.InStorageCode;
                old.UnitId = x.UnitId;
                old.InTime = x.InTime;
                old.CompileMan = x.CompileMan;
                old.State = x.State;
                db.SubmitChanges();
            }
        }

        public static void DeleteHJGL_Match_InStorage(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_Match_InStorage.FirstOrDefault(x => x.InStorageId == id);
            if (old != null)
            {
                // Removes only the header; its rows in HJGL_Match_InStorageItem are not touched
                // here.
                db.HJGL_Match_InStorage.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
