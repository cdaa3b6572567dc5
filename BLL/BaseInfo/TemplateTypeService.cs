/*
 * Keeps the Base_TemplateType lookup list through the shared Funs.DB context. It reads one row by
 * id or all rows sorted by name, checks a name for duplicates, and inserts, updates or deletes
 * rows, submitting after each write. The write methods do not run IsExitTemplateType themselves.
 * Update and delete find the row by id first and do nothing when it is gone.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Template types (Base_TemplateType).
    /// </summary>
    public static class TemplateTypeService
    {
        public static Model.Base_TemplateType GetTemplateTypeById(string templateTypeId)
        {
            return Funs.DB.Base_TemplateType.FirstOrDefault(e => e.TemplateTypeId == templateTypeId);
        }

        /// <summary>
        /// True when another row than templateTypeId already has this templateType.
        /// </summary>
        public static bool IsExitTemplateType(string templateType, string templateTypeId)
        {
            // The name must match exactly. A null templateTypeId tests all rows, as when adding.
            // The edited row's id leaves that row out, as when renaming, so an unchanged name
            // passes.
            return Funs.DB.Base_TemplateType.FirstOrDefault(e => e.TemplateType == templateType && (templateTypeId == null || e.TemplateTypeId != templateTypeId)) != null;
        }

        public static void AddTemplateType(Model.Base_TemplateType templateType)
        {
            Funs.DB.Base_TemplateType.InsertOnSubmit(templateType);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateTemplateType(Model.Base_TemplateType templateType)
        {
            var old = Funs.DB.Base_TemplateType.FirstOrDefault(e => e.TemplateTypeId == templateType.TemplateTypeId);
            if (old != null)
            {
                // Only the name and the remark are copied onto the tracked row, so SubmitChanges
                // writes just those.
                old.TemplateType = templateType.TemplateType;
                old.Remark = templateType.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteTemplateTypeById(string templateTypeId)
        {
            var old = Funs.DB.Base_TemplateType.FirstOrDefault(e => e.TemplateTypeId == templateTypeId);
            if (old != null)
            {
                Funs.DB.Base_TemplateType.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The template types by name.
        /// </summary>
        public static List<Model.Base_TemplateType> GetTemplateTypeList()
        {
            // ToList runs the query at once, with the sorting done in the database.
            return (from x in Funs.DB.Base_TemplateType orderby x.TemplateType select x).ToList();
        }
    }
}
