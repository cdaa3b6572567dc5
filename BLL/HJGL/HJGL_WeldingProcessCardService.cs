/*
 * Looks up, inserts, updates and deletes welding process cards in
 * HJGL_WeldingProcedure_WeldingProcessCard, each write loading and submitting through one Funs.DB
 * local.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding process cards (HJGL_WeldingProcedure_WeldingProcessCard).
    /// </summary>
    public static class HJGL_WeldingProcessCardService
    {
        public static Model.HJGL_WeldingProcedure_WeldingProcessCard GetWeldingProcessCardById(string id)
        {
            return Funs.DB.HJGL_WeldingProcedure_WeldingProcessCard.FirstOrDefault(x => x.WeldingProcessCardId == id);
        }

        public static void AddWeldingProcessCard(Model.HJGL_WeldingProcedure_WeldingProcessCard card)
        {
            Model.SGGLDB db = Funs.DB;
            // A null or empty WeldingProcessCardId gets a new one from SQLHelper.GetNewID; a set
            // one is kept.
            if (string.IsNullOrEmpty(card.WeldingProcessCardId))
            {
                card.WeldingProcessCardId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_WeldingProcessCard));
            }
            db.HJGL_WeldingProcedure_WeldingProcessCard.InsertOnSubmit(card);
            db.SubmitChanges();
        }

        public static void UpdateWeldingProcessCard(Model.HJGL_WeldingProcedure_WeldingProcessCard card)
        {
            Model.SGGLDB db = Funs.DB;
            var c = db.HJGL_WeldingProcedure_WeldingProcessCard.FirstOrDefault(x => x.WeldingProcessCardId == card.WeldingProcessCardId);
            if (c != null)
            {
                // Unlike the procedure update, there is no same-instance check and the submit only
                // happens when the card was found; the argument and the loaded row are passed to
                // HJGL_EntityCopy.CopyColumns.
                HJGL_EntityCopy.CopyColumns(card, c);
                db.SubmitChanges();
            }
        }

        public static void DeleteWeldingProcessCardById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // An unknown id deletes nothing.
            var c = db.HJGL_WeldingProcedure_WeldingProcessCard.FirstOrDefault(x => x.WeldingProcessCardId == id);
            if (c != null)
            {
                db.HJGL_WeldingProcedure_WeldingProcessCard.DeleteOnSubmit(c);
                db.SubmitChanges();
            }
        }
    }
}
