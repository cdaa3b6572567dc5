using System.Linq;

namespace BLL.Email_Send
{
    /// <summary>
    /// The mail server settings (Email_Pop).
    /// </summary>
    public static class Email_PopService
    {
        public static Model.Email_Pop GetEmail_Pop(string emailId)
        {
            return Funs.DB.Email_Pop.FirstOrDefault(x => x.EmailID == emailId);
        }

        /// <summary>
        /// Saves the settings of the row emailId (created when it isn't there yet).
        /// </summary>
        public static void UpdateEmail_Pop(Model.Email_Pop pop)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.Email_Pop.FirstOrDefault(x => x.EmailID == pop.EmailID);
            if (old == null)
            {
                db.Email_Pop.InsertOnSubmit(pop);
            }
            else
            {
                old.EmailFwq = pop.EmailFwq;
                old.EmailDk = pop.EmailDk;
                old.EmailYx = pop.EmailYx;
                old.EmailUsername = pop.EmailUsername;
                old.EmailPass = pop.EmailPass;
                old.UpdateTime = pop.UpdateTime;
                old.UpdateName = pop.UpdateName;
            }
            db.SubmitChanges();
        }
    }
}
