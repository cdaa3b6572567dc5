/*
 * Handles Base_Discipline rows: lookup by DisciplineId, a name clash test, insert, update, delete
 * and a drop-down binder. Each write commits on its own through Funs.DB.SubmitChanges. The clash
 * test compares only the Discipline field, so DisciplineCN values may repeat across rows.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Disciplines (Base_Discipline).
    /// </summary>
    public static class DisciplineService
    {
        public static Model.Base_Discipline GetDisciplineById(string disciplineId)
        {
            return Funs.DB.Base_Discipline.FirstOrDefault(e => e.DisciplineId == disciplineId);
        }

        /// <summary>
        /// True when another row than disciplineId already has this discipline.
        /// </summary>
        public static bool IsExitDiscipline(string discipline, string disciplineId)
        {
            // A null disciplineId counts all rows with the name. A real id leaves out its own row,
            // so an unchanged name passes on edit.
            return Funs.DB.Base_Discipline.FirstOrDefault(e => e.Discipline == discipline && (disciplineId == null || e.DisciplineId != disciplineId)) != null;
        }

        public static void AddDiscipline(Model.Base_Discipline discipline)
        {
            Funs.DB.Base_Discipline.InsertOnSubmit(discipline);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDiscipline(Model.Base_Discipline discipline)
        {
            // Discipline, DisciplineCN and Remark are copied from the argument. If no row has its
            // DisciplineId, the call returns without saving.
            var old = Funs.DB.Base_Discipline.FirstOrDefault(e => e.DisciplineId == discipline.DisciplineId);
            if (old != null)
            {
                old.Discipline = discipline.Discipline;
                old.DisciplineCN = discipline.DisciplineCN;
                old.Remark = discipline.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteDisciplineById(string disciplineId)
        {
            // With no matching row there is no delete and no error.
            var old = Funs.DB.Base_Discipline.FirstOrDefault(e => e.DisciplineId == disciplineId);
            if (old != null)
            {
                Funs.DB.Base_Discipline.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The disciplines (text Discipline, value DisciplineId).
        /// </summary>
        public static void InitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "DisciplineId";
            dropName.DataTextField = "Discipline";
            // The rows are sorted by Discipline and show that field, so DisciplineCN does not
            // appear in this list.
            dropName.DataSource = (from x in Funs.DB.Base_Discipline orderby x.Discipline select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
