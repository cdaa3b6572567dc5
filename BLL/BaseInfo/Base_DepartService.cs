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
    }
}
