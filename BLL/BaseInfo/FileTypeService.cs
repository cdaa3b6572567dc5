/*
 * Handles Base_FileType rows: fetch by FileTypeId, a name clash test, add, update, delete and a
 * drop-down filler. Besides its name, each row carries an IsExport flag that updates copy as
 * given. Every write submits immediately through Funs.DB.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// File types (Base_FileType).
    /// </summary>
    public static class FileTypeService
    {
        public static Model.Base_FileType GetFileTypeById(string fileTypeId)
        {
            return Funs.DB.Base_FileType.FirstOrDefault(e => e.FileTypeId == fileTypeId);
        }

        /// <summary>
        /// True when another row than fileTypeId already has this fileType.
        /// </summary>
        public static bool IsExitFileType(string fileType, string fileTypeId)
        {
            // A null fileTypeId counts every row with the name. A set id leaves out that row, so
            // an edit that keeps the name is allowed.
            return Funs.DB.Base_FileType.FirstOrDefault(e => e.FileType == fileType && (fileTypeId == null || e.FileTypeId != fileTypeId)) != null;
        }

        public static void AddFileType(Model.Base_FileType fileType)
        {
            Funs.DB.Base_FileType.InsertOnSubmit(fileType);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateFileType(Model.Base_FileType fileType)
        {
            // FileType, IsExport and Remark are overwritten from the argument. An unknown id means
            // nothing is written.
            var old = Funs.DB.Base_FileType.FirstOrDefault(e => e.FileTypeId == fileType.FileTypeId);
            if (old != null)
            {
                old.FileType = fileType.FileType;
                old.IsExport = fileType.IsExport;
                old.Remark = fileType.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteFileTypeById(string fileTypeId)
        {
            // Deleting an id that is not present does nothing and raises nothing.
            var old = Funs.DB.Base_FileType.FirstOrDefault(e => e.FileTypeId == fileTypeId);
            if (old != null)
            {
                Funs.DB.Base_FileType.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The file types (text FileType, value FileTypeId).
        /// </summary>
        public static void InitFileTypeDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "FileTypeId";
            dropName.DataTextField = "FileType";
            // Ordered by the FileType text. The IsExport flag plays no part in which rows are
            // listed.
            dropName.DataSource = (from x in Funs.DB.Base_FileType orderby x.FileType select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
