using System.IO;
using System.Linq;

namespace FineUIPro.Web.RLSB
{
    /// <summary>
    /// Face recognition helpers of the welder pages: the face pictures kept under ~/SeetaFaceDir/modelimages, named by label
    /// (the identity card number).
    /// </summary>
    public class RLSBProccess
    {
        /// <summary>
        /// The file name of the picture kept for the label (empty when there is none).
        /// </summary>
        public string GetImageByLabel(string label)
        {
            string dir = Path.Combine(BLL.Funs.RootPath ?? System.Web.HttpRuntime.AppDomainAppPath, "SeetaFaceDir", "modelimages");
            if (string.IsNullOrEmpty(label) || !Directory.Exists(dir))
            {
                return string.Empty;
            }
            string file = Directory.GetFiles(dir, label + ".*").FirstOrDefault();
            return file == null ? string.Empty : Path.GetFileName(file);
        }
    }
}
