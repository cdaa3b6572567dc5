/*
 * Keeps Weld_UsingPlan rows: adding, editing, deleting and reading plans, and setting their state
 * flags one at a time. Each writer loads the plan by UsingPlanId from Funs.DB's context and
 * submits on that same reference, doing nothing when no plan matches. UpdateUsingPlan carries the
 * form fields. Finishing, cancelling, submitting and the second-confirmation mark each have their
 * own method. The form save leaves that state as it is, except for IsCancel, CancelDate,
 * CancelResult and IsSubmit, which it also copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Plans of welding material use (Weld_UsingPlan).
    /// </summary>
    public static class UsingPlanService
    {
        /// <summary>
        /// Marks the plan finished, confirmed by the storeman, now.
        /// </summary>
        public static void UpdateIsFinish(string usingPlanId, string storemanId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingPlan plan = db.Weld_UsingPlan.FirstOrDefault(x => x.UsingPlanId == usingPlanId);
            if (plan != null)
            {
                // FinishMan takes the storeman id and FinishDate the server's local clock; the
                // plan's other flags are not checked or changed.
                plan.IsFinish = true;
                plan.FinishMan = storemanId;
                plan.FinishDate = DateTime.Now;
                db.SubmitChanges();
            }
        }

        public static Model.Weld_UsingPlan GetUsingPlanById(string usingPlanId)
        {
            return Funs.DB.Weld_UsingPlan.FirstOrDefault(x => x.UsingPlanId == usingPlanId);
        }

        /// <summary>
        /// How many plans name the material.
        /// </summary>
        public static int GetUsingPlanByWeldId(string weldId)
        {
            // A count above zero means at least one plan names the material.
            return Funs.DB.Weld_UsingPlan.Count(x => x.WeldId == weldId);
        }

        /// <summary>
        /// The welder's plans for the day and time slot.
        /// </summary>
        public static List<Model.Weld_UsingPlan> GetWelderCurTimePlan(string welderId, DateTime? orderDate, string orderTime)
        {
            // OrderDate is compared as a whole DateTime, so a value with a time of day matches
            // only plans stored with that same time; OrderTime must match as exact text.
            return (from x in Funs.DB.Weld_UsingPlan
                    where x.UsingManOne == welderId && x.OrderDate == orderDate && x.OrderTime == orderTime
                    select x).ToList();
        }

        public static void AddUsingPlan(Model.Weld_UsingPlan usingPlan)
        {
            Model.SGGLDB db = Funs.DB;
            db.Weld_UsingPlan.InsertOnSubmit(usingPlan);
            db.SubmitChanges();
        }

        public static void UpdateUsingPlan(Model.Weld_UsingPlan usingPlan)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingPlan old = db.Weld_UsingPlan.FirstOrDefault(x => x.UsingPlanId == usingPlan.UsingPlanId);
            if (old != null)
            {
                old.ProjectId = usingPlan.ProjectId;
                old.WeldId = usingPlan.WeldId;
                old.UsePosition = usingPlan.UsePosition;
                old.UsingUnit = usingPlan.UsingUnit;
                old.TeamGroupId = usingPlan.TeamGroupId;
                old.STE_ID = usingPlan.STE_ID;
                old.STE_Name = usingPlan.STE_Name;
                old.Amount = usingPlan.Amount;
                old.UsingManOne = usingPlan.UsingManOne;
                old.InPutMan = usingPlan.InPutMan;
                old.InPutDate = usingPlan.InPutDate;
                old.OrderDate = usingPlan.OrderDate;
                old.OrderTime = usingPlan.OrderTime;
                // Cancel and submit state are copied from the passed object as well, so it must
                // carry their current values or a form save will overwrite them.
                old.CancelDate = usingPlan.CancelDate;
                old.IsCancel = usingPlan.IsCancel;
                old.CancelResult = usingPlan.CancelResult;
                old.IsSubmit = usingPlan.IsSubmit;
                old.IsSteelStru = usingPlan.IsSteelStru;
                db.SubmitChanges();
            }
        }

        public static void DeleteUsingPlanById(string usingPlanId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingPlan old = db.Weld_UsingPlan.FirstOrDefault(x => x.UsingPlanId == usingPlanId);
            if (old != null)
            {
                // Only the plan row is removed; issues in Weld_UsingMat that name this plan are
                // not touched here.
                db.Weld_UsingPlan.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Cancels the plan now, for the reason given.
        /// </summary>
        public static void UpdateIsCancel(string usingPlanId, string cancelResult)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingPlan old = db.Weld_UsingPlan.FirstOrDefault(x => x.UsingPlanId == usingPlanId);
            if (old != null)
            {
                old.IsCancel = true;
                // The cancel time is taken now and replaces any earlier CancelDate; IsFinish is
                // left as it is.
                old.CancelDate = DateTime.Now;
                old.CancelResult = cancelResult;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Marks whether the plan needs a second confirmation.
        /// </summary>
        public static void UpdateIsNeedConfirm(string usingPlanId, bool isNeedConfirm)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingPlan old = db.Weld_UsingPlan.FirstOrDefault(x => x.UsingPlanId == usingPlanId);
            if (old != null)
            {
                // Unlike the other flag setters in this class, this one can clear the flag as well
                // as set it.
                old.IsNeedConfirm = isNeedConfirm;
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Submits the plan (a welder's own plan, approved).
        /// </summary>
        public static void UpdateIsSubmit(string usingPlanId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Weld_UsingPlan old = db.Weld_UsingPlan.FirstOrDefault(x => x.UsingPlanId == usingPlanId);
            if (old != null)
            {
                // This only ever sets the flag to true; in this class it can be cleared only
                // through UpdateUsingPlan.
                old.IsSubmit = true;
                db.SubmitChanges();
            }
        }
    }
}
