/*
 * Holds, per project and detection type, which test standards apply, as one row with
 * TestStandardIds and TestStandardNames; rows are read by id or by the project and detection type
 * pair, and changed one at a time.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Test standards of a project per detection type (Project_TestStandard).
    /// </summary>
    public static class Project_TestStandardService
    {
        public static Model.Project_TestStandard GetProjectTestStandardById(string projectTestStandardId)
        {
            return Funs.DB.Project_TestStandard.FirstOrDefault(x => x.ProjectTestStandardId == projectTestStandardId);
        }

        /// <summary>
        /// Inserted as given, with no id generated and no check that the project and detection type
        /// pair is new.
        /// </summary>
        public static void AddProjectTestStandard(Model.Project_TestStandard standard)
        {
            Model.SGGLDB db = Funs.DB;
            db.Project_TestStandard.InsertOnSubmit(standard);
            db.SubmitChanges();
        }

        public static void UpdateProjectTestStandard(Model.Project_TestStandard standard)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Project_TestStandard old = db.Project_TestStandard.FirstOrDefault(x => x.ProjectTestStandardId == standard.ProjectTestStandardId);
            if (old != null)
            {
                // Unlike most updates in these services, ProjectId and DetectionTypeId are copied
                // too, so a row can be moved to another pair.
                old.ProjectId = standard.ProjectId;
                old.DetectionTypeId = standard.DetectionTypeId;
                old.TestStandardIds = standard.TestStandardIds;
                old.TestStandardNames = standard.TestStandardNames;
                db.SubmitChanges();
            }
        }

        public static void DeleteProjectTestStandard(string projectTestStandardId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Project_TestStandard old = db.Project_TestStandard.FirstOrDefault(x => x.ProjectTestStandardId == projectTestStandardId);
            if (old != null)
            {
                db.Project_TestStandard.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>The test standard names of the project for the detection type.</summary>
        public static Model.Project_TestStandard GetProjectTestStandard(string projectId, string detectionTypeId)
        {
            // Returns the whole row, or null when the pair has none; if several rows share the
            // pair, the query sets no order for which one comes first.
            return Funs.DB.Project_TestStandard.FirstOrDefault(x => x.ProjectId == projectId && x.DetectionTypeId == detectionTypeId);
        }
    }
}
