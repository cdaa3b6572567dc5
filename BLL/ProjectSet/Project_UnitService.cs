/*
 * Records which units take part in a project, one row per project and unit with type, entry and
 * exit times, phone and range. Rows are found by their own id or by the project and unit pair, and
 * each change is submitted at once.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Units taking part in a project (Project_Unit).
    /// </summary>
    public static class Project_UnitService
    {
        public static Model.Project_Unit GetProject_UnitByProjectUnitId(string projectUnitId)
        {
            return Funs.DB.Project_Unit.FirstOrDefault(x => x.ProjectUnitId == projectUnitId);
        }

        public static Model.Project_Unit GetProject_UnitByProjectIdUnitId(string projectId, string unitId)
        {
            // Null when the unit is not in the project.
            return Funs.DB.Project_Unit.FirstOrDefault(x => x.ProjectId == projectId && x.UnitId == unitId);
        }

        /// <summary>
        /// Adds the unit to the project; a new id is given when it has none.
        /// </summary>
        public static void AddProject_Unit(Model.Project_Unit projectUnit)
        {
            // A caller-set id is kept; an empty or null one is replaced and written back onto the
            // object.
            if (string.IsNullOrEmpty(projectUnit.ProjectUnitId))
            {
                projectUnit.ProjectUnitId = SQLHelper.GetNewID(typeof(Model.Project_Unit));
            }
            Model.SGGLDB db = Funs.DB;
            db.Project_Unit.InsertOnSubmit(projectUnit);
            db.SubmitChanges();
        }

        public static void UpdateProject_Unit(Model.Project_Unit projectUnit)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Project_Unit old = db.Project_Unit.FirstOrDefault(x => x.ProjectUnitId == projectUnit.ProjectUnitId);
            if (old != null)
            {
                // ProjectId and UnitId are not copied, so an update cannot move a row to another
                // project or unit.
                old.UnitType = projectUnit.UnitType;
                old.InTime = projectUnit.InTime;
                old.OutTime = projectUnit.OutTime;
                old.Phone = projectUnit.Phone;
                old.ProjectRange = projectUnit.ProjectRange;
                db.SubmitChanges();
            }
        }

        public static void DeleteProject_UnitByProjectUnitId(string projectUnitId)
        {
            Model.SGGLDB db = Funs.DB;
            // An unknown id is ignored.
            Model.Project_Unit old = db.Project_Unit.FirstOrDefault(x => x.ProjectUnitId == projectUnitId);
            if (old != null)
            {
                db.Project_Unit.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
