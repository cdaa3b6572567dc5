/*
 * Maintains joint sketch rows: lookup by id, insert, an update of name and remark, delete, and a
 * name-sorted list. Writes use the context held in a local and submit at once; update and delete
 * skip when the id is unknown.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding joint sketches (HJGL_WeldingProcedure_JointImage).
    /// </summary>
    public static class HJGL_JointImageService
    {
        public static Model.HJGL_WeldingProcedure_JointImage GetJointImageById(string id)
        {
            return Funs.DB.HJGL_WeldingProcedure_JointImage.FirstOrDefault(e => e.JointImageId == id);
        }

        public static void AddJointImage(Model.HJGL_WeldingProcedure_JointImage item)
        {
            var db = Funs.DB;
            db.HJGL_WeldingProcedure_JointImage.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateJointImage(Model.HJGL_WeldingProcedure_JointImage item)
        {
            var db = Funs.DB;
            var old = db.HJGL_WeldingProcedure_JointImage.FirstOrDefault(e => e.JointImageId == item.JointImageId);
            if (old != null)
            {
                // Only name and remark are overwritten; the key and other columns keep their
                // stored values.
                old.JointImageName = item.JointImageName;
                old.Remark = item.Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteJointImageById(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_WeldingProcedure_JointImage.FirstOrDefault(e => e.JointImageId == id);
            if (old != null)
            {
                // Deletes only the sketch row; its parameter rows in
                // HJGL_WeldingProcedure_JointImageItem are not touched here.
                db.HJGL_WeldingProcedure_JointImage.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static List<Model.HJGL_WeldingProcedure_JointImage> GetJointImageList()
        {
            // Loads all sketches in one query, ascending by JointImageName.
            return (from x in Funs.DB.HJGL_WeldingProcedure_JointImage orderby x.JointImageName select x).ToList();
        }

    }
}
