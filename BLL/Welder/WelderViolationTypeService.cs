using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welder violation types (WelderViolationType); Flag sorts them into kinds.
    /// </summary>
    public static class WelderViolationTypeService
    {
        public static Model.WelderViolationType GetWelderViolationType(string welderViolationTypeId)
        {
            return Funs.DB.WelderViolationType.FirstOrDefault(x => x.WelderViolationTypeId == welderViolationTypeId);
        }

        /// <summary>
        /// Fills the list with the types of the kind (flag), by code.
        /// </summary>
        public static void InitWelderViolationTypeDropDownList(FineUIPro.DropDownList dropName, string flag, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "WelderViolationTypeId";
            dropName.DataTextField = "WelderViolationTypeName";
            dropName.DataSource = Funs.DB.WelderViolationType.Where(x => x.Flag == flag).OrderBy(x => x.WelderViolationTypeCode).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }
    }
}
