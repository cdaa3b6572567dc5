/*
 * Shows one receipt read-only. The InStorageId query value picks the receipt for the three labels
 * and, in a separate query, its item rows with material details for the grid. Both are filled
 * once, on the first request.
 */
using BLL;
using System;
using System.Data;
using System.Data.SqlClient;

namespace FineUIPro.Web.HJGL.Match
{
    /// <summary>
    /// 查看 of a submitted receipt (InStorageEdit, read-only): its number, unit, date and components.
    /// </summary>
    public partial class InStorageView : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string inStorageId = Request.Params["InStorageId"];
                Model.HJGL_Match_InStorage InStorage = BLL.HJGL_Match_InStorageService.GetHJGL_Match_InStorageByInStorageId(inStorageId);
                if (InStorage != null)
                {
                    this.txtInStorageCode.Text = InStorage.InStorageCode;
                    this.txtUnitName.Text = BLL.Base_UnitService.GetUnitNameByUnitId(InStorage.UnitId);
                    // A receipt with no InTime shows an empty date, because string.Format writes
                    // nothing for a null value.
                    this.txtInTime.Text = string.Format("{0:yyyy-MM-dd}", InStorage.InTime);
                }
                // The LEFT JOIN keeps an item whose material row is missing, and its material
                // columns come back empty.
                string strSql = "SELECT InStorageItemId,InCount,Material.Code,Material.Name,Material.Standard,Material.SteelName,Material.UNIT "
                                + " FROM HJGL_Match_InStorageItem AS Item LEFT JOIN HJGL_Match_Material AS Material"
                                + " ON Item.MaterialId=Material.MaterialId "
                                + " WHERE InStorageId=@InStorageId";
                // A null parameter value would leave the parameter unsent, so a missing
                // InStorageId is passed as empty text.
                DataTable tb = SQLHelper.GetDataTableRunText(strSql, new SqlParameter[] { new SqlParameter("@InStorageId", inStorageId ?? string.Empty) });
                Grid1.DataSource = tb;
                Grid1.DataBind();
            }
        }
    }
}
