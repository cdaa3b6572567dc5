/*
 * Tracks the progress of background work in session state and reports it as plain text. A page
 * sets Max and RunFunction, then calls StartThread to run the work on a new thread, and that work
 * updates Value. A later request calls ResponseValue to read the progress. Max and Value use fixed
 * session keys, so every instance in one session reads the same pair, while RunFunction is keyed
 * by control ID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Data.SqlClient;
using Model;

namespace FineUIPro.Web.Controls
{
    public class ProgressBox : System.Web.UI.UserControl
    {

        public int Max
        {
            // Defaults to 100 when no maximum has been stored in the session.
            get { return (Session["_Max"] != null) ? Convert.ToInt32(Session["_Max"]) : 100; }
            set
            {
                if (Session["_Max"] != null)
                    Session["_Max"] = value;
                else
                    Session.Add("_Max", value);
            }
        }

        public int Value
        {
            // Defaults to 0 until set, and lives in the session so a later request can read
            // progress written earlier.
            get { return (Session["_Value"] != null) ? Convert.ToInt32(Session["_Value"]) : 0; }
            set
            {
                // Clamps the value to 0..Max. With Max 100, setting 150 stores 100 and setting -5
                // stores 0. Max is read at this point, so set Max before Value.
                if (value < 0)
                {
                    value = 0;
                }
                if (value > Max)
                {
                    value = Max;
                }
                Session["_Value"] = value;
            }
        }

        /// <summary>
        /// Ajax访问的页面地址
        /// </summary>
        public string PageUrl
        {
            get
            {
                // Falls back to the current request URL when no address has been stored in view
                // state.
                return ViewState["_PageUrl"] == null ? Page.Request.Url.ToString() : ViewState["_PageUrl"].ToString();
            }
            set
            {
                if (ViewState["_PageUrl"] != null)
                {
                    ViewState.Add("_PageUrl", value);
                }
                else
                {
                    ViewState["_PageUrl"] = value;
                }
            }
        }

        /// <summary>
        /// 运行的调用事件
        /// </summary>
        public ThreadStartFunciton RunFunction
        {
            get
            {
                // The key includes the control ID, so instances with distinct IDs keep separate
                // delegates. It yields null when nothing of this delegate type is stored.
                return Session[this.ID + "_runFunction"] as ThreadStartFunciton;
            }
            set
            {
                if (Session[this.ID + "_runFunction"] != null)
                {
                    Session.Add(this.ID + "_runFunction", value);
                }
                else
                {
                    Session[this.ID + "_runFunction"] = value;
                }
            }
        }

        public delegate void ThreadStartFunciton();


        /// <summary>
        /// 启动一个线程来运行RunFunction事件
        /// </summary>
        public void StartThread()
        {
            // Runs whatever delegate is currently stored in the session for this control.
            StartThread(RunFunction);
        }
        /// <summary>
        /// 启动一个线程来运行一个事件
        /// </summary>
        /// <param name="runFunction"></param>
        public void StartThread(ThreadStartFunciton runFunction)
        {
            // The thread is started and not joined, so the call returns at once while the work
            // continues.
            System.Threading.Thread thread = new System.Threading.Thread(runFunction.Invoke);
            thread.Start();
        }

        /// <summary>
        /// 得到成功后回调的方法名字
        /// </summary>
        /// <returns>方法名字</returns>
        public string GetPostBackFunctionNameReference()
        {
            // Returns a fixed client-side script call.
            return "returnResponse();";
        }

        /// <summary>
        ///向页面输出信息
        /// </summary>
        public void ResponseValue()
        {
            // Writes "value,max", such as "35,100". Flushing and then closing ends the response,
            // so no page markup follows it.
            Response.Write(Value.ToString() + "," + Max.ToString());
            Response.Flush();
            Response.Close();
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
