/*
 * Shows and edits one engineer's monthly man-hour plan in a grid of twelve month columns. The
 * columns start at the current month from the 26th onward and at the previous month before that.
 * Page_Init builds those columns on every request. Page_Load checks access, binds rows from a
 * stored procedure and puts the yearly month settings in a hidden field. In each row the first
 * month shows summed actual hours and the next eleven show editable planned hours, with a row
 * total and its ratio to yearly hours beside them. Saving replaces the stored plan details for
 * those eleven months, except during the monthly freeze window.
 */
using System;
using BLL;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.ManHours
{
    public partial class ManHoursPlanEditNew : PageBase
    {
        /// <summary>
        /// Columns are added on every request, postbacks included, so the "yyyy-MM" column IDs
        /// exist before binding and before btnSave_Click reads edited values by those IDs.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            this.InitGrid();
        }



        protected void Page_Load(object sender, EventArgs e)
        {
            // As ManHours' Edit/New: the administrator, the man-hours role and department open any user's plans, others only their own.
            if (Request.Params["UserId"] != CurrUser.UserId && !(CurrUser.Account == "gly" || CurrUser.RoleId == "39be6729-aecc-46cb-bfe2-08e6974c557f" || CurrUser.DepartId == "01ED3DA9-589A-494C-9188-94BFD6DC761E"))
            {
                // The 400 status and Response.End stop the page before any data is bound for a
                // user who fails the check above.
                Response.StatusCode = 400;
                Response.End();
            }
            if (!IsPostBack)
            {
                this.GetButtonPower();
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                // Binding happens only on the first load; postbacks keep the grid's own state.
                BindGrid();

                int years = DateTime.Now.Year;
                string MonthStr = string.Empty;
                // Only settings rows with no department are read, for this year and for next year,
                // and Years is compared as an integer.
                var SaveModel = Funs.DB.Sys_ActualManHourMonthSet.Where(x => Convert.ToInt32(x.Years) == years && x.DepartId == null);
                var SaveModel2 = Funs.DB.Sys_ActualManHourMonthSet.Where(x => Convert.ToInt32(x.Years) == (years + 1) && x.DepartId == null);
                if (SaveModel.Count() > 0)
                {
                    // MonthStr becomes up to 24 pipe-separated values: this year's Month1 to
                    // Month12, then next year's, with each group followed by a pipe. If only next
                    // year's row exists, it holds just those twelve values.
                    MonthStr = SaveModel.First().Month1.ToString() + "|" + SaveModel.First().Month2.ToString() + "|" + SaveModel.First().Month3.ToString()
                         + "|" + SaveModel.First().Month4.ToString() + "|" + SaveModel.First().Month5.ToString() + "|" + SaveModel.First().Month6.ToString()
                         + "|" + SaveModel.First().Month7.ToString() + "|" + SaveModel.First().Month8.ToString() + "|" + SaveModel.First().Month9.ToString()
                         + "|" + SaveModel.First().Month10.ToString() + "|" + SaveModel.First().Month11.ToString() + "|" + SaveModel.First().Month12.ToString() + "|";

                }
                if (SaveModel2.Count() > 0)
                {
                    MonthStr += SaveModel2.First().Month1.ToString() + "|" + SaveModel2.First().Month2.ToString() + "|" + SaveModel2.First().Month3.ToString()
                         + "|" + SaveModel2.First().Month4.ToString() + "|" + SaveModel2.First().Month5.ToString() + "|" + SaveModel2.First().Month6.ToString()
                         + "|" + SaveModel2.First().Month7.ToString() + "|" + SaveModel2.First().Month8.ToString() + "|" + SaveModel2.First().Month9.ToString()
                         + "|" + SaveModel2.First().Month10.ToString() + "|" + SaveModel2.First().Month11.ToString() + "|" + SaveModel2.First().Month12.ToString() + "|";
                }
                // The final trailing pipe is cut off. If neither row exists, the field gets an
                // empty string.
                this.hidCurMonthManHour.Text = MonthStr.Length > 0 ? MonthStr.Substring(0, MonthStr.Length - 1) : MonthStr;
            }
        }

        private void InitGrid()
        {
            #region 动态列
            string Month = "";
            int sMonth = 0; int Year = System.DateTime.Now.Year;
            // sMonth is the month before the first column, because the loop adds one before using
            // it. For example, on the 15th of March sMonth is 1, so the columns run from February
            // to the next January; on the 27th they run from March to the next February.
            if (System.DateTime.Now.Day >=26)
            {
                sMonth = System.DateTime.Now.Month - 1;
            }
            else
            {
                sMonth = System.DateTime.Now.Month - 2;
            }
            // A zero sMonth is left alone, because the loop turns it into 1. Only -1 (January
            // before the 26th) wraps to 11 of the previous year, which makes December the first
            // column.
            if (sMonth < 0)
            {
                sMonth += 12;
                Year -= 1;
            }
            for (int i = 0; i < 12; i++)
            {
                FineUIPro.RenderField rf = new RenderField();
                rf.Width = System.Web.UI.WebControls.Unit.Pixel(70);
                // Year and month advance together, rolling from 12 to 1 of the next year, so the
                // loop yields twelve consecutive months.
                Year = (sMonth + 1) > 12 ? (Year + 1) : Year;
                sMonth = (sMonth + 1) > 12 ? (1) : (sMonth + 1);
                Month = sMonth < 10 ? "0" + sMonth.ToString() : sMonth.ToString();
                rf.HeaderText = Year.ToString() + Month;
                rf.FieldType = FieldType.Float;
                // The "yyyy-MM" ColumnID is the key that BindGrid, Grid1_RowDataBound and
                // btnSave_Click use to find a month's cell. The header shows "yyyyMM".
                rf.ColumnID = Year.ToString() + "-" + Month.ToString();
                // The first column gets no editor, so its actual hours are read-only. The other
                // eleven accept only non-negative numbers, and their editor IDs add "-Editor" to
                // the column ID.
                if (i > 0)
                {
                    FineUIPro.NumberBox box = new NumberBox();
                    box.NoNegative = true;
                    box.ID = Year.ToString() + "-" + Month.ToString() + "-Editor";
                    rf.Editor.Add(box);
                }
                Grid1.Columns.Add(rf);
            }
            #endregion
        }
        private void BindGrid()
        {
            #region 绑定表格

            // Rows come from the stored procedure for the engineer named by the UserId request
            // parameter, the same parameter Page_Load checks.
            SqlParameter[] parameter = new SqlParameter[]{
                new  SqlParameter("@engineerId",Request.Params["UserId"].ToString()),
            };
            string spName = "Proc_ManHoursPlanEditNew";
            DataTable tb = SQLHelper.RunProcedure(spName, parameter, "tt").Tables[0];
            // The grid is bound only when the procedure returns rows. An empty result leaves the
            // grid as it was.
            if (tb.Rows.Count > 0)
            {
                Grid1.DataSource = tb;
                Grid1.DataBind();
            }
            var modelPlanDetail = new List<Model.ManHours_PlanDetail>();
            var modelPlanActual = new List<Model.ManHours_Actual>();
            var manHoursPlanIds = tb.AsEnumerable().Select(s => s.Field<string>("ManHoursPlanId")).ToList();//所有计划工时id
            // An empty plan id is removed so that it does not take part in the detail queries
            // below.
            manHoursPlanIds.Remove("");

            if (manHoursPlanIds.Count() > 0) //得到每行的额定工时
            {
                // Plan details and actual hours for all rows are loaded in two queries and then
                // filtered in memory for each row.
                modelPlanDetail = Funs.DB.ManHours_PlanDetail.Where(p => manHoursPlanIds.Contains(p.PlanManHoursId)).ToList();
                modelPlanActual = Funs.DB.ManHours_Actual.Where(p => manHoursPlanIds.Contains(p.ManHoursPlanId)).ToList();
            }

            #region 赋值
            for (int i = 0; i < Grid1.Rows.Count; i++)
            {
                string manHoursPlanId = Grid1.DataKeys[i][0].ToString();
                var rowModel = modelPlanDetail.Where(p => p.PlanManHoursId == manHoursPlanId);
                var rowActual = modelPlanActual.Where(p => p.ManHoursPlanId == manHoursPlanId);
                string Month = "";
                int sMonth = 0; int Year = System.DateTime.Now.Year;
                // The start-month rule from InitGrid is repeated, so each month here resolves to a
                // column created there.
                if (System.DateTime.Now.Day >= 26)
                {
                    sMonth = System.DateTime.Now.Month - 1;
                }
                else
                {
                    sMonth = System.DateTime.Now.Month - 2;
                }
                if (sMonth < 0)
                {
                    sMonth += 12;
                    Year -= 1;
                }
                // Values[17] and Values[16] are read by fixed position, and Values[18] is written
                // the same way, so the markup column order must not change.
                double? sumManHours = Convert.ToDouble(Grid1.Rows[i].Values[17]);//总和
                double? manYearHours = Convert.ToDouble(Grid1.Rows[i].Values[16]);//年工时
                for (int j = 0; j < 12; j++) //遍历一年的月份找出列
                {
                   
                    Year= (sMonth + 1) > 12 ? (Year + 1) : Year;
                    sMonth = (sMonth + 1) > 12 ? (1) : (sMonth + 1);
                    Month = sMonth < 10 ? "0" + sMonth.ToString() : sMonth.ToString();
                    var render = Grid1.FindColumn(Year.ToString() + "-" + Month.ToString()) as FineUIPro.RenderField;
                    double addSumManHours = 0; //添加进总和的量
                    if (j == 0) //第一列取实际额定工时数
                    {
                        if (rowActual.Count() > 0)
                        {
                            // Actual records are matched on ManHoursDate as a "yyyyMM" string. A
                            // single record is shown as it is, several are summed with null hours
                            // counted as 0, and none gives 0. The actual month adds nothing to the
                            // row sum.
                            var modelAct = rowActual.Where(x => x.ManHoursDate == Year.ToString() + Month).Select(x => x.Hours);
                            if (modelAct.Count() > 0)
                            {
                                if (modelAct.Count()==1)
                                {
                                    Grid1.Rows[i].Values[render.ColumnIndex] = modelAct.First();
                                }
                                else
                                {
                                    double actSum = 0;
                                    foreach(var item in modelAct)
                                    {
                                        actSum += item.HasValue ? item.Value : 0;
                                    }
                                    Grid1.Rows[i].Values[render.ColumnIndex] = actSum;
                                }
                            }
                            else
                            {
                                Grid1.Rows[i].Values[render.ColumnIndex] = 0;
                            }
                        }
                        else
                        {
                            Grid1.Rows[i].Values[render.ColumnIndex] = 0;
                        }


                    }
                    else //后续11列取计划工时
                    {
                        // Planned hours are matched on DateMonth's year and month. If several
                        // details exist for one month, only the first is shown and added to the
                        // sum.
                        var model = rowModel.Where(x => x.DateMonth.Value.Year == Year && x.DateMonth.Value.Month == sMonth).Select(x => x.Hour);

                        if (model.Count() > 0)
                        {
                            Grid1.Rows[i].Values[render.ColumnIndex] = model.First();  //具体到月份赋值 
                            addSumManHours = (double)(model.First() ?? 0);
                        }
                        else
                        {
                            Grid1.Rows[i].Values[render.ColumnIndex] = 0;
                        }
                    }

                    sumManHours = sumManHours + addSumManHours;

                }
                if (sumManHours.HasValue)
                {
                    // Values[18] receives the starting total plus the eleven planned months.
                    Grid1.Rows[i].Values[18] = sumManHours;
                }
                else
                {
                    Grid1.Rows[i].Values[18] = 0;
                }
                if (manYearHours.HasValue)
                {
                    if (manYearHours != 0 && sumManHours.HasValue)
                    {
                        var manYear = Grid1.FindColumn("Realization") as FineUIPro.RenderField;
                        // Realization is the sum divided by yearly hours, shown with two decimals.
                        // For example, 2200 over 2000 gives "1.10", and the cell gets the totalRed
                        // class. A yearly figure of zero skips the ratio entirely.
                        double total = (double)1 * (double)sumManHours / (double)manYearHours;
                        string real = total.ToString("0.00");
                        Grid1.Rows[i].Values[manYear.ColumnIndex] = real;
                        if (total > 1)
                        {
                            Grid1.Rows[i].CellCssClasses[manYear.ColumnIndex] = "totalRed";
                        }
                    }
                }

            }
            #endregion


            #endregion
        }

        protected void Grid1_RowDataBound(object sender, FineUIPro.GridRowEventArgs e)
        {
            // Runs as each row is bound and fills the same cells by the same rules as the loop in
            // BindGrid. It differs in querying plan details and actual hours from the database for
            // this row only, keyed by the row ID.
            string manHoursPlanId = e.RowID;
            var rowModel = Funs.DB.ManHours_PlanDetail.Where(x => x.PlanManHoursId == manHoursPlanId);
            var rowActual = Funs.DB.ManHours_Actual.Where(x => x.ManHoursPlanId == manHoursPlanId);
            string Month = "";
            int sMonth = 0; int Year = System.DateTime.Now.Year;
            if (System.DateTime.Now.Day >= 26)
            {
                sMonth = System.DateTime.Now.Month - 1;
            }
            else
            {
                sMonth = System.DateTime.Now.Month - 2;
            }
            if (sMonth < 0)
            {
                sMonth += 12;
                Year -= 1;
            }
            // The starting total and yearly hours come from the same fixed positions BindGrid
            // uses.
            double? sumManHours = Convert.ToDouble(e.Values[17]);//总和
            double? manYearHours = Convert.ToDouble(e.Values[16]);//年工时
            for (int i = 0; i < 12; i++) //遍历一年的月份找出列
            {
               
                Year = (sMonth + 1) > 12 ? (Year + 1) : Year;
                sMonth = (sMonth + 1) > 12 ? (1) : (sMonth + 1);
                Month = sMonth < 10 ? "0" + sMonth.ToString() : sMonth.ToString();
                var render = Grid1.FindColumn(Year.ToString() + "-" + Month.ToString()) as FineUIPro.RenderField;
                double addSumManHours = 0; //添加进总和的量
                if (i == 0) //第一列取实际额定工时数
                {
                    if (rowActual.Count() > 0)
                    {
                        var model = rowActual.Where(x => x.ManHoursDate == Year.ToString()+Month).Select(x => x.Hours);
                        if (model.Count() > 0)
                        {
                            if (model.Count() == 1)
                            {
                                e.Values[render.ColumnIndex] = model.First();
                            }
                            else
                            {
                                double sum = 0;
                                foreach (var item in model)
                                {
                                    sum += item.HasValue ? item.Value : 0;
                                }
                                e.Values[render.ColumnIndex] = sum;
                            }
                        }
                        else
                        {
                            e.Values[render.ColumnIndex] = 0;
                        }
                    }
                    else
                    {
                        e.Values[render.ColumnIndex] = 0;
                    }


                }
                else //后续11列取计划工时
                {
                    var model = rowModel.Where(x => x.DateMonth.Value.Year == Year && x.DateMonth.Value.Month == sMonth).Select(x => x.Hour);

                    if (model.Count() > 0)
                    {
                        e.Values[render.ColumnIndex] = model.First();  //具体到月份赋值 
                        addSumManHours = (double)(model.First() ?? 0);
                    }
                    else
                    {
                        e.Values[render.ColumnIndex] = 0;
                    }
                }

                sumManHours = sumManHours + addSumManHours;

            }
            if (sumManHours.HasValue)
            {
                e.Values[18] = sumManHours;
            }
            else
            {
                e.Values[18] = 0;
            }
            if (manYearHours.HasValue)
            {
                if (manYearHours != 0 && sumManHours.HasValue)
                {
                    var manYear = Grid1.FindColumn("Realization") as FineUIPro.RenderField;
                    double total = (double)1 * (double)sumManHours / (double)manYearHours;
                    string real = total.ToString("0.00");
                    e.Values[manYear.ColumnIndex] = real;
                    if (total > 1)
                    {
                        e.CellCssClasses[manYear.ColumnIndex] = "totalRed";
                    }
                }
            }
        }

        #region 保存
        protected void btnSave_Click(object sender, EventArgs e)
        {
            //冻结期间不能保存：10号18点后至25号之间为冻结期
            if (DateTime.Now.Day > 10 || (DateTime.Now.Day == 10 && DateTime.Now.Hour > 17))
            {
                // Together with the outer test, this refuses saving from 18:00 on the 10th through
                // the 25th. Times up to 17:59 on the 10th, and any day from the 26th on, pass
                // through to the save.
                if (DateTime.Now.Day < 26)
                {
                    Alert.ShowInParent("StaffingPlan已冻结！提示：下月计划人工时从本月26号开放填写，到下月10号下午5点冻结！");
                    return;
                }
            }

            #region 保存
            // GetMergedData returns every row with its edits merged in, so unchanged rows are
            // rewritten too.
            JArray mergedData = Grid1.GetMergedData();
            Model.SGGLDB db = Funs.DB;
            var delList = new List<Model.ManHours_PlanDetail>();
            var model = new List<Model.ManHours_PlanDetail>();
            foreach (JObject mergedRow in mergedData)
            {
                int Month = 0;int Year = System.DateTime.Now.Year;
                int day = System.DateTime.Now.Day;
                // The start month is worked out again for each row by the same rule as InitGrid,
                // so the column IDs built below match the grid's.
                if (day >= 26)
                {
                    Month = System.DateTime.Now.Month - 1;
                }
                else
                {
                    Month = System.DateTime.Now.Month - 2;
                }
                if (Month < 0)
                {
                    Month += 12;
                    Year -= 1;
                }
                JObject values = mergedRow.Value<JObject>("values");
                var rowId = values.Value<string>("ManHoursPlanId");//计划工时Id
                // The plan header supplies the project and the engineer id and name copied into
                // each new detail row.
                var manHoursPlan = PlanService.GetPlanByIds(rowId);//计划人工时
                var rowDb = db.ManHours_PlanDetail.Where(x => x.PlanManHoursId == rowId);//计划人工时详情
                for (int i = 0; i < 12; i++)
                {
                   
                    Year = (Month + 1) > 12 ? (Year + 1) : Year;
                    Month = (Month + 1) > 12 ? (1) : (Month + 1);
                    var MonthString = Month < 10 ? "0" + Month.ToString() : Month.ToString();
                    // Only the eleven editable months are saved; the first month, which shows
                    // actual hours, is never written here.
                    if (i > 0)
                    {
                        Model.ManHours_PlanDetail rowDetail = new Model.ManHours_PlanDetail();
                        rowDetail.ManHoursPlanDetailId = System.Guid.NewGuid().ToString();
                        rowDetail.PlanManHoursId = rowId;//主表ID
                        rowDetail.EProjectId = manHoursPlan.EProjectId;//项目ID
                        rowDetail.UserId = manHoursPlan.EngineerId;//用户ID
                        rowDetail.UserName = manHoursPlan.EngineerName;
                        // The first stored detail for the same year and month is queued for
                        // deletion, so each save replaces a month's plan instead of adding a
                        // second row for it.
                        var del = rowDb.Where(x => x.DateMonth.Value.Year == Year && x.DateMonth.Value.Month == Month); //获取要删除的数据
                        if (del.Count() > 0)
                        {
                            delList.Add(del.First());
                        }
                        // The day is clamped to 28 so the built date is valid in every month. For
                        // example, a save on the 30th stamps every detail with day 28.
                        if (day > 28)
                        {
                            day = 28;
                        }
                        rowDetail.DateMonth = Convert.ToDateTime((Year.ToString() + "-" + Month.ToString() + "-" + day.ToString()));
                        string columnId = Year.ToString() + "-" + MonthString.ToString();
                        string value = values.Value<string>(columnId);
                        // An empty or missing cell is stored as 0 hours rather than skipped.
                        if (!string.IsNullOrEmpty(value))
                        {
                            rowDetail.Hour = Convert.ToDouble(value);
                        }
                        else
                        {
                            rowDetail.Hour = 0;
                        }
                        model.Add(rowDetail);
                    }
                }
            }
            // Deletions and inserts from all rows are collected first and written by a single
            // SubmitChanges, so nothing reaches the database until every row has been processed.
            db.ManHours_PlanDetail.DeleteAllOnSubmit(delList);
            db.ManHours_PlanDetail.InsertAllOnSubmit(model);
            db.SubmitChanges();
            #endregion

            ShowNotify("数据保存成功！（表格数据已重新绑定）"); //提示
        }
        #endregion


        #region 按钮权限
        /// <summary>
        /// 按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // The Save button is shown only when the current user's button list for this menu id
            // contains "StaffingPlan". Otherwise it keeps the Hidden setting from the markup.
            var buttonList = BLL.CommonService.GetAllButtonList(this.CurrUser.UserId, "A6779FAA-36CE-4134-B7A1-8FA00D1493BF");
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("StaffingPlan"))
                {
                    this.btnSave.Hidden = false;
                }
            }
        }
        #endregion
    }
}
