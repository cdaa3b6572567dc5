/*
 * Keeps key quantity rows through Funs.DB and sums their planned man hours. Lookups by key return
 * null when the row is missing. Update and delete reload the stored row by key, change it and
 * submit, and do nothing for an unknown key.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Key quantities of engineering projects (Editor_KeyQuantity).
    /// </summary>
    public static class KeyQuantityService
    {
        public static Model.Editor_KeyQuantity GetKeyQuantityById(string keyQuantityId)
        {
            return Funs.DB.Editor_KeyQuantity.FirstOrDefault(e => e.KeyQuantityId == keyQuantityId);
        }

        /// <summary>
        /// The planned man hours of the project's key quantities of this identifier and discipline, summed.
        /// </summary>
        public static decimal GetSumPlanMHRsByKeyId(string eProjectId, string identifier, string descipline)
        {
            // The matching PlanMHRs values are fetched into memory and summed there; null values
            // are skipped, and no matching rows gives 0. Example: values 10, null and 5.5 give
            // 15.5.
            return (from x in Funs.DB.Editor_KeyQuantity
                    where x.EProjectId == eProjectId && x.Identifier == identifier && x.Descipline == descipline
                    select x.PlanMHRs).ToList().Sum() ?? 0;
        }

        public static void AddKeyQuantity(Model.Editor_KeyQuantity keyQuantity)
        {
            Funs.DB.Editor_KeyQuantity.InsertOnSubmit(keyQuantity);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Writes the edited fields (the project stays).
        /// </summary>
        public static void UpdateKeyQuantity(Model.Editor_KeyQuantity keyQuantity)
        {
            var old = GetKeyQuantityById(keyQuantity.KeyQuantityId);
            if (old != null)
            {
                // Identifier and discipline are copied too, so an update can move the row into
                // another group summed by GetSumPlanMHRsByKeyId.
                old.Type = keyQuantity.Type;
                old.Identifier = keyQuantity.Identifier;
                old.Descipline = keyQuantity.Descipline;
                old.QuantityDesctiption = keyQuantity.QuantityDesctiption;
                old.PlanMHRsUnit = keyQuantity.PlanMHRsUnit;
                old.InputQuantity = keyQuantity.InputQuantity;
                // PlanMHRs is copied as given and is not worked out here from PlanMHRsUnit and
                // InputQuantity.
                old.PlanMHRs = keyQuantity.PlanMHRs;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteKeyQuantityById(string keyQuantityId)
        {
            var old = GetKeyQuantityById(keyQuantityId);
            if (old != null)
            {
                Funs.DB.Editor_KeyQuantity.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
