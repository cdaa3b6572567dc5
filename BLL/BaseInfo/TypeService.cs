/*
 * Manages the Base_Type rows behind a drop-down of types. It offers a lookup by id, a
 * duplicate-name check, and insert, update and delete through Funs.DB, each followed at once by
 * SubmitChanges. InitDropDownList binds the rows, sorted by name, to a FineUIPro DropDownList.
 * AddType and UpdateType do not call IsExitType themselves.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Types (Base_Type).
    /// </summary>
    public static class TypeService
    {
        public static Model.Base_Type GetTypeById(string typeId)
        {
            return Funs.DB.Base_Type.FirstOrDefault(e => e.TypeId == typeId);
        }

        /// <summary>
        /// True when another row than typeId already has this type.
        /// </summary>
        public static bool IsExitType(string type, string typeId)
        {
            // A null typeId means a new row, and every existing row counts. Otherwise the row with
            // that id is skipped, so editing a type without renaming it passes.
            return Funs.DB.Base_Type.FirstOrDefault(e => e.Type == type && (typeId == null || e.TypeId != typeId)) != null;
        }

        public static void AddType(Model.Base_Type newType)
        {
            Funs.DB.Base_Type.InsertOnSubmit(newType);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateType(Model.Base_Type newType)
        {
            // A missing id leaves nothing to change, and no error is raised.
            var old = Funs.DB.Base_Type.FirstOrDefault(e => e.TypeId == newType.TypeId);
            if (old != null)
            {
                old.Type = newType.Type;
                old.Remark = newType.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteTypeById(string typeId)
        {
            var old = Funs.DB.Base_Type.FirstOrDefault(e => e.TypeId == typeId);
            if (old != null)
            {
                Funs.DB.Base_Type.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    
        /// <summary>
        /// Fills dropName with the contract types (Base_Type).
        /// </summary>
        public static void InitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            // The list posts TypeId as its value and shows Type as its text. Both strings must
            // match the Base_Type property names.
            dropName.DataValueField = "TypeId";
            dropName.DataTextField = "Type";
            dropName.DataSource = (from x in Funs.DB.Base_Type orderby x.Type select x).ToList();
            dropName.DataBind();
            // The placeholder item of Funs.FineUIPleaseSelect is added only when asked, after the
            // rows are bound.
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
