using System.Linq;

namespace BLL
{
    /// <summary>
    /// Welding methods (Base_WeldingMethod).
    /// </summary>
    public static class Base_WeldingMethodService
    {
        public static Model.Base_WeldingMethod GetWeldingMethodByWeldingMethodId(string id)
        {
            return Funs.DB.Base_WeldingMethod.FirstOrDefault(x => x.WeldingMethodId == id);
        }

        public static void DeleteWeldingMethodByWeldingMethodId(string id)
        {
            var old = Funs.DB.Base_WeldingMethod.FirstOrDefault(x => x.WeldingMethodId == id);
            if (old != null)
            {
                Funs.DB.Base_WeldingMethod.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The welding methods (text WeldingMethodCode, value WeldingMethodId).
        /// </summary>
        public static void InitWeldingMethodDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "WeldingMethodId";
            dropName.DataTextField = "WeldingMethodCode";
            dropName.DataSource = (from x in Funs.DB.Base_WeldingMethod orderby x.WeldingMethodCode select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }
    }
}
