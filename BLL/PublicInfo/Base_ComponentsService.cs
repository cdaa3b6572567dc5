using System.Linq;

namespace BLL
{
    /// <summary>
    /// Pipe components (Base_Components).
    /// </summary>
    public static class Base_ComponentsService
    {
        public static Model.Base_Components GetComponentsByComponentsId(string id)
        {
            return Funs.DB.Base_Components.FirstOrDefault(x => x.ComponentsId == id);
        }

        public static void DeleteComponentsByComponentsId(string id)
        {
            var old = Funs.DB.Base_Components.FirstOrDefault(x => x.ComponentsId == id);
            if (old != null)
            {
                Funs.DB.Base_Components.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The components (text ComponentsCode, value ComponentsId).
        /// </summary>
        public static void InitComponentsDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "ComponentsId";
            dropName.DataTextField = "ComponentsCode";
            dropName.DataSource = (from x in Funs.DB.Base_Components orderby x.ComponentsCode select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }
    }
}
