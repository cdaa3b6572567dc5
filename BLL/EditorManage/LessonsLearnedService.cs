/*
 * Keeps a project's lessons learned rows through Funs.DB. A row has its own key, LessonsLearnedId,
 * and a separate Id that the per-project lookup uses. Update and delete reload the stored row by
 * key, change it and submit, and do nothing when no row has the key.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// A project's lessons learned (Editor_LessonsLearned).
    /// </summary>
    public static class LessonsLearnedService
    {
        public static Model.Editor_LessonsLearned GetLessonsLearnedById(string lessonsLearnedId)
        {
            // Returns null when the key is missing, which makes the update and delete skip.
            return Funs.DB.Editor_LessonsLearned.FirstOrDefault(x => x.LessonsLearnedId == lessonsLearnedId);
        }

        /// <summary>
        /// The project's entry with this Lessons ID.
        /// </summary>
        public static Model.Editor_LessonsLearned GetLessonsLearnedByEprojectIdAndId(string eProjectId, string id)
        {
            // Matches on both project and Id, so the same Id under another project is not found;
            // returns null when there is no match and the first match when there are several.
            return Funs.DB.Editor_LessonsLearned.FirstOrDefault(x => x.EProjectId == eProjectId && x.Id == id);
        }

        public static void AddLessonsLearned(Model.Editor_LessonsLearned lessonsLearned)
        {
            Funs.DB.Editor_LessonsLearned.InsertOnSubmit(lessonsLearned);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Writes what the edit page holds (all but the project).
        /// </summary>
        public static void UpdateLessonsLearned(Model.Editor_LessonsLearned lessonsLearned)
        {
            var old = GetLessonsLearnedById(lessonsLearned.LessonsLearnedId);
            if (old != null)
            {
                // Id and JobNo are copied, so an update can change the Id this row is found by in
                // GetLessonsLearnedByEprojectIdAndId.
                old.Id = lessonsLearned.Id;
                old.JobNo = lessonsLearned.JobNo;
                old.PostBy = lessonsLearned.PostBy;
                old.EntryDate = lessonsLearned.EntryDate;
                old.AppliedDiscip = lessonsLearned.AppliedDiscip;
                old.Stage = lessonsLearned.Stage;
                old.Keyword = lessonsLearned.Keyword;
                old.Description = lessonsLearned.Description;
                old.RootCause = lessonsLearned.RootCause;
                old.LessonLearned = lessonsLearned.LessonLearned;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteLessonsLearnedById(string lessonsLearnedId)
        {
            var old = GetLessonsLearnedById(lessonsLearnedId);
            if (old != null)
            {
                Funs.DB.Editor_LessonsLearned.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
