/*
 * Looks up, adds, updates and deletes guide manuals and document templates, two tables handled the
 * same way, each by its text key. Updates overwrite only the document column, the uploader, the
 * upload date and the attachment path, and leave the key and any other column as stored. Each step
 * reaches the database through Funs.DB, called anew for every use rather than held in a local.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Guide manuals (SupportDocument_GuideManual), one uploaded file each.
    /// </summary>
    public static class GuideManualService
    {
        public static Model.SupportDocument_GuideManual GetGuideManualById(string id)
        {
            return Funs.DB.SupportDocument_GuideManual.FirstOrDefault(x => x.GuideManualId == id);
        }

        public static void AddGuideManual(Model.SupportDocument_GuideManual item)
        {
            Funs.DB.SupportDocument_GuideManual.InsertOnSubmit(item);
            // The insert is saved only if Funs.DB here returns the same context that the row was
            // added to on the line above.
            Funs.DB.SubmitChanges();
        }

        public static void UpdateGuideManual(Model.SupportDocument_GuideManual item)
        {
            var old = Funs.DB.SupportDocument_GuideManual.FirstOrDefault(x => x.GuideManualId == item.GuideManualId);
            if (old != null)
            {
                // Values are copied as they come, nulls included; when no row is stored for the
                // id, nothing is changed.
                old.GuideManual = item.GuideManual;
                old.UploadBy = item.UploadBy;
                old.UploadDate = item.UploadDate;
                old.AttachUrl = item.AttachUrl;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteGuideManualById(string id)
        {
            var old = Funs.DB.SupportDocument_GuideManual.FirstOrDefault(x => x.GuideManualId == id);
            if (old != null)
            {
                Funs.DB.SupportDocument_GuideManual.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }

    /// <summary>
    /// Document templates (SupportDocument_Template), one uploaded file each.
    /// </summary>
    public static class TemplateService
    {
        public static Model.SupportDocument_Template GetTemplateById(string id)
        {
            return Funs.DB.SupportDocument_Template.FirstOrDefault(x => x.TemplateId == id);
        }

        public static void AddTemplate(Model.SupportDocument_Template item)
        {
            Funs.DB.SupportDocument_Template.InsertOnSubmit(item);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateTemplate(Model.SupportDocument_Template item)
        {
            var old = Funs.DB.SupportDocument_Template.FirstOrDefault(x => x.TemplateId == item.TemplateId);
            if (old != null)
            {
                // These are the same four columns as in the guide manual update, and TemplateId is
                // used only to find the row.
                old.Template = item.Template;
                old.UploadBy = item.UploadBy;
                old.UploadDate = item.UploadDate;
                old.AttachUrl = item.AttachUrl;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteTemplateById(string id)
        {
            var old = Funs.DB.SupportDocument_Template.FirstOrDefault(x => x.TemplateId == id);
            // Deleting an id that has no row does nothing.
            if (old != null)
            {
                Funs.DB.SupportDocument_Template.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
