/*
 * Keeps the list of pipe components: single rows are read, added, edited and deleted by id, the
 * whole list fills a drop-down ordered by code, and IsExistComponentsCode checks a code against
 * the other rows.
 */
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
            // Only an existing row is deleted; an unknown id does nothing.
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
            // All components are listed, with no filter, ordered by ComponentsCode.
            dropName.DataSource = (from x in Funs.DB.Base_Components orderby x.ComponentsCode select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }

        /// <summary>
        /// 组件代号是否已被其他记录使用（id 为当前记录，新增时为空）
        /// </summary>
        public static bool IsExistComponentsCode(string componentsCode, string id)
        {
            // With code E90 held only by row R1, passing E90 with id R1 gives false, and passing
            // E90 with null gives true.
            return Funs.DB.Base_Components.Any(x => x.ComponentsCode == componentsCode && (id == null || x.ComponentsId != id));
        }

        /// <summary>
        /// Inserted as given; no id is generated and the code is not checked here.
        /// </summary>
        public static void AddComponents(Model.Base_Components components)
        {
            Funs.DB.Base_Components.InsertOnSubmit(components);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateComponents(Model.Base_Components components)
        {
            // Only code, name and remark are copied; this method does not check the code for
            // duplicates.
            var old = Funs.DB.Base_Components.FirstOrDefault(x => x.ComponentsId == components.ComponentsId);
            if (old != null)
            {
                old.ComponentsCode = components.ComponentsCode;
                old.ComponentsName = components.ComponentsName;
                old.Remark = components.Remark;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
