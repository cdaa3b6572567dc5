/*
 * Lists welders flagged IsOAM that are not yet linked to a project, and links the ticked ones to
 * it. The project id is fixed on first load and kept in ViewState, so each later postback (search,
 * sort or text change) runs BindGrid against the same project. BindGrid builds a parameterised
 * query that can be narrowed by code and name fragments, then filters and sorts the result in
 * memory. Submitting maps the selected row IDs back to grid row indexes, inserts one
 * Project_Welder for each row, and closes the dialog with a postback.
 */
using System;
using System.Data;
using BLL;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;

namespace FineUIPro.Web.common.ProjectSet
{
    public partial class SelectWelder : PageBase
    {
        /// <summary>
        /// Id of the project the welders are being added to. It is held in ViewState because the
        /// query string is read only on the first request.
        /// </summary>
        public string ProjectId
        {
            get
            {
                return (string)ViewState["ProjectId"];
            }
            set
            {
                ViewState["ProjectId"] = value;
            }
        }
    

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The project id is read from the query string (else the project entered) only on
                // first load and kept in ViewState for later postbacks.
                this.ProjectId = Request.Params["projectId"] ?? this.CurrUser.LoginProjectId;
                this.BindGrid();
            }
        }

        #region 绑定GridView
        /// <summary>
        /// 绑定GridView
        /// </summary>
        private void BindGrid()
        {
            // The LEFT JOIN with "PW.WED_ID IS NULL" keeps only welders that have no
            // Project_Welder row for @ProjectId, so anyone already linked to the project drops out
            // of the list.
            string strSql = @"SELECT W.WED_ID, W.WED_Code, W.WED_Name
                                    FROM dbo.HJGL_BS_Welder W
                                    LEFT JOIN Project_Welder PW ON W.WED_ID = PW.WED_ID AND PW.ProjectId = @ProjectId
                                    WHERE PW.WED_ID IS NULL
                                      AND W.IsOAM = 1 ";
            List<SqlParameter> listStr = new List<SqlParameter>();
            listStr.Add(new SqlParameter("@ProjectId", this.ProjectId));
            // Each search box adds a LIKE clause with its trimmed text wrapped in %. For example,
            // "12" becomes "%12%" and matches any code containing 12. The empty test uses the
            // untrimmed text, so a box holding only spaces still adds a clause with "%%".
            if (!string.IsNullOrEmpty(this.txtWeldCode.Text))
            {
                strSql += " AND W.WED_Code LIKE @WED_Code";
                listStr.Add(new SqlParameter("@WED_Code", "%" + this.txtWeldCode.Text.Trim() + "%"));
            }
            if (!string.IsNullOrEmpty(this.txtWeldName.Text))
            {
                strSql += " AND W.WED_Name LIKE @WED_Name";
                listStr.Add(new SqlParameter("@WED_Name", "%" + this.txtWeldName.Text.Trim() + "%"));
            }
           
            SqlParameter[] parameter = listStr.ToArray();

            DataTable tb = SQLHelper.GetDataTableRunText(strSql, parameter);

            tb = GetFilteredTable(Grid1.FilteredData, tb);
            // Sorting is done in memory through a DataView. The sort string is the field name
            // followed by the grid's direction, and ToTable copies the rows out in that order.
            if (!string.IsNullOrEmpty(Grid1.SortField))
            {
                DataView view = tb.DefaultView;
                view.Sort = string.Format("{0} {1}", Grid1.SortField, Grid1.SortDirection);
                tb = view.ToTable();
            }

            Grid1.DataSource = tb;
            Grid1.DataBind();
        }
        #endregion

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Grid1_Sort(object sender, GridSortEventArgs e)
        {
            Grid1.SortDirection = e.SortDirection;
            Grid1.SortField = e.SortField;
            this.BindGrid();
        }


        #region 提交按钮
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)//提交按钮
        {
            if (CommonService.GetAllButtonPowerList(this.CurrUser.LoginProjectId, this.CurrUser.UserId, "10ADC484-14DC-4235-3333-1763E52EE4E7", "提交"))
            {
                // i counts the selected rows found so far and j is the index of the current grid
                // row. Arrynum collects, in grid order, the index of each row whose first data key
                // is among the selected IDs.
                int i = 0;int j = 0;
                //点击项的数组下标对应的datatable行数
                int[] Arrynum=new  int[Grid1.SelectedRowIDArray.Count()];
                  
                foreach (GridRow row in this.Grid1.Rows)
                {
                    var check=Grid1.SelectedRowIDArray.Contains(row.DataKeys[0]);
                    if (check == true)
                    {
                        
                        //记下选择行的下标
                        Arrynum[i] = j; 
                        i++;
                    }
                    
                    j++;
                }
                //列表去重
             var  Squeue=Arrynum.Distinct();
             foreach (var num in Squeue)
             {
                 Model.Project_Welder newItem = new Model.Project_Welder();
                 // The stored index reads the welder ID back from the grid's data keys, and a new
                 // ID is generated for each link row.
                 newItem.WED_ID = (this.Grid1.DataKeys[num]).GetValue(0).ToString();
                 newItem.ProjectId = this.ProjectId;
                 newItem.ProjectWelderId = SQLHelper.GetNewID(typeof(Model.Project_Welder));
                 Project_WelderService.AddProjectWelder(newItem);
             }
                // Hiding the window with a postback hands control back to the page that opened it.
                PageContext.RegisterStartupScript(ActiveWindow.GetHidePostBackReference());
            }
            else
            {
                ShowNotify("您没有这个权限，请与管理员联系！");
            }
        }
        #endregion

        protected void TextBox_TextChanged(object sender, EventArgs e)
        {
            BindGrid();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.BindGrid();
        }
    }
}
