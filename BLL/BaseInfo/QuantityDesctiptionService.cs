/*
 * Stores key quantity descriptions, each tied to a discipline/WBS row and to a type held in
 * DepartId, and feeds a chain of four drop-downs: identifier, discipline, description, then
 * planned man hours per unit. Each step rebuilds its query from Rows, which inner-joins
 * descriptions to Base_DisciplinesWBS, so a description whose DisciplinesWBSId has no match never
 * appears. Each step filters on the values chosen above it, so the lists are filled in that order
 * with the selections passed down. Fill turns any value list into distinct, sorted, non-empty
 * items.
 */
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
            // A clash needs the same discipline/WBS row and the same text. A null keyId means a
            // new row, so no row is excluded.
            var q = Funs.DB.Base_QuantityDesctiption.Where(e => e.DisciplinesWBSId == disciplinesWBSId && e.QuantityDesctiption == quantityDesctiption
                && (keyId == null || e.KeyId != keyId));
            // An empty type and the literal text "null" both mean no type, so either one only
            // finds rows whose DepartId is null.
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
            // DepartId (the type), DisciplinesWBSId, QuantityDesctiption and PlanMHRsUnit are
            // copied. With no match, nothing is saved.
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
            // An unknown keyId is a no-op.
            var old = Funs.DB.Base_QuantityDesctiption.FirstOrDefault(e => e.KeyId == keyId);
            if (old != null)
            {
                Funs.DB.Base_QuantityDesctiption.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The descriptions of a key quantity type (DepartId) with the code and name of their discipline/WBS.
        /// </summary>
        private static IQueryable<QuantityRow> Rows(string type)
        {
            // Only the type filter is applied here. The Init methods compose their own Where
            // clauses onto this query before ToList runs it.
            return from q in Funs.DB.Base_QuantityDesctiption
                   join w in Funs.DB.Base_DisciplinesWBS on q.DisciplinesWBSId equals w.DisciplinesWBSId
                   where q.DepartId == type
                   select new QuantityRow { Identifier = w.DisciplinesWBSCode, Descipline = w.DisciplinesWBSName, QuantityDesctiption = q.QuantityDesctiption, PlanMHRsUnit = q.PlanMHRsUnit };
        }

        /// <summary>
        /// Identifier and Descipline carry the WBS code and name. PlanMHRsUnit stays nullable, so
        /// an empty unit passes through and is dropped in InitPlanMHRsUnitDropDownList.
        /// </summary>
        private class QuantityRow
        {
            public string Identifier { get; set; }
            public string Descipline { get; set; }
            public string QuantityDesctiption { get; set; }
            public decimal? PlanMHRsUnit { get; set; }
        }

        private static void Fill(FineUIPro.DropDownList dropName, System.Collections.Generic.IEnumerable<string> values, bool isShowPlease)
        {
            // Clearing first means a refill after a parent selection changes leaves no stale
            // entries.
            dropName.Items.Clear();
            // Null and empty values are dropped and duplicates merged, then the values are sorted
            // as text, so identifiers "9" and "10" come out as "10", "9".
            foreach (var value in values.Where(v => !string.IsNullOrEmpty(v)).Distinct().OrderBy(v => v))
            {
                dropName.Items.Add(new FineUIPro.ListItem(value, value));
            }
            if (isShowPlease)
            {
                // The prompt text is passed explicitly rather than left to the one-argument
                // overload.
                Funs.FineUIPleaseSelect(dropName, "-请选择-");
            }
        }

        /// <summary>
        /// The identifiers (discipline/WBS codes) of the type's descriptions; text and value alike.
        /// </summary>
        public static void InitIdentifierDropDownList(FineUIPro.DropDownList dropName, string type, bool isShowPlease)
        {
            // Text and value are the same code string, so the selected value is the identifier the
            // next step expects.
            Fill(dropName, Rows(type).Select(x => x.Identifier).ToList(), isShowPlease);
        }

        /// <summary>
        /// The disciplines (discipline/WBS names) of the type and identifier.
        /// </summary>
        public static void InitDesciplineDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string type, string identifier)
        {
            // The type and the chosen identifier are both required. A mismatched pair gives an
            // empty list.
            Fill(dropName, Rows(type).Where(x => x.Identifier == identifier).Select(x => x.Descipline).ToList(), isShowPlease);
        }

        /// <summary>
        /// The descriptions of the type, identifier and discipline.
        /// </summary>
        public static void InitQuantityDesctiptionDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string type, string identifier, string descipline)
        {
            // The list is narrowed by type, identifier and discipline. The same description text
            // under two matching rows shows once.
            Fill(dropName, Rows(type).Where(x => x.Identifier == identifier && x.Descipline == descipline).Select(x => x.QuantityDesctiption).ToList(), isShowPlease);
        }

        /// <summary>
        /// The planned man hours per unit of the description.
        /// </summary>
        public static void InitPlanMHRsUnitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string type, string identifier, string descipline, string quantityDesctiption)
        {
            // The list is narrowed by all four chosen values, but several rows can still match and
            // give several units.
            var units = Rows(type).Where(x => x.Identifier == identifier && x.Descipline == descipline && x.QuantityDesctiption == quantityDesctiption)
                .Select(x => x.PlanMHRsUnit).ToList();
            // Null units are skipped and the rest become text through decimal.ToString, which
            // keeps scale and follows the current culture. So 1.5m and 1.50m would give two
            // entries, "1.5" and "1.50".
            Fill(dropName, units.Where(u => u.HasValue).Select(u => u.Value.ToString()), isShowPlease);
        }
    }
}
