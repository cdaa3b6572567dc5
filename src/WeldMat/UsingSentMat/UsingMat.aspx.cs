/*
 * Runs the screen where a storekeeper hands welding material to one welder and takes back what is
 * returned. Page_Load identifies the welder from a query-string code or a QR string, checks the
 * logged-in user, and fills three grids: Grid1 holds fully confirmed open issues, Grid2 holds
 * today's unissued plans, and Grid3 holds issues not yet confirmed. Picking a plan opens a stock
 * window whose result comes back through hdItemsString and is parsed into unsaved Grid3 rows;
 * saving writes them and adjusts stock usage. Returns go through an edit window or a bulk action
 * that adds recycle records and closes the issue. The welder id and current plan id live in
 * ViewState so every postback handler can reach them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using System.Data.SqlClient;
using FineUIPro;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.WeldMat.UsingSentMat
{
    public partial class UsingMat : PageBase
    {
        #region 定义项
        /// <summary>
        /// 焊工主键
        /// </summary>
        private string WelderId
        {
            get
            {
                // Null until Page_Load finds exactly one matching welder; ViewState carries it
                // across postbacks so later grid binds and saves use the same welder.
                return (string)ViewState["WelderId"];
            }
            set
            {
                ViewState["WelderId"] = value;
            }
        }
        /// <summary>
        /// 保存数据后，点击领用（计划主键跳转时带过来）
        /// </summary>
        private string UsingPlanId
        {
            get
            {
                // Set by GetUsingMat from the stock window result and overwritten in UsingMatSave
                // by the plan of any already saved record, so it holds the plan of the most
                // recently handled row.
                return (string)ViewState["UsingPlanId"];
            }
            set
            {
                ViewState["UsingPlanId"] = value;
            }
        }
        #endregion

        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Welder lookup and the grid binds run only on the first request; postbacks rely on
            // WelderId already being in ViewState.
            if (!IsPostBack)
            {
                string welderCode = Request.Params["welderCode"];
                // The QR value, when present and valid, replaces any plain welderCode passed
                // alongside it.
                string welderQRCode = Request.Params["welderQRCode"];
                if (!string.IsNullOrEmpty(welderQRCode))
                {
                    // A QR string without either separator is ignored and the plain welderCode, if
                    // any, is used as given.
                    if (welderQRCode.Contains("￥") || welderQRCode.Contains("$"))
                    {
                        string newWelderCode = string.Empty;
                        DateTime? newTime = null;
                        Model.HJGL_BS_Welder welder;
                        if (welderQRCode.Contains("￥"))
                        {
                            // Text before the separator is looked up as an identity card, and the
                            // text after it is read as a millisecond Unix timestamp.
                            newWelderCode = welderQRCode.Split('￥')[0];
                            newTime = ConvertUnixTimeStampToDateTime(welderQRCode.Split('￥')[1]);
                        }
                        // When both separators appear, this second split runs last and decides the
                        // code and time.
                        if (welderQRCode.Contains("$"))
                        {
                            newWelderCode = welderQRCode.Split('$')[0];
                            newTime = ConvertUnixTimeStampToDateTime(welderQRCode.Split('$')[1]);
                        }
                        welder = BLL.HJGL_PersonManageService.GetWelderByIdentityCard(newWelderCode);
                        // If no welder matches the identity card or the stamp is empty, welderCode
                        // is left unchanged and no timeout is checked.
                        if (welder != null && newTime.HasValue)
                        {
                            // The scan is valid for two minutes; for example a stamp converted to
                            // 10:00:00 is accepted until 10:02:00 local time and rejected after,
                            // which also skips all grid binding.
                            if (newTime.Value.AddMinutes(2) > System.DateTime.Now)
                            {
                                welderCode = welder.WED_Code;
                            }
                            else
                            {
                                Alert.ShowInTop("二维码超时，请重新扫码进入！", MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }                   
                }
                // With no welder code at all, the grids are still bound, but with a null WelderId.
                if (!string.IsNullOrEmpty(welderCode))
                {
                    // Only welders marked on guard and with IsOAM true count, so an off-guard
                    // welder ends in the "not found" branch.
                    var getWelderInfo = BLL.Funs.DB.HJGL_BS_Welder.Where(x => x.WED_Code == welderCode && x.WED_IfOnGuard==true && x.IsOAM==true);
                    // Count is evaluated as a separate query for each branch; exactly one match is
                    // required to proceed.
                    if (getWelderInfo.Count() == 1)
                    {
                        this.WelderId = getWelderInfo.First().WED_ID;
                        // The user's RoleId must equal this fixed id; any other role gets the
                        // warning and the page stays unbound.
                        if (CurrUser.RoleId != "B1FA72CD-09E7-4BAA-B8ED-F16A6ACCB1E2")
                        {
                            Alert.ShowInTop("登陆的用户必需为仓库保管员角色！", MessageBoxIcon.Warning);
                            return;
                        }
                        //判断登陆人根据所在项目判断是否存在此账号
                        bool isUsering = false;                      
                        // Walks every project the user belongs to and stops at the first one that
                        // also lists this welder in Project_Welder.
                        var getProjectUser = BLL.Funs.DB.Project_User.Where(x => x.UserId == CurrUser.UserId);
                        foreach (var item in getProjectUser)
                        {
                            var getUsingInfo = BLL.Funs.DB.Project_Welder.Where(x => x.ProjectId == item.ProjectId && x.WED_ID == this.WelderId);                        
                            if (getUsingInfo.Count()>0)
                            {
                                isUsering = true;
                                break;
                            }
                        }
                        // A welder not shared with any of the user's projects is refused before
                        // any grid is bound.
                        if (!isUsering)
                        {
                            Alert.ShowInTop("该保管员所在项目无此焊工的领料信息！", MessageBoxIcon.Warning);
                            return;
                        }                        
                    }
                    else if (getWelderInfo.Count() > 1)
                    {
                        Alert.ShowInTop("存在相同的焊工号，请排查！", MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        Alert.ShowInTop("该焊工号不存在或不在岗！", MessageBoxIcon.Warning);
                        return;
                    }
                }
                // Reached only when every check above passed or no welder code was given.
                this.BindGrid1();
                this.BindGrid2();
                this.BindGrid3();
            }
        }
        #endregion

        #region 数据绑定
        #region BindGrid1
        /// <summary>
        /// 绑定领用数据
        /// </summary>
        private void BindGrid1()
        {
            // The project ids come back as one string, and the query matches with charindex, a
            // substring test, so each issue's ProjectId must appear somewhere inside that string.
            string strProjectIds = BLL.Project_UserService.GetStrProjectIds(CurrUser.UserId);
            // Selects issues confirmed by both welder and storekeeper and not closed, whose plan
            // names this welder as first user and the user's unit; these are the rows that can be
            // returned.
            string strSql = @"SELECT m.UsingMatId, m.ProjectId, project.ProjectCode, m.UsePosition, m.WeldId,weld.WeldName,
                                     weld.WeldCode,weld.WeldSpec,m.Amount, m.UsingMan,welder.WED_Code, 
                                     m.UsingDate,r.RecycleAmount, r.ReturnMatTop AS RecycleTopAmount
                              FROM dbo.Weld_UsingMat m
                                   LEFT JOIN dbo.Weld_UsingPlan usingPlan ON usingPlan.UsingPlanId = m.UsingPlanId 
                                   LEFT JOIN dbo.Weld_RecycleMat r ON m.UsingMatId=r.UsingMatId
                                   LEFT JOIN dbo.Weld_WeldInfo weld ON weld.WeldId = m.WeldId
                                   LEFT JOIN dbo.Base_Project project ON project.ProjectId = m.ProjectId
                                   LEFT JOIN dbo.HJGL_BS_Welder welder ON welder.WED_ID=m.UsingMan
                              WHERE  m.IsWelderConfirm=1 AND m.IsStoreManConfirm=1 
                                     AND (IsClose IS NULL OR IsClose=0) 
                                     AND usingPlan.UsingManOne=@WelderId 
                                     AND usingPlan.UsingUnit=@UsingUnit
                                     AND charindex(m.ProjectId,@ProjectId)>0";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@WelderId", this.WelderId));
            // When the user has no unit, a parameter is still added so the query text always finds
            // @UsingUnit.
            if (CurrUser.UnitId != null)
            {
                listStr.Add(new SqlParameter("@UsingUnit", CurrUser.UnitId));
            }
            else
            {
                listStr.Add(new SqlParameter("@UsingUnit", null));
            }
            listStr.Add(new SqlParameter("@ProjectId", strProjectIds));
            SqlParameter[] parameter = listStr.ToArray();
            
            // RecordCount is set from the full row count because the whole table is bound at once.
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid1.RecordCount = tb.Rows.Count;
            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        #region BindGrid2
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGrid2()
        {
            string strProjectIds = BLL.Project_UserService.GetStrProjectIds(CurrUser.UserId);
            // Lists plans that are submitted, not cancelled, ordered for today, and have no issue
            // record yet; the left join with the IS NULL test lets each plan be issued only once.
            string strSql = @"SELECT UsingPlan.UsingPlanId, UsingPlan.WeldId, UsingPlan.ProjectId,UsingPlan.UsePosition, 
                                     UsingPlan.Amount, UsingPlan.InPutDate,UsingPlan.IsFinish,WeldInfo.WeldCode,
                                     WeldInfo.WeldName,WeldInfo.WeldSpec,Project.ProjectCode,UsingPlan.OrderTime,
                                    (SELECT TOP 1 p.Remark FROM dbo.Weld_ProjectPlan p WHERE p.WeldId=UsingPlan.WeldId AND p.ProjectId=UsingPlan.ProjectId) AS Remark,
                                     (CASE WHEN UsingPlan.UsingManOne=@WelderId THEN Welder.WED_Code ELSE Welder2.WED_Code END) AS WED_Code
                              FROM dbo.Weld_UsingPlan AS UsingPlan
                                   LEFT JOIN Weld_WeldInfo AS WeldInfo ON WeldInfo.WeldId = UsingPlan.WeldId
                                   LEFT JOIN Base_Project AS Project ON Project.ProjectId = UsingPlan.ProjectId
                                   LEFT JOIN HJGL_BS_Welder AS Welder ON Welder.WED_ID = UsingPlan.UsingManOne
                                   LEFT JOIN HJGL_BS_Welder AS Welder2 ON Welder2.WED_ID = UsingPlan.UsingManTwo
                                   LEFT JOIN dbo.Weld_UsingMat usingMat ON usingMat.UsingPlanId = UsingPlan.UsingPlanId
                             WHERE (UsingPlan.IsCancel=0 OR UsingPlan.IsCancel IS NULL)
                                   AND UsingPlan.IsSubmit=1 AND convert(char(10),UsingPlan.OrderDate,120)=convert(char(10),GetDate(),120)
                                   AND usingMat.UsingMatId IS NULL  --一条计划只给领用一次
                                   --AND (UsingPlan.IsNeedConfirm IS NULL OR UsingPlan.IsNeedConfirm = 0) -- 不需要确认
                                   AND UsingPlan.UsingManOne=@WelderId
                                   AND usingPlan.UsingUnit=@UsingUnit
                                   AND CHARINDEX(UsingPlan.ProjectId,@ProjectId)>0";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@WelderId", this.WelderId));
            if (CurrUser.UnitId != null)
            {
                listStr.Add(new SqlParameter("@UsingUnit", CurrUser.UnitId));
            }
            else
            {
                listStr.Add(new SqlParameter("@UsingUnit", null));
            }
            listStr.Add(new SqlParameter("@ProjectId", strProjectIds));
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid2.RecordCount = tb.Rows.Count;
            Grid2.DataSource = tb;
            Grid2.DataBind();
        }
        #endregion

        #region BindGrid3
        /// <summary>
        /// 绑定本次领用材料数据
        /// </summary>
        private void BindGrid3()
        {
            string strProjectIds = BLL.Project_UserService.GetStrProjectIds(CurrUser.UserId);
            // Selects this welder's issues where either confirmation is missing or false, so a
            // record leaves Grid3 once both sides confirm and then appears in Grid1.
            string strSql = @"SELECT m.UsingMatId, m.ProjectId,project.ProjectCode, m.UsePosition, m.WeldId, m.UsingPlanId,
                                     m.Amount,m.TwoAmount, m.UsingMan, m.UsingDate,m.StoreMan,m.Warrantybook,m.Number,m.StockInId,
                                    (CASE WHEN m.IsWelderConfirm=1 THEN '已确认' ELSE '未确认' END) AS WelderConfirm,
                                    (CASE WHEN m.IsStoreManConfirm=1 THEN '已确认' ELSE '未确认' END) AS StoreManConfirm
                              FROM dbo.Weld_UsingMat m
                                   LEFT JOIN Base_Project AS project ON project.ProjectId = m.ProjectId
                                   LEFT JOIN dbo.Weld_UsingPlan usingPlan ON usingPlan.UsingPlanId = m.UsingPlanId 
                              WHERE (m.IsWelderConfirm IS NULL OR m.IsWelderConfirm=0 OR
                                     m.IsStoreManConfirm IS NULL OR m.IsStoreManConfirm=0) AND 
                                     m.UsingMan=@WelderId AND usingPlan.UsingUnit=@UsingUnit
                                     AND charindex(m.ProjectId,@ProjectId)>0";

            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@WelderId", this.WelderId));
            if (CurrUser.UnitId != null)
            {
                listStr.Add(new SqlParameter("@UsingUnit", CurrUser.UnitId));
            }
            else
            {
                listStr.Add(new SqlParameter("@UsingUnit", null));
            }
            listStr.Add(new SqlParameter("@ProjectId", strProjectIds));
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            Grid3.RecordCount = tb.Rows.Count;
            Grid3.DataSource = tb;
            Grid3.DataBind();

        }
        #endregion
        #endregion

        #region 退回材料事件
        /// <summary>
        /// 一键退料事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOnekeyReturnMat_Click(object sender, EventArgs e)
        {
            // Works on the checked rows of Grid1, whose ids are issue record ids.
            if (Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请至少选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            // Looked up once for the whole batch; when the user has no storekeeper record,
            // StockMan stays unset.
            var stor = BLL.StoremanInfoService.GetStoremanByUserId(CurrUser.UserId);
            string[] ids = Grid1.SelectedRowIDArray;
            foreach (string id in ids)
            {
                var k = BLL.UsingMatService.GetUsingMatById(id);   //领用
                var rec = BLL.RecycleMatService.GetRecycleMatByUsingMatId(id);    //退库
                // The issue, its material and its material type are loaded without null checks, so
                // each selected id must still resolve to a record with a valid WeldId and type.
                Model.Weld_WeldInfo weldInfo = BLL.WeldInfoService.GetWeldInfoById(k.WeldId);
                Model.Weld_WeldType weldType = BLL.WeldTypeService.GetWeldTypeById(weldInfo.WeldTypeId);
                bool isUpdateUsingMat = false;
                // Only issues with no recycle record yet are processed; selected rows that already
                // have one are skipped and still counted in the success message.
                if (rec == null)
                {
                    Model.Weld_RecycleMat newRec = new Model.Weld_RecycleMat
                    {
                        ProjectId = k.ProjectId,
                        WeldId = k.WeldId,
                        UsingPlanId = k.UsingPlanId,
                        RecycleAmount = 0
                    };
                    // Material of type 焊条 records a return ceiling of both issued amounts and has
                    // a four-hour window; every other type has twelve hours.
                    if (weldType.WeldTypeName == "焊条")
                    {
                        decimal amount = k.Amount == null ? Convert.ToDecimal(0) : Convert.ToDecimal(k.Amount);
                        decimal twoAmount = k.TwoAmount == null ? Convert.ToDecimal(0) : Convert.ToDecimal(k.TwoAmount);
                        // Null amounts count as zero, and Convert.ToInt32 rounds to the nearest
                        // even integer on a tie, so 1.5 plus 1.0 gives 2.5 and becomes 2.
                        newRec.ReturnMatTop = Convert.ToInt32(amount + twoAmount);   //退库
                        // Reads UsingDate.Value, so an issue with no date throws here; an issue
                        // dated 08:00 gets the flag set after 12:00 now.
                        if (k.UsingDate.Value.AddHours(4) < DateTime.Now)
                        {
                            isUpdateUsingMat = true;
                        }
                    }
                    else
                    {
                        if (k.UsingDate.Value.AddHours(12) < DateTime.Now)
                        {
                            isUpdateUsingMat = true;
                        }
                    }
                    // The recycle record is written with zero recycled amount and both
                    // confirmations already true, so no further confirmation step is recorded for
                    // this automatic return.
                    newRec.RecycleMan = WelderId;
                    if (stor != null)
                    {
                        newRec.StockMan = stor.StoremanId;
                    }
                    newRec.RecycleDate = DateTime.Now;
                    newRec.Warrantybook = k.Warrantybook;
                    newRec.Number = k.Number;
                    newRec.UsePosition = k.UsePosition;
                    newRec.UsingMatId = id;
                    newRec.IsStoreManConfirm = true;
                    newRec.IsWelderConfirm = true;

                    // The recycle record is added first, then the issue gets its time flag and is
                    // closed, which removes it from Grid1 on the rebind below.
                    newRec.RecycleMatId = SQLHelper.GetNewID(typeof(Model.Weld_RecycleMat));
                    BLL.RecycleMatService.AddRecycleMat(newRec);   //新增自动退回
                    BLL.UsingMatService.UsingMatIsOnTime(id, isUpdateUsingMat);
                    BLL.UsingMatService.UsingMatIsColse(id, true);  //焊材领用记录关闭
                }               
            }
            // Only Grid1 is rebound, since the bulk return does not touch plans or unconfirmed
            // issues.
            BindGrid1();
            ShowNotify("焊材已退回仓库！");
        }

        /// <summary>
        /// 在领用记录行上点击操作列的“退料”
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_RowCommand(object sender, GridCommandEventArgs e)
        {
            if (e.CommandName == "ReturnMat")
            {
                // Uses the selected row, which is the row the command was clicked on in this grid
                // setup.
                if (!string.IsNullOrEmpty(Grid1.SelectedRowID))
                {
                    // The edit page gets the issue id and welder id; Window4_Close refreshes all
                    // three grids when it closes.
                    string url = string.Format("../Recycle/RecycleMatEdit.aspx?usingMatId={0}&welderId={1}", Grid1.SelectedRowID, WelderId, "编辑 - ");
                    PageContext.RegisterStartupScript(Window4.GetSaveStateReference(hdItemsString.ClientID)
                        + Window4.GetShowReference(url));
                }
            }
        }
        #endregion

        #region 领用材料事件
        #region 点击领用
        /// <summary>
        /// 领用列表上点击操作列上的领用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid2_RowCommand(object sender, GridCommandEventArgs e)
        {
            if (e.CommandName == "UsingWeld")
            {
                if (!string.IsNullOrEmpty(Grid2.SelectedRowID))
                {
                    // Starts true and turns false when Grid1 already shows an open issue of the
                    // same material type as the chosen plan.
                    bool isHaveOther = true;

                    Model.Weld_UsingPlan usingPlan = BLL.UsingPlanService.GetUsingPlanById(Grid2.SelectedRowID);
                    Model.Weld_WeldInfo weldInfo = BLL.WeldInfoService.GetWeldInfoById(usingPlan.WeldId);
                    string weldTypeId = weldInfo.WeldTypeId;
                    // Checks only the rows currently bound in Grid1, one record lookup per row.
                    for (int i = 0; i < Grid1.Rows.Count; i++)
                    {
                        string id = Grid1.DataKeys[i][0].ToString();
                        var k = BLL.UsingMatService.GetUsingMatById(id);
                        Model.Weld_WeldInfo newWeldInfo = BLL.WeldInfoService.GetWeldInfoById(k.WeldId);
                        if (newWeldInfo != null && newWeldInfo.WeldTypeId == weldTypeId)
                        {
                            isHaveOther = false;
                            break;
                        }
                    }
                    // The second check repeats the same test against the database across every
                    // project the user belongs to, using Project_User directly rather than the id
                    // string.
                    if (isHaveOther) //是否存在领用材料指令
                    {
                        bool isHaveOtherNotClose = true;
                        // Same filters as BindGrid1 except the project test is an IN subquery, so
                        // it finds open issues in projects not covered by the substring match.
                        string strSql = @"SELECT m.UsingMatId, m.ProjectId, m.WeldId, welder.WED_Code
                                            FROM dbo.Weld_UsingMat m
                                            LEFT JOIN dbo.Weld_UsingPlan usingPlan ON usingPlan.UsingPlanId = m.UsingPlanId 
                                            LEFT JOIN dbo.HJGL_BS_Welder welder ON welder.WED_ID=m.UsingMan
                                         WHERE  m.IsWelderConfirm=1 AND m.IsStoreManConfirm=1 
                                               AND (m.IsClose IS NULL OR m.IsClose=0) 
                                               AND usingPlan.UsingManOne=@WelderId 
                                               AND usingPlan.UsingUnit=@UsingUnit
                                               AND m.ProjectId IN (SELECT DISTINCT ProjectId FROM dbo.Project_User WHERE UserId=@CurrUserId) ";

                        List<SqlParameter> listStr = new List<SqlParameter>();
                        listStr.Add(new SqlParameter("@WelderId", this.WelderId));
                        if (CurrUser.UnitId != null)
                        {
                            listStr.Add(new SqlParameter("@UsingUnit", CurrUser.UnitId));
                        }
                        else
                        {
                            listStr.Add(new SqlParameter("@UsingUnit", null));
                        }
                        listStr.Add(new SqlParameter("@CurrUserId", CurrUser.UserId));
                        SqlParameter[] parameter = listStr.ToArray();
                        var tb = SQLHelper.GetDataTableRunText(strSql, parameter);
                        // Stops at the first open issue whose material type matches the plan's
                        // type.
                        for (int i = 0; i < tb.Rows.Count; i++)
                        {
                            string id = tb.Rows[i]["UsingMatId"].ToString();
                            var k = BLL.UsingMatService.GetUsingMatById(id);
                            Model.Weld_WeldInfo newWeldInfo = BLL.WeldInfoService.GetWeldInfoById(k.WeldId);
                            if (newWeldInfo != null && newWeldInfo.WeldTypeId == weldTypeId)
                            {
                                isHaveOtherNotClose = false;
                                break;
                            }
                        }

                        // Only when neither check found an open issue of that type is the stock
                        // window opened, with the plan id, and its result saved into
                        // hdItemsString.
                        if (isHaveOtherNotClose) //没有未结束的焊材领用指令
                        {
                            string url = string.Format("ShowStockIn.aspx?UsingPlanId={0}", Grid2.SelectedRowID, "编辑 - ");
                            PageContext.RegisterStartupScript(Window1.GetSaveStateReference(hdItemsString.ClientID)
                            + Window1.GetShowReference(url));
                        }
                        else
                        {
                            ShowNotify("其它项目有未完结的领料计划，处理后才能领用！");
                        }
                    }
                    else
                    {
                        ShowNotify("本项目有未完结的领料计划，处理后才能领用！");
                    }

                }
            }
        }
        #endregion

        #region Window1关闭
        /// <summary>
        /// Window1窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
            // An empty hidden field means the window closed without a selection, so Grid3 is left
            // as it was.
            if (!string.IsNullOrEmpty(hdItemsString.Text))
            {
                string hdItems = hdItemsString.Text.Trim();
                this.GetUsingMat(hdItems);                
            }
        }
        #endregion

        #region Window4关闭
        /// <summary>
        /// 退料完成关闭页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window4_Close(object sender, WindowCloseEventArgs e)
        {
            // A return can change all three lists, so each is rebuilt from the database.
            this.BindGrid1();
            this.BindGrid2();
            this.BindGrid3();
        }
        #endregion

        #region 组合
        /// <summary>
        /// 组合录入窗口数据
        /// </summary>
        /// <param name="hdItems"></param>
        private void GetUsingMat(string hdItems)
        {
            // Expects "planId$row|row|...", with each row "stockInId,firstAmount,secondAmount";
            // for "P1$S1,2,0|S2,1.5,0.5" it builds two rows for plan P1, and text without a '$'
            // throws on the index.
            UsingPlanId = hdItems.Split('$')[0];
            string data = hdItems.Split('$')[1];
            if (!string.IsNullOrEmpty(data))
            {
                // Each row must have at least two commas, otherwise indexing throws.
                string[] rows = data.Split('|');
                var newUsingMat = new List<Model.Weld_UsingMat>();
                foreach (string row in rows)
                {
                    string stockInId = row.Split(',')[0];
                    string hdOneAmount = row.Split(',')[1];
                    string hdTwoMount = row.Split(',')[2];
                    Model.Weld_StockIn stock = BLL.StockInService.GetStockInById(stockInId);
                    Model.Weld_UsingMat mat = new Model.Weld_UsingMat();
                    // A fresh id is assigned now, but the row is not stored; it exists only in
                    // Grid3 until UsingMatSave adds it.
                    mat.UsingMatId = SQLHelper.GetNewID(typeof(Model.Weld_UsingMat));
                    mat.StockInId = stockInId;
                    // With no stock record or plan id, only the id, stock id, welder and date are
                    // filled and the rest stay null.
                    if (stock != null && !string.IsNullOrEmpty(UsingPlanId))
                    {
                        Model.Weld_UsingPlan usingPlan = BLL.UsingPlanService.GetUsingPlanById(UsingPlanId);
                        // The plan and project are loaded without null checks before the usingPlan
                        // test below, so the plan id must resolve.
                        Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(usingPlan.ProjectId);
                        mat.ProjectId = usingPlan.ProjectId;
                        mat.WeldId = stock.WeldId;
                        mat.Warrantybook = stock.Warrantybook;                        
                        // Reuses the stock batch number when there is one; otherwise a stored
                        // procedure produces a new number for this project prefixed with the
                        // project code and a dash.
                        if (!string.IsNullOrEmpty(stock.Number))
                        {
                            mat.Number = stock.Number;
                        }
                        else
                        {
                            string code = project.ProjectCode + "-";
                            mat.Number = SQLHelper.RunProcNewIdByProjectId("SpGetNewCodeByProjectId", "dbo.Weld_UsingMat", "Number", usingPlan.ProjectId, code);
                        }

                        mat.UsingPlanId = UsingPlanId;
                        if (usingPlan != null)
                        {
                            mat.UsePosition = usingPlan.UsePosition;
                            // The two amounts come from the window as text and are turned into
                            // decimals by GetNewDecimal.
                            mat.Amount = BLL.Funs.GetNewDecimal(hdOneAmount);
                            mat.TwoAmount = BLL.Funs.GetNewDecimal(hdTwoMount);
                        }
                    }
                    mat.UsingMan = WelderId;
                    mat.UsingDate = DateTime.Now;
                    newUsingMat.Add(mat);
                }
                // Binding replaces whatever Grid3 showed, so unsaved edits from before are
                // discarded.
                Grid3.DataSource = newUsingMat;
                Grid3.DataBind();
            }
        }
        #endregion

        #region Window2关闭
        /// <summary>
        /// 领料指令页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window2_Close(object sender, WindowCloseEventArgs e)
        {
        }
        #endregion

        #region Window3关闭
        /// <summary>
        /// 查看页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window3_Close(object sender, WindowCloseEventArgs e)
        {
        }
        #endregion

        #region 保存材料领用记录
        /// <summary>
        /// 本次领用保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving is followed by rebinding plans and unconfirmed issues; a newly saved issue
            // removes its plan from Grid2 because the plan now has an issue record.
            this.UsingMatSave();
            this.BindGrid2();
            this.BindGrid3();
        }

        /// <summary>
        /// 窗口选中数据后是否需要重新录入领用数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PageManager1_CustomEvent(object sender, CustomEventArgs e)
        {
            // Confirm_OK saves the edited rows as they are.
            if (e.EventArgument == "Confirm_OK") //重新录入领用数量
            {
                this.UsingMatSave();
                this.BindGrid2();
                this.BindGrid3();
            }
            else if (e.EventArgument == "Confirm_Cancel") //重新查询选择焊材
            {
                if (!string.IsNullOrEmpty(this.hdItemsString.Text))
                {
                    string hdItems = this.hdItemsString.Text.Trim();
                    this.GetUsingMat(hdItems);
                }
                ShowNotify("取消重新录入数量！");
            }
        }

        /// <summary>
        /// 是否有库存
        /// </summary>
        /// <returns></returns>
        private bool IsHaveStock()
        {
            // n walks DataKeys in step with the merged rows, which assumes both are in the same
            // order.
            int n = 0; //行数
            bool isOk = true;
            #region 判断是否超使用
            // GetMergedData is called twice; an empty grid returns true.
            if (Grid3.GetMergedData().Count > 0)
            {
                JArray values = Grid3.GetMergedData();
                foreach (JObject json in values)
                {
                    JObject newvalues = json.Value<JObject>("values");
                    decimal amount = 0;
                    // A row with no amount fails the whole check at once.
                    if (string.IsNullOrEmpty(newvalues.Value<string>("Amount")))
                    {
                        isOk = false;
                        break;
                    }
                    else
                    {
                        amount = newvalues.Value<decimal>("Amount");
                    }
                    string stockInId = newvalues.Value<string>("StockInId");
                    string id = Grid3.DataKeys[n][0].ToString();
                    var k = BLL.UsingMatService.GetUsingMatById(id);
                    var stock = BLL.StockInService.GetStockInById(stockInId);
                    // A new row has no saved amount; an existing one adds its own earlier amount
                    // back so that editing it is not counted twice.
                    decimal? oldAmount = 0;
                    if (k != null)
                    {
                        oldAmount = k.Amount;
                    }
                    // Available equals stock minus used plus this record's earlier amount; with
                    // stock 10, used 6 and earlier 2, 6 is available and entering 7 fails.
                    decimal? newAmount = stock.Amount - (stock.UsingAmount == null ? 0 : stock.UsingAmount) + oldAmount;
                    if (amount > newAmount)
                    {
                        isOk = false;
                        break;
                    }
                    n++;
                }
            }
            #endregion
            return isOk;
        }

        /// <summary>
        /// 本次领用材料总数是否超材料指令
        /// </summary>
        private bool IsHavePlanAmount()
        {
            decimal totalAmount = 0;
            bool isOk = true;

            Model.Weld_UsingPlan usingPlan = BLL.UsingPlanService.GetUsingPlanById(UsingPlanId);
            if (usingPlan != null)
            {
                // A plan with no amount counts as zero, so any nonzero total then fails.
                decimal planAmount = usingPlan.Amount.HasValue ? usingPlan.Amount.Value : 0;
                if (Grid3.GetMergedData().Count > 0)
                {
                    JArray values = Grid3.GetMergedData();
                    foreach (JObject json in values)
                    {
                        JObject newvalues = json.Value<JObject>("values");
                        // Only the first amount column is summed; rows with an empty amount add
                        // nothing.
                        if (!string.IsNullOrEmpty(newvalues.Value<string>("Amount")))
                        {
                            totalAmount += newvalues.Value<decimal>("Amount");
                        }
                    }
                }
                // The total must equal the plan amount exactly: plan 5 with rows 3 and 2 passes,
                // rows 3 and 1 fail, as does 3 and 3.
                if (totalAmount != planAmount)
                {
                    isOk = false;
                }
            }

            return isOk;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void UsingMatSave()
        {
            int n = 0; //行数
            // Each merged row is saved in turn; n pairs it with DataKeys, where key 0 is the issue
            // id and key 1 the project id.
            if (Grid3.GetMergedData().Count > 0)
            {
                JArray values = Grid3.GetMergedData();
                foreach (JObject json in values)
                {
                    JObject newvalues = json.Value<JObject>("values");
                    Model.Weld_UsingMat newMat = new Model.Weld_UsingMat();
                    string id = Grid3.DataKeys[n][0].ToString();
                    string projectId = Grid3.DataKeys[n][1].ToString();
                    newMat.ProjectId = projectId;
                    // Value<decimal> and Value<DateTime> read the cell values directly, so an
                    // empty cell throws or becomes null depending on how it arrives.
                    newMat.Amount = newvalues.Value<decimal>("Amount");
                    newMat.TwoAmount = newvalues.Value<decimal>("TwoAmount");
                    newMat.UsingMan = this.WelderId;
                    newMat.UsingDate = newvalues.Value<DateTime>("UsingDate");
                    newMat.Warrantybook = newvalues.Value<string>("Warrantybook");
                    newMat.Number = newvalues.Value<string>("Number");
                    newMat.StockInId = newvalues.Value<string>("StockInId");
                    newMat.UsingMatId = id;

                    // A match here means the row was saved before and is updated; otherwise it is
                    // a new row built by GetUsingMat.
                    Model.Weld_UsingMat mat = BLL.UsingMatService.GetUsingMatById(id);
                    decimal? oldAmount = 0; //焊丝
                    decimal? oldTwoAmount = 0;
                    if (mat != null)
                    {
                        // A saved row's own plan replaces the ViewState plan id for this row and
                        // later rows.
                        this.UsingPlanId = mat.UsingPlanId;
                        oldAmount = mat.Amount;
                        oldTwoAmount = mat.TwoAmount;
                    }
                    // Plan position and material overwrite the row's values when the plan has
                    // them.
                    Model.Weld_UsingPlan usingPlan = BLL.UsingPlanService.GetUsingPlanById(UsingPlanId);
                    if (usingPlan != null)
                    {
                        newMat.UsingPlanId = this.UsingPlanId;                      
                        if (!string.IsNullOrEmpty(usingPlan.UsePosition))
                        {
                            newMat.UsePosition = usingPlan.UsePosition;
                        }
                        if (!string.IsNullOrEmpty(usingPlan.WeldId))
                        {
                            newMat.WeldId = usingPlan.WeldId;
                        }
                    }
                    // The storekeeper dropdown lives in the row template and is filled in
                    // Grid3_RowDataBound.
                    System.Web.UI.WebControls.DropDownList drpStoreMan = (System.Web.UI.WebControls.DropDownList)Grid3.Rows[n].FindControl("drpStoreMan");
                    // An empty or "0" choice ends the save at this row, and rows processed before
                    // it stay saved.
                    if (!string.IsNullOrEmpty(drpStoreMan.SelectedValue)  && drpStoreMan.SelectedValue != "0")
                    {
                        newMat.StoreMan = drpStoreMan.SelectedValue;
                    }
                    else
                    {
                        ShowNotify("请选择保管员！");
                        return;
                    }

                    // A null in either amount makes the sum null, which counts as zero and skips
                    // the row with a notice instead of saving it.
                    if (((newMat.Amount + newMat.TwoAmount) ?? 0) > 0)
                    {
                        // A new row stores its full amounts against the stock record.
                        if (mat == null)
                        {                                                       
                            BLL.UsingMatService.AddUsingMat(newMat);
                            BLL.StockInService.UpdateStockInUsingAmount(newMat.StockInId, newMat.Amount, newMat.TwoAmount);
                        }
                        else
                        {
                            // Once either side has confirmed, the save stops here, and earlier
                            // rows stay saved.
                            if (mat.IsStoreManConfirm==true || mat.IsWelderConfirm==true )
                            {
                                ShowNotify("焊工已确认，不能修改！");
                                return;
                            }
                            BLL.UsingMatService.UpdateUsingMat(newMat);
                            // For an existing row only the change is passed on: earlier amounts 3
                            // and 1 edited to 5 and 0 send 2 and -1.
                            decimal? amou = newMat.Amount - oldAmount;    //当前数量-领用数量  差
                            // The first-amount change and this second value are both current
                            // minus old. Both go to UpdateStockInUsingAmount, so any change here
                            // must keep whatever sign convention that method expects for each
                            // argument.
                            decimal? twoAmount = newMat.TwoAmount - oldTwoAmount;  //当前数量-领用数量 差
                            BLL.StockInService.UpdateStockInUsingAmount(newMat.StockInId,amou, twoAmount);
                        }
                    }
                    else
                    {
                        ShowNotify("请填写领用数量！");
                    }
                    // Advances only after a row is handled; the early returns above leave n and
                    // the remaining rows untouched.
                    n++;
                }
            }
            // Also shown when some rows were skipped for having no amount.
            ShowNotify("数据保存成功！（表格数据已重新绑定）");
        }
        #endregion

        #region 查看备案材料作业面验收单
        /// <summary>
        /// 双击备案列表弹出验收单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid3_RowDoubleClick(object sender, GridRowClickEventArgs e)
        {
            string id = e.RowID;
            var k = BLL.UsingMatService.GetUsingMatById(id);
            // Only rows already stored can be opened, since the check page loads the record by id.
            if (k != null)
            {
                // The check page receives the issue id with fixed flags grid=1, isFinger=1 and
                // FingerOrFace=2.
                string url = string.Format("UsingMatCheck.aspx?keyId={0}&grid=1&isFinger=1&FingerOrFace={1}", id, "2", "编辑 - ");
                PageContext.RegisterStartupScript(Window3.GetSaveStateReference(this.WelderId)
                    + Window3.GetShowReference(url));
            }
            else
            {
                ShowNotify("请先保存记录！");
            }
        }
        #endregion

        #region Grid3_RowDataBound
        /// <summary>
        ///  控制表格可编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid3_RowDataBound(object sender, GridRowEventArgs e)
        {
            // Runs for each bound row, so the storekeeper list is loaded once per row.
            System.Web.UI.WebControls.DropDownList drpStoreMan = (System.Web.UI.WebControls.DropDownList)Grid3.Rows[e.RowIndex].FindControl("drpStoreMan");
            Funs.PleaseSelect(drpStoreMan);
            drpStoreMan.Items.AddRange(BLL.StoremanInfoService.GetStoremanList());

            // A saved row keeps its stored storekeeper; a new row defaults to the current user's
            // storekeeper record when one exists.
            var usingMat = BLL.UsingMatService.GetUsingMatById(e.RowID);
            if (usingMat != null)
            {
                if (!string.IsNullOrEmpty(usingMat.StoreMan))
                {
                    drpStoreMan.SelectedValue = usingMat.StoreMan;
                }
            }
            else
            {
                Model.Weld_Storeman stor = BLL.StoremanInfoService.GetStoremanByUserId(CurrUser.UserId);
                if (stor != null)
                {
                    drpStoreMan.SelectedValue = stor.StoremanId;
                }
            }
        }
        #endregion

        #endregion

        #region 打印
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            string strUsingMatId = Grid3.SelectedRowID;
            if (!string.IsNullOrEmpty(strUsingMatId))
            {
                // The report id is fixed and the selected issue id is passed as the report's
                // replace parameter, with project "0".
                string reportId = "300"; //静态值
                PageContext.RegisterStartupScript(Window1.GetShowReference("../../Common/ReportPrint/ExReportPrint.aspx?ispop=1&reportId="
                    + reportId + "&replaceParameter=" + strUsingMatId + "&varValue=" + "" + "&projectId=" + "0"));
            }
            else
            {
                ShowNotify("请选中要打印的材料！", MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 转换
        /// <summary>
        /// 转换项目
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        protected string ConvertProject(object projectId)
        {
            // Returns null for a null id or an unknown project, so the cell shows nothing.
            if (projectId != null)
            {
                Model.Base_Project project = BLL.Base_ProjectService.GetProjectByProjectId(projectId.ToString());
                if (project != null)
                {
                    return project.ProjectCode;
                }
            }
            return null;
        }

        /// <summary>
        /// 判断该些材料是否复验
        /// </summary>
        /// <param name="stockInId"></param>
        /// <returns></returns>
        protected string ConvertIsReview(object stockInId)
        {
            // Returns "是" only when the stock record exists and has a review date, otherwise "否".
            string isRev = "否";
            if (stockInId != null)
            {
                Model.Weld_StockIn js = BLL.StockInService.GetStockInById(stockInId.ToString());
                if (js != null)
                {
                    if (js.ReviewDate != null)
                    {
                        isRev= "是";
                    }
                }
            }
            return isRev;
        }

        /// <summary>
        /// 转换领用人
        /// </summary>
        /// <param name="usingMan"></param>
        /// <returns></returns>
        protected string ConvertString(object usingMan)
        {
            if (usingMan != null)
            {
                // Looks up the welder by the stored id and returns the name, or null when none
                // matches.
                Model.HJGL_BS_Welder welder = BLL.HJGL_PersonManageService.GetWelderByWenId(usingMan.ToString());
                if (welder != null)
                {
                    return welder.WED_Name;
                }
            }
            return null;
        }

        /// <summary>
        /// 转换焊材名称
        /// </summary>
        /// <param name="weldId"></param>
        /// <returns></returns>
        protected string ConvertWeldName(object weldId)
        {
            if (weldId != null)
            {
                // Returns the material name, or null for a null id or an unknown material.
                Model.Weld_WeldInfo weldInfo = BLL.WeldInfoService.GetWeldInfoById(weldId.ToString());
                if (weldInfo != null)
                {
                    return weldInfo.WeldName;
                }
            }
            return null;
        }

        /// <summary>
        /// 转换焊材牌号
        /// </summary>
        /// <param name="weldId"></param>
        /// <returns></returns>
        protected string ConvertWeldCode(object weldId)
        {
            if (weldId != null)
            {
                // Same lookup as ConvertWeldName but returns the material code.
                Model.Weld_WeldInfo weldInfo = BLL.WeldInfoService.GetWeldInfoById(weldId.ToString());
                if (weldInfo != null)
                {
                    return weldInfo.WeldCode;
                }
            }
            return null;
        }
        /// <summary>
        /// 时间戳转换时间
        /// </summary>
        /// <param name="unixTimeStamp"></param>
        /// <returns></returns>
        private DateTime? ConvertUnixTimeStampToDateTime(string unixTimeStamp)
        {
            if (!String.IsNullOrEmpty(unixTimeStamp))
            {
                // double.Parse throws on text that is not a number, for example when the QR part
                // after the separator is damaged.
                double timestamp = double.Parse(unixTimeStamp);
                DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                // The value is counted in milliseconds from the 1970 epoch and shifted to server
                // local time, matching the DateTime.Now comparison in Page_Load.
                return dtStart.AddMilliseconds(timestamp).ToLocalTime();
            }
            return null;
        }
        #endregion

        #region 演讲
        protected string hfSpeak = "";
        #endregion
    }
}
