using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Actual man-hours per month of a year (Sys_ActualManHourMonthSet): a row per department and one
    /// total row (Person = "0").
    /// </summary>
    public static class Sys_ActualManHourMonthSetService
    {
        public static Model.Sys_ActualManHourMonthSet GetActualManHourMonthSetById(string id)
        {
            return Funs.DB.Sys_ActualManHourMonthSet.FirstOrDefault(x => x.ActualManHourMonthId == id);
        }

        /// <summary>
        /// The department's row of the year.
        /// </summary>
        public static Model.Sys_ActualManHourMonthSet GetActualManHourMonthSetByDepAndYear(string departId, string year)
        {
            return Funs.DB.Sys_ActualManHourMonthSet.FirstOrDefault(x => x.DepartId == departId && x.Years == year);
        }

        /// <summary>
        /// The total row of the year.
        /// </summary>
        public static Model.Sys_ActualManHourMonthSet GetActualManHourMonthSetByYear(string year)
        {
            return Funs.DB.Sys_ActualManHourMonthSet.FirstOrDefault(x => x.Person == "0" && x.Years == year);
        }

        /// <summary>
        /// Deletes the year's department rows (type "1") or its total row (type "0").
        /// </summary>
        public static void DeleteActualManHourMonthSetList(string type, string year)
        {
            Model.SGGLDB db = Funs.DB;
            var rows = type == "0"
                ? db.Sys_ActualManHourMonthSet.Where(x => x.Years == year && x.Person == "0").ToList()
                : db.Sys_ActualManHourMonthSet.Where(x => x.Years == year && x.DepartId != null).ToList();
            if (rows.Count > 0)
            {
                db.Sys_ActualManHourMonthSet.DeleteAllOnSubmit(rows);
                db.SubmitChanges();
            }
        }

        public static void AddActualManHourMonthSet(List<Model.Sys_ActualManHourMonthSet> list)
        {
            if (list == null || list.Count == 0)
            {
                return;
            }
            Model.SGGLDB db = Funs.DB;
            db.Sys_ActualManHourMonthSet.InsertAllOnSubmit(list);
            db.SubmitChanges();
        }
    
        /// <summary>
        /// The month's target hours of the total row (no department) of its year; 0 when not set.
        /// </summary>
        public static decimal GetHoursByMonth(DateTime month)
        {
            string year = month.Year.ToString();
            var set = Funs.DB.Sys_ActualManHourMonthSet.FirstOrDefault(x => x.Years == year && x.DepartId == null);
            if (set == null)
            {
                return 0;
            }
            var value = typeof(Model.Sys_ActualManHourMonthSet).GetProperty("Month" + month.Month).GetValue(set, null) as decimal?;
            return value ?? 0;
        }
    }
}
