/*
 * Reads, adds, rewrites and deletes single project pictures by id, each change submitted at once.
 */
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Project pictures (Project_ProjectPicture).
    /// </summary>
    public static class Project_ProjectPictureService
    {
        public static Model.Project_ProjectPicture GetProjectPictureById(string projectPictureId)
        {
            // Null when no picture has the id.
            return Funs.DB.Project_ProjectPicture.FirstOrDefault(x => x.ProjectPictureId == projectPictureId);
        }

        /// <summary>
        /// The object is inserted as given; no id is generated here.
        /// </summary>
        public static void AddProjectPicture(Model.Project_ProjectPicture picture)
        {
            Model.SGGLDB db = Funs.DB;
            db.Project_ProjectPicture.InsertOnSubmit(picture);
            db.SubmitChanges();
        }

        public static void UpdateProjectPicture(Model.Project_ProjectPicture picture)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Project_ProjectPicture old = db.Project_ProjectPicture.FirstOrDefault(x => x.ProjectPictureId == picture.ProjectPictureId);
            // Unknown ids change nothing.
            if (old != null)
            {
                old.ProjectPictureCode = picture.ProjectPictureCode;
                old.ProjectPictureName = picture.ProjectPictureName;
                // Every column copied here, CreateDate and AttachUrl included, is overwritten from
                // the passed object, so a caller that leaves one of them null sets it to null.
                old.CreateDate = picture.CreateDate;
                old.IsShow = picture.IsShow;
                old.Remark = picture.Remark;
                old.AttachUrl = picture.AttachUrl;
                db.SubmitChanges();
            }
        }

        public static void DeleteProjectPictureById(string projectPictureId)
        {
            Model.SGGLDB db = Funs.DB;
            // Only the row is removed; this method does nothing with the file behind AttachUrl.
            Model.Project_ProjectPicture old = db.Project_ProjectPicture.FirstOrDefault(x => x.ProjectPictureId == projectPictureId);
            if (old != null)
            {
                db.Project_ProjectPicture.DeleteOnSubmit(old);
                db.SubmitChanges();
            }
        }
    }
}
