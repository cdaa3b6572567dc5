using System.Linq;

namespace BLL
{
    /// <summary>
    /// Joints of a repair request (HJGL_CH_RepairItem).
    /// </summary>
    public static class HJGL_RepairItemService
    {
        public static Model.HJGL_CH_RepairItem GetRepairItemByID(string id)
        {
            return Funs.DB.HJGL_CH_RepairItem.FirstOrDefault(x => x.CH_RepairItemId == id);
        }

        public static void AddCH_RepairItem(Model.HJGL_CH_RepairItem item)
        {
            Model.SGGLDB db = Funs.DB;
            if (string.IsNullOrEmpty(item.CH_RepairItemId))
            {
                item.CH_RepairItemId = SQLHelper.GetNewID(typeof(Model.HJGL_CH_RepairItem));
            }
            db.HJGL_CH_RepairItem.InsertOnSubmit(item);
            db.SubmitChanges();
        }
    }
}
