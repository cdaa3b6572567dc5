/*
 * Keeps the pictures of welding procedure qualifications in HJGL_PW_ProcedureImageManage. Each
 * writing method fetches Funs.DB into a local so that the row it looks up or inserts and the
 * SubmitChanges that saves it use one context. Inserts fill a missing ImageId, updates copy a
 * fixed set of fields onto the stored row, and a missing row makes an update or delete do nothing.
 */
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Pictures of welding procedure qualifications (HJGL_PW_ProcedureImageManage).
    /// </summary>
    public static class HJGL_ProcedureImageService
    {
        public static Model.HJGL_PW_ProcedureImageManage GetImageById(string imageId)
        {
            return Funs.DB.HJGL_PW_ProcedureImageManage.FirstOrDefault(x => x.ImageId == imageId);
        }

        public static List<Model.HJGL_PW_ProcedureImageManage> GetImageContentList()
        {
            return Funs.DB.HJGL_PW_ProcedureImageManage.OrderBy(x => x.ImageContent).ToList();
        }

        public static void AddProcedureImage(Model.HJGL_PW_ProcedureImageManage image)
        {
            Model.SGGLDB db = Funs.DB;
            // A new id from SQLHelper.GetNewID is set only when the caller left ImageId null or
            // empty; an id the caller gave is kept as it is.
            if (string.IsNullOrEmpty(image.ImageId))
            {
                image.ImageId = SQLHelper.GetNewID(typeof(Model.HJGL_PW_ProcedureImageManage));
            }
            db.HJGL_PW_ProcedureImageManage.InsertOnSubmit(image);
            db.SubmitChanges();
        }

        public static void UpdateProcedureImage(Model.HJGL_PW_ProcedureImageManage image)
        {
            Model.SGGLDB db = Funs.DB;
            // The stored row is loaded through the same context that later submits, so the field
            // changes below are tracked and saved; an unknown ImageId skips the update without an
            // error.
            var i = db.HJGL_PW_ProcedureImageManage.FirstOrDefault(x => x.ImageId == image.ImageId);
            if (i != null)
            {
                // Only these six fields are copied; ImageId and any other column keep their stored
                // values.
                i.ImageContent = image.ImageContent;
                i.AttachUrl = image.AttachUrl;
                i.JOTY_ID = image.JOTY_ID;
                i.JST_ID = image.JST_ID;
                i.WME_ID = image.WME_ID;
                i.Thickness = image.Thickness;
                db.SubmitChanges();
            }
        }

        public static void DeleteProcedureImage(string imageId)
        {
            Model.SGGLDB db = Funs.DB;
            // Deleting an id with no row is a no-op, so a repeated delete of the same id does
            // nothing.
            var i = db.HJGL_PW_ProcedureImageManage.FirstOrDefault(x => x.ImageId == imageId);
            if (i != null)
            {
                db.HJGL_PW_ProcedureImageManage.DeleteOnSubmit(i);
                db.SubmitChanges();
            }
        }
    }
}
