/*
 * Builds timestamped error entries and appends them to one text log file, each followed by a
 * dashed separator line. Both WriteLog paths format their text and pass it to Write, which chooses
 * the file path and serializes appends under one lock. Write swallows IOException and
 * UnauthorizedAccessException, so logging does not throw those back to the caller.
 */
using System;
using System.IO;
using System.Text;

namespace BLL
{
    /// <summary>
    /// Appends errors to the error log file (ErrLog.txt at the site root).
    /// </summary>
    public static class ErrLogInfo
    {
        /// <summary>
        /// One shared lock object, so appends from different threads of this process go to the file
        /// one at a time instead of interleaving.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>
        /// Full path of the log file, set at application start.
        /// </summary>
        public static string DefaultErrLogFullPath { get; set; }

        public static void WriteLog(Exception ex)
        {
            WriteLog(ex, null);
        }

        public static void WriteLog(Exception ex, string logText)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("记录时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            if (!string.IsNullOrEmpty(logText))
            {
                sb.Append(logText);
            }
            if (ex != null)
            {
                sb.AppendLine("错误信息:" + ex.Message);
                sb.AppendLine(ex.ToString());
            }
            Write(sb.ToString());
        }

        public static void WriteLog(string logText)
        {
            Write("记录时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine + logText + Environment.NewLine);
        }

        private static void Write(string text)
        {
            string path = DefaultErrLogFullPath;
            if (string.IsNullOrEmpty(path))
            {
                // Used when DefaultErrLogFullPath was never set: ErrLog.txt under Funs.RootPath,
                // or under the application base directory when RootPath is null.
                path = Path.Combine(Funs.RootPath ?? AppDomain.CurrentDomain.BaseDirectory, "ErrLog.txt");
            }
            try
            {
                lock (locker)
                {
                    File.AppendAllText(path, text + "----------------------------------------" + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
