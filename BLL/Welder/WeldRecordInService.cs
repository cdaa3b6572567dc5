/*
 * Looks up, inserts and deletes WeldRecordIn rows by WeldRecordInId through the context from
 * Funs.DB; deletion does nothing when no row matches, and rows are never edited here.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding records of welders taken in from Excel (WeldRecordIn).
    /// </summary>
    public static class WeldRecordInService
    {
        public static Model.WeldRecordIn GetWeldRecorById(string weldRecordInId)
        {
            return Funs.DB.WeldRecordIn.FirstOrDefault(x => x.WeldRecordInId == weldRecordInId);
        }

        public static void AddWeldRecor(Model.WeldRecordIn record)
        {
            Model.SGGLDB db = Funs.DB;
            // The record is saved as passed, including whatever id it carries.
            db.WeldRecordIn.InsertOnSubmit(record);
            db.SubmitChanges();
        }

        public static void DeleteWeldRecorById(string weldRecordInId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.WeldRecordIn record = db.WeldRecordIn.FirstOrDefault(x => x.WeldRecordInId == weldRecordInId);
            if (record != null)
            {
                db.WeldRecordIn.DeleteOnSubmit(record);
                db.SubmitChanges();
            }
        }
    }
}
