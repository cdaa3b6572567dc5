using System.Linq;

namespace BLL
{
    /// <summary>
    /// Piping classes (Base_PipingClass).
    /// </summary>
    public static class Base_PipingClassService
    {
        public static Model.Base_PipingClass GetPipingClassByPipingClassId(string id)
        {
            return Funs.DB.Base_PipingClass.FirstOrDefault(x => x.PipingClassId == id);
        }

        public static void DeletePipingClassByPipingClassId(string id)
        {
            var old = Funs.DB.Base_PipingClass.FirstOrDefault(x => x.PipingClassId == id);
            if (old != null)
            {
                Funs.DB.Base_PipingClass.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The piping classes (text PipingClassCode, value PipingClassId).
        /// </summary>
        public static void InitPipingClassDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "PipingClassId";
            dropName.DataTextField = "PipingClassCode";
            dropName.DataSource = (from x in Funs.DB.Base_PipingClass orderby x.PipingClassCode select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }
    }
}
