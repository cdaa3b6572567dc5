/*
 * Reads and writes Weld_Storeman rows through the data context from Funs.DB, and builds storeman
 * pick lists. Each writer loads the row by StoremanId and calls SubmitChanges on the same context
 * reference it loaded from, so the changes it makes are the ones that are saved. When no row
 * matches, a writer does nothing. Form edits, fingerprint templates and the face-picture flag are
 * saved by separate methods, each touching only its own columns.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding material storemen (Weld_Storeman).
    /// </summary>
    public static class StoremanInfoService
    {
        public static Model.Weld_Storeman GetStoremanByUserId(string userId)
        {
            // Returns the first match, or null; if several storemen share one user, the row
            // returned is not chosen by any ordering.
            return Funs.DB.Weld_Storeman.FirstOrDefault(x => x.UserId == userId);
        }

        public static void AddStoreMan(Model.Weld_Storeman storeman)
        {
            Model.SGGLDB db = Funs.DB;
            db.Weld_Storeman.InsertOnSubmit(storeman);
            db.SubmitChanges();
        }

        public static void UpdateStoreMan(Model.Weld_Storeman storeman)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_Storeman old = db.Weld_Storeman.FirstOrDefault(x => x.StoremanId == storeman.StoremanId);
            if (old != null)
            {
                // Only these five columns are copied; MyFinger and IsFaceTrain stay as stored and
                // are written by StoremanFinger and UpdateStoreManIsFaceTrain.
                old.UserId = storeman.UserId;
                old.StoreCode = storeman.StoreCode;
                old.StoreName = storeman.StoreName;
                old.IdentityCard = storeman.IdentityCard;
                old.SignatureUrl = storeman.SignatureUrl;
                db.SubmitChanges();
            }
        }

        public static Model.Weld_Storeman GetStoremanById(string storemanId)
        {
            return Funs.DB.Weld_Storeman.FirstOrDefault(x => x.StoremanId == storemanId);
        }

        public static Model.Weld_Storeman GetStoremanByIdentityCard(string identityCard)
        {
            return Funs.DB.Weld_Storeman.FirstOrDefault(x => x.IdentityCard == identityCard);
        }

        /// <summary>
        /// Stores the storeman's fingerprint templates (template#finger, joined by @).
        /// </summary>
        public static void StoremanFinger(string storemanId, string myFinger)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_Storeman storeman = db.Weld_Storeman.FirstOrDefault(x => x.StoremanId == storemanId);
            if (storeman != null)
            {
                // The whole string is replaced, so adding a finger means passing every template
                // again, not just the new one.
                storeman.MyFinger = myFinger;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Saves whether the storeman's face pictures have been taken.
        /// </summary>
        public static void UpdateStoreManIsFaceTrain(Model.Weld_Storeman storeman)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_Storeman old = db.Weld_Storeman.FirstOrDefault(x => x.StoremanId == storeman.StoremanId);
            if (old != null)
            {
                old.IsFaceTrain = storeman.IsFaceTrain;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Whether another storeman (not the one with the id) has the name.
        /// </summary>
        public static bool IsExitStoreName(string storeName, string storemanId)
        {
            // Excluding the given id lets a record keep its own name on edit: renaming storeman S1
            // to its current name finds only S1's row, which is excluded, so the result is false.
            return Funs.DB.Weld_Storeman.Any(x => x.StoreName == storeName && x.StoremanId != storemanId);
        }

        public static void DeleteStoreManById(string storemanId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_Storeman old = db.Weld_Storeman.FirstOrDefault(x => x.StoremanId == storemanId);
            if (old != null)
            {
                db.Weld_Storeman.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Every storeman (text: name, value: id).
        /// </summary>
        public static System.Web.UI.WebControls.ListItem[] GetStoremanList()
        {
            // Rows are loaded in StoreCode order, then each becomes a ListItem in memory with
            // StoreName as text and StoremanId as value.
            return (from x in Funs.DB.Weld_Storeman orderby x.StoreCode select x).ToList()
                .Select(x => new System.Web.UI.WebControls.ListItem(x.StoreName, x.StoremanId)).ToArray();
        }

        /// <summary>
        /// The storemen whose users belong to the unit (any unit when none is chosen) and to the project.
        /// </summary>
        public static System.Web.UI.WebControls.ListItem[] GetStoremanList(string projectId, string unitId)
        {
            Model.SGGLDB db = Funs.DB;
            // An empty unit id or the text "null" both mean no unit filter; for projects, an empty
            // id or "0" means no filter.
            bool anyUnit = string.IsNullOrEmpty(unitId) || unitId == "null";
            bool anyProject = string.IsNullOrEmpty(projectId) || projectId == "0";
            // The inner join with Sys_User drops storemen whose UserId matches no user, even when
            // no unit or project filter applies; the project test needs a Project_User row pairing
            // the storeman's user with the project.
            var q = from x in db.Weld_Storeman
                    join u in db.Sys_User on x.UserId equals u.UserId
                    where (anyUnit || u.UnitId == unitId)
                       && (anyProject || db.Project_User.Any(p => p.UserId == x.UserId && p.ProjectId == projectId))
                    orderby x.StoreCode
                    select x;
            return q.ToList().Select(x => new System.Web.UI.WebControls.ListItem(x.StoreName, x.StoremanId)).ToArray();
        }
    }
}
