/*
 * Keeps repair process cards in HJGL_WeldingProcedure_WeldRepairCard, with reads from the table
 * and from the view HJGL_View_WeldRepairCard. Cards are inserted with a generated id when none is
 * given, updated whole through HJGL_EntityCopy.CopyColumns, and deleted by id.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Repair process cards (HJGL_WeldingProcedure_WeldRepairCard).
    /// </summary>
    public static class HJGL_WeldRepairCardService
    {
        public static Model.HJGL_WeldingProcedure_WeldRepairCard GetWeldRepairCardById(string id)
        {
            return Funs.DB.HJGL_WeldingProcedure_WeldRepairCard.FirstOrDefault(x => x.WeldRepairCardId == id);
        }

        /// <summary>
        /// The card with its joint, pipeline and project names (view HJGL_View_WeldRepairCard).
        /// </summary>
        public static Model.HJGL_View_WeldRepairCard GetWeldRepairCardViewById(string id)
        {
            // Reads the view, not the table, so the returned object is for display; edits go
            // through UpdateWeldRepairCard with a table row.
            return Funs.DB.HJGL_View_WeldRepairCard.FirstOrDefault(x => x.WeldRepairCardId == id);
        }

        public static void AddWeldRepairCard(Model.HJGL_WeldingProcedure_WeldRepairCard card)
        {
            Model.SGGLDB db = Funs.DB;
            // A caller-given WeldRepairCardId is kept; only a null or empty one is replaced by a
            // new id.
            if (string.IsNullOrEmpty(card.WeldRepairCardId))
            {
                card.WeldRepairCardId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_WeldRepairCard));
            }
            db.HJGL_WeldingProcedure_WeldRepairCard.InsertOnSubmit(card);
            db.SubmitChanges();
        }

        public static void UpdateWeldRepairCard(Model.HJGL_WeldingProcedure_WeldRepairCard card)
        {
            Model.SGGLDB db = Funs.DB;
            // Fetched from the same context that submits, so the copied values on the tracked row
            // are saved.
            var c = db.HJGL_WeldingProcedure_WeldRepairCard.FirstOrDefault(x => x.WeldRepairCardId == card.WeldRepairCardId);
            if (c != null)
            {
                // Runs only when the id was found; an unknown id leaves the table untouched.
                HJGL_EntityCopy.CopyColumns(card, c);
                db.SubmitChanges();
            }
        }

        public static void DeleteWeldRepairCardById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // Deleting a missing card is a no-op.
            var c = db.HJGL_WeldingProcedure_WeldRepairCard.FirstOrDefault(x => x.WeldRepairCardId == id);
            if (c != null)
            {
                db.HJGL_WeldingProcedure_WeldRepairCard.DeleteOnSubmit(c);
                db.SubmitChanges();
            }
        }
    }
}
