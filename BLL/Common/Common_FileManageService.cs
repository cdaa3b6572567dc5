using System.Linq;

namespace BLL
{
    /// <summary>
    /// Files kept in the database (Common_FileManage).
    /// </summary>
    public static class Common_FileManageService
    {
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
