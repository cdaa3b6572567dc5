/*
 * Maintains the weld defect table Base_Defect through Funs.DB, with single-row lookups and writes
 * and drop-down lists labelled by DefectName or DefectEngName. It also converts between
 * comma-separated id lists and name lists. The four converters all go through MapDefects, which
 * loads the table once and matches each list item in memory, so both directions share the same
 * trimming and skipping rules.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Weld defect natures (Base_Defect).
    /// </summary>
    public static class Base_DefectService
    {
        public static Model.Base_Defect GetDefectByDefectId(string id)
        {
            // Returns null when no defect has this id.
            return Funs.DB.Base_Defect.FirstOrDefault(x => x.DefectId == id);
        }

        public static void DeleteDefectByDefectId(string id)
        {
            var old = Funs.DB.Base_Defect.FirstOrDefault(x => x.DefectId == id);
            // Deleting an unknown id does nothing and submits nothing.
            if (old != null)
            {
                Funs.DB.Base_Defect.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// 缺陷名称是否已被其他记录使用（id 为当前记录，新增时为空）
        /// </summary>
        public static bool IsExistDefectName(string defectName, string id)
        {
            // With id null any row with this name counts as a clash. With an id, that record is
            // left out so it can keep its own name.
            return Funs.DB.Base_Defect.Any(x => x.DefectName == defectName && (id == null || x.DefectId != id));
        }

        public static void AddDefect(Model.Base_Defect defect)
        {
            Funs.DB.Base_Defect.InsertOnSubmit(defect);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDefect(Model.Base_Defect defect)
        {
            var old = Funs.DB.Base_Defect.FirstOrDefault(x => x.DefectId == defect.DefectId);
            if (old != null)
            {
                // Only the two names are copied. An unknown id writes nothing.
                old.DefectName = defect.DefectName;
                old.DefectEngName = defect.DefectEngName;
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>The defects (text DefectName).</summary>
        public static void InitDefectDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "DefectId";
            dropName.DataTextField = "DefectName";
            // The list is sorted by the visible text. The optional please-select entry is added
            // only after DataBind.
            dropName.DataSource = Funs.DB.Base_Defect.OrderBy(x => x.DefectName).ToList();
            dropName.DataBind();
            if (isShowPlease) Funs.FineUIPleaseSelect(dropName, pleaseText);
        }

        /// <summary>The defects (text DefectEngName).</summary>
        public static void InitEngDefectDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "DefectId";
            dropName.DataTextField = "DefectEngName";
            // Both lists bind DefectId as the value, so a selection from either yields the same
            // kind of id.
            dropName.DataSource = Funs.DB.Base_Defect.OrderBy(x => x.DefectEngName).ToList();
            dropName.DataBind();
            if (isShowPlease) Funs.FineUIPleaseSelect(dropName, pleaseText);
        }

        /// <summary>"id1,id2" to "name1,name2".</summary>
        public static string GetDefectNameStrByDefectIdStr(string defectIds)
        {
            // For example, with D1 named Crack, the input "D1" gives "Crack".
            return MapDefects(defectIds, d => d.DefectId, d => d.DefectName);
        }

        public static string GetDefectEngNameStrByDefectIdStr(string defectIds)
        {
            // Same mapping, but it yields DefectEngName values.
            return MapDefects(defectIds, d => d.DefectId, d => d.DefectEngName);
        }

        /// <summary>"name1,name2" to "id1,id2".</summary>
        public static string GetDefectIdStrByDefectNameStr(string defectNames)
        {
            // If several rows share a name, the first row returned by the in-memory search
            // supplies the id.
            return MapDefects(defectNames, d => d.DefectName, d => d.DefectId);
        }

        public static string GetDefectIdStrByDefectEngNameStr(string defectNames)
        {
            // This is the reverse of GetDefectEngNameStrByDefectIdStr and follows the same
            // matching rules.
            return MapDefects(defectNames, d => d.DefectEngName, d => d.DefectId);
        }

        private static string MapDefects(string values, System.Func<Model.Base_Defect, string> from, System.Func<Model.Base_Defect, string> to)
        {
            // Null or empty input returns an empty string without querying the database.
            if (string.IsNullOrEmpty(values)) return string.Empty;
            // The whole table is read once, and the from/to delegates then run in memory rather
            // than as one query per item.
            var all = Funs.DB.Base_Defect.ToList();
            var result = new System.Collections.Generic.List<string>();
            foreach (var v in values.Split(','))
            {
                // Each piece is trimmed, but stored values are not, so a match needs the stored
                // value without surrounding spaces. Unmatched pieces are dropped and repeats are
                // kept. For example, "D1, DX ,D1" with only D1 known gives the D1 name twice.
                var d = all.FirstOrDefault(x => from(x) == v.Trim());
                if (d != null) result.Add(to(d));
            }
            // Results keep input order and are joined with a bare comma. If nothing matched, the
            // result is an empty string.
            return string.Join(",", result);
        }
    }
}
