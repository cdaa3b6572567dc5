/*
 * Reads the weld-type table Base_WeldType through Funs.DB. It offers a single lookup and a
 * drop-down list sorted by code, with no write methods.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Weld types (Base_WeldType).
    /// </summary>
    public static class Base_WeldTypeService
    {
        public static Model.Base_WeldType GetWeldTypeByWeldTypeId(string weldTypeId)
        {
            // Returns null when no weld type has this id.
            return Funs.DB.Base_WeldType.FirstOrDefault(x => x.WeldTypeId == weldTypeId);
        }

        /// <summary>
        /// The weld types (text WeldTypeCode, value WeldTypeId).
        /// </summary>
        public static void InitWeldTypeDropDownList(FineUIPro.DropDownList dropName, string pleaseText, bool isShowPlease)
        {
            // pleaseText comes before isShowPlease here. The please-select entry is added after
            // DataBind when requested.
            dropName.DataValueField = "WeldTypeId";
            dropName.DataTextField = "WeldTypeCode";
            dropName.DataSource = (from x in Funs.DB.Base_WeldType orderby x.WeldTypeCode select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }
    }
}
