using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding material in stock (Weld_StockIn).
    /// </summary>
    public static class StockInService
    {
        /// <summary>
        /// Material given back returns to the stock record as recycled stock (RecycleAmount), which
        /// the second issue (TwoAmount) takes from.
        /// </summary>
        public static void UpdateStockInAmount(string stockInId, decimal amount)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_StockIn stockIn = db.Weld_StockIn.FirstOrDefault(x => x.StockInId == stockInId);
            if (stockIn != null)
            {
                stockIn.RecycleAmount = (stockIn.RecycleAmount ?? 0) + amount;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// A return changed from the old amount to the new one: the recycled stock moves by the difference.
        /// </summary>
        public static void UpdateStockInAmount(string stockInId, decimal oldAmount, decimal newAmount)
        {
            UpdateStockInAmount(stockInId, newAmount - oldAmount);
        }

        public static Model.Weld_StockIn GetStockInById(string stockInId)
        {
            return Funs.DB.Weld_StockIn.FirstOrDefault(x => x.StockInId == stockInId);
        }

        /// <summary>
        /// How many stock-in records (Flag 1) hold the material.
        /// </summary>
        public static int GetStockInByWeldId(string weldId)
        {
            return Funs.DB.Weld_StockIn.Count(x => x.WeldId == weldId && x.Flag == "1");
        }

        public static List<Model.Weld_StockIn> GetStockInListByWeldId(string weldId)
        {
            return (from x in Funs.DB.Weld_StockIn where x.WeldId == weldId select x).ToList();
        }

        /// <summary>
        /// Adds the record; one with a re-inspection date waits for its re-inspection (IsReview).
        /// </summary>
        public static void AddStockIn(Model.Weld_StockIn stockIn)
        {
            stockIn.IsReview = stockIn.ReviewDate.HasValue;
            Model.SGGLDB db = Funs.DB;
            db.Weld_StockIn.InsertOnSubmit(stockIn);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the record as entered.
        /// </summary>
        public static void UpdateStockIn(Model.Weld_StockIn stockIn)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_StockIn old = db.Weld_StockIn.FirstOrDefault(x => x.StockInId == stockIn.StockInId);
            if (old != null)
            {
                old.WeldId = stockIn.WeldId;
                old.Amount = stockIn.Amount;
                SetFields(old, stockIn);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Saves a record that material has been issued from: its material and amount stay.
        /// </summary>
        public static void UpdateStockIn1(Model.Weld_StockIn stockIn)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_StockIn old = db.Weld_StockIn.FirstOrDefault(x => x.StockInId == stockIn.StockInId);
            if (old != null)
            {
                SetFields(old, stockIn);
                db.SubmitChanges();
            }
        }

        private static void SetFields(Model.Weld_StockIn old, Model.Weld_StockIn stockIn)
        {
            old.Weight = stockIn.Weight;
            old.Materialman = stockIn.Materialman;
            old.InStockDate = stockIn.InStockDate;
            old.ReviewDate = stockIn.ReviewDate;
            old.IsReview = stockIn.ReviewDate.HasValue;
            old.Warrantybook = stockIn.Warrantybook;
            old.HeartNo = stockIn.HeartNo;
            old.UnitStoreId = stockIn.UnitStoreId;
            old.Flag = stockIn.Flag;
            old.RecycleWeight = stockIn.RecycleWeight;
            if (stockIn.AttachUrl != null)
            {
                old.AttachUrl = stockIn.AttachUrl;
            }
        }

        public static void UpdateAttachFile(string stockInId, string attachUrl)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_StockIn old = db.Weld_StockIn.FirstOrDefault(x => x.StockInId == stockInId);
            if (old != null)
            {
                old.AttachUrl = attachUrl;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Saves the re-inspection: who, when and its result.
        /// </summary>
        public static void UpdateStockInCheck(Model.Weld_StockIn stockIn)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_StockIn old = db.Weld_StockIn.FirstOrDefault(x => x.StockInId == stockIn.StockInId);
            if (old != null)
            {
                old.ReviewMan = stockIn.ReviewMan;
                old.ReviewDate = stockIn.ReviewDate;
                old.ReviewResult = stockIn.ReviewResult;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Confirms the warranty book (or takes the confirmation back with nulls).
        /// </summary>
        public static void WarrantybookSure(string stockInId, bool? isSure, string sureMan)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_StockIn old = db.Weld_StockIn.FirstOrDefault(x => x.StockInId == stockInId);
            if (old != null)
            {
                old.IsSure = isSure;
                old.SureMan = sureMan;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Material issued from the record: the first issue (amount) adds to the amount in use, the
        /// second issue (twoAmount) takes from the recycled stock.
        /// </summary>
        public static void UpdateStockInUsingAmount(string stockInId, decimal? amount, decimal? twoAmount)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_StockIn old = db.Weld_StockIn.FirstOrDefault(x => x.StockInId == stockInId);
            if (old != null)
            {
                old.UsingAmount = (old.UsingAmount ?? 0) + (amount ?? 0);
                if (twoAmount.HasValue && twoAmount != 0)
                {
                    old.RecycleAmount = (old.RecycleAmount ?? 0) - twoAmount.Value;
                }
                db.SubmitChanges();
            }
        }

        public static void DeleteStockInById(string stockInId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_StockIn old = db.Weld_StockIn.FirstOrDefault(x => x.StockInId == stockInId);
            if (old != null)
            {
                db.Weld_StockIn.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
