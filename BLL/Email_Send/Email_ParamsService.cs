/*
 * Reads and writes mail parameter rows through the request's shared data context, Funs.DB. Added
 * rows get a new id from SQLHelper.GetNewID. An update saves only the changes that context already
 * tracks, so the row must have been read in the same request.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL.Email_Send
{
    /// <summary>
    /// The mail parameters (Email_Params): the class ids the mail templates are chosen by.
    /// </summary>
    public static class Email_ParamsService
    {
        public static List<Model.Email_Params> GetEmail_ParamsList()
        {
            return Funs.DB.Email_Params.OrderBy(x => x.MailClassID).ToList();
        }

        public static Model.Email_Params GetEmail_ParamsPop(string id)
        {
            return Funs.DB.Email_Params.FirstOrDefault(x => x.EmailParamsId == id);
        }

        public static void AddEmail_Params(Model.Email_Params item)
        {
            // Any id the caller set is replaced, so each insert gets a fresh key.
            item.EmailParamsId = SQLHelper.GetNewID(typeof(Model.Email_Params));
            Funs.DB.Email_Params.InsertOnSubmit(item);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Saves an item read through GetEmail_ParamsPop in this request.
        /// </summary>
        public static void UpdateEmail_Params(Model.Email_Params item)
        {
            // Only changes tracked by the request's context are written; an item loaded elsewhere
            // is not saved.
            Funs.DB.SubmitChanges();
        }

        public static void DeleteEmail_ParamsById(string id)
        {
            var old = Funs.DB.Email_Params.FirstOrDefault(x => x.EmailParamsId == id);
            // An unknown id deletes nothing and submits nothing.
            if (old != null)
            {
                Funs.DB.Email_Params.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
