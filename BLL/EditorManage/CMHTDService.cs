using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// The construction hand-over documents (HTD) of engineering projects by contractor and discipline (Editor_CM_HTD).
    /// </summary>
    public static class CMHTDService
    {
        public static void AddEditorCMHTD(List<Model.Editor_CM_HTD> list)
        {
            Funs.DB.Editor_CM_HTD.InsertAllOnSubmit(list);
            Funs.DB.SubmitChanges();
        }

        /// <summary>
        /// Deletes the project's rows.
        /// </summary>
        public static void DeleteCMHTD(string eProjectId)
        {
            var rows = Funs.DB.Editor_CM_HTD.Where(e => e.EProjectId == eProjectId).ToList();
            if (rows.Count > 0)
            {
                Funs.DB.Editor_CM_HTD.DeleteAllOnSubmit(rows);
                Funs.DB.SubmitChanges();
            }
        }
    }
}
