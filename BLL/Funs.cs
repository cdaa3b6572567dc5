using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Web;

namespace BLL
{
    /// <summary>
    /// Shared settings and small helpers: the data context of the request, values parsed from text,
    /// "please select" items of drop-down lists.
    /// </summary>
    public static class Funs
    {
        private static string connString;

        /// <summary>
        /// Connection string of the database (appSettings "ConnectionString", set at application start).
        /// </summary>
        public static string ConnString
        {
            get
            {
                if (string.IsNullOrEmpty(connString))
                {
                    connString = ConfigurationManager.AppSettings["ConnectionString"];
                }
                return connString;
            }
            set
            {
                connString = value;
            }
        }

        /// <summary>
        /// Physical path of the site root, ending with a separator.
        /// </summary>
        public static string RootPath { get; set; }

        public static string SystemName { get; set; }

        public static string SystemCode { get; set; }

        public static string ADomainUrl { get; set; }

        public static string APPUrl { get; set; }

        /// <summary>
        /// Single sign-on settings (appSettings "ClientId", "ClientSecret", "Redirect_url").
        /// </summary>
        public static string ClientId
        {
            get { return ConfigurationManager.AppSettings["ClientId"]; }
        }

        public static string ClientSecret
        {
            get { return ConfigurationManager.AppSettings["ClientSecret"]; }
        }

        public static string Redirect_url
        {
            get { return ConfigurationManager.AppSettings["Redirect_url"]; }
        }

        /// <summary>
        /// The data context: one per request (kept in HttpContext.Items; a new one when a page disposed it);
        /// outside a request one per thread that a page starts (its DeleteAllOnSubmit/InsertAllOnSubmit and the
        /// SubmitChanges after them go to the same context), a new one on a pool thread.
        /// </summary>
        [ThreadStatic]
        private static Model.SGGLDB threadDB;

        public static Model.SGGLDB DB
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                {
                    if (System.Threading.Thread.CurrentThread.IsThreadPoolThread)
                    {
                        return new Model.SGGLDB(ConnString);
                    }
                    if (threadDB == null || threadDB.IsDisposed)
                    {
                        threadDB = new Model.SGGLDB(ConnString);
                    }
                    return threadDB;
                }
                Model.SGGLDB db = context.Items["DB"] as Model.SGGLDB;
                if (db == null || db.IsDisposed)
                {
                    db = new Model.SGGLDB(ConnString);
                    context.Items["DB"] = db;
                }
                return db;
            }
        }

        #region 下拉框
        /// <summary>
        /// Puts the "please select" item (value "null") first in the list.
        /// </summary>
        public static void FineUIPleaseSelect(FineUIPro.DropDownList dropName)
        {
            dropName.Items.Insert(0, new FineUIPro.ListItem("- 请选择 -", Const._Null));
        }

        public static void FineUIPleaseSelect(FineUIPro.DropDownList dropName, string itemText)
        {
            dropName.Items.Insert(0, new FineUIPro.ListItem(itemText, Const._Null));
        }

        public static void FineUIPleaseSelectJobType(FineUIPro.DropDownList dropName)
        {
            dropName.Items.Insert(0, new FineUIPro.ListItem("- Job Type -", Const._Null));
        }

        public static void FineUIPleaseSelectJobStatus(FineUIPro.DropDownList dropName)
        {
            dropName.Items.Insert(0, new FineUIPro.ListItem("- Job Status -", Const._Null));
        }

        public static void FineUIPleaseSelectPunshDiscipline(FineUIPro.DropDownList dropName)
        {
            dropName.Items.Insert(0, new FineUIPro.ListItem("- Discipline -", Const._Null));
        }

        public static void FineUIPleaseSelectPunshClass(FineUIPro.DropDownList dropName)
        {
            dropName.Items.Insert(0, new FineUIPro.ListItem("- Class -", Const._Null));
        }

        /// <summary>
        /// Puts the "re-compile" item (value "0") first in the list of an audit flow.
        /// </summary>
        public static void FineUIReCompileSelect(FineUIPro.DropDownList dropName)
        {
            dropName.Items.Insert(0, new FineUIPro.ListItem("重新编制", "0"));
        }

        public static void PleaseSelect(FineUIPro.DropDownList dropName)
        {
            dropName.Items.Insert(0, new FineUIPro.ListItem("- 请选择 -", Const._Null));
        }

        public static void PleaseSelect(System.Web.UI.WebControls.DropDownList dropName)
        {
            dropName.Items.Insert(0, new System.Web.UI.WebControls.ListItem("- 请选择 -", Const._Null));
        }
        #endregion

        #region 数据转换
        /// <summary>
        /// The date of the text, or null when empty or not a date.
        /// </summary>
        public static DateTime? GetNewDateTime(string time)
        {
            DateTime value;
            if (!string.IsNullOrEmpty(time) && DateTime.TryParse(time.Trim(), out value))
            {
                return value;
            }
            return null;
        }

        public static decimal? GetNewDecimal(string value)
        {
            decimal result;
            if (!string.IsNullOrEmpty(value) && decimal.TryParse(value.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return null;
        }

        public static decimal GetNewDecimalOrZero(string value)
        {
            return GetNewDecimal(value) ?? 0;
        }

        public static int? GetNewInt(string value)
        {
            int result;
            if (!string.IsNullOrEmpty(value) && int.TryParse(value.Trim(), out result))
            {
                return result;
            }
            decimal? d = GetNewDecimal(value);
            if (d.HasValue && d.Value == Math.Truncate(d.Value) && d.Value <= int.MaxValue && d.Value >= int.MinValue)
            {
                return (int)d.Value;
            }
            return null;
        }

        public static int GetNewIntOrZero(string value)
        {
            return GetNewInt(value) ?? 0;
        }

        public static double? GetNewDouble(string value)
        {
            double result;
            if (!string.IsNullOrEmpty(value) && double.TryParse(value.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// A file name made of the current time, unique enough for uploads and exports.
        /// </summary>
        public static string GetNewFileName()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmssfff") + new Random().Next(100, 999).ToString();
        }

        /// <summary>
        /// Splits the text at the separator; null or empty text gives one empty item.
        /// </summary>
        public static List<string> GetStrListByStr(string str, char split)
        {
            return new List<string>((str ?? string.Empty).Split(split));
        }

        /// <summary>
        /// The next three-digit number: "042" gives "043".
        /// </summary>
        public static string GetThreeNumber(string number)
        {
            int value = GetNewIntOrZero(number) + 1;
            return value.ToString("000");
        }

        /// <summary>
        /// Number of printed pages: the first page holds firstPageSize rows, each further page pageSize rows.
        /// </summary>
        public static int GetPagesCountByPageSize(int firstPageSize, int pageSize, int count)
        {
            if (count <= firstPageSize)
            {
                return 1;
            }
            return 1 + (count - firstPageSize + pageSize - 1) / pageSize;
        }

        /// <summary>
        /// Deletes the folder with all its files and subfolders.
        /// </summary>
        public static void DeleteDir(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }
        #endregion
    }
}
