/*
 * Lets a user view and replace, for one year, a per-department table of twelve monthly decimal
 * values in Grid1 and a single year-wide row of the same twelve months in Grid2. Page_Load and
 * Text_OnText build both grids in the same way from Sys_ActualManHourMonthSetService. Stored
 * records are reused, and blank rows with fresh ids fill in for departments or a year that have
 * none. btnSave_Click reads every row back from both grids, deletes the stored rows for the year
 * in txtYearS, and inserts new rows with new Guid ids. The two list fields hold rows only while a
 * grid is being built during one request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;
using Model;
using BLL;

namespace FineUIPro.Web.SysManage
{
    public partial class ActualManHourMonthSet : PageBase
    {
        /// <summary>
        /// Rows for Grid1, at most one per department. The page object, and so this list, is
        /// created anew for every request.
        /// </summary>
        private List<Model.Sys_ActualManHourMonthSet> setList = new List<Sys_ActualManHourMonthSet>();
        /// <summary>
        /// Rows for Grid2. It holds at most one entry: the stored year-wide record or a blank row.
        /// </summary>
        private List<Model.Sys_ActualManHourMonthSet> perSetList = new List<Sys_ActualManHourMonthSet>();
        #region 加载页面
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both grids are built here only on the first request. Later year changes go through
            // Text_OnText, which repeats the same steps.
            if (!IsPostBack)
            {
                this.GetButtonPower();
                // The year defaults to the current year as four digits. This text is the year key
                // for every lookup below and for both deletes in btnSave_Click.
                this.txtYearS.Text = DateTime.Now.ToString("yyyy");
                this.setList.Clear();
                Model.Sys_ActualManHourMonthSet pperSet;
                // Each department in this list gets at most one Grid1 row, in the order the
                // service returns them.
                var departList = DepartService.GetDepartManMonthHourList();
                foreach (var item in departList)
                {
                    // 查询当前单位年度定员工时设置
                    Model.Sys_ActualManHourMonthSet perSet = Sys_ActualManHourMonthSetService.GetActualManHourMonthSetByDepAndYear(item.DepartId, this.txtYearS.Text.Trim());
                    // There are three outcomes. A stored record with an id is reloaded and shown.
                    // A stored record with a null or empty id adds no row, so that department is
                    // absent from the grid. No stored record adds a blank row.
                    if (perSet != null)
                    {
                        if (!string.IsNullOrEmpty(perSet.ActualManHourMonthId))
                        {
                            // The record is fetched again by its id, and every shown field is then
                            // copied over from perSet, so the row carries perSet's values. If this
                            // second lookup returns null, the department gets no row.
                            Model.Sys_ActualManHourMonthSet newPerSet = Sys_ActualManHourMonthSetService.GetActualManHourMonthSetById(perSet.ActualManHourMonthId);
                            if (newPerSet != null)
                            {
                                newPerSet.ActualManHourMonthId = perSet.ActualManHourMonthId;
                                newPerSet.DepartId = perSet.DepartId;
                                newPerSet.Years = perSet.Years;
                                newPerSet.Month1 = perSet.Month1;
                                newPerSet.Month2 = perSet.Month2;
                                newPerSet.Month3 = perSet.Month3;
                                newPerSet.Month4 = perSet.Month4;
                                newPerSet.Month5 = perSet.Month5;
                                newPerSet.Month6 = perSet.Month6;
                                newPerSet.Month7 = perSet.Month7;
                                newPerSet.Month8 = perSet.Month8;
                                newPerSet.Month9 = perSet.Month9;
                                newPerSet.Month10 = perSet.Month10;
                                newPerSet.Month11 = perSet.Month11;
                                newPerSet.Month12 = perSet.Month12;
                                setList.Add(newPerSet);
                            }
                        }
                    }
                    else
                    {
                        // A blank row sets only id, department and year, so all twelve months
                        // start as null.
                        Model.Sys_ActualManHourMonthSet newPerSet = new Sys_ActualManHourMonthSet();
                        // The new id is only shown in the grid. btnSave_Click gives every saved
                        // row its own new Guid and does not read this id back.
                        newPerSet.ActualManHourMonthId = SQLHelper.GetNewID(typeof(Model.Sys_ActualManHourMonthSet));
                        newPerSet.DepartId = item.DepartId;
                        newPerSet.Years = this.txtYearS.Text.Trim();
                        setList.Add(newPerSet);
                    }
                }

                // Grid1 is bound to the rows collected for every department.
                this.Grid1.DataSource = setList;
                this.Grid1.DataBind();

                // Grid2 gets exactly one row, except when a stored year record exists but its
                // lookup by id returns null, in which case it gets none.
                this.perSetList.Clear();
                // This looks up the year-wide record for the chosen year. Unlike the loop above,
                // it passes no department.
                pperSet = Sys_ActualManHourMonthSetService.GetActualManHourMonthSetByYear(this.txtYearS.Text.Trim());
                if (pperSet != null)
                {
                    // As in the department loop, the record is reloaded by id and then overwritten
                    // field by field from pperSet.
                    Model.Sys_ActualManHourMonthSet newPerSet = Sys_ActualManHourMonthSetService.GetActualManHourMonthSetById(pperSet.ActualManHourMonthId);
                    if (newPerSet != null)
                    {
                        newPerSet.ActualManHourMonthId = pperSet.ActualManHourMonthId;
                        newPerSet.Person = pperSet.Person;
                        newPerSet.Years = pperSet.Years;
                        newPerSet.Month1 = pperSet.Month1;
                        newPerSet.Month2 = pperSet.Month2;
                        newPerSet.Month3 = pperSet.Month3;
                        newPerSet.Month4 = pperSet.Month4;
                        newPerSet.Month5 = pperSet.Month5;
                        newPerSet.Month6 = pperSet.Month6;
                        newPerSet.Month7 = pperSet.Month7;
                        newPerSet.Month8 = pperSet.Month8;
                        newPerSet.Month9 = pperSet.Month9;
                        newPerSet.Month10 = pperSet.Month10;
                        newPerSet.Month11 = pperSet.Month11;
                        newPerSet.Month12 = pperSet.Month12;
                        // Each hidden field receives the stored month value as text, or "0" when
                        // that month is null. For example, a null Month3 gives "0" in hdMonth3.
                        // These fields are set only in this branch, so for a year with no stored
                        // record they keep their existing values.
                        this.hdMonth1.Text =pperSet.Month1.HasValue? pperSet.Month1.ToString():"0";
                        this.hdMonth2.Text = pperSet.Month2.HasValue ? pperSet.Month2.ToString() : "0";
                        this.hdMonth3.Text = pperSet.Month3.HasValue ? pperSet.Month3.ToString() : "0";
                        this.hdMonth4.Text = pperSet.Month4.HasValue ? pperSet.Month4.ToString() : "0";
                        this.hdMonth5.Text = pperSet.Month5.HasValue ? pperSet.Month5.ToString() : "0";
                        this.hdMonth6.Text = pperSet.Month6.HasValue ? pperSet.Month6.ToString() : "0";
                        this.hdMonth7.Text = pperSet.Month7.HasValue ? pperSet.Month7.ToString() : "0";
                        this.hdMonth8.Text = pperSet.Month8.HasValue ? pperSet.Month8.ToString() : "0";
                        this.hdMonth9.Text = pperSet.Month9.HasValue ? pperSet.Month9.ToString() : "0";
                        this.hdMonth10.Text = pperSet.Month10.HasValue ? pperSet.Month10.ToString() : "0";
                        this.hdMonth11.Text = pperSet.Month11.HasValue ? pperSet.Month11.ToString() : "0";
                        this.hdMonth12.Text = pperSet.Month12.HasValue ? pperSet.Month12.ToString() : "0";
                        // Only a record found both by year and by id is added to Grid2.
                        this.perSetList.Add(newPerSet);
                    }
                }
                else
                {
                    // A blank year-wide row has no month values. Its Person is "0", the same value
                    // btnSave_Click writes into every Grid2 row.
                    Model.Sys_ActualManHourMonthSet newPerSet = new Sys_ActualManHourMonthSet();
                    newPerSet.ActualManHourMonthId = SQLHelper.GetNewID(typeof(Model.Sys_ActualManHourMonthSet));
                    newPerSet.Person = "0";
                    newPerSet.Years = this.txtYearS.Text.Trim();
                    this.perSetList.Add(newPerSet);
                }
                // Grid2 is bound to the single-row list built above.
                this.Grid2.DataSource = perSetList;
                this.Grid2.DataBind();
            }
        }
        #endregion
        #region 月较调整
        /// <summary>
        /// 月较调整
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Text_OnText(object sender, EventArgs e)
        {
            // This rebuilds both grids for whatever year txtYearS now holds, repeating the
            // first-load steps but without re-reading button rights. Keep it in step with
            // Page_Load when changing either.
            this.setList.Clear();
            var departList = DepartService.GetDepartManMonthHourList();
            Model.Sys_ActualManHourMonthSet pperSet;
            foreach (var item in departList)
            {
                // 查询当前单位年度定员工时设置
                Model.Sys_ActualManHourMonthSet perSet = Sys_ActualManHourMonthSetService.GetActualManHourMonthSetByDepAndYear(item.DepartId, this.txtYearS.Text.Trim());
                // This is the same three-way handling as in Page_Load: a reloaded record, no row
                // for an empty id, or a blank row with a new id.
                if (perSet != null)
                {
                    if (!string.IsNullOrEmpty(perSet.ActualManHourMonthId))
                    {
                        Model.Sys_ActualManHourMonthSet newPerSet = Sys_ActualManHourMonthSetService.GetActualManHourMonthSetById(perSet.ActualManHourMonthId);
                        if (newPerSet != null)
                        {
                            newPerSet.ActualManHourMonthId = perSet.ActualManHourMonthId;
                            newPerSet.DepartId = perSet.DepartId;
                            newPerSet.Years = perSet.Years;
                            newPerSet.Month1 = perSet.Month1;
                            newPerSet.Month2 = perSet.Month2;
                            newPerSet.Month3 = perSet.Month3;
                            newPerSet.Month4 = perSet.Month4;
                            newPerSet.Month5 = perSet.Month5;
                            newPerSet.Month6 = perSet.Month6;
                            newPerSet.Month7 = perSet.Month7;
                            newPerSet.Month8 = perSet.Month8;
                            newPerSet.Month9 = perSet.Month9;
                            newPerSet.Month10 = perSet.Month10;
                            newPerSet.Month11 = perSet.Month11;
                            newPerSet.Month12 = perSet.Month12;
                            setList.Add(newPerSet);
                        }
                    }
                }
                else
                {
                    // A department with nothing stored for the new year gets a blank row with null
                    // months.
                    Model.Sys_ActualManHourMonthSet newPerSet = new Sys_ActualManHourMonthSet();
                    newPerSet.ActualManHourMonthId = SQLHelper.GetNewID(typeof(Model.Sys_ActualManHourMonthSet));
                    newPerSet.DepartId = item.DepartId;
                    newPerSet.Years = this.txtYearS.Text.Trim();
                    setList.Add(newPerSet);
                }
            }

            // Rebinding replaces the rows that were shown for the previous year.
            this.Grid1.DataSource = setList;
            this.Grid1.DataBind();

            this.perSetList.Clear();
            // The year-wide row is rebuilt the same way, including the hidden month fields.
            pperSet = Sys_ActualManHourMonthSetService.GetActualManHourMonthSetByYear(this.txtYearS.Text.Trim());
            if (pperSet != null)
            {
                Model.Sys_ActualManHourMonthSet newPerSet = Sys_ActualManHourMonthSetService.GetActualManHourMonthSetById(pperSet.ActualManHourMonthId);
                if (newPerSet != null)
                {
                    newPerSet.ActualManHourMonthId = pperSet.ActualManHourMonthId;
                    newPerSet.Person = pperSet.Person;
                    newPerSet.Years = pperSet.Years;
                    newPerSet.Month1 = pperSet.Month1;
                    newPerSet.Month2 = pperSet.Month2;
                    newPerSet.Month3 = pperSet.Month3;
                    newPerSet.Month4 = pperSet.Month4;
                    newPerSet.Month5 = pperSet.Month5;
                    newPerSet.Month6 = pperSet.Month6;
                    newPerSet.Month7 = pperSet.Month7;
                    newPerSet.Month8 = pperSet.Month8;
                    newPerSet.Month9 = pperSet.Month9;
                    newPerSet.Month10 = pperSet.Month10;
                    newPerSet.Month11 = pperSet.Month11;
                    newPerSet.Month12 = pperSet.Month12;
                    // A null month again becomes "0" in its hidden field.
                    this.hdMonth1.Text = pperSet.Month1.HasValue ? pperSet.Month1.ToString() : "0";
                    this.hdMonth2.Text = pperSet.Month2.HasValue ? pperSet.Month2.ToString() : "0";
                    this.hdMonth3.Text = pperSet.Month3.HasValue ? pperSet.Month3.ToString() : "0";
                    this.hdMonth4.Text = pperSet.Month4.HasValue ? pperSet.Month4.ToString() : "0";
                    this.hdMonth5.Text = pperSet.Month5.HasValue ? pperSet.Month5.ToString() : "0";
                    this.hdMonth6.Text = pperSet.Month6.HasValue ? pperSet.Month6.ToString() : "0";
                    this.hdMonth7.Text = pperSet.Month7.HasValue ? pperSet.Month7.ToString() : "0";
                    this.hdMonth8.Text = pperSet.Month8.HasValue ? pperSet.Month8.ToString() : "0";
                    this.hdMonth9.Text = pperSet.Month9.HasValue ? pperSet.Month9.ToString() : "0";
                    this.hdMonth10.Text = pperSet.Month10.HasValue ? pperSet.Month10.ToString() : "0";
                    this.hdMonth11.Text = pperSet.Month11.HasValue ? pperSet.Month11.ToString() : "0";
                    this.hdMonth12.Text = pperSet.Month12.HasValue ? pperSet.Month12.ToString() : "0";
                    this.perSetList.Add(newPerSet);
                }
            }
            else
            {
                // With no stored year record, a blank row with Person "0" is added and the hidden
                // month fields keep their existing values.
                Model.Sys_ActualManHourMonthSet newPerSet = new Sys_ActualManHourMonthSet();
                newPerSet.ActualManHourMonthId = SQLHelper.GetNewID(typeof(Model.Sys_ActualManHourMonthSet));
                newPerSet.Person = "0";
                newPerSet.Years = this.txtYearS.Text.Trim();
                this.perSetList.Add(newPerSet);
            }

            // Grid2 now shows the row for the newly chosen year.
            this.Grid2.DataSource = perSetList;
            this.Grid2.DataBind();
        }
        #endregion

        #region 保存数据
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Any exception from reading the grids or from the service calls lands in the catch
            // below. Steps that already finished, such as the Grid1 delete and insert, are not
            // undone here.
            try
            {
                List<Model.Sys_ActualManHourMonthSet> newsetList = new List<Model.Sys_ActualManHourMonthSet>();
                // GetMergedData returns one JSON object per grid row. Each item's "values" member
                // holds the row's current cells keyed by field name, which is how DepartId, Years
                // and Month1 to Month12 are read below.
                JArray mergedData = Grid1.GetMergedData();
                // With no rows, nothing is deleted and AddActualManHourMonthSet receives an empty
                // list.
                if (mergedData.Count > 0)
                {
                    Model.Sys_ActualManHourMonthSet newSet = null;
                    for (int i = 0; i < mergedData.Count; i++)
                    {
                        JObject values = mergedData[i] as JObject;
                        newSet = new Model.Sys_ActualManHourMonthSet();
                        // Every saved row gets a brand-new Guid, so ids shown after loading are
                        // never written back.
                        newSet.ActualManHourMonthId = System.Guid.NewGuid().ToString();
                        // If a key is missing from "values", the indexer yields null and ToString
                        // throws, which ends in the catch.
                        newSet.DepartId = values["values"]["DepartId"].ToString();
                        newSet.Years = values["values"]["Years"].ToString();
                        // Each month cell's text is converted by Funs.GetNewDecimal. Month1 to
                        // Month12 map one-to-one to the grid columns of the same names.
                        newSet.Month1 = Funs.GetNewDecimal(values["values"]["Month1"].ToString());
                        newSet.Month2 = Funs.GetNewDecimal(values["values"]["Month2"].ToString());
                        newSet.Month3 = Funs.GetNewDecimal(values["values"]["Month3"]. ToString());
                        newSet.Month4 = Funs.GetNewDecimal(values["values"]["Month4"].ToString());
                        newSet.Month5 = Funs.GetNewDecimal(values["values"]["Month5"].ToString());
                        newSet.Month6 = Funs.GetNewDecimal(values["values"]["Month6"].ToString());
                        newSet.Month7 = Funs.GetNewDecimal(values["values"]["Month7"].ToString());
                        newSet.Month8 = Funs.GetNewDecimal(values["values"]["Month8"].ToString());
                        newSet.Month9 = Funs.GetNewDecimal(values["values"]["Month9"].ToString());
                        newSet.Month10 = Funs.GetNewDecimal(values["values"]["Month10"].ToString());
                        newSet.Month11 = Funs.GetNewDecimal(values["values"]["Month11"].ToString());
                        newSet.Month12 = Funs.GetNewDecimal(values["values"]["Month12"].ToString());
                        newsetList.Add(newSet);
                    }

                    // Stored per-department rows for the year in txtYearS are removed only when
                    // there is at least one row to insert. The first argument is "1" here and "0"
                    // for the Grid2 delete below.
                    if (newsetList.Count > 0)
                    {
                        // 删除已存在的数据
                        Sys_ActualManHourMonthSetService.DeleteActualManHourMonthSetList("1", this.txtYearS.Text.Trim());
                    }
                }

                // This must follow the delete above so the rows just read replace the removed ones
                // instead of being added beside them.
                Sys_ActualManHourMonthSetService.AddActualManHourMonthSet(newsetList);

                // This local list hides the perSetList field for the rest of the method.
                List<Model.Sys_ActualManHourMonthSet> perSetList = new List<Sys_ActualManHourMonthSet>();
                // The year-wide grid is read the same way, one JSON object per row with its cells
                // under "values".
                JArray mergedData1 = Grid2.GetMergedData();
                if (mergedData1.Count > 0)
                {
                    Model.Sys_ActualManHourMonthSet newPerSet = null;
                    for (int i = 0; i < mergedData1.Count; i++)
                    {
                        JObject values = mergedData1[i] as JObject;
                        newPerSet = new Model.Sys_ActualManHourMonthSet();
                        newPerSet.ActualManHourMonthId = System.Guid.NewGuid().ToString();
                        // Person is always "0" for these rows, whatever the grid shows, and no
                        // DepartId is set.
                        newPerSet.Person = "0";
                        newPerSet.Years = values["values"]["Years"].ToString();
                        newPerSet.Month1 = Funs.GetNewDecimal(values["values"]["Month1"].ToString());
                        newPerSet.Month2 = Funs.GetNewDecimal(values["values"]["Month2"].ToString());
                        newPerSet.Month3 = Funs.GetNewDecimal(values["values"]["Month3"].ToString());
                        newPerSet.Month4 = Funs.GetNewDecimal(values["values"]["Month4"].ToString());
                        newPerSet.Month5 = Funs.GetNewDecimal(values["values"]["Month5"].ToString());
                        newPerSet.Month6 = Funs.GetNewDecimal(values["values"]["Month6"].ToString());
                        newPerSet.Month7 = Funs.GetNewDecimal(values["values"]["Month7"].ToString());
                        newPerSet.Month8 = Funs.GetNewDecimal(values["values"]["Month8"].ToString());
                        newPerSet.Month9 = Funs.GetNewDecimal(values["values"]["Month9"].ToString());
                        newPerSet.Month10 = Funs.GetNewDecimal(values["values"]["Month10"].ToString());
                        newPerSet.Month11 = Funs.GetNewDecimal(values["values"]["Month11"].ToString());
                        newPerSet.Month12 = Funs.GetNewDecimal(values["values"]["Month12"].ToString());
                        perSetList.Add(newPerSet);
                    }

                    // Stored rows for the year are removed with "0" only when Grid2 supplied at
                    // least one row.
                    if (perSetList.Count > 0)
                    {
                        // 删除已存在的数据
                        Sys_ActualManHourMonthSetService.DeleteActualManHourMonthSetList("0", this.txtYearS.Text.Trim());
                    }
                }

                // This runs after the Grid2 delete, with an empty list when Grid2 has no rows.
                Sys_ActualManHourMonthSetService.AddActualManHourMonthSet(perSetList);

                // Both grids are rebound to the lists just saved, so they now show the new Guid
                // ids.
                this.Grid1.DataSource = newsetList;
                this.Grid1.DataBind();

                this.Grid2.DataSource = perSetList;
                this.Grid2.DataBind();
                // The success message is reached only if every read, delete and insert above
                // completed without throwing.
                ShowNotify("Save Successfully!", MessageBoxIcon.Success);
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the exception type, message and stack trace, shown as an
                // alert in the parent window.
                Alert.ShowInParent(ex.ToString());
            }
        }
        #endregion

        #region 转换单位
        /// <summary>
        /// 转换单位
        /// </summary>
        /// <param name="departId"></param>
        /// <returns></returns>
        protected string ConvertDepart(object departId)
        {
            // This returns the department name for the given id, or an empty string when the id is
            // null or no department matches.
            string departName = string.Empty;
            if (departId != null)
            {
                // The id arrives as object and is turned into text with ToString before the
                // lookup.
                var depart = DepartService.GetDepartById(departId.ToString());
                if (depart != null)
                {
                    departName = depart.DepartName;
                }
            }
            return departName;
        }
        #endregion

        #region 按钮权限
        /// <summary>
        /// 获取按钮权限
        /// </summary>
        private void GetButtonPower()
        {
            // Rights for this page are looked up under its own fixed menu id.
            List<string> buttonList = BLL.CommonService.GetAllButtonList(CurrUser.UserId, "E0BF987D-69B3-48F2-8F55-42F5FEB0E61A");
            // An empty rights list leaves btnSave in its markup state.
            if (buttonList.Count() > 0)
            {
                if (buttonList.Contains("Save"))
                {
                    // The button is only ever shown here, never hidden, so without the "Save"
                    // right it keeps the state it has from the markup.
                    btnSave.Hidden = false;
                }
            }
        }
        #endregion
    }
}
