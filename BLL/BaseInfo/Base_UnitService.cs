using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    /// <summary>
    /// Units (companies). Base_Unit.UnitTypeId is the unit's type (Base_UnitType); in a project a unit
    /// takes part in one or more roles, Project_Unit.UnitType ("4" testing unit, "5" ...; several joined by commas).
    /// </summary>
    public static class Base_UnitService
    {
        public static Model.Base_Unit GetUnit(string unitId)
        {
            return Funs.DB.Base_Unit.FirstOrDefault(x => x.UnitId == unitId);
        }

        public static string GetUnitNameByUnitId(string unitId)
        {
            Model.Base_Unit unit = GetUnit(unitId);
            return unit != null ? unit.UnitName : string.Empty;
        }

        public static List<Model.Base_Unit> GetUnitList()
        {
            return (from x in Funs.DB.Base_Unit orderby x.UnitCode select x).ToList();
        }

        public static List<Model.Base_Unit> GetAllUnitList()
        {
            return GetUnitList();
        }

        /// <summary>
        /// The construction contractors (IsSubUnit).
        /// </summary>
        public static List<Model.Base_Unit> GetSubUnitList()
        {
            return (from x in Funs.DB.Base_Unit where x.IsSubUnit == true orderby x.UnitCode select x).ToList();
        }

        /// <summary>
        /// The units of the project.
        /// </summary>
        public static List<Model.Base_Unit> GetUnitCodeByProjectIdList(string projectId)
        {
            Model.SGGLDB db = Funs.DB;
            return (from x in db.Base_Unit
                    join y in db.Project_Unit on x.UnitId equals y.UnitId
                    where y.ProjectId == projectId
                    orderby x.UnitCode
                    select x).Distinct().ToList();
        }

        /// <summary>
        /// The construction contractors of the project.
        /// </summary>
        public static List<Model.Base_Unit> GetSubUnits(string projectId)
        {
            return GetUnitCodeByProjectIdList(projectId).Where(x => x.IsSubUnit == true).ToList();
        }

        /// <summary>
        /// The unit, when it belongs to the project.
        /// </summary>
        public static List<Model.Base_Unit> GetUnitListByUnitId(string projectId, string unitId)
        {
            return GetUnitCodeByProjectIdList(projectId).Where(x => x.UnitId == unitId).ToList();
        }

        /// <summary>
        /// The units that take part in the project in the role (Project_UnitType).
        /// </summary>
        public static List<Model.Base_Unit> GetUnitsByProjectUnitType(string projectId, string unitType)
        {
            Model.SGGLDB db = Funs.DB;
            return (from x in db.Base_Unit
                    join y in db.Project_Unit on x.UnitId equals y.UnitId
                    where y.ProjectId == projectId && y.UnitType.Contains(unitType)
                    orderby x.UnitCode
                    select x).Distinct().ToList();
        }

        /// <summary>
        /// The project's units in the role (text UnitName, value UnitId).
        /// </summary>
        public static void InitProjectUnitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string projectId, string unitType, string pleaseText)
        {
            Bind(dropName, GetUnitsByProjectUnitType(projectId, unitType), isShowPlease, pleaseText);
        }

        /// <summary>
        /// The units of the type (text UnitName, value UnitId).
        /// </summary>
        public static void InitUnitDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string unitTypeId, string pleaseText)
        {
            Bind(dropName, (from x in Funs.DB.Base_Unit where x.UnitTypeId == unitTypeId orderby x.UnitCode select x).ToList(), isShowPlease, pleaseText);
        }

        /// <summary>
        /// The unit types (text UnitTypeName, value UnitTypeId).
        /// </summary>
        public static void UnitTypeDropDownList(FineUIPro.DropDownList dropName, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "UnitTypeId";
            dropName.DataTextField = "UnitTypeName";
            dropName.DataSource = (from x in Funs.DB.Base_UnitType orderby x.UnitTypeCode select x).ToList();
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }

        private static void Bind(FineUIPro.DropDownList dropName, List<Model.Base_Unit> units, bool isShowPlease, string pleaseText)
        {
            dropName.DataValueField = "UnitId";
            dropName.DataTextField = "UnitName";
            dropName.DataSource = units;
            dropName.DataBind();
            if (isShowPlease)
            {
                Funs.FineUIPleaseSelect(dropName, pleaseText);
            }
        }
    }
}
