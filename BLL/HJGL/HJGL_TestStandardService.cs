/*
 * Maintains testing standards in HJGL_BS_TestStandard: look-up by id, insert with a generated id,
 * update of code, name and remark, delete, a duplicate-code check and a list sorted by code.
 * Callers run IsExitTestStandardCode before saving to keep TestStandardCode unique.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Testing standards (HJGL_BS_TestStandard).
    /// </summary>
    public static class HJGL_TestStandardService
    {
        public static Model.HJGL_BS_TestStandard GetTestStandardByTestStandardId(string id)
        {
            return Funs.DB.HJGL_BS_TestStandard.FirstOrDefault(e => e.TestStandardId == id);
        }

        public static void AddTestStandard(Model.HJGL_BS_TestStandard item)
        {
            // SQLHelper.GetNewID fills the id only when TestStandardId is null or empty.
            if (string.IsNullOrEmpty(item.TestStandardId))
            {
                item.TestStandardId = SQLHelper.GetNewID(typeof(Model.HJGL_BS_TestStandard));
            }
            var db = Funs.DB;
            db.HJGL_BS_TestStandard.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateTestStandard(Model.HJGL_BS_TestStandard item)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_TestStandard.FirstOrDefault(e => e.TestStandardId == item.TestStandardId);
            if (old != null)
            {
                // Only these three fields are written; a missing row means no change and no
                // submit.
                old.TestStandardCode = item.TestStandardCode;
                old.TestStandardName = item.TestStandardName;
                old.Remark = item.Remark;
                db.SubmitChanges();
            }
        }

        public static void DeleteTestStandard(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_TestStandard.FirstOrDefault(e => e.TestStandardId == id);
            if (old != null)
            {
                db.HJGL_BS_TestStandard.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// True when a row other than id already has this code.
        /// </summary>
        public static bool IsExitTestStandardCode(string code, string id)
        {
            // An empty id counts every row with the code; a given id leaves that row out, so
            // renaming a standard to its own code returns false.
            return Funs.DB.HJGL_BS_TestStandard.Any(e => e.TestStandardCode == code && (string.IsNullOrEmpty(id) || e.TestStandardId != id));
        }

        public static List<Model.HJGL_BS_TestStandard> GetTestStandardNameList()
        {
            // Sorted by TestStandardCode, not by name, despite what the method is called.
            return (from x in Funs.DB.HJGL_BS_TestStandard orderby x.TestStandardCode select x).ToList();
        }

    }
}
