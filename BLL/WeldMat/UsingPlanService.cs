using System;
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
                plan.IsFinish = true;
                plan.FinishMan = storemanId;
                plan.FinishDate = DateTime.Now;
                db.SubmitChanges();
            }
        }
    }
}
