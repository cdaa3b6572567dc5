using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;

namespace BLL
{
    /// <summary>
    /// Users: log on, look up, keep, passwords.
    /// </summary>
    public static class Sys_UserService
    {
        #region 登录
        /// <summary>
        /// Checks account and password. On success the user goes into Session["CurrUser"], and when
        /// rememberMe is set the account (never the password) goes into the "UserInfo" cookie the login page reads.
        /// </summary>
        public static bool UserLogOn(string account, string password, bool rememberMe, Page page)
        {
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
            {
                return false;
            }
            string encryption = EncryptionPassword(password);
            Model.Sys_User user = Funs.DB.Sys_User.FirstOrDefault(x => x.Account == account && x.Password == encryption && (x.IsPost == null || x.IsPost == true));
            if (user == null)
            {
                return false;
            }
            LogOn(user, page);
            if (rememberMe)
            {
                HttpCookie cookie = new HttpCookie("UserInfo");
                cookie["username"] = account;
                cookie.Expires = DateTime.Now.AddDays(7);
                page.Response.Cookies.Add(cookie);
            }
            else if (page.Request.Cookies["UserInfo"] != null)
            {
                HttpCookie cookie = new HttpCookie("UserInfo");
                cookie.Expires = DateTime.Now.AddDays(-1);
                page.Response.Cookies.Add(cookie);
            }
            return true;
        }

        /// <summary>
        /// Logs on a user already checked by the directory (no password here).
        /// </summary>
        public static bool ADUserLogOn(string account, bool rememberMe, Page page)
        {
            if (string.IsNullOrEmpty(account))
            {
                return false;
            }
            Model.Sys_User user = Funs.DB.Sys_User.FirstOrDefault(x => x.Account == account && (x.IsPost == null || x.IsPost == true));
            if (user == null)
            {
                return false;
            }
            LogOn(user, page);
            return true;
        }

        private static void LogOn(Model.Sys_User user, Page page)
        {
            if (string.IsNullOrEmpty(user.LoginSystemId))
            {
                user.LoginSystemId = Const.System_1;
            }
            page.Session["CurrUser"] = user;
        }

        /// <summary>
        /// The stored form of a password: its SHA-256 hash as upper-case hex (one-way).
        /// </summary>
        public static string EncryptionPassword(string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The stored form of a new user's initial password: the unit code followed by the last four
        /// digits of the phone number ("0000" without a phone).
        /// </summary>
        public static string GetEncryptionPassword(string unitId, string phone)
        {
            string unitCode = string.Empty;
            Model.Base_Unit unit = Base_UnitService.GetUnit(unitId);
            if (unit != null && !string.IsNullOrEmpty(unit.UnitCode))
            {
                unitCode = unit.UnitCode;
            }
            string tail = "0000";
            if (!string.IsNullOrEmpty(phone))
            {
                phone = phone.Trim();
                tail = phone.Length > 4 ? phone.Substring(phone.Length - 4) : phone;
            }
            return EncryptionPassword(unitCode + tail);
        }

        public static void UpdatePassword(string userId, string password)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Sys_User user = db.Sys_User.FirstOrDefault(x => x.UserId == userId);
            if (user != null)
            {
                user.Password = password;
                db.SubmitChanges();
            }
        }
        #endregion

        #region 查询
        public static Model.Sys_User GetUsersByUserId(string userId)
        {
            return Funs.DB.Sys_User.FirstOrDefault(x => x.UserId == userId);
        }

        public static string GetUserNameByUserId(string userId)
        {
            Model.Sys_User user = GetUsersByUserId(userId);
            return user != null ? user.UserName : string.Empty;
        }

        public static Model.Sys_User GetUserByAccount(string account)
        {
            return Funs.DB.Sys_User.FirstOrDefault(x => x.Account == account);
        }

        public static Model.Sys_User GetUserByUserName(string userName)
        {
            return Funs.DB.Sys_User.FirstOrDefault(x => x.UserName == userName);
        }

        public static Model.Sys_User getUserIdByUserName(string userName)
        {
            return GetUserByUserName(userName);
        }

        /// <summary>
        /// Users on post, by name (the administrator left out).
        /// </summary>
        public static List<Model.Sys_User> GetUserList()
        {
            return (from x in Funs.DB.Sys_User
                    where x.IsPost == true && x.UserId != Const.sysglyUserId
                    orderby x.UserName
                    select x).ToList();
        }

        public static List<Model.Sys_User> GetUserListByDepartId(string departId)
        {
            return (from x in Funs.DB.Sys_User
                    where x.DepartId == departId && x.IsPost == true
                    orderby x.UserName
                    select x).ToList();
        }

        /// <summary>
        /// Users of the project (Project_User), on post, by name.
        /// </summary>
        public static List<Model.Sys_User> GetUserListByProjectId(string projectId)
        {
            Model.SGGLDB db = Funs.DB;
            return (from x in db.Sys_User
                    join y in db.Project_User on x.UserId equals y.UserId
                    where y.ProjectId == projectId && x.IsPost == true
                    orderby x.UserName
                    select x).Distinct().ToList();
        }

        /// <summary>
        /// Users holding the role; onPostOnly keeps only those on post.
        /// </summary>
        public static List<Model.Sys_User> getUserListByRoleId(string roleId, bool onPostOnly)
        {
            var q = from x in Funs.DB.Sys_User where x.RoleId == roleId select x;
            if (onPostOnly)
            {
                q = q.Where(x => x.IsPost == true);
            }
            return q.OrderBy(x => x.UserName).ToList();
        }

        /// <summary>
        /// The user of the role with the highest user code.
        /// </summary>
        public static Model.Sys_User GetMaxUserByRoleId(string roleId)
        {
            return (from x in Funs.DB.Sys_User where x.RoleId == roleId orderby x.UserCode descending select x).FirstOrDefault();
        }

        public static int GetUserCountByDepartId(string departId)
        {
            return Funs.DB.Sys_User.Count(x => x.DepartId == departId);
        }

        /// <summary>
        /// Whether another user (not userId) has the account.
        /// </summary>
        public static bool IsExistUserAccount(string userId, string account)
        {
            return Funs.DB.Sys_User.Any(x => x.Account == account && (userId == null || x.UserId != userId));
        }

        /// <summary>
        /// Whether another user (not userId) of the unit has the name.
        /// </summary>
        public static bool IsExistUserName(string userId, string userName, string unitId)
        {
            return Funs.DB.Sys_User.Any(x => x.UserName == userName && x.UnitId == unitId && (userId == null || x.UserId != userId));
        }
        #endregion

        #region 维护
        public static void AddUser(Model.Sys_User user)
        {
            Model.SGGLDB db = Funs.DB;
            db.Sys_User.InsertOnSubmit(user);
            db.SubmitChanges();
        }

        /// <summary>
        /// Saves the fields of the user edit form (the password stays).
        /// </summary>
        public static void UpdateUser(Model.Sys_User user)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Sys_User newUser = db.Sys_User.FirstOrDefault(x => x.UserId == user.UserId);
            if (newUser != null)
            {
                newUser.UserCode = user.UserCode;
                newUser.UserName = user.UserName;
                newUser.Account = user.Account;
                newUser.UnitId = user.UnitId;
                newUser.DepartId = user.DepartId;
                newUser.RoleId = user.RoleId;
                newUser.IsPost = user.IsPost;
                newUser.AllowLoginSystem = user.AllowLoginSystem;
                newUser.Phone = user.Phone;
                newUser.Email = user.Email;
                newUser.EmailPassword = user.EmailPassword;
                newUser.SignatureUrl = user.SignatureUrl;
                db.SubmitChanges();
            }
        }

        public static void DeleteUser(string userId)
        {
            Model.SGGLDB db = Funs.DB;
            Model.Sys_User user = db.Sys_User.FirstOrDefault(x => x.UserId == userId);
            if (user != null)
            {
                db.Sys_User.DeleteOnSubmit(user);
                db.SubmitChanges();
            }
        }
        #endregion

        #region 下拉框
        /// <summary>
        /// Users on post (text UserName, value UserId).
        /// </summary>
        public static void InitUserDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "UserId";
            dropName.DataTextField = "UserName";
            dropName.DataSource = GetUserList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }

        /// <summary>
        /// Users and departments (View_UserDepartDropDownList: text Name, value ID).
        /// </summary>
        public static void InitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "ID";
            dropName.DataTextField = "Name";
            dropName.DataSource = (from x in Funs.DB.View_UserDepartDropDownList orderby x.Name select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }

        /// <summary>
        /// Users on post with an "N/A" item first.
        /// </summary>
        public static void InitDrpNA(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            InitUserDropDownList(dropName, false);
            dropName.Items.Insert(0, new FineUIPro.ListItem("N/A", "N/A"));
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
        #endregion
    
        #region CTE users (man hours, resource plans)
        /// <summary>
        /// The CTE department (root of the man-hour department tree).
        /// </summary>
        public const string CTEDepartId = "770DF268-7955-4E8E-9A47-95595B3E614C";

        private static IQueryable<Model.View_Sys_Users> CTEUsers(Model.SGGLDB db)
        {
            var departs = from d in db.Base_Depart where d.DepartId == CTEDepartId || d.SupCheckItem == CTEDepartId select d.DepartId;
            return from x in db.View_Sys_Users where departs.Contains(x.DepartId) select x;
        }

        /// <summary>
        /// The user when he is one of the CTE departments.
        /// </summary>
        public static Model.View_Sys_Users GetCTEUserByUserId(string userId)
        {
            return CTEUsers(Funs.DB).FirstOrDefault(x => x.UserId == userId);
        }

        /// <summary>
        /// Whether the user's hours count: on post in a CTE department.
        /// </summary>
        public static bool IsCTEAndCalculated(string userId)
        {
            return CTEUsers(Funs.DB).Any(x => x.UserId == userId && x.IsPost == true);
        }

        /// <summary>
        /// The users on post of the CTE departments.
        /// </summary>
        public static void InitCTEUserDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease)
        {
            dropName.DataValueField = "UserId";
            dropName.DataTextField = "UserName";
            dropName.DataSource = CTEUsers(Funs.DB).Where(x => x.IsPost == true).OrderBy(x => x.UserName).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName);
            }
        }
        #endregion
    }
}
