/*
 * Maintains the piping-class table Base_PipingClass through Funs.DB. It offers lookup, add,
 * update, delete, a code-uniqueness check and a drop-down list sorted by code. Writes call
 * SubmitChanges themselves when they take effect. IsExistPipingClassCode is the check to run
 * before adding or editing, since the writes accept any code.
 */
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
            // Returns null when the id is unknown.
            return Funs.DB.Base_PipingClass.FirstOrDefault(x => x.PipingClassId == id);
        }

        public static void DeletePipingClassByPipingClassId(string id)
        {
            var old = Funs.DB.Base_PipingClass.FirstOrDefault(x => x.PipingClassId == id);
            // Deleting an id with no row is a silent no-op. This method touches only the
            // Base_PipingClass row.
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
            // Classes are sorted by code. The please-select entry is added after binding, and only
            // if isShowPlease is true.
            dropName.DataSource = (from x in Funs.DB.Base_PipingClass orderby x.PipingClassCode select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }

        /// <summary>
        /// 管道等级代号是否已被其他记录使用（id 为当前记录，新增时为空）
        /// </summary>
        public static bool IsExistPipingClassCode(string pipingClassCode, string id)
        {
            // If id is null, every row with the code is a clash. If an id is given, that record is
            // left out so it may keep its code.
            return Funs.DB.Base_PipingClass.Any(x => x.PipingClassCode == pipingClassCode && (id == null || x.PipingClassId != id));
        }

        public static void AddPipingClass(Model.Base_PipingClass pipingClass)
        {
            Funs.DB.Base_PipingClass.InsertOnSubmit(pipingClass);
            Funs.DB.SubmitChanges();
        }

        public static void UpdatePipingClass(Model.Base_PipingClass pipingClass)
        {
            var old = Funs.DB.Base_PipingClass.FirstOrDefault(x => x.PipingClassId == pipingClass.PipingClassId);
            if (old != null)
            {
                // Code, name, PNO and remark are copied. An unknown id writes nothing.
                old.PipingClassCode = pipingClass.PipingClassCode;
                old.PipingClassName = pipingClass.PipingClassName;
                old.PNO = pipingClass.PNO;
                old.Remark = pipingClass.Remark;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
