// Stand-in for ThoughtWorks.QRCode (QRCodeEncoder, QRCodeDecoder, QRCodeBitmapImage), which no registry serves:
// the members the pages call, encoding through QRCoder and decoding through ZXing.Net.
using System;
using System.Drawing;
using System.Text;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { ALPHA_NUMERIC, NUMERIC, BYTE }
        public enum ERROR_CORRECTION { L, M, Q, H }

        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;
        public int QRCodeScale { get; set; } = 4;
        /// <summary>0 picks the smallest version that holds the data.</summary>
        public int QRCodeVersion { get; set; } = 7;
        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;
        public Color QRCodeBackgroundColor { get; set; } = Color.White;
        public Color QRCodeForegroundColor { get; set; } = Color.Black;

        /// <summary>Draws the QR code of content, each module QRCodeScale pixels wide.</summary>
        public Bitmap Encode(string content, Encoding encoding)
        {
            var level = (QRCoder.QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCoder.QRCodeGenerator.ECCLevel), QRCodeErrorCorrect.ToString());
            bool utf8 = encoding != null && encoding.CodePage == Encoding.UTF8.CodePage;
            using (var generator = new QRCoder.QRCodeGenerator())
            using (var data = generator.CreateQrCode(content, level, utf8, false, utf8 ? QRCoder.QRCodeGenerator.EciMode.Utf8 : QRCoder.QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
            {
                var matrix = data.ModuleMatrix;
                int scale = Math.Max(1, QRCodeScale);
                // QRCoder's matrix carries the 4-module quiet zone, so the picture has its white margin.
                int size = matrix.Count;
                var bitmap = new Bitmap(size * scale, size * scale);
                using (var g = Graphics.FromImage(bitmap))
                using (var fore = new SolidBrush(QRCodeForegroundColor))
                {
                    g.Clear(QRCodeBackgroundColor);
                    for (int y = 0; y < size; y++)
                    {
                        for (int x = 0; x < size; x++)
                        {
                            if (matrix[y][x])
                            {
                                g.FillRectangle(fore, x * scale, y * scale, scale, scale);
                            }
                        }
                    }
                }
                return bitmap;
            }
        }

        public Bitmap Encode(string content)
        {
            return Encode(content, Encoding.UTF8);
        }
    }

    public class QRCodeDecoder
    {
        /// <summary>Reads the text of the QR code in the picture (null when none is found).</summary>
        public string decode(Data.QRCodeImage qrCodeImage)
        {
            return decode(qrCodeImage, Encoding.UTF8);
        }

        public string decode(Data.QRCodeImage qrCodeImage, Encoding encoding)
        {
            var reader = new ZXing.BarcodeReader();
            reader.Options.PossibleFormats = new[] { ZXing.BarcodeFormat.QR_CODE };
            reader.Options.TryHarder = true;
            reader.Options.CharacterSet = (encoding ?? Encoding.UTF8).WebName;
            var result = reader.Decode(qrCodeImage.Bitmap);
            return result == null ? null : result.Text;
        }
    }
}

namespace ThoughtWorks.QRCode.Codec.Data
{
    public interface QRCodeImage
    {
        Bitmap Bitmap { get; }
    }

    public class QRCodeBitmapImage : QRCodeImage
    {
        public QRCodeBitmapImage(Bitmap image)
        {
            Bitmap = image;
        }

        public Bitmap Bitmap { get; private set; }
    }
}
