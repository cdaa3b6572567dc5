/*
 * Manages Base_FOType rows: get by FOTypeId, test whether an FOType value is taken, add, change,
 * remove and bind a drop-down. All access goes through Funs.DB, with one SubmitChanges per write
 * method.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// FO types (Base_FOType).
    /// </summary>
    public static class FOTypeService
    {
        public static Model.Base_FOType GetFoTypeById(string fOTypeId)
        {
            return Funs.DB.Base_FOType.FirstOrDefault(e => e.FOTypeId == fOTypeId);
        }

        /// <summary>
        /// True when another row than fOTypeId already has this fOType.
        /// </summary>
        public static bool IsExitFOType(string fOType, string fOTypeId)
        {
            // When fOTypeId is null, any row with the value clashes. Otherwise that row is
            // excluded, so saving unchanged text passes.
            return Funs.DB.Base_FOType.FirstOrDefault(e => e.FOType == fOType && (fOTypeId == null || e.FOTypeId != fOTypeId)) != null;
        }

        public static void AddFOType(Model.Base_FOType fOType)
        {
            Funs.DB.Base_FOType.InsertOnSubmit(fOType);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateFOType(Model.Base_FOType fOType)
        {
            // Only FOType and Remark change. With no matching row, nothing is saved.
            var old = Funs.DB.Base_FOType.FirstOrDefault(e => e.FOTypeId == fOType.FOTypeId);
            if (old != null)
            {
                old.FOType = fOType.FOType;
                old.Remark = fOType.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteFOTypeById(string fOTypeId)
        {
            // A missing id is a no-op.
            var old = Funs.DB.Base_FOType.FirstOrDefault(e => e.FOTypeId == fOTypeId);
            if (old != null)
            {
                Funs.DB.Base_FOType.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    
        /// <summary>
        /// Fills dropName with the FO types (Base_FOType).
        /// </summary>
        public static void InitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "FOTypeId";
            dropName.DataTextField = "FOType";
            // The rows are sorted by FOType text, and FOTypeId is the bound value.
            dropName.DataSource = (from x in Funs.DB.Base_FOType orderby x.FOType select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
