// Stand-in for libOpenCV, the native face recognition library (OpenCV/SeetaFace) behind the camera pages; no registry
// serves it. Training keeps the picture under SeetaFaceDir/modelimages/<label>.jpg of the web root; checking compares
// the posted picture with each kept one (16x16 grey thumbnails) and reports the closest label and its similarity (0..1).
using System;
using System.Drawing;
using System.IO;

namespace BLL
{
    public delegate void CheckCallBack(string szLabel, double d);

    public static class libOpenCV
    {
        private static string ModelDir
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SeetaFaceDir", "modelimages"); }
        }

        /// <summary>
        /// Keeps the picture as the model of label. 0: done, 1: the file does not open as a picture.
        /// </summary>
        public static int DoTrainImage(string filePath, string label)
        {
            try
            {
                using (var image = Image.FromFile(filePath))
                {
                    Directory.CreateDirectory(ModelDir);
                    image.Save(Path.Combine(ModelDir, label + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        /// <summary>
        /// Calls back with the label of the closest model and its similarity (empty label, 0 when there is none).
        /// </summary>
        public static void DoCheckImage(string filePath, CheckCallBack callBack)
        {
            string bestLabel = string.Empty;
            double best = 0;
            double[] probe = Thumbnail(filePath);
            if (probe != null && Directory.Exists(ModelDir))
            {
                foreach (string model in Directory.GetFiles(ModelDir, "*.jpg"))
                {
                    double[] known = Thumbnail(model);
                    if (known == null)
                    {
                        continue;
                    }
                    double diff = 0;
                    for (int i = 0; i < probe.Length; i++)
                    {
                        diff += Math.Abs(probe[i] - known[i]);
                    }
                    double similarity = 1 - diff / probe.Length;
                    if (similarity > best)
                    {
                        best = similarity;
                        bestLabel = Path.GetFileNameWithoutExtension(model);
                    }
                }
            }
            callBack(bestLabel, best);
        }

        private static double[] Thumbnail(string path)
        {
            try
            {
                using (var image = Image.FromFile(path))
                using (var small = new Bitmap(image, new Size(16, 16)))
                {
                    var values = new double[256];
                    for (int y = 0; y < 16; y++)
                    {
                        for (int x = 0; x < 16; x++)
                        {
                            Color c = small.GetPixel(x, y);
                            values[y * 16 + x] = (c.R * 0.299 + c.G * 0.587 + c.B * 0.114) / 255.0;
                        }
                    }
                    return values;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
