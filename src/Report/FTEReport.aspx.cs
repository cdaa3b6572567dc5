/*
 * Shows a 15-tab report in which each grid holds one row per department or user and one column per
 * month, from the current month through twelve months later, and exports the same data into an
 * Excel template. Each grid and sheet is filled the same way: a stored procedure returns one row
 * per entity and month, and procOverAll or procManHours pivots those rows into a table whose month
 * columns are named yyyyMM. Tab 0 uses the overall procedure with no parameters. Every later pair
 * of tabs uses one department name, first with the Manhour procedure and then with the FTE
 * procedure. Grid columns, pivot columns and export headers each build their yyyyMM keys from
 * DateTime.Now, so all of them must keep the same 13-month window and format, or bound values will
 * not find their columns. Paging, sorting, tab-change and search events all end in the matching
 * BindGridN, which queries the database again each time.
 */
using BLL;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using FineUIPro;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.HSSF.Util;
using System.Text;
using NPOI.Util;
using Newtonsoft.Json.Linq;

namespace FineUIPro.Web.Report
{
    public partial class FTEReport : PageBase
    {
        #region 加载页面 将控件的DataGrid从数据库中读取数据 

        //页面初始化时进行DataGrid的初始化（添加列）
        protected void Page_Init(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the generated month columns exist
            // again before any event handler rebinds a grid.
            InitGrid();
        }

        //页面加载时，判断页面是否第一次加载，并进行DataGrid的数据绑定
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Export button visibility is decided once, on the first load only.
                GetButtonPower();
                // Tab 0 is the one shown first, so only Grid1 is filled up front. The other grids
                // stay empty until their tab is chosen or a search is run on it.
                BindGrid1();
            }
        }

        //初始化15张DataGrid
        private void InitGrid()
        {
            // The 13 keys built from this value must equal the yyyyMM column names that
            // procOverAll and procManHours build from their own reading of the current time, or
            // DataField will not match any table column.
            DateTime datatime = DateTime.Now;//获取现在的时间
            //生成所需要的13列
            for (int i = 0; i <= 12; i++)
            {
                // Each loop pass adds one column for the same month to all 15 grids. With 13
                // passes each grid gains 13 columns, the first for the current month and the last
                // twelve months later. Starting in month 12, for example, the second column
                // already rolls over to month 01 of the next year.
                RenderField rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                // Odd-numbered grids (overall and FTE tabs) get Double columns and even-numbered
                // grids (Manhour tabs) get Int columns. This matches the Double and Int32 month
                // columns that the pivot methods create for those tables.
                rfColumn.FieldType = FieldType.Double;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                // ColumnID, HeaderText and DataField all carry the same yyyyMM key, so the column
                // binds directly to the pivot-table column of that name.
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid1.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                // Int here because Grid2 shows the TaskPlan values, which procManHours stores in
                // Int32 columns.
                rfColumn.FieldType = FieldType.Int;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid2.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                // Double because Grid3 shows FTE values, which procManHours stores in Double
                // columns when called with "FTE".
                rfColumn.FieldType = FieldType.Double;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid3.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Int;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid4.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Double;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid5.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Int;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid6.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Double;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid7.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Int;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid8.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Double;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid9.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Int;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid10.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Double;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid11.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Int;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid12.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Double;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid13.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Int;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid14.Columns.Add(rfColumn);

                rfColumn = new RenderField();
                rfColumn.Width = Unit.Pixel(90);
                rfColumn.HeaderText = datatime.ToString("yyyyMM");
                rfColumn.FieldType = FieldType.Double;
                rfColumn.ColumnID = datatime.ToString("yyyyMM");
                rfColumn.DataField = datatime.ToString("yyyyMM");
                //添加列对象到Grid对象的Columns集合中
                this.Grid15.Columns.Add(rfColumn);

                //时间下增加一个月
                datatime = datatime.AddMonths(1);
            }
        }

        //当活跃表单索引发生变化时触发该事件
        protected void TabStrip1_TabIndexChanged(object sender, EventArgs e)
        {
            //通过TabStrip中的ID及对活动选项的索引来得到当前点击的按钮，从而将数据绑定到相应的Grid
            if (this.TabStrip1.ActiveTabIndex == 0)
            {
                // ActiveTabIndex 0 to 14 maps in order onto Grid1 to Grid15, and any other index
                // binds nothing. Only the grid of the tab just opened is reloaded.
                BindGrid1();
            }
            else if (this.TabStrip1.ActiveTabIndex == 1)
            {
                // Odd indexes load Manhour tables and even indexes from 2 on load FTE tables, in
                // pairs per department: 1-2 CTE/A, 3-4 CTE/C, 5-6 CTE/D, 7-8 CTE/M, 9-10 CTE/P,
                // 11-12 CTE/Q, 13-14 CTE/S.
                BindGrid2();
            }
            else if (this.TabStrip1.ActiveTabIndex == 2)
            {
                BindGrid3();
            }
            else if (this.TabStrip1.ActiveTabIndex == 3)
            {
                BindGrid4();
            }
            else if (this.TabStrip1.ActiveTabIndex == 4)
            {
                BindGrid5();
            }
            else if (this.TabStrip1.ActiveTabIndex == 5)
            {
                BindGrid6();
            }
            else if (this.TabStrip1.ActiveTabIndex == 6)
            {
                BindGrid7();
            }
            else if (this.TabStrip1.ActiveTabIndex == 7)
            {
                BindGrid8();
            }
            else if (this.TabStrip1.ActiveTabIndex == 8)
            {
                BindGrid9();
            }
            else if (this.TabStrip1.ActiveTabIndex == 9)
            {
                BindGrid10();
            }
            else if (this.TabStrip1.ActiveTabIndex == 10)
            {
                BindGrid11();
            }
            else if (this.TabStrip1.ActiveTabIndex == 11)
            {
                BindGrid12();
            }
            else if (this.TabStrip1.ActiveTabIndex == 12)
            {
                BindGrid13();
            }
            else if (this.TabStrip1.ActiveTabIndex == 13)
            {
                BindGrid14();
            }
            else if (this.TabStrip1.ActiveTabIndex == 14)
            {
                BindGrid15();
            }
        }

        /// <summary>
        /// Uses the same tab-to-grid mapping as TabStrip1_TabIndexChanged, so a search reloads the
        /// data of the visible tab. No filter value is read here.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            //通过TabStrip中的ID及对活动选项的索引来得到当前点击的按钮，从而将数据绑定到相应的Grid
            if (this.TabStrip1.ActiveTabIndex == 0)
            {
                // Grid1 goes through the same procOverAll path as on first load.
                BindGrid1();
            }
            else if (this.TabStrip1.ActiveTabIndex == 1)
            {
                BindGrid2();
            }
            else if (this.TabStrip1.ActiveTabIndex == 2)
            {
                BindGrid3();
            }
            else if (this.TabStrip1.ActiveTabIndex == 3)
            {
                BindGrid4();
            }
            else if (this.TabStrip1.ActiveTabIndex == 4)
            {
                BindGrid5();
            }
            else if (this.TabStrip1.ActiveTabIndex == 5)
            {
                BindGrid6();
            }
            else if (this.TabStrip1.ActiveTabIndex == 6)
            {
                BindGrid7();
            }
            else if (this.TabStrip1.ActiveTabIndex == 7)
            {
                BindGrid8();
            }
            else if (this.TabStrip1.ActiveTabIndex == 8)
            {
                BindGrid9();
            }
            else if (this.TabStrip1.ActiveTabIndex == 9)
            {
                BindGrid10();
            }
            else if (this.TabStrip1.ActiveTabIndex == 10)
            {
                BindGrid11();
            }
            else if (this.TabStrip1.ActiveTabIndex == 11)
            {
                BindGrid12();
            }
            else if (this.TabStrip1.ActiveTabIndex == 12)
            {
                BindGrid13();
            }
            else if (this.TabStrip1.ActiveTabIndex == 13)
            {
                BindGrid14();
            }
            else if (this.TabStrip1.ActiveTabIndex == 14)
            {
                BindGrid15();
            }
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid1()
        {
            // The overall procedure takes no parameters, but an empty array is still passed to
            // RunProcedure.
            SqlParameter[] parameterArray = new SqlParameter[] { };


            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            DataTable dataTable = null;
            // "tt" is the table name handed to RunProcedure, and only the first table of the
            // returned DataSet is read.
            dataTable = SQLHelper.RunProcedure("Proc_FTE_CTEOverallFTE",parameterArray, "tt").Tables[0];

            //数据处理
            dataTable = this.procOverAll(dataTable);

            //进行Grid的属性设置
            if (dataTable != null)
            {
                // The grid is rebound on every call, so a result with zero or one row is shown as
                // it is.
                Grid1.DataSource = dataTable;
                // Grid1 is bound with the whole table, without RecordCount or GetPagedDataTable,
                // so every department row reaches the grid at once.
                Grid1.DataBind();
            };
        }

        //排序字段的时候进行触发
        protected void Grid1_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // The new sort direction and field are stored on the grid first. The data is then
            // fetched and pivoted again from the database.
            this.Grid1.SortDirection = e.SortDirection;
            this.Grid1.SortField = e.SortField;
            this.BindGrid1();
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid1_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // PageIndex is set before reloading, so each page change runs the stored procedure
            // again.
            this.Grid1.PageIndex = e.NewPageIndex;
            this.BindGrid1();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid2()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/A") };

            // Proc_FTE_Manhour with departName CTE/A. The same procedure also fills Grid4, 6, 8,
            // 10, 12 and 14, each with a different department name.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_Manhour",parameterArray, "tt");
            // "TaskPlan" selects the source column read from each result row and makes the month
            // columns Int32.
            DataTable dataTable = procManHours(dataset.Tables[0], "TaskPlan");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                // RecordCount is the full pivoted row count and is set before paging, so the pager
                // counts pages over all users while only one page of rows is bound.
                Grid2.RecordCount = dataTable.Rows.Count;
                // GetPagedDataTable receives the grid whose PageIndex the page-change handler has
                // just set, and returns the rows for that page.
                DataTable table = GetPagedDataTable(Grid2, dataTable);
                Grid2.DataSource = table;
                Grid2.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid2_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            // A page change re-runs the procedure, re-pivots the whole table, then pages it again.
            this.Grid2.PageIndex = e.NewPageIndex;
            this.BindGrid2();
        }


        //排序字段的时候进行触发
        protected void Grid2_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            // Sort settings are stored on the grid before BindGrid2 rebuilds and pages the table.
            this.Grid2.SortDirection = e.SortDirection;
            this.Grid2.SortField = e.SortField;
            this.BindGrid2();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid3()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/A") };

            // Proc_FTE_FTE with departName CTE/A. The FTE procedure fills every odd-numbered grid
            // from Grid3 on.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_FTE",parameterArray, "tt");
            // "FTE" reads the FTE column of each result row into Double month columns.
            DataTable dataTable = procManHours(dataset.Tables[0], "FTE");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                // Paging works as in BindGrid2: total count first, then one page of rows.
                Grid3.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid3, dataTable);
                Grid3.DataSource = table;
                Grid3.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid3_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid3.PageIndex = e.NewPageIndex;
            this.BindGrid3();
        }


        //排序字段的时候进行触发
        protected void Grid3_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid3.SortDirection = e.SortDirection;
            this.Grid3.SortField = e.SortField;
            this.BindGrid3();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid4()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/C") };

            // Manhour data for CTE/C, shown on tab index 3.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_Manhour", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "TaskPlan");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid4.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid4, dataTable);
                Grid4.DataSource = table;
                Grid4.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid4_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid4.PageIndex = e.NewPageIndex;
            this.BindGrid4();
        }


        //排序字段的时候进行触发
        protected void Grid4_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid4.SortDirection = e.SortDirection;
            this.Grid4.SortField = e.SortField;
            this.BindGrid4();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid5()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/C") };

            // FTE data for CTE/C, shown on tab index 4.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_FTE", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "FTE");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid5.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid5, dataTable);
                Grid5.DataSource = table;
                Grid5.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid5_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid5.PageIndex = e.NewPageIndex;
            this.BindGrid5();
        }


        //排序字段的时候进行触发
        protected void Grid5_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid5.SortDirection = e.SortDirection;
            this.Grid5.SortField = e.SortField;
            this.BindGrid5();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid6()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/D") };

            // Manhour data for CTE/D, shown on tab index 5.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_Manhour", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "TaskPlan");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid6.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid6, dataTable);
                Grid6.DataSource = table;
                Grid6.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid6_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid6.PageIndex = e.NewPageIndex;
            this.BindGrid6();
        }


        //排序字段的时候进行触发
        protected void Grid6_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid6.SortDirection = e.SortDirection;
            this.Grid6.SortField = e.SortField;
            this.BindGrid6();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid7()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/D") };

            // FTE data for CTE/D, shown on tab index 6.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_FTE", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "FTE");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid7.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid7, dataTable);
                Grid7.DataSource = table;
                Grid7.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid7_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid7.PageIndex = e.NewPageIndex;
            this.BindGrid7();
        }


        //排序字段的时候进行触发
        protected void Grid7_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid7.SortDirection = e.SortDirection;
            this.Grid7.SortField = e.SortField;
            this.BindGrid7();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid8()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/M") };

            // Manhour data for CTE/M, shown on tab index 7.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_Manhour", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "TaskPlan");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid8.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid8, dataTable);
                Grid8.DataSource = table;
                Grid8.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid8_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid8.PageIndex = e.NewPageIndex;
            this.BindGrid8();
        }


        //排序字段的时候进行触发
        protected void Grid8_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid8.SortDirection = e.SortDirection;
            this.Grid8.SortField = e.SortField;
            this.BindGrid8();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid9()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/M") };

            // FTE data for CTE/M, shown on tab index 8.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_FTE", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "FTE");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid9.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid9, dataTable);
                Grid9.DataSource = table;
                Grid9.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid9_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid9.PageIndex = e.NewPageIndex;
            this.BindGrid9();
        }


        //排序字段的时候进行触发
        protected void Grid9_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid9.SortDirection = e.SortDirection;
            this.Grid9.SortField = e.SortField;
            this.BindGrid9();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid10()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/P") };

            // Manhour data for CTE/P, shown on tab index 9.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_Manhour", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "TaskPlan");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid10.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid10, dataTable);
                Grid10.DataSource = table;
                Grid10.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid10_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid10.PageIndex = e.NewPageIndex;
            this.BindGrid10();
        }


        //排序字段的时候进行触发
        protected void Grid10_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid10.SortDirection = e.SortDirection;
            this.Grid10.SortField = e.SortField;
            this.BindGrid10();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid11()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/P") };

            // FTE data for CTE/P, shown on tab index 10.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_FTE", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "FTE");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid11.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid11, dataTable);
                Grid11.DataSource = table;
                Grid11.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid11_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid11.PageIndex = e.NewPageIndex;
            this.BindGrid11();
        }


        //排序字段的时候进行触发
        protected void Grid11_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid11.SortDirection = e.SortDirection;
            this.Grid11.SortField = e.SortField;
            this.BindGrid11();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid12()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/Q") };

            // Manhour data for CTE/Q, shown on tab index 11.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_Manhour", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "TaskPlan");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid12.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid12, dataTable);
                Grid12.DataSource = table;
                Grid12.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid12_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid12.PageIndex = e.NewPageIndex;
            this.BindGrid12();
        }


        //排序字段的时候进行触发
        protected void Grid12_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid12.SortDirection = e.SortDirection;
            this.Grid12.SortField = e.SortField;
            this.BindGrid12();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid13()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/Q") };

            // FTE data for CTE/Q, shown on tab index 12.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_FTE", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "FTE");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid13.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid13, dataTable);
                Grid13.DataSource = table;
                Grid13.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid13_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid13.PageIndex = e.NewPageIndex;
            this.BindGrid13();
        }


        //排序字段的时候进行触发
        protected void Grid13_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid13.SortDirection = e.SortDirection;
            this.Grid13.SortField = e.SortField;
            this.BindGrid13();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid14()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/S") };

            // Manhour data for CTE/S, shown on tab index 13.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_Manhour", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "TaskPlan");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid14.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid14, dataTable);
                Grid14.DataSource = table;
                Grid14.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid14_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid14.PageIndex = e.NewPageIndex;
            this.BindGrid14();
        }


        //排序字段的时候进行触发
        protected void Grid14_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid14.SortDirection = e.SortDirection;
            this.Grid14.SortField = e.SortField;
            this.BindGrid14();
        }

        //将Grid的DataTable中进行数据赋值并转化为Grid对象进行显示
        private void BindGrid15()
        {
            //从数据库中使用存储过程进行查询并得到结果，这里返回的是DataSet
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", "CTE/S") };

            // FTE data for CTE/S, shown on tab index 14, the last tab.
            DataSet dataset = SQLHelper.RunProcedure("Proc_FTE_FTE", parameterArray, "tt");
            DataTable dataTable = procManHours(dataset.Tables[0], "FTE");

            //进行Grid的属性设置
            if (dataTable != null)
            {
                Grid15.RecordCount = dataTable.Rows.Count;
                DataTable table = GetPagedDataTable(Grid15, dataTable);
                Grid15.DataSource = table;
                Grid15.DataBind();
            };
        }

        //页码发生变化的时候进行索引的重绑定
        protected void Grid15_PageIndexChange(object sender, FineUIPro.GridPageEventArgs e)
        {
            this.Grid15.PageIndex = e.NewPageIndex;
            this.BindGrid15();
        }


        //排序字段的时候进行触发
        protected void Grid15_Sort(object sender, FineUIPro.GridSortEventArgs e)
        {
            this.Grid15.SortDirection = e.SortDirection;
            this.Grid15.SortField = e.SortField;
            this.BindGrid15();
        }


        #endregion
        #region 导出

        //将控件的DataGrid的数据导出在Excel中
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Server.MapPath("~/") gives the application root on disk. The template and every
            // export folder live under File\Excel inside it.
            string rootPath = Server.MapPath("~/");
            //模板文件存放路径
            string templateFilePath = rootPath + @"File\Excel\";
            //实际项目路径
            string realProjectPath = templateFilePath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N") + @"\";
            // Each export writes into its own folder named after the current time and a unique
            // suffix. The folder and its out.xlsx remain on disk after the download.
            if (!Directory.Exists(realProjectPath))
            {
                Directory.CreateDirectory(realProjectPath);
            }
            // Because the folder name carries a new GUID, concurrent exports write to different
            // out.xlsx files and do not overwrite each other.
            string fileName = realProjectPath + "out.xlsx";
            // The template workbook must exist and must contain every sheet name used below. All
            // data is written into this in-memory copy, and the template file itself is only read.
            XSSFWorkbook hssfworkbook = new XSSFWorkbook((new FileStream(templateFilePath + "FTE_Report_April.xlsx", FileMode.Open, FileAccess.Read)));

            //获取sheet
            XSSFSheet sheet = (XSSFSheet)hssfworkbook.GetSheet("CTE_Overall_FTE");


            // newlyCreateFont
            IFont newLycreatedBlackFont = sheet.Workbook.CreateFont();
            // Two fonts and two cell styles are added to the workbook for the overall sheet. Every
            // cell written below gets one of the two styles.
            newLycreatedBlackFont.FontName = "sans-serif";
            newLycreatedBlackFont.FontHeightInPoints = 10;

            IFont newLycreatedRedFont = sheet.Workbook.CreateFont();
            newLycreatedRedFont.FontName = "sans-serif";
            newLycreatedRedFont.FontHeightInPoints = 10;
            // The font with Color 10 goes into the style given to overall values above the
            // threshold.
            newLycreatedRedFont.Color = 10;

            // newlyCreateCellStyle
            ICellStyle newLycreatedRedCellStyle = hssfworkbook.CreateCellStyle();
            newLycreatedRedCellStyle.SetFont(newLycreatedRedFont);

            ICellStyle newLycreatedBlackCellStyle = hssfworkbook.CreateCellStyle();
            newLycreatedBlackCellStyle.SetFont(newLycreatedBlackFont);


            //设置时间栏位
            DateTime datatime = DateTime.Now;//获取现在的时间
            //生成所需要的13列
            for (int i = 0; i <= 12; i++)
            {
                // Writes the 13 month keys into row 0, columns 2 to 14, of the overall sheet.
                // These header cells must already exist in the template, because GetRow and
                // GetCell are called here without creating anything.
                sheet.GetRow(0).GetCell(i + 2).SetCellValue(datatime.ToString("yyyyMM"));

                //时间下增加一个月
                datatime = datatime.AddMonths(1);
            }

            //数据准备
            SqlParameter[] parameterArray = new SqlParameter[] { };
            DataTable dataTable = null;
            // Runs the same query and pivot as BindGrid1, so the sheet matches tab 0.
            dataTable = SQLHelper.RunProcedure("Proc_FTE_CTEOverallFTE", parameterArray, "tt").Tables[0];

            //处理数据
            dataTable = this.procOverAll(dataTable);

            //填充数据
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // j covers all columns except the last and reads column j+1, so pivot column 0
                // (DepartId) is never written and the data moves one column to the left. With 16
                // pivot columns, sheet column 0 gets StaffNum, column 1 gets DepartName, and
                // columns 2 to 14 get the 13 months under the headers written above.
                for (int j = 0; j < dataTable.Columns.Count - 1; j++)
                {
                    // A missing row or cell is created before it is written, counting from row 1.
                    if (sheet.GetRow(i + 1) == null)
                    {
                        sheet.CreateRow(i + 1);
                    }
                    if (sheet.GetRow(i + 1).GetCell(j) == null)
                    {
                        sheet.GetRow(i + 1).CreateCell(j);
                    }
                    // Values are written as text through ToString, not as numbers, so the cells
                    // hold strings such as "0.5".
                    if (dataTable.Rows[i][j + 1] != DBNull.Value)
                    {
                        sheet.GetRow(i + 1).GetCell(j).SetCellValue(dataTable.Rows[i][j + 1].ToString());
                    }
                    else
                    {
                        // Only month cells (j of 2 or more) get "0" for DBNull. A null StaffNum,
                        // which procOverAll leaves for department names containing "_", leaves the
                        // template cell as it was.
                        if (j >= 2)
                        {
                            sheet.GetRow(i + 1).GetCell(j).SetCellValue("0");
                        }
                    }

                    // If a cell's text does not parse as a double, the exception is swallowed and
                    // the cell keeps its template style.
                    try
                    {
                        // The text just written is parsed back to a double. Month values strictly
                        // above 0.85 get the red style and all others the black one. For j below 2
                        // the condition stops before parsing, so both name columns get the black
                        // style.
                        if (j >= 2 && double.Parse(sheet.GetRow(i + 1).GetCell(j).StringCellValue) > 0.85)
                        {
                            sheet.GetRow(i + 1).GetCell(j).CellStyle = newLycreatedRedCellStyle;
                        }
                        else
                        {
                            sheet.GetRow(i + 1).GetCell(j).CellStyle = newLycreatedBlackCellStyle;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            //填充数据
            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-A_Manhour"), "CTE/A", "Proc_FTE_Manhour");
            // Each fillSheetData call fills one named sheet with one department and one procedure.
            // The seven departments each get a Manhour sheet and an FTE sheet, 14 sheets in all,
            // mirroring Grid2 to Grid15.
            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-A_FTE"), "CTE/A", "Proc_FTE_FTE");

            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-C_Manhour"), "CTE/C", "Proc_FTE_Manhour");
            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-C_FTE"), "CTE/C", "Proc_FTE_FTE");

            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-D_Manhour"), "CTE/D", "Proc_FTE_Manhour");
            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-D_FTE"), "CTE/D", "Proc_FTE_FTE");

            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-M_Manhour"), "CTE/M", "Proc_FTE_Manhour");
            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-M_FTE"), "CTE/M", "Proc_FTE_FTE");

            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-P_Manhour"), "CTE/P", "Proc_FTE_Manhour");
            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-P_FTE"), "CTE/P", "Proc_FTE_FTE");

            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-Q_Manhour"), "CTE/Q", "Proc_FTE_Manhour");
            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-Q_FTE"), "CTE/Q", "Proc_FTE_FTE");

            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-S_Manhour"), "CTE/S", "Proc_FTE_Manhour");
            this.fillSheetData((XSSFSheet)hssfworkbook.GetSheet("CTE-S_FTE"), "CTE/S", "Proc_FTE_FTE");

            //将填充后的表格写入输出文件
            using (FileStream fileStream = File.OpenWrite(fileName))
            {
                // The filled workbook is saved to out.xlsx before it is streamed, and the using
                // block closes the file so it can be read back.
                hssfworkbook.Write(fileStream);
            }

            // FileInfo is taken after the write, so Content-Length matches the saved file's size.
            FileInfo fileInfo = new FileInfo(fileName);
            Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = Encoding.UTF8;
            // The download name is built from the current time with the 12-hour "hh" pattern,
            // separate from the folder name. Only the timestamp and extension are URL-encoded.
            Response.AddHeader("Content-Disposition", "attachment; filename=P14_FTE_Report_" + Server.UrlEncode(System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".xlsx"));
            // 添加头信息，为"文件下载/另存为"对话框指定默认文件名
            Response.AddHeader("Content-Length", fileInfo.Length.ToString());
            // 添加头信息，指定文件大小，让浏览器能够显示下载进度
            Response.ContentType = "application/ms-excel";
            // 指定返回的是一个不能被客户端读取的流，必须被下载
            Response.WriteFile(fileInfo.FullName);
            // Response.End stops the request here, so no page markup follows the file bytes.
            Response.End();
        }

        #endregion
        #region 获取表数据

        //得到表格属性（表格的二维结构）
        public static DataTable GetDataTableNameRunText(string strSql, string tableName="", params SqlParameter[] parameters)
        {
            //初始化DataTable
            DataTable dt = string.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
            //创建一个SQLConnection类
            using (SqlConnection conn = new SqlConnection(BLL.Funs.ConnString))
            {
                // The finally block closes the connection even when Open, parameter setup or Fill
                // throws, and the exception still reaches the caller. An empty tableName gives an
                // unnamed DataTable.
                try
                {
                    conn.Open();
                    //根据SQL语句进行查询
                    SqlCommand sqlcmd = new SqlCommand(strSql, conn);
                    //说明SQL语句分类
                    sqlcmd.CommandType = CommandType.Text;
                    //对已经建立的sql语句进行填充（包括所有相关参数）
                    if (parameters != null)
                    {
                        // parameters is null only when a caller passes null explicitly. An empty
                        // params array adds nothing.
                        sqlcmd.Parameters.AddRange(parameters);
                    }
                    //根据已有的数据命令来创建一个SqlDataAdapter类
                    SqlDataAdapter sqlAdaper = new SqlDataAdapter(sqlcmd);
                    //数据适配器来进行DataTableReader
                    sqlAdaper.Fill(dt);
                }
                finally
                {
                    conn.Close();
                }
            }

            //返回二维表
            return dt;
        }

        //权限按钮方法
        private void GetButtonPower()
        {
            // Gets the names of the buttons the current user may use for the menu entry with this
            // fixed ID. Only "Export" is checked.
            List<string> buttonList = CommonService.GetAllButtonList(this.CurrUser.UserId, "CEE8F836-F79E-42FA-9CB0-9640569492D7");
            if (buttonList.Count() > 0)
            {
                //导出
                if (buttonList.Contains("Export"))
                {
                    // The export button is only ever made visible here. When the list lacks
                    // "Export", its Hidden value stays as it was.
                    this.btnExport.Hidden = false;
                }
            }
        }

        #endregion
        #region 数据表处理

        //因为该实习生的CTE-FTE表格设计相当粗糙，因此需要对数据进行一定处理
        protected DataTable procManHours(DataTable dt,string dataColumnsName = "TaskPlan") 
        {
            // Pivots source rows carrying UserId, UserCode, UserName, Years, Months and a value
            // column into one row per user: three string columns, then 13 yyyyMM month columns in
            // positions 3 to 15. Source rows for a user must be consecutive, because a new output
            // row starts whenever UserId changes.
            DataTable rtn = new DataTable();

            rtn.Columns.Add("UserId", System.Type.GetType("System.String"));
            rtn.Columns.Add("UserCode", System.Type.GetType("System.String"));
            rtn.Columns.Add("UserName", System.Type.GetType("System.String"));

            DateTime datatime = DateTime.Now;//获取现在的时间
            DataRow newRow;

            //生成所需要的13列
            for (int i = 0; i <= 12; i++)
            {
                // "TaskPlan" produces Int32 month columns, and any other name produces Double. The
                // same name also selects which source column is read.
                if (dataColumnsName == "TaskPlan")
                {
                    rtn.Columns.Add(datatime.ToString("yyyyMM"), System.Type.GetType("System.Int32"));
                }
                else 
                {
                    rtn.Columns.Add(datatime.ToString("yyyyMM"), System.Type.GetType("System.Double"));
                }

                //时间下增加一个月
                datatime = datatime.AddMonths(1);
            }
            // newRow starts as null to mark that no output row has been created yet.
            newRow = null;

            //循环遍历表格数据
            for (int i = 0; i < dt.Rows.Count;)
            {
                DataRow dr = dt.Rows[i];
                if (newRow == null)
                {
                    //创建新行
                    newRow = rtn.NewRow();
                    // Month cells start at 0, so months for which the procedure returned nothing
                    // show 0 instead of being empty.
                    for (int j = 3; j < rtn.Columns.Count; j++)
                    {
                        newRow[j] = 0;
                    }
                    newRow["UserId"] = dr["UserId"];
                    newRow["UserCode"] = dr["UserCode"];
                    newRow["UserName"] = dr["UserName"];
                    rtn.Rows.Add(newRow);
                }


                // A change of UserId opens a new output row. A user who reappears after another
                // user gets a second row: source order u1, u2, u1 yields three rows.
                if (newRow["UserId"].ToString() != dr["UserId"].ToString())
                {
                    // Any exception while building the new row is caught and only its message is
                    // kept in a local.
                    try
                    {
                        //创建新行
                        newRow = rtn.NewRow();
                        for (int j = 3; j < rtn.Columns.Count; j++)
                        {
                            newRow[j] = 0;
                        }
                        newRow["UserId"] = dr["UserId"];
                        newRow["UserCode"] = dr["UserCode"];
                        newRow["UserName"] = dr["UserName"];
                        rtn.Rows.Add(newRow);
                    }
                    catch (Exception ex)
                    {
                        var tempStr = ex.Message;
                    }
                }

                //判断合法性
                if (dr["Years"] != DBNull.Value)
                {
                    // Years and Months are unboxed with (int), so they must be stored as 32-bit
                    // integers. Any other type throws, and the catch skips this row's value.
                    try
                    {
                        //使用dr的时间年份
                        int year = (int)dr["Years"];
                        int month = (int)dr["Months"];

                        // A month below 10 gets a leading zero, so month 7 becomes the year digits
                        // followed by "07", matching the yyyyMM column keys.
                        if (month < 10)
                        {
                            // Only months inside the 13-column window with a non-null value are
                            // written. Rows for earlier or later months are dropped, leaving 0. A
                            // later row for the same user and month overwrites the earlier value
                            // instead of adding to it.
                            if (rtn.Columns.Contains(year.ToString() + "0" + month.ToString()) && dr[dataColumnsName] != DBNull.Value)
                            {
                                newRow[year.ToString() + "0" + month.ToString()] = dr[dataColumnsName];
                            }
                        }
                        else
                        {
                            if (rtn.Columns.Contains(year.ToString() + month.ToString()) && dr[dataColumnsName] != DBNull.Value)
                            {
                                newRow[year.ToString() + month.ToString()] = dr[dataColumnsName];
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        var temStr = ex.Message;
                    }
                }
                // The index advances at the end of the body, since the for header has no
                // increment.
                i = i + 1;
            }
            // Rows come out in the order users first appear in the source.
            return rtn;
        }

        //处理Proc_FTE_CTEOverallFTE结果
        protected DataTable procOverAll(DataTable dt)
        {
            // Pivots the overall procedure's rows by DepartName into DepartId, StaffNum and
            // DepartName, followed by 13 Double month columns filled from the FTE column. Rows for
            // one department must be consecutive.
            DataTable rtn = new DataTable();

            rtn.Columns.Add("DepartId", System.Type.GetType("System.String"));
            rtn.Columns.Add("StaffNum", System.Type.GetType("System.String"));
            rtn.Columns.Add("DepartName", System.Type.GetType("System.String"));

            DateTime datatime = DateTime.Now;//获取现在的时间
            DataRow newRow;

            //生成所需要的13列
            for (int i = 0; i <= 12; i++)
            {
                rtn.Columns.Add(datatime.ToString("yyyyMM"), System.Type.GetType("System.Double"));
                //时间下增加一个月
                datatime = datatime.AddMonths(1);
            }
            newRow = null;

            //循环遍历表格数据
            for (int i = 0; i < dt.Rows.Count;)
            {
                DataRow dr = dt.Rows[i];
                if (newRow == null)
                {
                    //创建新行
                    newRow = rtn.NewRow();
                    // Month cells start at 0, so missing months show 0 in Grid1 and in the overall
                    // sheet.
                    for (int j = 3; j < rtn.Columns.Count; j++)
                    {
                        newRow[j] = 0;
                    }
                    newRow["DepartId"] = dr["DepartId"];
                    newRow["DepartName"] = dr["DepartName"];
                    // StaffNum is copied only when DepartName has no underscore. Otherwise it
                    // stays null, which the export leaves blank.
                    if (!dr["DepartName"].ToString().Contains("_"))
                    {
                        newRow["StaffNum"] = dr["StaffNum"];
                    }
                    rtn.Rows.Add(newRow);
                }


                // Grouping is by DepartName, not DepartId, so two rows with the same name but
                // different IDs fall into one output row when adjacent.
                if (newRow["DepartName"].ToString() != dr["DepartName"].ToString())
                {
                    try
                    {
                        //创建新行
                        newRow = rtn.NewRow();
                        for (int j = 3; j < rtn.Columns.Count; j++)
                        {
                            newRow[j] = 0;
                        }
                        newRow["DepartId"] = dr["DepartId"];
                        newRow["DepartName"] = dr["DepartName"];
                        if (!dr["DepartName"].ToString().Contains("_"))
                        {
                            newRow["StaffNum"] = dr["StaffNum"];
                        }
                        rtn.Rows.Add(newRow);
                    }
                    catch (Exception ex)
                    {
                        var tempStr = ex.Message;
                    }
                }

                //判断合法性
                if (dr["Years"] != DBNull.Value)
                {
                    try
                    {
                        //使用dr的时间年份
                        int year = (int)dr["Years"];
                        // As in procManHours, a Years or Months value that is not an int throws
                        // here, and that row's FTE value is skipped.
                        int month = (int)dr["Months"];

                        if (month < 10)
                        {
                            // Same window and zero-padding rule as procManHours, but always
                            // reading the FTE column. A later row for the same month overwrites an
                            // earlier one.
                            if (rtn.Columns.Contains(year.ToString() + "0" + month.ToString()) && dr["FTE"] != DBNull.Value)
                            {
                                newRow[year.ToString() + "0" + month.ToString()] = dr["FTE"];
                            }
                        }
                        else
                        {
                            if (rtn.Columns.Contains(year.ToString() + month.ToString()) && dr["FTE"] != DBNull.Value)
                            {
                                newRow[year.ToString() + month.ToString()] = dr["FTE"];
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        var temStr = ex.Message;
                    }
                }
                i = i + 1;
            }
            // The shape returned here is what the export's column shift expects: DepartId first,
            // then StaffNum and DepartName, then the months.
            return rtn;
        }

        //求出来两个表格之间的比值
        protected DataTable divForDataTable(DataTable dt1, DataTable dt2)
        {
            // Builds, per UserId of dt1, the ratio of each dt1 month value to the matching dt2
            // month value. Both inputs need the UserId column and yyyyMM month columns holding
            // ints, named as the columns created here.
            DataTable rtn = new DataTable();

            rtn.Columns.Add("UserId", System.Type.GetType("System.String"));
            rtn.Columns.Add("UserCode", System.Type.GetType("System.String"));
            rtn.Columns.Add("UserName", System.Type.GetType("System.String"));

            DateTime datatime = DateTime.Now;//获取现在的时间
            DataRow newRow;

            //生成所需要的13列
            for (int i = 0; i <= 12; i++)
            {
                rtn.Columns.Add(datatime.ToString("yyyyMM"), System.Type.GetType("System.Int32"));
                //时间下增加一个月
                datatime = datatime.AddMonths(1);
            }
            newRow = null;

            //循环遍历表格数据
            for (int i = 0; i < dt1.Rows.Count;)
            {
                DataRow dr = dt1.Rows[i];
                // Unlike the pivot methods, month cells are not preset, so a month stays DBNull
                // when no ratio can be computed.
                if (newRow == null)
                {
                    //创建新行
                    newRow = rtn.NewRow();
                    newRow["UserId"] = dr["UserId"];
                    newRow["UserCode"] = dr["UserCode"];
                    newRow["UserName"] = dr["UserName"];
                    rtn.Rows.Add(newRow);
                }

                // As in procManHours, dt1 rows of one user must be consecutive to end up in one
                // output row.
                if (newRow["UserId"].ToString() != dr["UserId"].ToString())
                {
                    try
                    {
                        //创建新行
                        newRow = rtn.NewRow();
                        newRow["UserId"] = dr["UserId"];
                        newRow["UserCode"] = dr["UserCode"];
                        newRow["UserName"] = dr["UserName"];
                        rtn.Rows.Add(newRow);
                    }
                    catch (Exception ex)
                    {
                        var tempStr = ex.Message;
                    }
                }

                if (dr["UserId"] != DBNull.Value)
                {
                    // Single quotes in the UserId are doubled so the Select filter expression
                    // stays valid. Only the first matching dt2 row is used.
                    DataRow[] dataRow = dt2.Select("UserId = '" + dr["UserId"].ToString().Replace("'", "''") + "'");
                    if (dataRow != null && dataRow.Length != 0)
                    {
                        var tempRow = dataRow[0];
                        //判断每列是否合法
                        for (int j = 3; j < rtn.Columns.Count; j++)
                        {
                            try
                            {
                                if (dr[rtn.Columns[j].ColumnName] != DBNull.Value && tempRow[rtn.Columns[j].ColumnName] != DBNull.Value)
                                {
                                    // Multiplying by 1.0 makes this a double division: 3 over 4
                                    // gives 0.75 instead of integer 0. A zero divisor therefore
                                    // yields infinity, not a DivideByZeroException. Any failure in
                                    // the cast or the assignment is caught, and that month is
                                    // skipped.
                                    newRow[rtn.Columns[j].ColumnName] = 1.0 * (int)dr[rtn.Columns[j].ColumnName] / (int)tempRow[rtn.Columns[j].ColumnName];
                                }
                            }
                            catch (Exception ex)
                            {
                                var tempStr = ex.Message;
                            }
                        }
                    }
                }

                i = i + 1;
            }
            // The result has one row per user group of dt1, whether or not dt2 held a match for
            // it.
            return rtn;
        }

        #endregion

        #region Grid渲染

        //数值大于等于0.85的时候变红
        protected void Grid_RowDataBound(object sender, FineUIPro.GridRowEventArgs e)
        {
            // Checking starts at index 2 and runs over every remaining value in the row.
            for (int i = 2; i < ((object[])e.Values).Length; i++)
            {
                // Checking starts at the third value. A null or non-numeric value is skipped, and
                // a value of 0.85 or more gets the "totalRed" CSS class on that cell.
                double value;
                if (((object[])e.Values)[i] != null && double.TryParse(((object[])e.Values)[i].ToString(), out value) && value >= 0.85)
                {
                    e.CellCssClasses[i] = "totalRed";
                }
            }
        }

        //Excel渲染
        protected void fillSheetData(XSSFSheet sheet, string departMent, string pro)
        {
            // newlyCreateFont
            XSSFFont newLycreatedBlackFont = (XSSFFont)sheet.Workbook.CreateFont();
            // Fills one sheet: writes the month headers, runs pro for departMent, pivots with
            // procManHours, and writes every cell shifted one column left, as in the overall
            // export. Each call adds two more fonts and two more cell styles to the shared
            // workbook.
            newLycreatedBlackFont.FontName = "Arial";
            newLycreatedBlackFont.FontHeightInPoints = 10;

            XSSFFont newLycreatedRedFont = (XSSFFont)sheet.Workbook.CreateFont();
            newLycreatedRedFont.FontName = "Arial";
            newLycreatedRedFont.FontHeightInPoints = 10;
            // The font with Color 10 goes into the style given to FTE values at or above 0.85.
            newLycreatedRedFont.Color = 10;

            // newlyCreateCellStyle
            ICellStyle newLycreatedRedCellStyle = sheet.Workbook.CreateCellStyle();
            newLycreatedRedCellStyle.SetFont(newLycreatedRedFont);

            ICellStyle newLycreatedBlackCellStyle = sheet.Workbook.CreateCellStyle();
            newLycreatedBlackCellStyle.SetFont(newLycreatedBlackFont);


            //设置时间栏位
            DateTime datatime = DateTime.Now;//获取现在的时间
            //生成所需要的13列
            for (int i = 0; i <= 12; i++)
            {
                // The header cells in row 0, columns 2 to 14, must already exist in each target
                // sheet, because they are fetched without being created.
                sheet.GetRow(0).GetCell(i + 2).SetCellValue(datatime.ToString("yyyyMM"));

                //时间下增加一个月
                datatime = datatime.AddMonths(1);
            }

            //数据准备
            SqlParameter[] parameterArray = new SqlParameter[] { new SqlParameter("departName", departMent) };
            // pro must name a procedure that accepts a departName parameter.
            DataSet dataset = SQLHelper.RunProcedure(pro, parameterArray, "tt");
            DataTable dataTable = null;

            // Only "Proc_FTE_FTE" reads the FTE column into Double months. Any other procedure
            // name is treated as a Manhour one and reads TaskPlan.
            if (pro == "Proc_FTE_FTE")
            {
                dataTable = procManHours(dataset.Tables[0], "FTE");
            }
            else
            {
                dataTable = procManHours(dataset.Tables[0], "TaskPlan");
            }

            //填充数据
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Pivot column 0 (UserId) is never written: sheet column 0 gets UserCode, column 1
                // gets UserName, and columns 2 to 14 get the 13 months.
                for (int j = 0; j < dataTable.Columns.Count - 1; j++)
                {
                    //创建cell数据
                    if (sheet.GetRow(i + 1) == null)
                    {
                        sheet.CreateRow(i + 1);
                    }
                    if (sheet.GetRow(i + 1).GetCell(j) == null)
                    {
                        sheet.GetRow(i + 1).CreateCell(j);
                    }
                    // As on the overall sheet, values are stored as text through ToString.
                    if (dataTable.Rows[i][j + 1] != DBNull.Value)
                    {
                        sheet.GetRow(i + 1).GetCell(j).SetCellValue(dataTable.Rows[i][j + 1].ToString());
                    }
                    else
                    {
                        // Every DBNull is written as "0", the code and name columns included.
                        // Month cells are never DBNull here, since procManHours presets them to 0.
                        sheet.GetRow(i + 1).GetCell(j).SetCellValue("0");
                    }

                    // A cell whose text does not parse as a double keeps its previous style,
                    // because the exception is swallowed.
                    try
                    {
                        // The red style is used only on FTE sheets, for values of 0.85 or more. On
                        // Manhour sheets every cell gets the black style.
                        if (j >= 2 && pro == "Proc_FTE_FTE" && double.Parse(sheet.GetRow(i + 1).GetCell(j).StringCellValue) >= 0.85)
                        {
                            sheet.GetRow(i + 1).GetCell(j).CellStyle = newLycreatedRedCellStyle;
                        }
                        else
                        {
                            sheet.GetRow(i + 1).GetCell(j).CellStyle = newLycreatedBlackCellStyle;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
        #endregion
    }
}
