using System.Linq;

namespace BLL
{
    /// <summary>
    /// Rows of an imported welding sheet waiting to be checked and submitted (HJGL_Sys_DataInTemp, HJGL/DataIn).
    /// </summary>
    public static partial class DataInTempService
    {
        public static void AddDataInTemp(Model.HJGL_Sys_DataInTemp temp)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_Sys_DataInTemp.InsertOnSubmit(temp);
            db.SubmitChanges();
        }

        public static void UpdateDataInTemp(Model.HJGL_Sys_DataInTemp temp)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_Sys_DataInTemp.FirstOrDefault(x => x.TempId == temp.TempId);
            if (old != null)
            {
                old.ToopValue = temp.ToopValue;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes the rows of one kind (type) that a user has imported in a project.
        /// </summary>
        public static void DeleteDataInTempByProjectIdUserId(string projectId, string userId, string type)
        {
            Model.SGGLDB db = Funs.DB;
            var rows = db.HJGL_Sys_DataInTemp.Where(x => x.ProjectId == projectId && x.UserId == userId && x.Type == type).ToList();
            if (rows.Count > 0)
            {
                db.HJGL_Sys_DataInTemp.DeleteAllOnSubmit(rows);
                db.SubmitChanges();
            }
        }
    }
}
