/*
 * Maintains testing (NDT) types in HJGL_BS_NDTType, each tagged with a system through SysType and
 * ProjectSoft. Rows are inserted with a generated id, updated field by field, deleted, checked for
 * duplicate codes within one ProjectSoft and listed in code order, with or without radiography.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Testing (NDT) types of each system (HJGL_BS_NDTType).
    /// </summary>
    public static class HJGL_TestingService
    {
        public static Model.HJGL_BS_NDTType GetTestingByTestingId(string id)
        {
            return Funs.DB.HJGL_BS_NDTType.FirstOrDefault(e => e.NDT_ID == id);
        }

        public static void AddTesting(Model.HJGL_BS_NDTType item)
        {
            // The id is generated only when NDT_ID is null or empty.
            if (string.IsNullOrEmpty(item.NDT_ID))
            {
                item.NDT_ID = SQLHelper.GetNewID(typeof(Model.HJGL_BS_NDTType));
            }
            var db = Funs.DB;
            db.HJGL_BS_NDTType.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateTesting(Model.HJGL_BS_NDTType item)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_NDTType.FirstOrDefault(e => e.NDT_ID == item.NDT_ID);
            if (old != null)
            {
                // Eight fields are written, including SysType and ProjectSoft, so an update can
                // move a type to another system.
                old.NDT_Code = item.NDT_Code;
                old.NDT_Name = item.NDT_Name;
                old.SysType = item.SysType;
                old.NDT_Description = item.NDT_Description;
                old.NDT_SecuritySpace = item.NDT_SecuritySpace;
                old.NDT_Harm = item.NDT_Harm;
                old.NDT_Remark = item.NDT_Remark;
                old.ProjectSoft = item.ProjectSoft;
                db.SubmitChanges();
            }
        }

        public static void DeleteTesting(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_NDTType.FirstOrDefault(e => e.NDT_ID == id);
            if (old != null)
            {
                db.HJGL_BS_NDTType.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// True when a row other than id already has this code.
        /// </summary>
        public static bool IsExitTestingCode(string code, string id, string projectSoft)
        {
            // The duplicate check also requires the same ProjectSoft, so one code may exist once
            // per ProjectSoft; an empty id counts every such row, a given id leaves itself out.
            return Funs.DB.HJGL_BS_NDTType.Any(e => e.NDT_Code == code && (string.IsNullOrEmpty(id) || e.NDT_ID != id) && e.ProjectSoft == projectSoft);
        }

        public static List<Model.HJGL_BS_NDTType> GetNDTTypeNameList()
        {
            return (from x in Funs.DB.HJGL_BS_NDTType orderby x.NDT_Code select x).ToList();
        }

        /// <summary>
        /// Testing types other than radiography (code RT).
        /// </summary>
        public static List<Model.HJGL_BS_NDTType> GetNoRtNDTTypeNameList()
        {
            // The exclusion matches the code RT exactly; every other code is kept and the list
            // stays in code order.
            return (from x in Funs.DB.HJGL_BS_NDTType where x.NDT_Code != "RT" orderby x.NDT_Code select x).ToList();
        }

    }
}
