/*
 * Maintains the groove-type table Base_GrooveType through Funs.DB, with lookup, add, update,
 * delete, a code-uniqueness check and a drop-down list sorted by code. Each write that takes
 * effect calls SubmitChanges itself. The write methods do not check for duplicate codes, so
 * IsExistGrooveTypeCode is meant to be called before them.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Groove types (Base_GrooveType).
    /// </summary>
    public static class Base_GrooveTypeService
    {
        public static Model.Base_GrooveType GetGrooveTypeByGrooveTypeId(string id)
        {
            // Returns null if the id is unknown.
            return Funs.DB.Base_GrooveType.FirstOrDefault(x => x.GrooveTypeId == id);
        }

        public static void DeleteGrooveTypeByGrooveTypeId(string id)
        {
            var old = Funs.DB.Base_GrooveType.FirstOrDefault(x => x.GrooveTypeId == id);
            // A missing row makes this a silent no-op.
            if (old != null)
            {
                Funs.DB.Base_GrooveType.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The groove types (text GrooveTypeCode, value GrooveTypeId).
        /// </summary>
        public static void InitGrooveTypeDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "GrooveTypeId";
            dropName.DataTextField = "GrooveTypeCode";
            // Rows are sorted by GrooveTypeCode. The please-select entry, when requested, is added
            // after DataBind.
            dropName.DataSource = (from x in Funs.DB.Base_GrooveType orderby x.GrooveTypeCode select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }

        /// <summary>
        /// 坡口代号是否已被其他记录使用（id 为当前记录，新增时为空）
        /// </summary>
        public static bool IsExistGrooveTypeCode(string grooveTypeCode, string id)
        {
            // If id is null, any row with the code is a clash. Otherwise the record with that id
            // is ignored.
            return Funs.DB.Base_GrooveType.Any(x => x.GrooveTypeCode == grooveTypeCode && (id == null || x.GrooveTypeId != id));
        }

        public static void AddGrooveType(Model.Base_GrooveType grooveType)
        {
            Funs.DB.Base_GrooveType.InsertOnSubmit(grooveType);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateGrooveType(Model.Base_GrooveType grooveType)
        {
            var old = Funs.DB.Base_GrooveType.FirstOrDefault(x => x.GrooveTypeId == grooveType.GrooveTypeId);
            if (old != null)
            {
                // Code, name and remark are copied onto the stored row. If no row has the id,
                // nothing changes.
                old.GrooveTypeCode = grooveType.GrooveTypeCode;
                old.GrooveTypeName = grooveType.GrooveTypeName;
                old.Remark = grooveType.Remark;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
