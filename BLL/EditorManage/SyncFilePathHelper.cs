using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Links projects to their folders of a transmittals share (Project control editor's Sync).
    /// </summary>
    public static class SyncFilePathHelper
    {
        /// <summary>
        /// The folders under rootPath (none when it does not exist); a project whose job number names one of them
        /// gets that folder as its files link.
        /// </summary>
        public static List<string> GetList(string rootPath)
        {
            var list = new List<string>();
            if (!Directory.Exists(rootPath))
            {
                return list;
            }
            list.AddRange(Directory.GetDirectories(rootPath, "*", SearchOption.AllDirectories));
            foreach (var path in list)
            {
                string name = Path.GetFileName(path);
                if (NumberOfDigits(name) >= 5 && !name.Contains("-"))
                {
                    var project = EProjectService.GeteProjectByJobNO(name);
                    if (project != null && project.ProjectControl_FilesLink != path)
                    {
                        project.ProjectControl_FilesLink = path;
                        EProjectService.UpdateEprojectFileLink(project);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// How many digits the text holds.
        /// </summary>
        public static int NumberOfDigits(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : text.Count(char.IsDigit);
        }
    }
}
