/*
 * Registers eleven tables with the SGGLDB context for man-hour plans with their details and actual
 * hours, resource plans with their details, and design input and notice types. Each property calls
 * GetTable anew. The query it returns is bound to this context and fails with
 * ObjectDisposedException once the context is disposed.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<ManHours_Plan> ManHours_Plan => GetTable<ManHours_Plan>();
        public Table<ManHours_PlanDetail> ManHours_PlanDetail => GetTable<ManHours_PlanDetail>();
        public Table<ManHours_Actual> ManHours_Actual => GetTable<ManHours_Actual>();
        public Table<View_NewManHours_Plan> View_NewManHours_Plan => GetTable<View_NewManHours_Plan>();
        public Table<Resource_Plan> Resource_Plan => GetTable<Resource_Plan>();
        public Table<Resource_PlanDetail> Resource_PlanDetail => GetTable<Resource_PlanDetail>();
        public Table<Editor_PM> Editor_PM => GetTable<Editor_PM>();
        public Table<Design_Input> Design_Input => GetTable<Design_Input>();
        public Table<Design_Notice> Design_Notice => GetTable<Design_Notice>();
        public Table<Design_NoticeFlow> Design_NoticeFlow => GetTable<Design_NoticeFlow>();
        public Table<Design_Rect_Init> Design_Rect_Init => GetTable<Design_Rect_Init>();
    }
}
