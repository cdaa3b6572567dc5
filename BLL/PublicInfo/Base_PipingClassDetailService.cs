/*
 * Maintains the inspection rules of piping classes. Each Base_PipingClassDetail row points to one
 * class by PipingClassId and holds weld type, detection type and rate ids, an acceptance level,
 * and size and thickness ranges. Reads use either the table or View_Base_PipingClassDetail, which
 * adds the related codes. Writes go through Funs.DB, each with its own SubmitChanges.
 * DeleteAllPipingClassDetail clears a class in a single submit, after which new rows can be added
 * one by one with AddPipingClassDetail.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Inspection rules of a piping class (Base_PipingClassDetail, View_Base_PipingClassDetail).
    /// </summary>
    public static class Base_PipingClassDetailService
    {
        public static Model.Base_PipingClassDetail GetPipingClassDetailById(string pipingClassDetailId)
        {
            // Returns null when no detail has this id.
            return Funs.DB.Base_PipingClassDetail.FirstOrDefault(x => x.PipingClassDetailId == pipingClassDetailId);
        }

        /// <summary>
        /// The detail with the codes of its class, weld type, detection type and rate.
        /// </summary>
        public static Model.View_Base_PipingClassDetail GetViewPipingClassDetailById(string pipingClassDetailId)
        {
            // This is the same id lookup against the view, and it returns null when the view has
            // no such row.
            return Funs.DB.View_Base_PipingClassDetail.FirstOrDefault(x => x.PipingClassDetailId == pipingClassDetailId);
        }

        public static List<Model.Base_PipingClassDetail> GetPipingClassDetailByPipingClassId(string pipingClassId)
        {
            // Returns an empty list when the class has no rules. No order is applied.
            return (from x in Funs.DB.Base_PipingClassDetail where x.PipingClassId == pipingClassId select x).ToList();
        }

        public static void AddPipingClassDetail(Model.Base_PipingClassDetail detail)
        {
            // PipingClassId must already be set on the detail, since the update method never
            // changes it later.
            Funs.DB.Base_PipingClassDetail.InsertOnSubmit(detail);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Updates the rule; the piping class it belongs to stays.
        /// </summary>
        public static void UpdatePipingClassDetail(Model.Base_PipingClassDetail detail)
        {
            var old = Funs.DB.Base_PipingClassDetail.FirstOrDefault(x => x.PipingClassDetailId == detail.PipingClassDetailId);
            if (old != null)
            {
                // Every rule field is copied, including both ends of the size and thickness
                // ranges. An unknown id writes nothing.
                old.WeldTypeId = detail.WeldTypeId;
                old.DetectionTypeId = detail.DetectionTypeId;
                old.DetectionRateId = detail.DetectionRateId;
                old.AcceptLevel = detail.AcceptLevel;
                old.SizeMin = detail.SizeMin;
                old.SizeMax = detail.SizeMax;
                old.ThicknessMin = detail.ThicknessMin;
                old.ThicknessMax = detail.ThicknessMax;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeletePipingClassDetailById(string pipingClassDetailId)
        {
            // An unknown id is ignored and nothing is submitted.
            var old = Funs.DB.Base_PipingClassDetail.FirstOrDefault(x => x.PipingClassDetailId == pipingClassDetailId);
            if (old != null)
            {
                Funs.DB.Base_PipingClassDetail.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// Deletes every detail of the piping class (before an import replaces them).
        /// </summary>
        public static void DeleteAllPipingClassDetail(string pipingClassId)
        {
            // The rows are loaded first because DeleteAllOnSubmit needs the entities. When the
            // class has none, no submit is made.
            var olds = (from x in Funs.DB.Base_PipingClassDetail where x.PipingClassId == pipingClassId select x).ToList();
            if (olds.Count > 0)
            {
                Funs.DB.Base_PipingClassDetail.DeleteAllOnSubmit(olds);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
