/*
 * Stores and looks up joint types in HJGL_BS_JointType through LINQ to SQL: each write method
 * loads or builds one row, changes it and submits in the same call, and the lookups return a row,
 * null or a list. Duplicate codes are checked per ProjectSoft with IsExitJotyCode, and the name
 * list is read per ProjectSoft in code order, so joint types of different systems stay apart.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Weld (joint) types of each system (HJGL_BS_JointType).
    /// </summary>
    public static class HJGL_WeldService
    {
        public static Model.HJGL_BS_JointType GetJointTypeByID(string id)
        {
            return Funs.DB.HJGL_BS_JointType.FirstOrDefault(e => e.JOTY_ID == id);
        }

        public static void AddJointType(Model.HJGL_BS_JointType item)
        {
            // A caller-set JOTY_ID is kept; only a null or empty one gets a new ID from
            // SQLHelper.GetNewID for this entity type.
            if (string.IsNullOrEmpty(item.JOTY_ID))
            {
                item.JOTY_ID = SQLHelper.GetNewID(typeof(Model.HJGL_BS_JointType));
            }
            var db = Funs.DB;
            db.HJGL_BS_JointType.InsertOnSubmit(item);
            db.SubmitChanges();
        }

        public static void UpdateJointType(Model.HJGL_BS_JointType item)
        {
            var db = Funs.DB;
            // The row is loaded and submitted through the same db so its changes are tracked; a
            // missing id leaves the table unchanged and reports nothing.
            var old = db.HJGL_BS_JointType.FirstOrDefault(e => e.JOTY_ID == item.JOTY_ID);
            if (old != null)
            {
                old.JOTY_Code = item.JOTY_Code;
                old.JOTY_Name = item.JOTY_Name;
                old.JOTY_Remark = item.JOTY_Remark;
                old.JOTY_Group = item.JOTY_Group;
                old.ProjectSoft = item.ProjectSoft;
                db.SubmitChanges();
            }
        }

        public static void DeleteJointType(string id)
        {
            var db = Funs.DB;
            var old = db.HJGL_BS_JointType.FirstOrDefault(e => e.JOTY_ID == id);
            if (old != null)
            {
                db.HJGL_BS_JointType.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// True when a row other than id already has this code.
        /// </summary>
        public static bool IsExitJotyCode(string code, string id, string projectSoft)
        {
            // Example: code "A", id "1", projectSoft "P": row 1 itself is skipped, a row 2 with
            // code A in P gives true, and a row with code A in another system does not.
            return Funs.DB.HJGL_BS_JointType.Any(e => e.JOTY_Code == code && (string.IsNullOrEmpty(id) || e.JOTY_ID != id) && e.ProjectSoft == projectSoft);
        }

        /// <summary>
        /// Joint types of one system (ProjectSoft).
        /// </summary>
        public static List<Model.HJGL_BS_JointType> GetJointTypeNameList(string projectSoft)
        {
            return (from x in Funs.DB.HJGL_BS_JointType where x.ProjectSoft == projectSoft orderby x.JOTY_Code select x).ToList();
        }

    }
}
