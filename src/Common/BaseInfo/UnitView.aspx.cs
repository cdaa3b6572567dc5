/*
 * Shows one unit's details read-only in a dialog. On first request it loads the unit named by the
 * UnitId request value, copies its text fields into the boxes, and resolves its type id to a type
 * name with a direct data-context query.
 */
using System;
using System.Linq;
using BLL;
using Model;

namespace FineUIPro.Web.common.BaseInfo
{
    public partial class UnitView : PageBase
    {
        #region 加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                btnClose.OnClientClick = ActiveWindow.GetHideReference();
                string UnitId = Request.Params["UnitId"];  //选择修改项的主键
                // An empty id or an unknown unit leaves every box blank.
                if (!String.IsNullOrEmpty(UnitId))
                {
                    Model.Base_Unit unit = BLL.Base_UnitService.GetUnit(UnitId);
                    if (unit != null)
                    {
                        this.txtUnitCode.Text = unit.UnitCode;
                        this.txtUnitName.Text = unit.UnitName;
                        this.txtCorporate.Text = unit.Corporate;
                        this.txtTelephone.Text = unit.Telephone;
                        this.txtFax.Text = unit.Fax;
                        this.txtAddress.Text = unit.Address;
                        this.txtProjectRange.Text = unit.ProjectRange;
                        if (!string.IsNullOrEmpty(unit.UnitTypeId))
                        {
                            // Queries the data context directly for the type's name; if no type
                            // row matches, the type box simply stays empty.
                            var unitType = Funs.DB.Base_UnitType.FirstOrDefault(x => x.UnitTypeId == unit.UnitTypeId);
                            if (unitType != null)
                            {
                                this.txtUnitType.Text = unitType.UnitTypeName;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
