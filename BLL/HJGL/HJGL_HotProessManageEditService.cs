/*
 * Maintains heat treatment records and their item rows. Items are added one per joint and step,
 * and GetSortIndex gives the next position among a joint's rows of one process type in a trust.
 * Records are updated by copying every mapped non-key column through HJGL_EntityCopy. Item rows
 * can be removed singly, by record or by trust, and View_HotProessItem serves the joined rows for
 * display.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Heat treatment record rows of a trust (HJGL_HotProessItem).
    /// </summary>
    public static class HJGL_HotProessManageEditService
    {
        /// <summary>
        /// The next sort index of a joint's step in a trust (1 for the first).
        /// </summary>
        public static int? GetSortIndex(string hotProessTrustId, string jotId, string proessTypes)
        {
            // The index is the count of existing rows for the same trust, joint and process type
            // plus one: with two such rows it returns 3. It comes from the count, not from the
            // largest stored index, and it is never null.
            return Funs.DB.HJGL_HotProessItem.Count(x => x.HotProessTrustId == hotProessTrustId && x.JOT_ID == jotId && x.ProessTypes == proessTypes) + 1;
        }

        /// <summary>
        /// Adds a row; the callers pass the record's number and date as the page shows them (the date, when
        /// given, is the row's heat treatment date).
        /// </summary>
        public static void AddHotProessItem(Model.HJGL_HotProessItem item, string hotProessNo, string hotProessDate)
        {
            Model.SGGLDB db = Funs.DB;
            // A null or empty date leaves item.HotProessDate as the caller set it; otherwise the
            // text is converted by Funs.GetNewDateTime and replaces it.
            if (!string.IsNullOrEmpty(hotProessDate))
            {
                item.HotProessDate = Funs.GetNewDateTime(hotProessDate);
            }
            db.HJGL_HotProessItem.InsertOnSubmit(item);
            db.SubmitChanges();
        }
    

        public static Model.HJGL_HotProess GetHotProessByID(string id)
        {
            return Funs.DB.HJGL_HotProess.FirstOrDefault(x => x.HotProessId == id);
        }

        public static void AddHotProess(Model.HJGL_HotProess hotProess)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_HotProess.InsertOnSubmit(hotProess);
            db.SubmitChanges();
        }

        public static void UpdateHotProess(Model.HJGL_HotProess hotProess)
        {
            Model.SGGLDB db = Funs.DB;
            var h = db.HJGL_HotProess.FirstOrDefault(x => x.HotProessId == hotProess.HotProessId);
            if (h != null)
            {
                // Copies every mapped column except the key from the incoming record, nulls
                // included, so fields the caller left empty are cleared in the stored row.
                HJGL_EntityCopy.CopyColumns(hotProess, h);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// A record number used by another record of the project.
        /// </summary>
        public static bool IsExistHotProessNO(string hotProessNo, string hotProessId, string projectId)
        {
            // A null hotProessId checks every record of the project, as for a new record;
            // otherwise the record being edited is excluded. The number is compared only within
            // that project.
            return Funs.DB.HJGL_HotProess.Any(x => x.HotProessNo == hotProessNo && x.ProjectId == projectId && (hotProessId == null || x.HotProessId != hotProessId));
        }

        public static Model.HJGL_HotProessItem GetHotProessItemByHotProessItemId(string id)
        {
            return Funs.DB.HJGL_HotProessItem.FirstOrDefault(x => x.HotProessItemId == id);
        }

        public static void DeleteHotProessItemByHotProessItemId(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // Deletes every row with this id in one submit; when none matches, the submit has
            // nothing to send.
            db.HJGL_HotProessItem.DeleteAllOnSubmit(db.HJGL_HotProessItem.Where(x => x.HotProessItemId == id));
            db.SubmitChanges();
        }

        public static void DeleteHotProessItemByHotProessId(string hotProessId)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_HotProessItem.DeleteAllOnSubmit(db.HJGL_HotProessItem.Where(x => x.HotProessId == hotProessId));
            db.SubmitChanges();
        }

        public static void DeleteHotProessItemByHotProessTrustId(string hotProessTrustId)
        {
            Model.SGGLDB db = Funs.DB;
            // Removes all item rows of the trust, across its records, in one submit.
            db.HJGL_HotProessItem.DeleteAllOnSubmit(db.HJGL_HotProessItem.Where(x => x.HotProessTrustId == hotProessTrustId));
            db.SubmitChanges();
        }

        public static List<Model.View_HotProessItem> GetViewHotProessItemListByID(string hotProessId)
        {
            return Funs.DB.View_HotProessItem.Where(x => x.HotProessId == hotProessId).ToList();
        }

        public static Model.View_HotProessItem GetViewHotProessItemByJOT_ID(string jotId)
        {
            // Takes the first view row for the joint with no ordering, so when the joint has
            // several rows, the database decides which one comes back.
            return Funs.DB.View_HotProessItem.FirstOrDefault(x => x.JOT_ID == jotId);
        }
}
}
