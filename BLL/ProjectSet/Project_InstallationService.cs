/*
 * Looks up, lists, checks, edits and deletes the installations of a project. Lists and drop-downs
 * both order by InstallationCode, and IsExistInstallation checks for a duplicate name or code
 * among the project's other installations. Two lookup names lead to the same query, and the
 * two-argument list gives the same items as the one-argument one.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Installations of a project (Project_Installation).
    /// </summary>
    public static class Project_InstallationService
    {
        public static Model.Project_Installation GetInstallationByInstallationId(string installationId)
        {
            return Funs.DB.Project_Installation.FirstOrDefault(x => x.InstallationId == installationId);
        }

        /// <summary>
        /// Alias of GetInstallationByInstallationId; returns null for an unknown id.
        /// </summary>
        public static Model.Project_Installation GetProject_InstallationByInstallationId(string installationId)
        {
            return GetInstallationByInstallationId(installationId);
        }

        public static string GetProject_InstallationNameByInstallationId(string installationId)
        {
            Model.Project_Installation installation = GetInstallationByInstallationId(installationId);
            // An unknown id gives an empty string rather than null.
            return installation != null ? installation.InstallationName : string.Empty;
        }

        /// <summary>
        /// The project's installations as list items (text name, value id).
        /// </summary>
        public static FineUIPro.ListItem[] GetInstallationList(string projectId)
        {
            // Rows are fetched with ToList first, then each is made a ListItem in memory, text
            // InstallationName and value InstallationId.
            return (from x in Funs.DB.Project_Installation
                    where x.ProjectId == projectId
                    orderby x.InstallationCode
                    select x).ToList().Select(x => new FineUIPro.ListItem(x.InstallationName, x.InstallationId)).ToArray();
        }

        /// <summary>
        /// True when another installation of the project has the name or the code.
        /// </summary>
        public static bool IsExistInstallation(string installationId, string installationName, string installationCode, string projectId)
        {
            // A null installationId checks every installation of the project, as for a new one;
            // otherwise that row is left out. Example: editing row I1 named Boiler while row I2
            // has code 02, passing name Boiler and code 02 returns true through I2, while passing
            // name Boiler and a code no other row uses returns false.
            return Funs.DB.Project_Installation.Any(x => x.ProjectId == projectId
                && (installationId == null || x.InstallationId != installationId)
                && (x.InstallationName == installationName || x.InstallationCode == installationCode));
        }

        /// <summary>
        /// No id is filled in here; the object is inserted with whatever InstallationId it carries.
        /// </summary>
        public static void AddInstallation(Model.Project_Installation installation)
        {
            Model.SGGLDB db = Funs.DB;
            db.Project_Installation.InsertOnSubmit(installation);
            db.SubmitChanges();
        }

        public static void UpdateInstallation(Model.Project_Installation installation)
        {
            Model.SGGLDB db = Funs.DB;
            // Only code, name and Def are copied; ProjectId stays as stored.
            Model.Project_Installation old = db.Project_Installation.FirstOrDefault(x => x.InstallationId == installation.InstallationId);
            if (old != null)
            {
                old.InstallationCode = installation.InstallationCode;
                old.InstallationName = installation.InstallationName;
                old.Def = installation.Def;
                db.SubmitChanges();
            }
        }

        public static void DeleteInstallation(string installationId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Project_Installation old = db.Project_Installation.FirstOrDefault(x => x.InstallationId == installationId);
            if (old != null)
            {
                db.Project_Installation.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }

        /// <summary>The installations of the project (text InstallationName).</summary>
        public static void InitInstallationDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string projectId, string pleaseText)
        {
            dropName.DataValueField = "InstallationId";
            dropName.DataTextField = "InstallationName";
            dropName.DataSource = Funs.DB.Project_Installation.Where(x => x.ProjectId == projectId).OrderBy(x => x.InstallationCode).ToList();
            dropName.DataBind();
            // The please-select entry is added only when isShowPlease is true, after binding.
            if (isShowPlease) Funs.FineUIPleaseSelect(dropName, pleaseText);
        }
    

        /// <summary>
        /// The project's installations for a unit; installations here keep no unit, so all of the project's.
        /// </summary>
        public static FineUIPro.ListItem[] GetInstallationList(string projectId, string unitId)
        {
            // unitId is not used.
            return GetInstallationList(projectId);
        }
}
}
