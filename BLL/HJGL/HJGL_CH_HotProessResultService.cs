/*
 * Adds, reads, updates and bulk-deletes heat treatment results, which belong to a heat treatment
 * trust through HotProessTrustId. Each method works on the Funs.DB context and submits at once.
 */
using System.Linq;
using System.Collections.Generic;
using System;
namespace BLL
{
    /// <summary>
    /// Heat treatment results of a trust's joints (HJGL_CH_HotProessResult).
    /// </summary>
    public static class HJGL_CH_HotProessResultService
    {
        public static void AddHotProessResult(Model.HJGL_CH_HotProessResult result)
        {
            Model.SGGLDB db = Funs.DB;
            // A new id comes from SQLHelper.GetNewID only when the caller left HotProessResultId
            // empty.
            if (string.IsNullOrEmpty(result.HotProessResultId))
            {
                result.HotProessResultId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_HotProessResult));
            }
            db.HJGL_CH_HotProessResult.InsertOnSubmit(result);
            db.SubmitChanges();
        }
    

        public static Model.HJGL_CH_HotProessResult GetHotProessResultByID(string id)
        {
            return Funs.DB.HJGL_CH_HotProessResult.FirstOrDefault(x => x.HotProessResultId == id);
        }

        public static void UpdateHotProessResult(Model.HJGL_CH_HotProessResult result)
        {
            Model.SGGLDB db = Funs.DB;
            // Only a stored result with the same id is changed; an unknown id changes nothing and
            // submits nothing.
            var r = db.HJGL_CH_HotProessResult.FirstOrDefault(x => x.HotProessResultId == result.HotProessResultId);
            if (r != null)
            {
                HJGL_EntityCopy.CopyColumns(result, r);
                db.SubmitChanges();
            }
        }

        public static void DeleteHotProessResultsyHotProessTrustId(string hotProessTrustId)
        {
            Model.SGGLDB db = Funs.DB;
            // Every result of the trust is queued for deletion and written in one submit; a trust
            // with no results writes nothing.
            db.HJGL_CH_HotProessResult.DeleteAllOnSubmit(db.HJGL_CH_HotProessResult.Where(x => x.HotProessTrustId == hotProessTrustId));
            db.SubmitChanges();
        }
}
}
