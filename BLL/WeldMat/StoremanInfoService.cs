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
    }
}
