/*
 * Looks up, adds and removes rows by UserToEmailId; no method here edits a row.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Users who get the evaluation e-mails (Sys_UserToEMial).
    /// </summary>
    public static class Sys_UserToEMialService
    {
        public static Model.Sys_UserToEMial GetUserToEmialById(string userToEmailId)
        {
            return Funs.DB.Sys_UserToEMial.FirstOrDefault(x => x.UserToEmailId == userToEmailId);
        }

        public static void AddUserToEMial(Model.Sys_UserToEMial userToEMial)
        {
            Model.SGGLDB db = Funs.DB;
            // The row is inserted as given; no id is generated here, unlike in
            // UserShowColumnsService.
            db.Sys_UserToEMial.InsertOnSubmit(userToEMial);
            db.SubmitChanges();
        }

        public static void DeleteUserToEMail(string userToEmailId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Sys_UserToEMial row = db.Sys_UserToEMial.FirstOrDefault(x => x.UserToEmailId == userToEmailId);
            // An unknown id is ignored rather than raising an error.
            if (row != null)
            {
                db.Sys_UserToEMial.DeleteOnSubmit(row);
                db.SubmitChanges();
            }
        }
    }
}
