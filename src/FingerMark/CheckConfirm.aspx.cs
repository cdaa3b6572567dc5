/*
 * Checks a fingerprint posted from the browser against stored fingerprint templates and, on a
 * match, records a confirmation on a welding-material record. Page_Load runs checkFinger, which
 * reads keyId, flag, grid and VerifyTemplate from the form. For grids 1 to 3 it loads the record,
 * picks the welder (flag "1") or the storeman (any other flag), and loads that person's stored
 * fingerprints with GetMyFinger. For grid 4 it searches the storemen in turn until one matches and
 * keeps that storeman in stockMan. The stored entries are then compared through RefComm.process,
 * and only a result of 1 leads to the service call that confirms the record; msg holds the outcome
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using BLL;

namespace FineUIPro.Web.FingerMark
{
    public partial class CheckConfirm : PageBase
    {
        /// <summary>
        /// Starts as a non-match so that the final check fails when no fingerprint was loaded or
        /// none of the stored entries matched; only 1 from RefComm.process counts as a match.
        /// </summary>
        protected int result = 233;//默认比较不成功
        protected string msg = "";
        protected string keyId = "";
        protected string flag = "";
        protected string grid = "";//判断是在哪张表进行确认
        protected string S = "";
        /// <summary>
        /// Holds the template part of the stored entry that was compared last.
        /// </summary>
        protected string k = "";
        /// <summary>
        /// Set only by the grid 4 search, to the id of the storeman whose fingerprint matched; it
        /// is then passed to UpdateIsFinish and used to look up the name for the message.
        /// </summary>
        protected string stockMan = "";//保管员
        protected string VerifyTemplate = "";
        protected string RegisterTemplate = "";
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            checkFinger();
        }

        /// <summary>
        /// def "1" reads from the welder table by WED_ID, and any other value reads from the
        /// storeman table by StoremanId. The id is sent as a SQL parameter. The returned MyFinger
        /// text is read later as entries separated by '@', each with its template before a '#'.
        /// </summary>
        private string GetMyFinger(string userId,string def)
        {
            string sql = @"";
            if (def == "1")
            {
                sql = @"SELECT MyFinger FROM dbo.HJGL_BS_Welder WHERE WED_ID=@UserId";
            }
            else
            {
                sql = @"SELECT MyFinger FROM dbo.Weld_Storeman WHERE StoremanId=@UserId";
            }            
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@UserId", (userId)));
            SqlParameter[] parameter = listStr.ToArray();
            return SQLHelper.getStr(sql, parameter);
           
        }

        /// <summary>
        /// 对比功能
        /// </summary>
        private void checkFinger()
        {
            if (Request.Form["keyId"] != null)
            {
                keyId = Request.Form["keyId"].Trim();
            }
            if (Request.Form["flag"] != null)
            {
                flag = Request.Form["flag"].Trim();//接收1，为焊工确认指纹，接受2为保管员确认比对
            }
            if (Request.Form["grid"] != null)
            {
                grid = Request.Form["grid"].Trim();//记录是在哪张表进行确认
            }            
            // The captured template that every stored entry is compared against.
            VerifyTemplate = Request.Form["VerifyTemplate"].Trim();//接收采集的指纹特征
            string figers = "";
            // Within each grid branch, any flag other than "1" loads the storeman's fingerprints
            // instead of the welder's.
            if (grid == "1")
            {
                Model.Weld_UsingMat using_Mat = BLL.UsingMatService.GetUsingMatById(keyId);
                if (using_Mat != null)
                {
                    if (flag == "1")//表示进行焊工指纹对比
                    {
                        figers = GetMyFinger(using_Mat.UsingMan, "1");
                    }
                    else
                    {
                        figers = GetMyFinger(using_Mat.StoreMan, "2");
                    }
                }
                else
                {
                    msg = "请选中要确认的领料记录";
                }
            }
            if (grid == "2")
            {
                Model.Weld_RecycleMat Recycle = BLL.RecycleMatService.GetRecycleMatById(keyId);
                if (Recycle != null)
                {
                    if (flag == "1")//表示进行焊工指纹对比
                    {
                        figers = GetMyFinger(Recycle.RecycleMan, "1");
                    }
                    else
                    {
                        figers = GetMyFinger(Recycle.StockMan, "2");
                    }
                }
                else
                {
                    msg = "请选中要确认的退料记录";
                }
            }
            // When no grid 3 record is found, no message is set here, so figers stays empty and
            // the result falls through to the mismatch text.
            if (grid == "3")
            {
                Model.Weld_RecycleMatTop recycleTop = BLL.Funs.DB.Weld_RecycleMatTop.FirstOrDefault(x => x.RecycleMatTopId == keyId);
                if (recycleTop != null)
                {
                    if (flag == "1")//表示进行焊工指纹对比
                    {
                        figers = GetMyFinger(recycleTop.RecycleMan, "1");
                    }
                    else
                    {
                        figers = GetMyFinger(recycleTop.StockMan, "2");
                    }
                }
            }
            if (grid == "4")//计划完成：与各保管员登记的指纹对比，对上的保管员即确认人
            {
                foreach (var item in BLL.StoremanInfoService.GetStoremanList())
                {
                    string myFinger = GetMyFinger(item.Value, "2");
                    // Each '@' entry is cut at its first '#' before comparing. For example,
                    // "A#x@B#y" yields the templates "A" and "B". Any stops at the first storeman
                    // entry that returns 1.
                    if (!string.IsNullOrEmpty(myFinger) && myFinger.Split('@').Any(f => RefComm.process(f.Substring(0, f.IndexOf('#')), VerifyTemplate) == 1))
                    {
                        stockMan = item.Value;
                        figers = myFinger;
                        break;
                    }
                }
            }
            // For grid 4 this loop runs again over the entries of the storeman who matched. It is
            // this loop that sets result to 1, because the search above does not change result.
            if (figers != null && figers != "")
            {
                string[] fingers = figers.Split('@');
                for (int i = 0; i < fingers.Length; i++)
                {
                    // Keeps only the text before the first '#', so each entry must contain a '#'.
                    k = fingers[i].Substring(0, fingers[i].IndexOf('#'));
                    result = RefComm.process(k, VerifyTemplate);
                    if (result == 1)//判断相同指纹
                    {
                        break;
                    }
                }
            }
            // No record is confirmed unless a stored entry returned 1.
            if (result == 1)
            {
                if (grid == "1")
                {                    
                    if (flag == "1")
                    {
                        BLL.UsingMatService.WelderConfirm(keyId, true);
                        msg = "指纹对比成功，焊工已确认";
                    }
                    else
                    {
                        BLL.UsingMatService.StoreManConfirm(keyId, true);
                        msg = "指纹对比成功，保管员已确认";
                    } 
                }
                if (grid == "2")
                {
                    if (flag == "1")
                    {
                        BLL.RecycleMatService.WelderConfirm(keyId, true);
                        Model.Weld_RecycleMat recycle = BLL.RecycleMatService.GetRecycleMatById(keyId);
                        // After a welder confirms a return, the original issue record is loaded
                        // through UsingMatId. When that record has a StockInId, the returned
                        // amount is passed to UpdateStockInAmount, with a missing RecycleAmount
                        // sent as 0.
                        Model.Weld_UsingMat using_Mat = BLL.UsingMatService.GetUsingMatById(recycle.UsingMatId);
                        if (!string.IsNullOrEmpty(using_Mat.StockInId))
                        {
                            decimal sInAmount = recycle.RecycleAmount.HasValue ? recycle.RecycleAmount.Value : 0;
                            BLL.StockInService.UpdateStockInAmount(using_Mat.StockInId, sInAmount);
                        }
                        msg = "指纹对比成功，焊工已确认";
                    }
                    else
                    {
                        BLL.RecycleMatService.StoreManConfirm(keyId, true);
                        msg = "指纹对比成功，保管员已确认";
                    } 
                }
                if (grid == "3")
                {
                    if (flag == "1")
                    {
                        BLL.RecycleMatTopService.WelderConfirm(keyId, true);
                        msg = "指纹对比成功，焊工已确认";
                    }
                    else
                    {
                        BLL.RecycleMatTopService.StoreManConfirm(keyId, true);
                        msg = "指纹对比成功，保管员已确认";
                    } 
                }
                // Marks the plan as finished, with the matched storeman as the confirmer, and puts
                // that storeman's name in the message.
                if (grid == "4")
                {
                    BLL.UsingPlanService.UpdateIsFinish(keyId,stockMan);
                    Model.Weld_Storeman storeman = BLL.StoremanInfoService.GetStoremanById(stockMan);
                    msg = "保管员:" + storeman.StoreName + "确认此计划完成";
                }
            }
            else
            {
                // Reached when no stored fingerprint was loaded or when no entry returned 1.
                msg = "指纹不匹配";
            }
        }
    }
}
