/*
 * Shows the units of the type given by the unitType request parameter in one grid, titled with
 * that type's name and sorted by unit code, and binds them once, on the first load.
 */
using System;
using System.Linq;
using BLL;

namespace FineUIPro.Web.common.BaseInfo
{
    /// <summary>
    /// The units of one type (unitType, Base_Unit.UnitTypeId), opened by OrganizationChart's unit buttons.
    /// </summary>
    public partial class OrganizationParticular : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string unitType = Request.Params["unitType"];
                var unitTypeName = Funs.DB.Base_UnitType.Where(x => x.UnitTypeId == unitType).Select(x => x.UnitTypeName).FirstOrDefault();
                // An unknown type id gives a null name, so the title is just 组织.
                this.Grid1.Title = unitTypeName + "组织";
                this.Grid1.DataSource = (from x in Funs.DB.Base_Unit where x.UnitTypeId == unitType orderby x.UnitCode select x).ToList();
                this.Grid1.DataBind();
            }
        }
        #endregion
    }
}
