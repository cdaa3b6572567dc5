/*
 * Sets up the site's shared state and runs background welder sync jobs. Application_Start reads
 * configuration into BLL.Funs statics and starts a thread that creates a 20-minute timer. On each
 * tick, Wtimer_Elapsed does work only when the tick falls in hour 9 or hour 10. In hour 9 it
 * copies unsynced OAM user and qualification rows into the welder tables and flags them as synced.
 * In hour 10 it parses every qualified project code into method, material, position, weld type,
 * thickness and size fields and saves them. The other handlers count sessions in Application
 * state, log and redirect on unhandled errors, and request RootUrl at shutdown.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using BLL;
using System.IO;
using System.Timers;
using System.Threading;
using Model;
using System.Net;

namespace FineUIPro.Web
{
    /// <summary>
    /// 站点级别的事件处理
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// 应用程序启动时激发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Application_Start(object sender, EventArgs e)
        {
            // The counter must exist before the first session, because Session_Start casts it
            // straight to int and would fail on a missing entry.
            this.Application["OnlineUserCount"] = 0;
            // Every setting below is a static on BLL.Funs or BLL.ErrLogInfo, so later code
            // anywhere in the process reads these values rather than the configuration.
            try
            {
                // The physical root and error log paths come from Server.MapPath, so they follow
                // wherever the site is deployed.
                BLL.Funs.RootPath = Server.MapPath("~/");
                BLL.ErrLogInfo.DefaultErrLogFullPath = Server.MapPath("~/ErrLog.txt");
                // The AppSettings indexer returns null for a missing key instead of throwing, so
                // an absent setting leaves the static null and does not reach the catch block.
                BLL.Funs.ConnString = System.Configuration.ConfigurationManager.AppSettings["ConnectionString"];
                BLL.Funs.SystemName = System.Configuration.ConfigurationManager.AppSettings["SystemName"];
                BLL.Funs.ADomainUrl = System.Configuration.ConfigurationManager.AppSettings["ADomainUrl"];
                BLL.Funs.APPUrl = System.Configuration.ConfigurationManager.AppSettings["APPUrl"];
                BLL.Funs.SystemCode = System.Configuration.ConfigurationManager.AppSettings["SystemCode"];
            }
            catch (Exception ex)
            {
                BLL.ErrLogInfo.WriteLog(ex);
                // The error is written to the log first, then the current application domain is
                // unloaded rather than continuing with partly set statics.
                AppDomain.Unload(AppDomain.CurrentDomain);
            }
            // The thread only builds and starts the timer and then ends; from then on, each
            // Elapsed callback runs on a timer thread.
            Thread wel = new Thread(WelderIsSync);
            wel.Start();
        }

        /// <summary>
        /// Creates the repeating timer that drives Wtimer_Elapsed; it is called once, from
        /// Application_Start.
        /// </summary>
        private void WelderIsSync()
        {
            System.Timers.Timer twel = new System.Timers.Timer();
            // 20 × 60 × 1000 = 1,200,000 ms, which is 20 minutes between ticks.
            twel.Interval = 20 * 60 * 1000;
            //重复周期性自动执行一个方法
            twel.Enabled = true;
            twel.Start();
            // The first Elapsed event comes only after one full interval, so nothing is synced at
            // startup; work begins about 20 minutes later.
            twel.Elapsed += new ElapsedEventHandler(Wtimer_Elapsed);
        }

        /// <summary>
        /// 定义时间操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Wtimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // SignalTime is the tick's local time. Only its hour is used, and ticks outside hours
            // 9 and 10 do nothing. At a 20-minute interval, about three ticks fall within each of
            // those hours, so each phase runs about three times a day.
            int hour = e.SignalTime.Hour;
            int min = e.SignalTime.Minute;/// 获取  System.Timers.ElapsedEventArgs 对象发生时刻的日期和时间。
            // Hour 9 phase: users are synced before qualifications, so a welder created here can
            // be matched by the qualification loop further down in the same tick.
            if (hour == 9)
            {
                // The query takes unsynced OAM users that have a non-empty MID_Code. Both queries
                // are deferred, so Count() and foreach each run them against the database.
                var Users = from x in BLL.Funs.DB.OAM_User where (x.IsSync == null || x.IsSync == false) && x.MID_Code != null && x.MID_Code != string.Empty select x;
                // The query takes OAM qualification rows that are not yet synced.
                var Project = from x in BLL.Funs.DB.OAM_UesrQualified where x.IsSync == null || x.IsSync == false select x;
                if (Users.Count() > 0)
                {
                    foreach (var item in Users)
                    {
                        // An existing welder is found by WED_Code equal to the OAM MID_Code; that
                        // code is the link between the two tables.
                        var v = from x in Funs.DB.HJGL_BS_Welder where x.WED_Code == item.MID_Code select x;
                        // If the user's unit is not found, the user is skipped and not flagged, so
                        // the same user is tried again on every later tick.
                        var unit = BLL.Base_UnitService.GetUnit(item.MID_Unit); //取焊工装单位
                        if (unit != null)
                        {
                            var welder = new Model.HJGL_BS_Welder()
                            {
                                WED_Code = item.MID_Code,
                                WED_Name = item.MID_Name,
                                WED_Unit = item.MID_Unit,
                                WED_Sex = item.MID_Sex,
                                IdentityCard = item.MID_IdentityCard,
                                WED_WorkCode = item.MID_WordCode,
                                WED_IfOnGuard = item.MID_IfOnGuard,
                                WED_Remark = item.MID_Remark,
                                MaxHanTiao = item.MID_HanTiao,
                                MaxWeldingWire = item.MID_WeldingWire,
                                IsOAM = true
                            };
                            // If a welder with this code already exists, its WED_ID is reused so
                            // the update overwrites that row. Otherwise a new welder is added with
                            // IsOAM set to true.
                            if (v.Count() > 0)
                            {
                                welder.WED_ID = v.First().WED_ID;
                                BLL.HJGL_PersonManageService.UpdateBSWelder(welder);
                            }
                            else
                            {
                                BLL.HJGL_PersonManageService.AddBSWelder(welder);
                            }
                            // The OAM user is flagged as synced through its identity card number,
                            // not its code, and only after the welder was added or updated.
                            string code = item.MID_IdentityCard;
                            bool isSync = true;
                            BLL.HJGL_WelderQualifiedProjectService.UpdateOAWelder(code, isSync);
                        }
                    }
                }

                if (Project.Count() > 0)
                {
                    foreach (var itemProject in Project)
                    {
                        // A qualification whose MIDWelder_Code matches no welder is left unsynced
                        // and retried later, for example once its user has been synced in hour 9.
                        var v = from x in Funs.DB.HJGL_BS_Welder where x.WED_Code == itemProject.MIDWelder_Code select x;
                        if (v.Count() > 0)
                        {
                            // A row with an empty qualification code is skipped and never flagged,
                            // so it stays in the unsynced query.
                            if (!string.IsNullOrEmpty(itemProject.MIDWelder_QualifiedProjectCode))
                            {
                                //通过+进行分离，重新编辑保存项目
                                if (itemProject.MIDWelder_QualifiedProjectCode.Contains("+"))
                                {
                                    // A combined code such as "A+B" is split into "A" and "B", and
                                    // each is saved as a separate qualified project record with
                                    // the same limit date and flags.
                                    string[] projectIds = itemProject.MIDWelder_QualifiedProjectCode.Split('+');
                                    foreach (var id in projectIds)
                                    {
                                        // A match needs the same welder, the same code and the
                                        // same calendar date of the limit date. A renewed
                                        // qualification with a new date therefore adds a row
                                        // instead of changing the old one.
                                        var qProject = from x in Funs.DB.HJGL_BS_WelderQualifiedProject where x.WED_ID == v.First().WED_ID && x.QualifiedProjectCode == id && x.LimitDate.Value.Date == itemProject.MIDWelder_LimitDate.Value.Date select x;
                                        // If there is no match, a new record is inserted with an
                                        // ID from SQLHelper.GetNewID.
                                        if (qProject.Count() == 0)
                                        {
                                            var qualifiedProject = new Model.HJGL_BS_WelderQualifiedProject()
                                            {
                                                WelderQualifiedProjectId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_BS_WelderQualifiedProject)),
                                                WED_ID = v.First().WED_ID,
                                                QualifiedProjectCode = id,
                                                LimitDate = itemProject.MIDWelder_LimitDate,
                                                IsSteelStru = itemProject.MIDWelder_sfxgjgbl,
                                                IsDemoteUse = itemProject.MIDWelder_jjsybl,
                                                DemoteUseSteelType = itemProject.MIDWelder_jjsy
                                            };
                                            BLL.HJGL_WelderQualifiedProjectService.AddWelderQualifiedProject(qualifiedProject);
                                        }
                                        else
                                        {
                                            // If there is a match, only the limit date and the
                                            // steel-structure and downgrade fields are updated;
                                            // the code stays as it was.
                                            string projectId = qProject.First().WelderQualifiedProjectId;
                                            DateTime? limitDate = itemProject.MIDWelder_LimitDate;
                                            BLL.HJGL_WelderQualifiedProjectService.UpdateWelderQualifiedLimitDate(projectId, limitDate, itemProject.MIDWelder_sfxgjgbl, itemProject.MIDWelder_jjsybl, itemProject.MIDWelder_jjsy);
                                        }
                                    }
                                }
                                else
                                {
                                    // A single code with no "+" follows the same match, insert or
                                    // update path as each part of a combined code.
                                    var qProject = from x in Funs.DB.HJGL_BS_WelderQualifiedProject where x.WED_ID == v.First().WED_ID && x.QualifiedProjectCode == itemProject.MIDWelder_QualifiedProjectCode && x.LimitDate.Value.Date == itemProject.MIDWelder_LimitDate.Value.Date select x;
                                    if (qProject.Count() == 0)
                                    {
                                        var qualifiedProject = new Model.HJGL_BS_WelderQualifiedProject()
                                        {
                                            WelderQualifiedProjectId = BLL.SQLHelper.GetNewID(typeof(Model.HJGL_BS_WelderQualifiedProject)),
                                            WED_ID = v.First().WED_ID,
                                            QualifiedProjectCode = itemProject.MIDWelder_QualifiedProjectCode,
                                            LimitDate = itemProject.MIDWelder_LimitDate,
                                            IsSteelStru = itemProject.MIDWelder_sfxgjgbl,
                                            IsDemoteUse = itemProject.MIDWelder_jjsybl,
                                            DemoteUseSteelType = itemProject.MIDWelder_jjsy
                                        };
                                        BLL.HJGL_WelderQualifiedProjectService.AddWelderQualifiedProject(qualifiedProject);
                                    }
                                    else
                                    {
                                        string projectId = qProject.First().WelderQualifiedProjectId;
                                        DateTime? limitDate = itemProject.MIDWelder_LimitDate;
                                        BLL.HJGL_WelderQualifiedProjectService.UpdateWelderQualifiedLimitDate(projectId, limitDate, itemProject.MIDWelder_sfxgjgbl, itemProject.MIDWelder_jjsybl, itemProject.MIDWelder_jjsy);
                                    }
                                }

                                // The OAM row is flagged through MIDWelder_ID only after all of
                                // its codes have been processed. A failure partway through leaves
                                // it unsynced, so it is retried.
                                long mId = itemProject.MIDWelder_ID;
                                bool isSync = true;
                                BLL.HJGL_WelderQualifiedProjectService.UpdateOAWelderQue(mId, isSync);
                            }
                        }
                    }
                }
            }
            // Hour 10 phase: every qualified project row is processed, whatever its origin or sync
            // state, and its derived fields are rebuilt from QualifiedProjectCode.
            if (hour == 10)
            {
                var idQue = from x in Funs.DB.HJGL_BS_WelderQualifiedProject select x;
                if (idQue.Count() > 0)
                {
                    foreach (var it in idQue)
                    {
                        // These defaults stay when the code has too few '-' segments. For example,
                        // "GTAW" alone keeps an empty material and position and zero thickness and
                        // size.
                        string weldingMethodId = string.Empty;
                        string matterialType = string.Empty;
                        string weldingLocationId = string.Empty;
                        string weldType = string.Empty;
                        decimal thicknessMax = 0;
                        decimal sizesMin = 0;
                        string matterType = string.Empty;
                        // The code is read as method-material-position-thickness/size. Worked
                        // example: "SMAW-FeIII-5G-8/60" gives method "SMAW", material
                        // "FeⅢ,FeⅡ,FeⅠ", position "1G,2G,3G,5G", weld type "1,2", ThicknessMax 16
                        // and SizesMin 25.
                        string[] strValue = it.QualifiedProjectCode.Split('-');
                        weldingMethodId = strValue[0].Trim();
                        if (strValue.Count() > 1)
                        {
                            // When IsDemoteUse is true, the materials come from the
                            // comma-separated DemoteUseSteelType list, and segment 1 of the code
                            // is ignored.
                            if (it.IsDemoteUse == true)
                            {
                                string[] demoteUses = it.DemoteUseSteelType.Split(',');
                                if (demoteUses.Count() > 0)
                                {
                                    foreach (string demoteUse in demoteUses)
                                    {
                                        // Both the Latin letter form ("FeIV") and the Roman
                                        // numeral character form ("FeⅣ") are accepted, and the
                                        // output always uses the Roman numeral character form.
                                        // Entries that match none of the four types add nothing.
                                        if (demoteUse == "FeIV" || demoteUse == "FeⅣ")
                                        {
                                            matterialType += "FeⅣ,";
                                            matterType += "铬钼钢,";
                                        }
                                        if (demoteUse == "FeIII" || demoteUse == "FeⅢ")
                                        {
                                            matterialType += "FeⅢ,";
                                            matterType += "合金钢,";
                                        }
                                        if (demoteUse == "FeII" || demoteUse == "FeⅡ")
                                        {
                                            matterialType += "FeⅡ,";
                                            matterType += "不锈钢,";
                                        }
                                        if (demoteUse == "FeI" || demoteUse == "FeⅠ")
                                        {
                                            matterialType += "FeⅠ,";
                                            matterType += "碳钢,";
                                        }
                                    }
                                    // This removes the trailing comma. For example, "FeIV,FeI"
                                    // builds "FeⅣ,FeⅠ," and becomes "FeⅣ,FeⅠ", with names
                                    // "铬钼钢,碳钢". If nothing matched, both stay empty.
                                    if (matterialType.Length > 0 && matterType.Length > 0)
                                    {
                                        matterialType = matterialType.Substring(0, matterialType.Length - 1);
                                        matterType = matterType.Substring(0, matterType.Length - 1);
                                    }
                                }
                            }
                            else
                            {
                                // For GTAW, FeⅡ also covers FeⅠ, while FeⅠ, FeⅢ and FeⅣ each cover
                                // only themselves.
                                if (weldingMethodId.Contains("GTAW"))
                                {
                                    if (strValue[1].Trim() == "FeI" || strValue[1].Trim() == "FeⅠ")
                                    {
                                        matterialType = "FeⅠ";
                                        matterType = "碳钢";
                                    }
                                    else if (strValue[1].Trim() == "FeII" || strValue[1].Trim() == "FeⅡ")
                                    {
                                        matterialType = "FeⅡ,FeⅠ";
                                        matterType = "不锈钢,碳钢";
                                    }
                                    else if (strValue[1].Trim() == "FeIII" || strValue[1].Trim() == "FeⅢ")
                                    {
                                        matterialType = "FeⅢ";
                                        matterType = "合金钢";
                                    }
                                    else if (strValue[1].Trim() == "FeIV" || strValue[1].Trim() == "FeⅣ")
                                    {
                                        matterialType = "FeⅣ";
                                        matterType = "铬钼钢";
                                    }
                                    else
                                    {
                                        // An unrecognised material is stored as written, trimmed,
                                        // with the name "其它".
                                        matterialType = strValue[1].Trim();
                                        matterType = "其它";
                                    }
                                }
                                else if (weldingMethodId.Contains("SMAW"))
                                {
                                    // For SMAW the coverage is wider than for GTAW: FeⅢ covers
                                    // FeⅢ, FeⅡ and FeⅠ, and FeⅡ covers FeⅡ and FeⅠ.
                                    if (strValue[1].Trim() == "FeI" || strValue[1].Trim() == "FeⅠ")
                                    {
                                        matterialType = "FeⅠ";
                                        matterType = "碳钢";
                                    }
                                    else if (strValue[1].Trim() == "FeII" || strValue[1].Trim() == "FeⅡ")
                                    {
                                        matterialType = "FeⅡ,FeⅠ";
                                        matterType = "不锈钢,碳钢";
                                    }
                                    else if (strValue[1].Trim() == "FeIII" || strValue[1].Trim() == "FeⅢ")
                                    {
                                        matterialType = "FeⅢ,FeⅡ,FeⅠ";
                                        matterType = "合金钢,不锈钢,碳钢";
                                    }
                                    else if (strValue[1].Trim() == "FeIV" || strValue[1].Trim() == "FeⅣ")
                                    {
                                        matterialType = "FeⅣ";
                                        matterType = "铬钼钢";
                                    }
                                    else
                                    {
                                        matterialType = strValue[1].Trim();
                                        matterType = "其它";
                                    }
                                }
                                else
                                {
                                    // For any method that contains neither GTAW nor SMAW, the
                                    // material segment is copied as written, with the name "其它".
                                    matterialType = strValue[1].Trim();
                                    matterType = "其它";
                                }
                            }
                        }
                        if (strValue.Count() > 2)
                        {
                            // Each check is a substring test, and the first match wins. "6FG" does
                            // not contain "6G", so it reaches its own branch. For example, "5G"
                            // gives "1G,2G,3G,5G" and "4FG" gives "2FG,4FG".
                            if (strValue[2].Contains("6G"))
                            {
                                weldingLocationId = "ALL";
                            }
                            else if (strValue[2].Contains("2G"))
                            {
                                weldingLocationId = "1G,2G";
                            }
                            else if (strValue[2].Contains("3G"))
                            {
                                weldingLocationId = "1G,2G,3G";
                            }
                            else if (strValue[2].Contains("4G"))
                            {
                                weldingLocationId = "1G,3G,4G";
                            }
                            else if (strValue[2].Contains("5G"))
                            {
                                weldingLocationId = "1G,2G,3G,5G";
                            }
                            else if (strValue[2].Contains("6FG"))
                            {
                                weldingLocationId = "ALL";
                            }
                            else if (strValue[2].Contains("5FG"))
                            {
                                weldingLocationId = "2FG,5FG";
                            }
                            else if (strValue[2].Contains("4FG"))
                            {
                                weldingLocationId = "2FG,4FG";
                            }
                            else
                            {
                                // Positions that are not listed, such as "1G" or "2FG", are stored
                                // trimmed as written.
                                weldingLocationId = strValue[2].Trim();
                            }
                            // Any position that contains "FG" gets weld type "2,3", and all others
                            // get "1,2". For example, "2FG" is stored verbatim with weld type
                            // "2,3".
                            if (strValue[2].Contains("FG"))
                            {
                                weldType = "2,3";
                            }
                            else
                            {
                                weldType = "1,2";
                            }
                        }
                        if (strValue.Count() > 3)
                        {
                            // The fourth segment is "thickness/size". With two parts, each part is
                            // parsed on its own, and a part that fails to parse leaves its field
                            // at 0.
                            string[] thickValue = strValue[3].Split('/');
                            if (thickValue.Count() == 2)
                            {
                                double minThick = 0;
                                double maxSize = 0;
                                // A thickness below 12 is doubled, so 5 gives 10. A thickness of
                                // 12 or more sets ThicknessMax to 0.
                                if (double.TryParse(thickValue[0], out minThick))
                                {
                                    decimal value = Convert.ToDecimal(minThick);
                                    if (value < 12)
                                    {
                                        thicknessMax = value * 2;
                                    }
                                    else
                                    {
                                        thicknessMax = 0;
                                    }
                                }
                                // Size is banded: below 25 it is kept as is, from 25 up to but not
                                // including 76 it becomes 25, and 76 or more becomes 76. For
                                // example, 60 gives 25 and 89 gives 76.
                                if (double.TryParse(thickValue[1], out maxSize))
                                {
                                    decimal value = Convert.ToDecimal(maxSize);
                                    if (value < 25)
                                    {
                                        sizesMin = value;
                                    }
                                    else if (value >= 25 && value < 76)
                                    {
                                        sizesMin = 25;
                                    }
                                    else
                                    {
                                        sizesMin = 76;
                                    }
                                }
                            }
                            else if (thickValue.Count() == 1)
                            {
                                // A segment with no '/' sets ThicknessMax to 0 and SizesMin to 76.
                                // Three or more parts match neither branch, so both stay 0.
                                thicknessMax = 0;
                                sizesMin = 76;
                            }
                        }
                        // The new object carries the row's ID, welder, code and limit date
                        // together with the recomputed fields. The update call receives this
                        // object, not the queried entity.
                        Model.HJGL_BS_WelderQualifiedProject welderQualified = new Model.HJGL_BS_WelderQualifiedProject()
                        {
                            WelderQualifiedProjectId = it.WelderQualifiedProjectId,
                            WED_ID = it.WED_ID,
                            QualifiedProjectCode = it.QualifiedProjectCode,
                            LimitDate = it.LimitDate,
                            WeldingMethodId = weldingMethodId,
                            MaterialType = matterialType,
                            WeldingLocationId = weldingLocationId,
                            WeldType = weldType,
                            ThicknessMax = thicknessMax,
                            SizesMin = sizesMin,
                            MaterialTypeName = matterType
                        };
                        // Each row is saved by its own call while the query is still being
                        // enumerated.
                        BLL.HJGL_WelderQualifiedProjectService.UpdateWelderQualifiedProject(welderQualified);
                    }
                }
            }
        }



        /// <summary>
        /// 新会话开始时激发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Session_Start(object sender, EventArgs e)
        {
            // Session.Timeout is in minutes, so 36000 means 600 hours, or 25 days of idle time.
            Session.Timeout = 36000;
            Application.Lock(); //锁  定此应用程序级别对象的变量，以使只有当前的执行线程能够读取或更新它们。
            // The increment runs under the application lock so that concurrent session starts
            // don't lose counts. Session_End does not decrement it, so the value counts sessions
            // started since application start.
            Application["OnlineUserCount"] = (int)Application["OnlineUserCount"] + 1;
            //释放当前的执行线程在此之前调用的 System.Web.HttpApplicationState.Lock 所获取的所有锁。
            Application.UnLock(); //取消先前对锁  定此对象的变量的所有调用，以使所有线程都能够编辑此对象的变量。
        }

        /// <summary>
        /// 为当前请求激发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 在安全模块已对当前请求建立用户标识之后激发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 当产生未处理的错误时激发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Application_Error(object sender, EventArgs e)
        {
            // Both variables are declared outside the try block so the finally block can log
            // whatever was gathered before any failure.
            System.Text.StringBuilder errLog = null;
            Exception ex = null;
            try
            {
                // The inner exception is used first. If there is none, the base exception of the
                // last error is logged instead.
                ex = Server.GetLastError().InnerException;
                if (ex == null)
                {
                    ex = Server.GetLastError().GetBaseException();
                }

                errLog = new System.Text.StringBuilder();
                // The log text is built with the invariant culture: URL, then IP address, then the
                // operator's name when a user is in session.
                errLog.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "出错文件:{0}\r\n", Request.Url.AbsoluteUri));
                if (Request.UserHostAddress != null)
                {
                    errLog.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "IP地址:{0}\r\n", Request.UserHostAddress));
                }
                // The operator's name is looked up by the UserId of the session's CurrUser. With
                // no session user, the LogOff.aspx path is passed to PageBase.ZXRefresh instead.
                if (Session != null && Session["CurrUser"] != null)
                {
                    errLog.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "操作人员:{0}\r\n", Sys_UserService.GetUsersByUserId((Session["CurrUser"] as Sys_User).UserId).UserName));
                }
                else
                {
                    PageBase.ZXRefresh(Request.ApplicationPath + "/LogOff.aspx");
                }

                // A request validation error passes Wrong.aspx with Message=0, and a
                // FriendlyException passes its message text in MessageText; other exception types
                // pass no extra page here.
                if (ex is System.Web.HttpRequestValidationException)
                {
                    PageBase.ZXRefresh(Request.ApplicationPath + "/Wrong.aspx?Message=0");
                }
                else if (ex is FriendlyException)
                {
                    PageBase.ZXRefresh(Request.ApplicationPath + "/Wrong.aspx?MessageText=" + ex.Message);
                }
            }
            catch
            {
                // If building the log text throws, the OperationError.aspx path is passed, and any
                // failure of that call is ignored.
                try
                {
                    PageBase.ZXRefresh(Request.ApplicationPath + "/OperationError.aspx");
                }
                catch { }
            }
            finally
            {
                // The finally block always runs. It logs the exception with the gathered text, or
                // null if the builder was never created, then clears the error so ASP.NET does not
                // handle it further.
                BLL.ErrLogInfo.WriteLog(ex, errLog == null ? null : errLog.ToString());
                Server.ClearError();
                // This call comes after every earlier ZXRefresh in the handler, so
                // OperationError.aspx is always passed last, whatever the error type.
                PageBase.ZXRefresh(Request.ApplicationPath + "/OperationError.aspx");
            }
        }

        /// <summary>
        /// 会话结束时激发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Session_End(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 应用程序关闭时激发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Application_End(object sender, EventArgs e)
        {
            // After a one-second pause, a request is sent to the RootUrl setting, and the response
            // stream is closed without being read.
            System.Threading.Thread.Sleep(1000);
            string webUrl = System.Configuration.ConfigurationManager.AppSettings["RootUrl"];
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(webUrl);
            HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
            Stream receiveStream = webResponse.GetResponseStream();
            receiveStream.Close();
            receiveStream.Dispose();
        }


        // 用于保存应用程序激活标记文件的物理路径
        private static string applicationActiveFlagFilePhysicalPath = string.Empty;
    }
}
