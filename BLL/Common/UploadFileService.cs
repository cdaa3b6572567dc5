using System;
using System.IO;

namespace BLL
{
    /// <summary>
    /// Files that the edit pages upload through a FileUpload control into a folder under the web root.
    /// </summary>
    public static class UploadFileService
    {
        /// <summary>
        /// Saves the posted file under rootPath + folder with a unique name, deletes the file that oldUrl names,
        /// and returns the new file's path relative to the web root (as the pages store it).
        /// </summary>
        public static string UploadAttachment(string rootPath, FineUIPro.FileUpload fileUpload, string oldUrl, string folder)
        {
            if (!fileUpload.HasFile)
            {
                return oldUrl;
            }
            string dir = Path.Combine(rootPath, folder.Replace('\\', '/'));
            Directory.CreateDirectory(dir);
            string fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + "_" + fileUpload.ShortFileName;
            fileUpload.SaveAs(Path.Combine(dir, fileName));
            DeleteFile(rootPath, oldUrl);
            return folder + fileName;
        }

        /// <summary>
        /// Deletes the file of a stored path (relative to rootPath), when there is one.
        /// </summary>
        public static void DeleteFile(string rootPath, string fileUrl)
        {
            if (string.IsNullOrEmpty(fileUrl))
            {
                return;
            }
            string path = Path.Combine(rootPath, fileUrl.Replace('\\', '/'));
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
