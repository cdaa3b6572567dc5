/*
 * Reads and saves pipeline pressure test packages in HJGL_TP_TestPackage, found either by PTP_ID
 * or by package number.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Test packages (pressure test packages of pipelines, HJGL_TP_TestPackage) and their audit checklist.
    /// </summary>
    public static class HJGL_TestPackageManageEditService
    {
        public static Model.HJGL_TP_TestPackage GetTP_TestPackageByID(string ptpId)
        {
            return Funs.DB.HJGL_TP_TestPackage.FirstOrDefault(x => x.PTP_ID == ptpId);
        }

        public static Model.HJGL_TP_TestPackage GetTestPackageByTestPackageNo(string testPackageNo)
        {
            // The first package with this number is returned, or null when none has it.
            return Funs.DB.HJGL_TP_TestPackage.FirstOrDefault(x => x.PTP_TestPackageNo == testPackageNo);
        }

        public static void AddTP_TestPackage(Model.HJGL_TP_TestPackage testPackage)
        {
            Model.SGGLDB db = Funs.DB;
            // Unlike the other Add methods, it does not fill PTP_ID, so the caller sets it before
            // inserting.
            db.HJGL_TP_TestPackage.InsertOnSubmit(testPackage);
            db.SubmitChanges();
        }

        public static void UpdateTP_TestPackage(Model.HJGL_TP_TestPackage testPackage)
        {
            Model.SGGLDB db = Funs.DB;
            var t = db.HJGL_TP_TestPackage.FirstOrDefault(x => x.PTP_ID == testPackage.PTP_ID);
            // Copying runs only when a stored row exists and is not the argument itself;
            // SubmitChanges runs in every case, saving edits already made on a tracked argument.
            if (t != null && !ReferenceEquals(t, testPackage))
            {
                HJGL_EntityCopy.CopyColumns(testPackage, t);
            }
            db.SubmitChanges();
        }
    }
}
