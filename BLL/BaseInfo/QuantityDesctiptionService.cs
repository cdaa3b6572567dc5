using System.Linq;

namespace BLL
{
    /// <summary>
    /// Key quantity descriptions (Base_QuantityDesctiption); DepartId holds the KeyQuantityType value.
    /// </summary>
    public static class QuantityDesctiptionService
    {
        public static Model.Base_QuantityDesctiption GetQuantityDesctiptionById(string keyId)
        {
            return Funs.DB.Base_QuantityDesctiption.FirstOrDefault(e => e.KeyId == keyId);
        }

        /// <summary>
        /// True when another row with the same type and discipline already has this description.
        /// A type of "null" (nothing chosen) matches rows without a type.
        /// </summary>
        public static bool IsExitQuantityDesctiption(string type, string disciplinesWBSId, string quantityDesctiption, string keyId)
        {
            var q = Funs.DB.Base_QuantityDesctiption.Where(e => e.DisciplinesWBSId == disciplinesWBSId && e.QuantityDesctiption == quantityDesctiption
                && (keyId == null || e.KeyId != keyId));
            if (string.IsNullOrEmpty(type) || type == "null")
            {
                q = q.Where(e => e.DepartId == null);
            }
            else
            {
                q = q.Where(e => e.DepartId == type);
            }
            return q.FirstOrDefault() != null;
        }

        public static void AddQuantityDesctiption(Model.Base_QuantityDesctiption quantityDesctiption)
        {
            Funs.DB.Base_QuantityDesctiption.InsertOnSubmit(quantityDesctiption);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateQuantityDesctiption(Model.Base_QuantityDesctiption quantityDesctiption)
        {
            var old = Funs.DB.Base_QuantityDesctiption.FirstOrDefault(e => e.KeyId == quantityDesctiption.KeyId);
            if (old != null)
            {
                old.DepartId = quantityDesctiption.DepartId;
                old.DisciplinesWBSId = quantityDesctiption.DisciplinesWBSId;
                old.QuantityDesctiption = quantityDesctiption.QuantityDesctiption;
                old.PlanMHRsUnit = quantityDesctiption.PlanMHRsUnit;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteQuantityDesctiptionById(string keyId)
        {
            var old = Funs.DB.Base_QuantityDesctiption.FirstOrDefault(e => e.KeyId == keyId);
            if (old != null)
            {
                Funs.DB.Base_QuantityDesctiption.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
