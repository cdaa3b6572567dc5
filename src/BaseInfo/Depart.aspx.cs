/*
 * Shows departments in a grid on the page's first load. BindGrid fetches the departments whose
 * SupCheckItem equals "0", binds them to Grid1, and then passes the same list to IniGrid. IniGrid
 * copies each department into a row of a DataTable with five string columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro.Web.BaseInfo
{
    public partial class Depart : PageBase
    {
        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps postbacks from querying and rebinding the
            // grid again.
            if (!IsPostBack)
            {
                this.BindGrid();
            }
        }

        #region  开始绑定数据 +  private void BindGrid()
        private void BindGrid()
        {
            // The same service call in IniGrid passes a DepartId as this argument, so SupCheckItem
            // values are compared against department ids.
            List<Model.Base_Depart> lists = BLL.DepartService.GetDepartListBySupCheckItem("0");
            this.Grid1.DataSource = lists;
            this.Grid1.DataBind();

            // Reuses the list already fetched, so the top-level query runs only once per bind.
            IniGrid(lists);
        }

        private static void IniGrid(List<Model.Base_Depart> lists)
        {
            // The columns are added in this order, so indexes 0 to 4 in each new row map to
            // DepartId, DepartCode, DepartName, Remark and SupCheckItem.
            DataTable myDataTable = new DataTable();
            DataColumn dc0 = new DataColumn("DepartId", System.Type.GetType("System.String"));
            DataColumn dc1 = new DataColumn("DepartCode", System.Type.GetType("System.String"));
            DataColumn dc2 = new DataColumn("DepartName", System.Type.GetType("System.String"));
            DataColumn dc3 = new DataColumn("Remark", System.Type.GetType("System.String"));
            DataColumn dc4 = new DataColumn("SupCheckItem", System.Type.GetType("System.String"));
            myDataTable.Columns.Add(dc0);
            myDataTable.Columns.Add(dc1);
            myDataTable.Columns.Add(dc2);
            myDataTable.Columns.Add(dc3);
            myDataTable.Columns.Add(dc4);
            foreach (Model.Base_Depart item in lists)
            {
                List<Model.Base_Depart> departLists = BLL.DepartService.GetDepartListBySupCheckItem(item.DepartId);
                // Adds one row per department in list order. An empty list leaves a table that has
                // its columns but no rows.
                DataRow newRow = myDataTable.NewRow();
                newRow[0] = item.DepartId;
                newRow[1] = item.DepartCode;
                newRow[2] = item.DepartName;
                newRow[3] = item.Remark;
                newRow[4] = item.SupCheckItem;
                myDataTable.Rows.Add(newRow);
            }
        }
        #endregion
    }
}
