/*
 * Builds a weld-material dashboard of four read-only grids, each filled on the first request by
 * its own raw SQL query run through SQLHelper. The first two compare stock on hand (received minus
 * used) with a warning level and with open usage plans. The third lists today's usage plans,
 * narrowed by account, role and the issued filter. The fourth totals today's plans per material,
 * time and unit. After the first load only the radio list causes a rebind, and only of the third
 * grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FineUIPro;
using BLL;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace FineUIPro.Web.common
{
    public partial class MainWeldMat : PageBase
    {
        #region 加载
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.BindGrid1();               
                this.BindGrid2();
                this.BindGrid3();
                this.BindGrid4();
            }
        }
        #endregion

        #region 库存不足材料
        /// <summary>
        /// 绑定 信息列表
        /// </summary>
        private void BindGrid1()
        {
            // Stock per weld is the sum of Amount minus UsingAmount over its stock-in rows, with
            // nulls as 0 and 0 when there are none; only welds with a WarnAmount are checked.
            // Example: rows (10 in, 4 used) and (5 in, null used) give 6 + 5 = 11, so a weld with
            // WarnAmount 20 is listed.
            string strSql = @"SELECT v.WeldId,v.WeldName,v.WeldSpec,v.WeldTypeName, v.StockAmount
                                FROM 
                                    (SELECT weld.WeldId,weld.WeldName,weld.WeldSpec,wtype.WeldTypeName,weld.WarnAmount,
                                           (SELECT ISNULL(SUM(ISNULL(stockIn.Amount,0)-ISNULL(stockIn.UsingAmount,0)),0) 
                                            FROM dbo.Weld_StockIn stockIn 
                                            WHERE stockIn.WeldId=weld.WeldId) AS StockAmount
                                     FROM dbo.Weld_WeldInfo weld
                                     LEFT JOIN dbo.Weld_WeldType wtype ON wtype.WeldTypeId = weld.WeldTypeId
                                     WHERE weld.WarnAmount IS NOT NULL
                                     ) v
                               WHERE v.StockAmount<v.WarnAmount
                                ORDER BY v.WeldName";

            DataTable table = SQLHelper.GetDataTableRunText(strSql, null);
            gvStock.DataSource = table;
            gvStock.DataBind();
        }
        #endregion

        #region 计划库存不足的材料
        /// <summary>
        /// 绑定 计划库存不足的材料列表
        /// </summary>
        private void BindGrid2()
        {            
            // PlanAmount sums the non-cancelled plans for a weld that have no matching
            // Weld_UsingMat row (left join plus IS NULL), meaning plans not yet issued. A weld is
            // listed when stock minus that total is negative: stock 11 and open plans 15 give -4,
            // so it appears. Welds without a WarnAmount are included here.
            string strSql = @"SELECT v.WeldId,v.WeldName,v.WeldSpec,v.WeldTypeName,v.StockAmount,v.PlanAmount
                                FROM 
                                    (SELECT weld.WeldId,weld.WeldName,weld.WeldSpec,wtype.WeldTypeName,weld.WarnAmount,
                                           (SELECT ISNULL(SUM(ISNULL(stockIn.Amount,0)-ISNULL(stockIn.UsingAmount,0)),0) FROM dbo.Weld_StockIn stockIn 
                                                   WHERE stockIn.WeldId=weld.WeldId) AS StockAmount,
                                           (SELECT ISNULL(SUM(ISNULL(usingPlan.Amount,0)),0) 
                                                   FROM dbo.Weld_UsingPlan usingPlan 
                                                   LEFT JOIN dbo.Weld_UsingMat us ON us.UsingPlanId = usingPlan.UsingPlanId
                                                   WHERE usingPlan.WeldId=weld.WeldId AND us.UsingMatId IS NULL AND usingPlan.IsCancel=0) AS PlanAmount
                                     FROM dbo.Weld_WeldInfo weld
                                     LEFT JOIN dbo.Weld_WeldType wtype ON wtype.WeldTypeId = weld.WeldTypeId
                                     ) v
                               WHERE (v.StockAmount-v.PlanAmount)<0
                                ORDER BY v.WeldName";

            DataTable table = SQLHelper.GetDataTableRunText(strSql, null);
            gvStockPlan.DataSource = table;
            gvStockPlan.DataBind();
        }
        #endregion

        #region 今日材料计划
        /// <summary>
        /// 绑定 材料计划
        /// </summary>
        private void BindGrid3()
        {
            // Fetched for every user, but only added as a parameter when the account is not the
            // exempt one below.
            string strProectIs = Project_UserService.GetStrProjectIds(CurrUser.UserId);            
            // Style 120 formats as yyyy-mm-dd hh:mi:ss, and char(10) keeps just the date part, so
            // plans are matched on today's calendar date whatever their time. The base query
            // already has a WHERE, so every later filter is appended with AND.
            string strSql = @"SELECT UsingPlan.UsingPlanId,  Project.ProjectCode,UsingPlan.WeldId,Weld.WeldName,
                                     Weld.WeldSpec,UsingPlan.Amount,man.UserName AS InPutMan,
                                     UsingPlan.OrderDate,UsingPlan.OrderTime, WeldType.WeldTypeName,
                                     Welder.WED_Name AS UsingMan,Welder.WED_Code
                              FROM dbo.Weld_UsingPlan AS UsingPlan
                                   LEFT JOIN dbo.Weld_WeldInfo AS Weld ON Weld.WeldId=UsingPlan.WeldId
                                   LEFT JOIN dbo.Base_Project AS Project ON Project.ProjectId =UsingPlan.ProjectId
                                   LEFT JOIN dbo.Weld_WeldType AS WeldType ON WeldType.WeldTypeId = Weld.WeldTypeId
                                   LEFT JOIN dbo.HJGL_BS_Welder AS Welder ON Welder.WED_ID = UsingPlan.UsingManOne
				   LEFT JOIN dbo.Sys_User AS man ON man.UserId=UsingPlan.InPutMan
                                   LEFT JOIN dbo.Weld_UsingMat us ON us.UsingPlanId = UsingPlan.UsingPlanId
                                   WHERE convert(char(10),UsingPlan.OrderDate,120)=convert(char(10),GetDate(),120)";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // The account with this exact literal skips the unit and project filters and sees
            // today's plans for all projects.
            if (CurrUser.Account!="gly")
            {
                // Users with this one fixed role id are held to their own unit as well as their
                // projects; all other users are held only to their projects.
                if (CurrUser.RoleId == "B1FA72CD-09E7-4BAA-B8ED-F16A6ACCB1E2")
                {
                    // CHARINDEX tests whether the plan's project id occurs as a substring of the
                    // id string returned for the user, and matches when the position is above 0.
                    strSql += " AND UsingPlan.UsingUnit = @UsingUnit AND CHARINDEX(UsingPlan.ProjectId,@ProjectId)>0";
                    listStr.Add(new SqlParameter("@UsingUnit", CurrUser.UnitId));
                    listStr.Add(new SqlParameter("@ProjectId", strProectIs));
                }
                else
                {
                    strSql += " AND CHARINDEX(UsingPlan.ProjectId,@ProjectId)>0";
                    listStr.Add(new SqlParameter("@ProjectId", strProectIs));
                }
            }
            // Value "2" adds no filter; "0" keeps plans with no issue record and "1" keeps plans
            // that have one, both through the left join to Weld_UsingMat.
            if (rblIsUsing.SelectedValue != "2")
            {
                if (rblIsUsing.SelectedValue == "0")
                {
                    strSql += " AND us.UsingMatId IS NULL";
                }
                if (rblIsUsing.SelectedValue == "1")
                {
                    strSql += " AND us.UsingMatId IS NOT NULL";
                }
            }
            // With the exempt account the list stays empty, so the query runs with an empty
            // parameter array.
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            gvSupPlanUse.DataSource = table;
            gvSupPlanUse.DataBind();
        }
        #endregion

        #region 今日分发计划
        /// <summary>
        /// 绑定 派发计划
        /// </summary>
        private void BindGrid4()
        {
            // Today's non-cancelled plans are grouped by weld, order time and using unit, so two
            // plans of 3 and 5 for the same weld, time and unit show as one row of 8. The CASE
            // gives one named weld type its own count label and every other type Kg.
            string strSql = @"SELECT v.WeldId,v.PlanAmount,v.OrderTime,weld.WeldName,weld.WeldSpec,weldType.WeldTypeName,v.UsingUnit,unit.UnitName,
                                    (CASE WHEN weldType.WeldTypeName='焊条' THEN '根' ELSE 'Kg' END) AS Unit
                               FROM
                                   (SELECT WeldId,SUM(Amount) AS PlanAmount,OrderTime,UsingUnit 
				      FROM dbo.Weld_UsingPlan 
                                     WHERE  OrderDate=convert(char(10),GetDate(),120) AND IsCancel=0
                                     GROUP BY WeldId,OrderTime,UsingUnit) v
                                   LEFT JOIN Weld_WeldInfo AS weld ON weld.WeldId = v.WeldId
                                   LEFT JOIN dbo.Weld_WeldType weldType ON weldType.WeldTypeId = weld.WeldTypeId
				   LEFT JOIN dbo.Base_Unit AS unit ON unit.UnitId=v.UsingUnit";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // Accounts other than the exempt one see only rows for their own unit.
            if (CurrUser.Account!="gly")
            {
                // The filter applies to the outer query, which has no WHERE yet, so it starts with
                // WHERE; the inner query's WHERE is inside the derived table.
                strSql += " WHERE v.UsingUnit = @UsingUnit";
                listStr.Add(new SqlParameter("@UsingUnit", CurrUser.UnitId));
            }
            // ORDER BY is appended last so it follows the optional WHERE clause.
            strSql += "  ORDER BY weldType.WeldTypeName,weld.WeldName,v.OrderTime";
            SqlParameter[] parameter = listStr.ToArray();
            DataTable table = SQLHelper.GetDataTableRunText(strSql, parameter);
            gvUsingPlan.DataSource = table;
            gvUsingPlan.DataBind();
        }
        #endregion

        #region 功能

        #region 审批状态
        /// <summary>
        /// 选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rblIsUsing_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the issued filter re-runs only the today's-plan query; the other three
            // grids keep their first-load data.
            this.BindGrid3();
        }
        

        #endregion

        #region 库存不足
        /// <summary>
        /// 库存不足 行命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvStock_RowCommand(object sender, GridCommandEventArgs e)
        {
            if (e.CommandName == "WeldId")
            {
                string id = gvStock.DataKeys[e.RowIndex][0].ToString();
                if (!string.IsNullOrEmpty(id))
                {
                }
            }
        }
        #endregion

        #region 库存低于计划
        /// <summary>
        /// 库存低于计划 行命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvStockPlan_RowCommand(object sender, GridCommandEventArgs e)
        {
        }
        #endregion

        #region 今日材料计划
        /// <summary>
        /// 今日材料计划 行命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvSupPlanUse_RowCommand(object sender, GridCommandEventArgs e)
        {
        }
        #endregion

        #region 今日材料派发
        /// <summary>
        /// 今日材料派发 行命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvUsingPlan_RowCommand(object sender, GridCommandEventArgs e)
        {
        }
        #endregion

        #region 窗体关闭事件
        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Window1_Close(object sender, WindowCloseEventArgs e)
        {
        }
        #endregion
        #endregion
    }
}
