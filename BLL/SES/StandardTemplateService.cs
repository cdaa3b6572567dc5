/*
 * Looks up, inserts, updates and deletes standard templates by their text key TemplateId, and each
 * change is saved at once through its own SubmitChanges.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The standard templates (StandardTemplate).
    /// </summary>
    public static partial class StandardTemplateService
    {
        public static Model.StandardTemplate GetStandardTemplateById(string id)
        {
            return Funs.DB.StandardTemplate.FirstOrDefault(x => x.TemplateId == id);
        }

        /// <summary>
        /// No key is generated here, so item must arrive with its TemplateId already set.
        /// </summary>
        public static void AddStandardTemplate(Model.StandardTemplate item)
        {
            Model.SGGLDB db = Funs.DB;
            db.StandardTemplate.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateStandardTemplate(Model.StandardTemplate item)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.StandardTemplate.FirstOrDefault(x => x.TemplateId == item.TemplateId);
            if (old != null)
            {
                // The values are copied onto the tracked row rather than attaching item, so the
                // context sees them as changes of that row.
                EntityCopy.SetValues(item, old);
                db.SubmitChanges();
            }
        }

        public static void DeleteStandardTemplateById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.StandardTemplate.FirstOrDefault(x => x.TemplateId == id);
            // An id with no row deletes nothing and raises no error.
            if (old != null)
            {
                db.StandardTemplate.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
