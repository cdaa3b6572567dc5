/*
 * Reads and writes Base_Depart rows through Funs.DB. Lookups return null or a list ordered by
 * DepartCode, writes call SubmitChanges at once, and an update or delete of an unknown id does
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Departments (Base_Depart), as the company platform's pages name the service.
    /// </summary>
    public static class Base_DepartService
    {
        /// <summary>
        /// Every department, by code.
        /// </summary>
        public static List<Model.Base_Depart> GetDeparts()
        {
            return (from x in Funs.DB.Base_Depart orderby x.DepartCode select x).ToList();
        }
    
        public static Model.Base_Depart GetDepart(string departId)
        {
            return Funs.DB.Base_Depart.FirstOrDefault(e => e.DepartId == departId);
        }

        /// <summary>
        /// Whether another department (not departId) has the code or the name.
        /// </summary>
        public static bool IsExistDepart(string departId, string departCode, string departName)
        {
            // A match on either code or name counts: editing D1 to code C1 returns true if any
            // other department has code C1, even with a different name. A null or empty departId
            // checks every row.
            return Funs.DB.Base_Depart.Any(e => (e.DepartCode == departCode || e.DepartName == departName) && (departId == null || departId == "" || e.DepartId != departId));
        }

        public static void AddDepart(Model.Base_Depart depart)
        {
            // Only a blank id is replaced, by SQLHelper.GetNewID for the Base_Depart type; an id
            // the caller set is inserted as given.
            if (string.IsNullOrEmpty(depart.DepartId))
            {
                depart.DepartId = SQLHelper.GetNewID(typeof(Model.Base_Depart));
            }
            Funs.DB.Base_Depart.InsertOnSubmit(depart);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDepart(Model.Base_Depart depart)
        {
            var old = Funs.DB.Base_Depart.FirstOrDefault(e => e.DepartId == depart.DepartId);
            if (old != null)
            {
                // Just code, name, head and remark are copied.
                old.DepartCode = depart.DepartCode;
                old.DepartName = depart.DepartName;
                old.DepartHead = depart.DepartHead;
                old.Remark = depart.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteDepart(string departId)
        {
            var old = Funs.DB.Base_Depart.FirstOrDefault(e => e.DepartId == departId);
            if (old != null)
            {
                Funs.DB.Base_Depart.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
