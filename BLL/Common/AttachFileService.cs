/*
 * Keeps AttachFile rows, keyed by record (ToKeyId) and menu, in step with the files their
 * AttachUrl lists as comma-separated paths. AddAttachFile gives a row a new id when it has none.
 * updateAttachFile rewrites its key, source, paths and menu. DeleteAttachFile removes the listed
 * files from disk before deleting the rows. Every write submits through the shared Funs.DB
 * context.
 */
using System.IO;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Attachments of records (AttachFile), written by the upload window AttachFile/webuploader.aspx.
    /// </summary>
    public static class AttachFileService
    {
        public static Model.AttachFile GetAttachFile(string toKeyId, string menuId)
        {
            // Returns the first matching row only, whereas DeleteAttachFile handles every match.
            return Funs.DB.AttachFile.FirstOrDefault(x => x.ToKeyId == toKeyId && x.MenuId == menuId);
        }

        public static void AddAttachFile(Model.AttachFile attachFile)
        {
            // A caller may set its own id; otherwise SQLHelper.GetNewID makes one for the
            // AttachFile type.
            if (string.IsNullOrEmpty(attachFile.AttachFileId))
            {
                attachFile.AttachFileId = SQLHelper.GetNewID(typeof(Model.AttachFile));
            }
            Funs.DB.AttachFile.InsertOnSubmit(attachFile);
            Funs.DB.SubmitChanges();
        }

        public static void updateAttachFile(Model.AttachFile attachFile)
        {
            var old = Funs.DB.AttachFile.FirstOrDefault(x => x.AttachFileId == attachFile.AttachFileId);
            if (old != null)
            {
                old.ToKeyId = attachFile.ToKeyId;
                old.AttachSource = attachFile.AttachSource;
                old.AttachUrl = attachFile.AttachUrl;
                old.MenuId = attachFile.MenuId;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes the record's attachments of the menu and their files (paths in AttachUrl, relative to rootPath).
        /// </summary>
        public static void DeleteAttachFile(string rootPath, string toKeyId, string menuId)
        {
            // The rows are loaded into a list so they can be walked for their files and then
            // deleted together.
            var attachFiles = Funs.DB.AttachFile.Where(x => x.ToKeyId == toKeyId && x.MenuId == menuId).ToList();
            foreach (var attachFile in attachFiles)
            {
                if (!string.IsNullOrEmpty(attachFile.AttachUrl))
                {
                    // For example, "a\b.jpg, c.pdf" yields "a/b.jpg" and "c.pdf" after trimming
                    // and slash replacement, and each is then combined with rootPath.
                    foreach (string url in attachFile.AttachUrl.Split(','))
                    {
                        string path = Path.Combine(rootPath, url.Trim().Replace('\\', '/'));
                        // A path that no longer exists is skipped, so a missing file does not stop
                        // the rows from being deleted.
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                    }
                }
            }
            // Nothing is submitted when no row matched.
            if (attachFiles.Count > 0)
            {
                Funs.DB.AttachFile.DeleteAllOnSubmit(attachFiles);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
