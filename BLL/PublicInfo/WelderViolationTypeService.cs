/*
 * Maintains the welder violation types in Base_WelderViolationType through Funs.DB, with lookup,
 * add, update and delete. It also binds a drop-down list limited to one Flag grade. Each write
 * that takes effect submits immediately. Because Flag is copied on update, editing a type can move
 * it from one grade's list to another.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welder violation types (Base_WelderViolationType); Flag 1 general, 2 serious, 3 zero tolerance.
    /// </summary>
    public static class WelderViolationTypeService
    {
        public static Model.Base_WelderViolationType GetWelderViolationType(string welderViolationTypeId)
        {
            // Returns null when no type has this id.
            return Funs.DB.Base_WelderViolationType.FirstOrDefault(x => x.WelderViolationTypeId == welderViolationTypeId);
        }

        public static void AddWelderViolationType(Model.Base_WelderViolationType welderViolationType)
        {
            // Flag must hold the grade value that InitWelderViolationTypeDropDownList will later
            // filter on, or the type appears in no list.
            Funs.DB.Base_WelderViolationType.InsertOnSubmit(welderViolationType);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateWelderViolationType(Model.Base_WelderViolationType welderViolationType)
        {
            var old = Funs.DB.Base_WelderViolationType.FirstOrDefault(x => x.WelderViolationTypeId == welderViolationType.WelderViolationTypeId);
            if (old != null)
            {
                // Name, Flag and remark are copied. An unknown id writes nothing.
                old.WelderViolationType = welderViolationType.WelderViolationType;
                old.Flag = welderViolationType.Flag;
                old.Remark = welderViolationType.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteWelderViolationType(string welderViolationTypeId)
        {
            var old = Funs.DB.Base_WelderViolationType.FirstOrDefault(x => x.WelderViolationTypeId == welderViolationTypeId);
            // Deleting an unknown id is a silent no-op.
            if (old != null)
            {
                Funs.DB.Base_WelderViolationType.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The violation types of one grade (Flag) (text WelderViolationType, value WelderViolationTypeId).
        /// </summary>
        public static void InitWelderViolationTypeDropDownList(FineUIPro.DropDownList dropName, string flag, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "WelderViolationTypeId";
            dropName.DataTextField = "WelderViolationType";
            // Only rows whose Flag equals the given string are listed, sorted by type name. A flag
            // value that matches no row gives an empty list, apart from the optional please-select
            // entry added after DataBind.
            dropName.DataSource = (from x in Funs.DB.Base_WelderViolationType where x.Flag == flag orderby x.WelderViolationType select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }
    }
}
