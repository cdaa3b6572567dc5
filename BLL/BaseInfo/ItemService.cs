/*
 * Maintains Base_Item rows: lookup by ItemId, a check whether an item text is already used, add,
 * update, delete and a drop-down filler. Writes go through Funs.DB and are submitted one call at a
 * time.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Items (Base_Item).
    /// </summary>
    public static class ItemService
    {
        public static Model.Base_Item GetItemById(string itemId)
        {
            return Funs.DB.Base_Item.FirstOrDefault(e => e.ItemId == itemId);
        }

        /// <summary>
        /// True when another row than itemId already has this item.
        /// </summary>
        public static bool IsExitItem(string item, string itemId)
        {
            // A null itemId (a new row) clashes with any row of the same text. A given id skips
            // its own row.
            return Funs.DB.Base_Item.FirstOrDefault(e => e.Item == item && (itemId == null || e.ItemId != itemId)) != null;
        }

        public static void AddItem(Model.Base_Item newItem)
        {
            Funs.DB.Base_Item.InsertOnSubmit(newItem);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateItem(Model.Base_Item newItem)
        {
            // Item and Remark are copied onto the stored row. If none has this ItemId, nothing is
            // saved.
            var old = Funs.DB.Base_Item.FirstOrDefault(e => e.ItemId == newItem.ItemId);
            if (old != null)
            {
                old.Item = newItem.Item;
                old.Remark = newItem.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteItemById(string itemId)
        {
            // No row means no delete and no error.
            var old = Funs.DB.Base_Item.FirstOrDefault(e => e.ItemId == itemId);
            if (old != null)
            {
                Funs.DB.Base_Item.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    
        /// <summary>
        /// Fills dropName with the items (Base_Item).
        /// </summary>
        public static void InitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "ItemId";
            dropName.DataTextField = "Item";
            // The rows are ordered by item text, with ItemId as the value and Item as the shown
            // text.
            dropName.DataSource = (from x in Funs.DB.Base_Item orderby x.Item select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
