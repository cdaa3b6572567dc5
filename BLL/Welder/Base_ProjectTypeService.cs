using System.Linq;

namespace BLL
{
    /// <summary>
    /// Project types (Base_ProjectType).
    /// </summary>
    public static class Base_ProjectTypeService
    {
        /// <summary>
        /// Fills the list with the project types, by code.
        /// </summary>
        public static void InitProjectTypeDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "ProjectTypeId";
            dropName.DataTextField = "ProjectTypeName";
            dropName.DataSource = Funs.DB.Base_ProjectType.OrderBy(x => x.ProjectTypeCode).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }
    }
}
