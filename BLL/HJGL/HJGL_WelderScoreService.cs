/*
 * Reads, adds, updates and deletes a welder's past-work rows in HJGL_BS_WelderScore, each call
 * loading and submitting through its own Funs.DB local.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// A welder's past work (HJGL_BS_WelderScore).
    /// </summary>
    public static class HJGL_WelderScoreService
    {
        public static Model.HJGL_BS_WelderScore GetWelderScoreByWelderScoreId(string id)
        {
            return Funs.DB.HJGL_BS_WelderScore.FirstOrDefault(x => x.WelderScoreId == id);
        }

        public static void AddWelderScore(Model.HJGL_BS_WelderScore x)
        {
            // No ID is generated here, so the row goes in with whatever WelderScoreId the caller
            // set.
            Model.SGGLDB db = Funs.DB;
            db.HJGL_BS_WelderScore.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        public static void UpdateWelderScore(Model.HJGL_BS_WelderScore x)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_BS_WelderScore.FirstOrDefault(y => y.WelderScoreId == x.WelderScoreId);
            if (old != null)
            {
                // Only these columns are copied from the argument; any others on the stored row
                // stay, and an unknown id changes nothing.
                old.WED_ID = x.WED_ID;
                old.ProjectName = x.ProjectName;
                old.UnitName = x.UnitName;
                old.TotalJot = x.TotalJot;
                old.QualifiedJot = x.QualifiedJot;
                old.WeldRange = x.WeldRange;
                old.Remark = x.Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteWelderScore(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // Deleting an unknown id does nothing.
            var old = db.HJGL_BS_WelderScore.FirstOrDefault(x => x.WelderScoreId == id);
            if (old != null)
            {
                db.HJGL_BS_WelderScore.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
