/*
 * Maintains the welding-method table Base_WeldingMethod through Funs.DB, with lookup, add, update,
 * delete, a code-uniqueness check and a drop-down list. Writes submit at once when they take
 * effect. Callers use IsExistWeldingMethodCode before saving, because the writes accept any code.
 */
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
            // Returns null when no method has this id.
            return Funs.DB.Base_WeldingMethod.FirstOrDefault(x => x.WeldingMethodId == id);
        }

        public static void DeleteWeldingMethodByWeldingMethodId(string id)
        {
            var old = Funs.DB.Base_WeldingMethod.FirstOrDefault(x => x.WeldingMethodId == id);
            // Deleting an unknown id does nothing.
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
            // Methods are sorted by code, and the please-select entry follows DataBind when
            // isShowPlease is true.
            dropName.DataSource = (from x in Funs.DB.Base_WeldingMethod orderby x.WeldingMethodCode select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }

        /// <summary>
        /// 焊接方法代号是否已被其他记录使用（id 为当前记录，新增时为空）
        /// </summary>
        public static bool IsExistWeldingMethodCode(string weldingMethodCode, string id)
        {
            // A null id counts every row, as for a new record. A given id excludes that record, so
            // an unchanged code passes on edit.
            return Funs.DB.Base_WeldingMethod.Any(x => x.WeldingMethodCode == weldingMethodCode && (id == null || x.WeldingMethodId != id));
        }

        public static void AddWeldingMethod(Model.Base_WeldingMethod weldingMethod)
        {
            Funs.DB.Base_WeldingMethod.InsertOnSubmit(weldingMethod);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateWeldingMethod(Model.Base_WeldingMethod weldingMethod)
        {
            var old = Funs.DB.Base_WeldingMethod.FirstOrDefault(x => x.WeldingMethodId == weldingMethod.WeldingMethodId);
            if (old != null)
            {
                // Code, name, ConsumablesType and remark are copied. An unknown id writes nothing.
                old.WeldingMethodCode = weldingMethod.WeldingMethodCode;
                old.WeldingMethodName = weldingMethod.WeldingMethodName;
                old.ConsumablesType = weldingMethod.ConsumablesType;
                old.Remark = weldingMethod.Remark;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
