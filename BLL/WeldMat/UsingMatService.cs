using System;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding material handed out (Weld_UsingMat); the welder and the storeman each confirm the record.
    /// </summary>
    public static class UsingMatService
    {
        public static Model.Weld_UsingMat GetUsingMatById(string id)
        {
            return Funs.DB.Weld_UsingMat.FirstOrDefault(x => x.UsingMatId == id);
        }

        /// <summary>
        /// Records whether the welder has confirmed the record.
        /// </summary>
        public static void WelderConfirm(string id, bool isConfirm)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingMat item = db.Weld_UsingMat.FirstOrDefault(x => x.UsingMatId == id);
            if (item != null)
            {
                item.IsWelderConfirm = isConfirm;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Records whether the storeman has confirmed the record.
        /// </summary>
        public static void StoreManConfirm(string id, bool isConfirm)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingMat item = db.Weld_UsingMat.FirstOrDefault(x => x.UsingMatId == id);
            if (item != null)
            {
                item.IsStoreManConfirm = isConfirm;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// The issue made against the plan (a plan is issued once).
        /// </summary>
        public static Model.Weld_UsingMat GetUsingMatByPlanId(string usingPlanId)
        {
            return Funs.DB.Weld_UsingMat.FirstOrDefault(x => x.UsingPlanId == usingPlanId);
        }

        /// <summary>
        /// How much has been issued against the plan (first and second issues).
        /// </summary>
        public static decimal GetUsingAmountSum(string usingPlanId)
        {
            var mats = Funs.DB.Weld_UsingMat.Where(x => x.UsingPlanId == usingPlanId).ToList();
            return mats.Sum(x => (x.Amount ?? 0) + (x.TwoAmount ?? 0));
        }

        public static void AddUsingMat(Model.Weld_UsingMat usingMat)
        {
            Model.SGGLDB db = Funs.DB;
            db.Weld_UsingMat.InsertOnSubmit(usingMat);
            db.SubmitChanges();
        }

        public static void UpdateUsingMat(Model.Weld_UsingMat usingMat)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingMat old = db.Weld_UsingMat.FirstOrDefault(x => x.UsingMatId == usingMat.UsingMatId);
            if (old != null)
            {
                old.ProjectId = usingMat.ProjectId;
                old.UsingPlanId = usingMat.UsingPlanId;
                old.StockInId = usingMat.StockInId;
                old.WeldId = usingMat.WeldId;
                old.UsePosition = usingMat.UsePosition;
                old.Amount = usingMat.Amount;
                old.TwoAmount = usingMat.TwoAmount;
                old.UsingMan = usingMat.UsingMan;
                old.StoreMan = usingMat.StoreMan;
                old.UsingDate = usingMat.UsingDate;
                old.Warrantybook = usingMat.Warrantybook;
                old.Number = usingMat.Number;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Records whether the material came back late (IsOnTime: true when overdue).
        /// </summary>
        public static void UsingMatIsOnTime(string usingMatId, bool isOnTime)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingMat old = db.Weld_UsingMat.FirstOrDefault(x => x.UsingMatId == usingMatId);
            if (old != null)
            {
                old.IsOnTime = isOnTime;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Closes the issue (its material has come back).
        /// </summary>
        public static void UsingMatIsColse(string usingMatId, bool isClose)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingMat old = db.Weld_UsingMat.FirstOrDefault(x => x.UsingMatId == usingMatId);
            if (old != null)
            {
                old.IsClose = isClose;
                db.SubmitChanges();
            }
        }
    }
}
