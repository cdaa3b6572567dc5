/*
 * Reads and writes Base_ProjectType rows through Funs.DB and fills a FineUIPro drop-down with
 * them. Each write calls SubmitChanges at once, and an update or delete of an unknown id changes
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Project types (Base_ProjectType).
    /// </summary>
    public static class Base_ProjectTypeService
    {
        public static Model.Base_ProjectType GetProjectTypeByProjectTypeId(string projectTypeId)
        {
            return Funs.DB.Base_ProjectType.FirstOrDefault(x => x.ProjectTypeId == projectTypeId);
        }

        public static List<Model.Base_ProjectType> GetProjectTypeList()
        {
            // Sorted by ProjectTypeName, which is also the order the drop-down shows.
            return (from x in Funs.DB.Base_ProjectType orderby x.ProjectTypeName select x).ToList();
        }

        /// <summary>
        /// No id is generated here, unlike AddDepart; the row is inserted with the ProjectTypeId
        /// the caller set.
        /// </summary>
        public static void AddProjectType(Model.Base_ProjectType projectType)
        {
            Funs.DB.Base_ProjectType.InsertOnSubmit(projectType);
            Funs.DB.SubmitChanges();
        }

        public static void UpdateProjectType(Model.Base_ProjectType projectType)
        {
            var old = Funs.DB.Base_ProjectType.FirstOrDefault(x => x.ProjectTypeId == projectType.ProjectTypeId);
            if (old != null)
            {
                // Only name and remark are copied from the argument.
                old.ProjectTypeName = projectType.ProjectTypeName;
                old.Remark = projectType.Remark;
                Funs.DB.SubmitChanges();
            }
        }

        public static void DeleteProjectTypeById(string projectTypeId)
        {
            var old = Funs.DB.Base_ProjectType.FirstOrDefault(x => x.ProjectTypeId == projectTypeId);
            if (old != null)
            {
                Funs.DB.Base_ProjectType.DeleteOnSubmit(old);
                Funs.DB.SubmitChanges();
            }
        }

        /// <summary>
        /// The project types (text ProjectTypeName, value ProjectTypeId).
        /// </summary>
        public static void InitProjectTypeDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            // Items show ProjectTypeName and post back ProjectTypeId, so a selected value can be
            // passed straight to GetProjectTypeByProjectTypeId.
            dropName.DataValueField = "ProjectTypeId";
            dropName.DataTextField = "ProjectTypeName";
            dropName.DataSource = GetProjectTypeList();
            dropName.DataBind();
            // The placeholder with pleaseText is added only after the list is bound.
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }
    }
}
