using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The service sheets (SSR).
    /// </summary>
    public static partial class SSRService
    {
        public static Model.SSR GetSSRById(string id)
        {
            return Funs.DB.SSR.FirstOrDefault(x => x.SSRId == id);
        }

        public static void AddSSR(Model.SSR item)
        {
            Model.SGGLDB db = Funs.DB;
            item.ReturnStatus = item.ReturnDate.HasValue ? "Returned" : "Not Returned";
            db.SSR.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the values item carries (those left null keep what is stored) on the record of its id.
        /// </summary>
        public static void UpdateSSR(Model.SSR item)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.SSR.FirstOrDefault(x => x.SSRId == item.SSRId);
            if (old != null)
            {
                EntityCopy.SetValues(item, old);
                old.ReturnStatus = old.ReturnDate.HasValue ? "Returned" : "Not Returned";
                db.SubmitChanges();
            }
        }

        public static void DeleteSSRById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.SSR.FirstOrDefault(x => x.SSRId == id);
            if (old != null)
            {
                db.SSR.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static Model.SSR GetSSRBySESNo(string sesNo)
        {
            return Funs.DB.SSR.FirstOrDefault(x => x.SES_No == sesNo);
        }

        /// <summary>
        /// Saves the return (date and flag) of a sheet read through GetSSRById in this request.
        /// </summary>
        public static void UpdateSSRRetrunDate(Model.SSR ssr)
        {
            ssr.ReturnStatus = ssr.ReturnDate.HasValue ? "Returned" : "Not Returned";
            Funs.DB.SubmitChanges();
        }
    }
}
