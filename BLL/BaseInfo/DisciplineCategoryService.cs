/*
 * Maintains Base_DisciplineCategory rows: fetch by CategoryId, check whether a category name is
 * taken, insert, update, delete and bind a drop-down. Reads and writes all go through Funs.DB, and
 * each write submits its change immediately. The name check is kept apart from the writes, so a
 * page must call IsExitCategory itself before saving.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Discipline categories (Base_DisciplineCategory).
    /// </summary>
    public static class DisciplineCategoryService
    {
        public static Model.Base_DisciplineCategory GetDisciplineCategoryById(string categoryId)
        {
            return Funs.DB.Base_DisciplineCategory.FirstOrDefault(e => e.CategoryId == categoryId);
        }

        /// <summary>
        /// True when another row than categoryId already has this category.
        /// </summary>
        public static bool IsExitCategory(string category, string categoryId)
        {
            // With categoryId null, every row with this name is a clash. With an id, that row is
            // left out, so saving a category under its current name is not a clash.
            return Funs.DB.Base_DisciplineCategory.FirstOrDefault(e => e.Category == category && (categoryId == null || e.CategoryId != categoryId)) != null;
        }

        public static void AddDisciplineCategory(Model.Base_DisciplineCategory disciplineCategory)
        {
            Funs.DB.Base_DisciplineCategory.InsertOnSubmit(disciplineCategory);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateDisciplineCategory(Model.Base_DisciplineCategory disciplineCategory)
        {
            // Category and Remarks (plural on this table) are copied. If no row has this
            // CategoryId, nothing is saved.
            var old = Funs.DB.Base_DisciplineCategory.FirstOrDefault(e => e.CategoryId == disciplineCategory.CategoryId);
            if (old != null)
            {
                old.Category = disciplineCategory.Category;
                old.Remarks = disciplineCategory.Remarks;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteDisciplineCategoryById(string categoryId)
        {
            // A missing id is passed over without error.
            var old = Funs.DB.Base_DisciplineCategory.FirstOrDefault(e => e.CategoryId == categoryId);
            if (old != null)
            {
                Funs.DB.Base_DisciplineCategory.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    
        /// <summary>
        /// Fills dropName with the discipline categories (Base_DisciplineCategory).
        /// </summary>
        public static void InitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "CategoryId";
            dropName.DataTextField = "Category";
            // The rows are ordered by category text. CategoryId is the value the control posts
            // back and Category is the text it shows.
            dropName.DataSource = (from x in Funs.DB.Base_DisciplineCategory orderby x.Category select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
    }
}
