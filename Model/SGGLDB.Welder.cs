/*
 * Adds eleven tables to SGGLDB: welders and their qualifications, material use, recycling,
 * stock-in and use plans, per-user column choices, WeldRecordIn, Sys_ExcelOutput and the welder
 * pass-rate statistics. That last type is mapped by its Table attribute to
 * dbo.Sp_WelderOKRateStatistics.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<Welder_Welder> Welder_Welder => GetTable<Welder_Welder>();
        public Table<Welder_WelderQualify> Welder_WelderQualify => GetTable<Welder_WelderQualify>();
        public Table<Weld_UsingMat> Weld_UsingMat => GetTable<Weld_UsingMat>();
        public Table<Weld_RecycleMat> Weld_RecycleMat => GetTable<Weld_RecycleMat>();
        public Table<Weld_RecycleMatTop> Weld_RecycleMatTop => GetTable<Weld_RecycleMatTop>();
        public Table<Weld_StockIn> Weld_StockIn => GetTable<Weld_StockIn>();
        public Table<Weld_UsingPlan> Weld_UsingPlan => GetTable<Weld_UsingPlan>();
        public Table<Sys_UserShowColumns> Sys_UserShowColumns => GetTable<Sys_UserShowColumns>();
        public Table<WeldRecordIn> WeldRecordIn => GetTable<WeldRecordIn>();
        public Table<Sys_ExcelOutput> Sys_ExcelOutput => GetTable<Sys_ExcelOutput>();
        public Table<Sp_WelderOKRateStatistics> Sp_WelderOKRateStatistics => GetTable<Sp_WelderOKRateStatistics>();
    }
}
