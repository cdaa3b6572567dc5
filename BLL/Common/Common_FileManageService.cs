using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Files kept in the database (Common_FileManage).
    /// </summary>
    public static class Common_FileManageService
    {
        /// <summary>
        /// The files of a big type (all when none is chosen) whose name contains fileName.
        /// </summary>
        public static List<Model.Common_FileManage> GetFileManageList(string fileType, string fileName)
        {
            var q = from x in Funs.DB.Common_FileManage select x;
            if (!string.IsNullOrEmpty(fileType) && fileType != Const._Null)
            {
                q = q.Where(x => x.BigType == fileType);
            }
            if (!string.IsNullOrEmpty(fileName))
            {
                q = q.Where(x => x.FileName.Contains(fileName));
            }
            return q.OrderBy(x => x.FileCode).ToList();
        }

        public static void DeleteFileTById(int fileId)
        {
            var old = Funs.DB.Common_FileManage.FirstOrDefault(x => x.FileId == fileId);
            if (old != null)
            {
                Funs.DB.Common_FileManage.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
