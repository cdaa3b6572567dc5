/*
 * Keeps heat treatment process cards in HJGL_WeldingProcedure_WeldHotProcessCard: look-up, insert
 * with a generated WeldHpcId when none is given, whole-row update through
 * HJGL_EntityCopy.CopyColumns, and delete by id.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Heat treatment process cards (HJGL_WeldingProcedure_WeldHotProcessCard).
    /// </summary>
    public static class HJGL_WeldHotProcessCardService
    {
        public static Model.HJGL_WeldingProcedure_WeldHotProcessCard GetWeldHotProcessCardById(string id)
        {
            return Funs.DB.HJGL_WeldingProcedure_WeldHotProcessCard.FirstOrDefault(x => x.WeldHpcId == id);
        }

        public static void AddWeldHotProcessCard(Model.HJGL_WeldingProcedure_WeldHotProcessCard card)
        {
            Model.SGGLDB db = Funs.DB;
            // SQLHelper.GetNewID is called only when WeldHpcId is null or empty.
            if (string.IsNullOrEmpty(card.WeldHpcId))
            {
                card.WeldHpcId = SQLHelper.GetNewID(typeof(Model.HJGL_WeldingProcedure_WeldHotProcessCard));
            }
            db.HJGL_WeldingProcedure_WeldHotProcessCard.InsertOnSubmit(card);
            db.SubmitChanges();
        }

        public static void UpdateWeldHotProcessCard(Model.HJGL_WeldingProcedure_WeldHotProcessCard card)
        {
            Model.SGGLDB db = Funs.DB;
            // Looked up through the context that will submit, so the values set on the found row
            // are tracked and saved.
            var c = db.HJGL_WeldingProcedure_WeldHotProcessCard.FirstOrDefault(x => x.WeldHpcId == card.WeldHpcId);
            if (c != null)
            {
                // Unlike the trust and remake updates, there is no same-object check; the argument
                // and the stored row are always both handed to CopyColumns.
                HJGL_EntityCopy.CopyColumns(card, c);
                db.SubmitChanges();
            }
        }

        public static void DeleteWeldHotProcessCardById(string id)
        {
            Model.SGGLDB db = Funs.DB;
            // An unknown id does nothing, with no error.
            var c = db.HJGL_WeldingProcedure_WeldHotProcessCard.FirstOrDefault(x => x.WeldHpcId == id);
            if (c != null)
            {
                db.HJGL_WeldingProcedure_WeldHotProcessCard.DeleteOnSubmit(c);
                db.SubmitChanges();
            }
        }
    }
}
