using System.Linq;

namespace BLL
{
    /// <summary>
    /// Stores of the units (Weld_UnitStore).
    /// </summary>
    public static class UnitStoreService
    {
        public static Model.Weld_UnitStore GetUnitStoreById(string unitStoreId)
        {
            return Funs.DB.Weld_UnitStore.FirstOrDefault(x => x.UnitStoreId == unitStoreId);
        }

        /// <summary>
        /// The stores in use of the unit (of every unit when none is given).
        /// </summary>
        public static void InitUnitStoreDropDownList(FineUIPro.DropDownList dropName, string unitId, bool isShowPlease)
        {
            dropName.DataValueField = "UnitStoreId";
            dropName.DataTextField = "UnitStoreName";
            dropName.DataSource = (from x in Funs.DB.Weld_UnitStore
                                   where x.IsUse == true && (unitId == null || x.UnitId == unitId)
                                   orderby x.UnitStoreCode
                                   select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }

        /// <summary>
        /// Every store of the unit, in use or not.
        /// </summary>
        public static void InitUnitStoreAll(FineUIPro.DropDownList dropName, string unitId, bool isShowPlease)
        {
            dropName.DataValueField = "UnitStoreId";
            dropName.DataTextField = "UnitStoreName";
            dropName.DataSource = (from x in Funs.DB.Weld_UnitStore
                                   where x.UnitId == unitId
                                   orderby x.UnitStoreCode
                                   select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
