/*
 * Popup that lists the issue records of one using plan so one can be picked, headed by a summary
 * of the planned, issued and excess amounts. The plan id is read from the query string on the
 * first request and kept in view state, so BindGrid can rebuild the grid on postbacks such as
 * TextBox_TextChanged. btnSure_Click sends the plan id and the selected row back to the opening
 * window and closes it.
 */
using System;
using System.Collections.Generic;
using BLL;
using System.Data.SqlClient;
using System.Data;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.WeldMat.UsingSentMat
{
    public partial class ShowReturnMat : PageBase
    {
        #region 定义变量
        /// <summary>
        /// 领用计划编号
        /// </summary>
        private string UsingPlanId
        {
            // Kept in ViewState because page fields do not survive postbacks; it is null until
            // Page_Load has set it.
            get
            {
                return (string)ViewState["UsingPlanId"];
            }
            set
            {
                ViewState["UsingPlanId"] = value;
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                UsingPlanId = Request.Params["UsingPlanId"];
                var usingPlan = UsingPlanService.GetUsingPlanById(UsingPlanId);
                var welder = BLL.HJGL_PersonManageService.GetWelderByWenId(usingPlan.UsingManOne);
                var usingAmount = UsingMatService.GetUsingAmountSum(UsingPlanId);
                string matInfo = string.Empty;
                // The welder part of the summary appears only when both the plan and the welder
                // were found; otherwise the text starts with the issued amount.
                if (usingPlan != null && welder != null)
                {
                    matInfo = "焊工：" + welder.WED_Code + "-" + welder.WED_Name+"计划领用焊材数量为："+usingPlan.Amount.Value.ToString();
                }
                //已领取数量
                if (usingAmount > 0)
                {
                    matInfo = matInfo + "已领用:" + usingAmount.ToString();
                    // The excess is issued minus planned: a plan of 10 with 12 issued adds an
                    // amount to return of 2, while 10 or less issued adds nothing.
                    if(usingAmount > usingPlan.Amount)
                    {
                        matInfo = matInfo + "应退回:" + (usingAmount - usingPlan.Amount);
                    }
                }
                this.lbUsingMatInfo.Text = matInfo;
                
                this.BindGrid();
            }
        }
        #endregion

        #region BindGrid()
        /// <summary>
        /// BindGrid()
        /// </summary>
        private void BindGrid()
        {
            var usingPlan = UsingPlanService.GetUsingPlanById(UsingPlanId);

            string strSql = @"SELECT m.UsingMatId, m.ProjectId, m.Jot_ID, m.WeldId, m.UsingPlanId,
                                     m.Amount, m.UsingMan, m.UsingDate,m.StoreMan,m.Warrantybook,m.Number,
                                     WeldInfo.WeldCode,WeldInfo.WeldName,WeldInfo.WeldSpec, WeldInfo.WeldTypeId,    
                                      WeldType.WeldTypeName                       
                             FROM dbo.Weld_UsingMat m   
                                  LEFT JOIN Weld_WeldInfo AS WeldInfo ON WeldInfo.WeldId = m.WeldId
                                  LEFT JOIN Weld_WeldType AS WeldType ON WeldType.WeldTypeId = WeldInfo.WeldTypeId   
                             WHERE m.UsingPlanId=@UsingPlanId";
            List<SqlParameter> listStr = new List<SqlParameter>();
            // When the plan is not found, @UsingPlanId is still supplied but with a null value.
            if (usingPlan != null)
            {
                listStr.Add(new SqlParameter("@UsingPlanId", UsingPlanId));
            }
            else
            {
                listStr.Add(new SqlParameter("@UsingPlanId", null));
            }

            SqlParameter[] parameter = listStr.ToArray();
            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);
            // RecordCount is taken from the unsorted query result before GetSortTable reorders the
            // rows for Grid1.
            Grid1.RecordCount = tb.Rows.Count;
            DataTable table = GetSortTable(Grid1, tb);
            Grid1.DataSource = table;
            Grid1.DataBind();
        }
        #endregion

        #region 文本改变时重新绑定
        /// <summary>
        /// 文本改变时重新绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }
        #endregion 

        #region 确定事件
        /// <summary>
        /// 确定事件
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSure_Click(object sender, EventArgs e)
        {
            // A selection is required before anything is written back.
            if (this.Grid1.SelectedRowIndexArray.Length == 0)
            {
                Alert.ShowInTop("请选择一条记录！", MessageBoxIcon.Warning);
                return;
            }
            // The value passed back joins the plan id and Grid1's selected row id with '|', for
            // example "P1|M7".
            string values = this.UsingPlanId +"|"+ Grid1.SelectedRowID;
            PageContext.RegisterStartupScript(ActiveWindow.GetWriteBackValueReference(values)
                   + ActiveWindow.GetHidePostBackReference());
        }
        #endregion
    }
}
