/*
 * Maintains the rows of material receipts, each tying a receipt to a component and a received
 * count. Rows are read by id or by receipt and component, edited one at a time, or removed for a
 * whole receipt.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The rows of a material receipt (HJGL_Match_InStorageItem).
    /// </summary>
    public static class HJGL_Match_InStorageItemService
    {
        public static Model.HJGL_Match_InStorageItem GetInStorageItemById(string id)
        {
            return Funs.DB.HJGL_Match_InStorageItem.FirstOrDefault(x => x.InStorageItemId == id);
        }

        public static void AddInStorageItem(Model.HJGL_Match_InStorageItem x)
        {
            Model.SGGLDB db = Funs.DB;
            db.HJGL_Match_InStorageItem.InsertOnSubmit(x);
            db.SubmitChanges();
        }

        public static void UpdateInStorageItem(Model.HJGL_Match_InStorageItem x)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_Match_InStorageItem.FirstOrDefault(y => y.InStorageItemId == x.InStorageItemId);
            if (old != null)
            {
                // Receipt and component ids are copied along with the count, so an update can move
                // a row to another receipt or component.
                old.InStorageId = x.InStorageId;
                old.MaterialId = x.MaterialId;
                old.InCount = x.InCount;
                db.SubmitChanges();
            }
        }

        public static void DeleteInStorageItem(string id)
        {
            Model.SGGLDB db = Funs.DB;
            var old = db.HJGL_Match_InStorageItem.FirstOrDefault(x => x.InStorageItemId == id);
            if (old != null)
            {
                db.HJGL_Match_InStorageItem.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        public static Model.HJGL_Match_InStorageItem GetInHJGL_Match_InStorageItemByInStorageIdMaterialId(string inStorageId, string materialId)
        {
            // Returns the receipt's row for this component, or null; if several rows share the
            // pair, one of them comes back with no set order.
            return Funs.DB.HJGL_Match_InStorageItem.FirstOrDefault(x => x.InStorageId == inStorageId && x.MaterialId == materialId);
        }

        public static void DelInStorageItemByInStorageId(string inStorageId)
        {
            Model.SGGLDB db = Funs.DB;
            // Rows are loaded first, so an empty receipt is detected and no submit is issued for
            // it.
            var rows = db.HJGL_Match_InStorageItem.Where(x => x.InStorageId == inStorageId).ToList();
            if (rows.Count > 0)
            {
                db.HJGL_Match_InStorageItem.DeleteAllOnSubmit(rows);
                db.SubmitChanges();
            }
        }
    }
}
