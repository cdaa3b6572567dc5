/*
 * Registers one fingerprint template for a welder or a storeman and reports the outcome in result.
 * The posted flag picks the table: "1" means HJGL_BS_Welder, anything else Weld_Storeman. Stored
 * prints are one string of entries joined by '@', each entry in the form template#fingerNumber. A
 * new entry is appended only if no stored entry already carries the posted finger number. The
 * combined string is then written back through the matching service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace FineUIPro.Web.FingerMark
{
    public partial class AddFinger : System.Web.UI.Page
    {
        protected System.IO.StreamReader SR;
        protected string RegisterTemplate = "";
        protected string NumFinger = "";
        protected string userId = "";
        protected string username = "";
        protected string flag = "";
        protected string[] NumId = new string[10];
        protected string[] fingers = new string[10]; 
        protected string result = "";
        protected int isExit = 0;//判断用户是否已经保存手指

        protected void Page_Load(object sender, EventArgs e)
        {

            if (Request.Form["userId"] != null)
            {
                userId = Request.Form["userId"].Trim();
            }
            if (Request.Form["username"] != null)
            {
                username = Request.Form["username"].Trim();
            }
            if (Request.Form["flag"] != null)
            {
                flag = Request.Form["flag"].Trim();
            }
            if (Request.Form["hiddenObj"] != null)
            {
                RegisterTemplate = Request.Form["hiddenObj"];
            }
            if (Request.Form["finghidden"] != null)
            {
                NumFinger = Request.Form["finghidden"];
            }

            // Both posted values are comma-separated lists, but only element 0 of each (first
            // finger number, first template) is used below.
            NumId = NumFinger.Split(',');
           
            fingers = RegisterTemplate.Split(',');
            string figer = string.Empty;
            if (flag == "1")
            {
                string sql = @"SELECT MyFinger FROM dbo.HJGL_BS_Welder WHERE WED_ID=@WED_ID";
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@WED_ID", userId));
                SqlParameter[] parameter = listStr.ToArray();
                figer = BLL.SQLHelper.getStr(sql, parameter);
                if (figer != null && figer != "")
                {
                    // Example: stored "T1#3@T2#5" splits into "T1#3" and "T2#5". The single
                    // character after '#' ("3", then "5") is compared with NumId[0], so posting
                    // "5" sets isExit.
                    string[] figerId = figer.Split('@');
                    for (int k = 0; k < figerId.Length; k++)
                    {
                        if (figerId[k].Substring(figerId[k].IndexOf('#') + 1, 1).Equals(NumId[0]))//判断手指
                        {
                            isExit = 1;
                        }
                    }
                }
            }
            else
            {
                string sql = @"SELECT MyFinger FROM dbo.Weld_Storeman WHERE StoremanId=@StoremanId";
                List<SqlParameter> listStr = new List<SqlParameter>();
                listStr.Add(new SqlParameter("@StoremanId", userId));
                SqlParameter[] parameter = listStr.ToArray();
                figer = BLL.SQLHelper.getStr(sql, parameter);
                if (figer != null && figer != "")
                {
                    string[] figerId = figer.Split('@');
                    for (int k = 0; k < figerId.Length; k++)
                    {
                        if (figerId[k].Substring(figerId[k].IndexOf('#') + 1, 1).Equals(NumId[0]))//判断手指
                        {
                            isExit = 1;
                        }
                    }
                }
            }
            // result carries the message for the page: either the finger already exists, or the
            // save succeeded.
            if (isExit == 1)
            {
                result = "该用户名的该指纹已经存在";
            }
            else
            {
                // With nothing stored, the entry becomes the whole string, e.g. "T9#2". Otherwise
                // it is appended after '@', giving "T1#3@T9#2".
                if (string.IsNullOrEmpty(figer))
                {
                    figer = fingers[0] + "#" + NumId[0];
                }
                else
                {
                    figer = figer + "@" + fingers[0] + "#" + NumId[0];
                }
                // The same flag that picked the table for reading also picks the service used to
                // write, so the read and the write hit the same record type.
                if (flag == "1")
                {
                    BLL.HJGL_PersonManageService.WelderFinger(userId, figer);
                }
                else
                {
                    BLL.StoremanInfoService.StoremanFinger(userId, figer);
                }
                result = "指纹已成功保存到服务器！";
            }
        }
    }
}
