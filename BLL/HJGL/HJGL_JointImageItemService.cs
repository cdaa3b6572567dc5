/*
 * Maintains the welding parameter rows of a joint sketch: lookup, insert, update, delete, and the
 * rows of one sketch sorted by code. Update and delete find the stored row by JointImageItemId and
 * do nothing when it is absent.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding parameters of a joint sketch (HJGL_WeldingProcedure_JointImageItem).
    /// </summary>
    public static class HJGL_JointImageItemService
    {
        public static Model.HJGL_WeldingProcedure_JointImageItem GetJointImageItemById(string id)
        {
            return Funs.DB.HJGL_WeldingProcedure_JointImageItem.FirstOrDefault(e => e.JointImageItemId == id);
        }

        public static void AddJointImageItem(Model.HJGL_WeldingProcedure_JointImageItem item)
        {
            // No key is generated here; JointImageItemId is stored as the caller set it.
            var db = Funs.DB;
            db.HJGL_WeldingProcedure_JointImageItem.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateJointImageItem(Model.HJGL_WeldingProcedure_JointImageItem item)
        {
            var db = Funs.DB;
            var old = db.HJGL_WeldingProcedure_JointImageItem.FirstOrDefault(e => e.JointImageItemId == item.JointImageItemId);
            if (old != null)
            {
                // The parent sketch id is copied too, so an update can move the row to another
                // sketch; only these six columns change.
                old.JointImageId = item.JointImageId;
                old.Code = item.Code;
                old.WME_ID = item.WME_ID;
                old.WeldCurrent = item.WeldCurrent;
                old.WeldVoltage = item.WeldVoltage;
                old.WeldSpeed = item.WeldSpeed;
                db.SubmitChanges();
            }
        }

        public static void DeleteJointImageItemById(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_WeldingProcedure_JointImageItem.FirstOrDefault(e => e.JointImageItemId == id);
            if (old != null)
            {
                db.HJGL_WeldingProcedure_JointImageItem.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static List<Model.HJGL_WeldingProcedure_JointImageItem> GetJointImageItemListByJointImageId(string jointImageId)
        {
            // Filters by sketch, then sorts ascending by Code; an unknown sketch id gives an empty
            // list.
            return (from x in Funs.DB.HJGL_WeldingProcedure_JointImageItem where x.JointImageId == jointImageId orderby x.Code select x).ToList();
        }

    }
}
