/*
 * Serves the Base_Depart table of departments: lookups by id or name, lists ordered by DepartCode,
 * duplicate checks on code and name, add, update, delete and four drop-down fillers. GetDepartList
 * is the shared source for GetDepartManMonthHourList and three of the fillers, so a change to its
 * filter or order reaches all of them. InitCTEDepartDropDownList queries on its own and uses
 * Sys_UserService.CTEDepartId both as a row id and as a SupCheckItem value. Each write commits at
 * once with SubmitChanges.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Departments (Base_Depart).
    /// </summary>
    public static class DepartService
    {
        public static Model.Base_Depart GetDepartById(string departId)
        {
            return Funs.DB.Base_Depart.FirstOrDefault(e => e.DepartId == departId);
        }

        public static List<Model.Base_Depart> GetDepartList()
        {
            // The list is ordered by DepartCode, not by name, and that sets the order of every
            // list built from here.
            return (from x in Funs.DB.Base_Depart orderby x.DepartCode select x).ToList();
        }

        /// <summary>
        /// The departments whose actual man-hours are set per month (SysManage/ActualManHourMonthSet): all of them.
        /// </summary>
        public static List<Model.Base_Depart> GetDepartManMonthHourList()
        {
            // No filter is applied, so every department comes back in GetDepartList's order.
            return GetDepartList();
        }

        public static List<Model.Base_Depart> GetDepartListBySupCheckItem(string supCheckItem)
        {
            // SupCheckItem must equal the argument exactly. Rows that point at a matched row are
            // not pulled in.
            return (from x in Funs.DB.Base_Depart where x.SupCheckItem == supCheckItem orderby x.DepartCode select x).ToList();
        }

        public static bool IsExitDepartCode(string departCode, string departId)
        {
            // A null departId (a new row) counts every department with this code. A given id
            // excludes that row, so an edit can keep its own code.
            return Funs.DB.Base_Depart.FirstOrDefault(e => e.DepartCode == departCode && (departId == null || e.DepartId != departId)) != null;
        }

        public static bool IsExitDepartName(string departName, string departId)
        {
            // This is the same rule as the code check, applied to DepartName. Code and name are
            // tested separately, so both calls are needed before a save.
            return Funs.DB.Base_Depart.FirstOrDefault(e => e.DepartName == departName && (departId == null || e.DepartId != departId)) != null;
        }

        public static void AddDepart(Model.Base_Depart depart)
        {
            Funs.DB.Base_Depart.InsertOnSubmit(depart);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDepart(Model.Base_Depart depart)
        {
            // DepartCode, DepartName, DepartLeader, DelegatedRepresentative and Remark are copied;
            // SupCheckItem and any other column keep their stored values. A missing row means
            // nothing is saved.
            var old = Funs.DB.Base_Depart.FirstOrDefault(e => e.DepartId == depart.DepartId);
            if (old != null)
            {
                old.DepartCode = depart.DepartCode;
                old.DepartName = depart.DepartName;
                old.DepartLeader = depart.DepartLeader;
                old.DelegatedRepresentative = depart.DelegatedRepresentative;
                old.Remark = depart.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteDepartById(string departId)
        {
            // An unknown id is a no-op.
            var old = Funs.DB.Base_Depart.FirstOrDefault(e => e.DepartId == departId);
            if (old != null)
            {
                Funs.DB.Base_Depart.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        public static Model.Base_Depart GetDepartByName(string departName)
        {
            // Nothing here keeps names unique, so if two rows share a name, whichever row the
            // query yields first is returned.
            return Funs.DB.Base_Depart.FirstOrDefault(e => e.DepartName == departName);
        }

        /// <summary>
        /// The departments (text DepartName, value DepartId).
        /// </summary>
        public static void InitDepartDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "DepartId";
            dropName.DataTextField = "DepartName";
            // This binds exactly as InitDropDownList and InitDepartToWhere do, so all three show
            // every department in DepartCode order.
            dropName.DataSource = GetDepartList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }

        /// <summary>
        /// The name of department departId, or "" when there is none.
        /// </summary>
        public static string GetDepartNameById(string departId)
        {
            // A miss gives the empty string, so callers cannot tell a missing department from one
            // whose name is empty.
            var depart = GetDepartById(departId);
            return depart != null ? depart.DepartName : string.Empty;
        }

        /// <summary>
        /// The departments (text DepartName, value DepartId), as InitDepartDropDownList.
        /// </summary>
        public static void InitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "DepartId";
            dropName.DataTextField = "DepartName";
            dropName.DataSource = GetDepartList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }

        /// <summary>
        /// The departments a punishment can be sent to (the BYC/RU responsible department; a department named "NA" stands for none).
        /// </summary>
        public static void InitDepartToWhere(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "DepartId";
            dropName.DataTextField = "DepartName";
            // No department is filtered out here, including one named "NA"; it is listed like any
            // other row.
            dropName.DataSource = GetDepartList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }

        /// <summary>
        /// The CTE departments: CTE itself and those under it (text DepartName, value DepartId).
        /// </summary>
        public static void InitCTEDepartDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "DepartId";
            dropName.DataTextField = "DepartName";
            // The list holds the CTE department itself plus every row whose SupCheckItem holds its
            // id, in DepartCode order.
            dropName.DataSource = (from x in Funs.DB.Base_Depart
                                   where x.DepartId == Sys_UserService.CTEDepartId || x.SupCheckItem == Sys_UserService.CTEDepartId
                                   orderby x.DepartCode
                                   select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
