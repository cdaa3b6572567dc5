/*
 * Reads, adds, updates and deletes rows of the nominal-size table Base_DNCompare through the LINQ
 * to SQL context Funs.DB. Each write that takes effect ends with its own SubmitChanges call.
 * Neither write checks PipeSize for duplicates, so callers run IsExistPipeSize first.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Nominal size against outside diameter (Base_DNCompare).
    /// </summary>
    public static class Base_DNCompareService
    {
        public static Model.Base_DNCompare GetDNCompareByDNCompareId(string id)
        {
            // Returns null when no row has this id.
            return Funs.DB.Base_DNCompare.FirstOrDefault(x => x.DNCompareId == id);
        }

        public static void DeleteDNCompareByDNCompareId(string id)
        {
            var old = Funs.DB.Base_DNCompare.FirstOrDefault(x => x.DNCompareId == id);
            // An unknown id is ignored silently and nothing is submitted.
            if (old != null)
            {
                Funs.DB.Base_DNCompare.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// 公称直径是否已被其他记录使用（id 为当前记录，新增时为空）
        /// </summary>
        public static bool IsExistPipeSize(string pipeSize, string id)
        {
            // With id null every row counts, as for a new record. With an id, that record itself
            // is skipped, so re-saving it with its own PipeSize does not count as a clash.
            return Funs.DB.Base_DNCompare.Any(x => x.PipeSize == pipeSize && (id == null || x.DNCompareId != id));
        }

        public static void AddDNCompare(Model.Base_DNCompare dnCompare)
        {
            Funs.DB.Base_DNCompare.InsertOnSubmit(dnCompare);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDNCompare(Model.Base_DNCompare dnCompare)
        {
            var old = Funs.DB.Base_DNCompare.FirstOrDefault(x => x.DNCompareId == dnCompare.DNCompareId);
            if (old != null)
            {
                // Only PipeSize, OutSizeDia and Remark are copied onto the stored row. If no row
                // has the id, nothing is written.
                old.PipeSize = dnCompare.PipeSize;
                old.OutSizeDia = dnCompare.OutSizeDia;
                old.Remark = dnCompare.Remark;
                Funs.DB.SubmitChanges();
            }
        }
    }
}
