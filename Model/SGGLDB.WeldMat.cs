/*
 * Adds ten tables to SGGLDB for weld types and information, specifications, unit stores,
 * suppliers, project plans, electrode bake records and items, and two views. Each property is a
 * fresh GetTable call on this context.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<Weld_WeldType> Weld_WeldType => GetTable<Weld_WeldType>();
        public Table<Weld_WeldInfo> Weld_WeldInfo => GetTable<Weld_WeldInfo>();
        public Table<Weld_Specifications> Weld_Specifications => GetTable<Weld_Specifications>();
        public Table<Weld_UnitStore> Weld_UnitStore => GetTable<Weld_UnitStore>();
        public Table<Weld_Supplier> Weld_Supplier => GetTable<Weld_Supplier>();
        public Table<Weld_ProjectPlan> Weld_ProjectPlan => GetTable<Weld_ProjectPlan>();
        public Table<HJGL_ElectrodeBake> HJGL_ElectrodeBake => GetTable<HJGL_ElectrodeBake>();
        public Table<HJGL_ElectrodeBakeItem> HJGL_ElectrodeBakeItem => GetTable<HJGL_ElectrodeBakeItem>();
        public Table<Weld_View_ReleaseRecovery> Weld_View_ReleaseRecovery => GetTable<Weld_View_ReleaseRecovery>();
        public Table<View_UsePosition> View_UsePosition => GetTable<View_UsePosition>();
    }
}
