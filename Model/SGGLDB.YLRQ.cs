/*
 * Adds twenty-three PV-prefixed tables to SGGLDB. They cover quality ratings and items, remake
 * reasons, weld reports, hard-process and hot-process trusts with their results and items, repair
 * records, testing report prints, detection times, entrust records, management, rework and test
 * methods, weld appearance records, weld information, and three views over trust items and hot
 * weld information.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        /// <summary>
        /// PV_BO_RemakeReason and HJGL_BO_RemakeReason are separate properties, and their prefixes
        /// select different entity types and so different tables.
        /// </summary>
        public Table<PV_BO_QualityRating> PV_BO_QualityRating => GetTable<PV_BO_QualityRating>();
        public Table<PV_BO_RemakeReason> PV_BO_RemakeReason => GetTable<PV_BO_RemakeReason>();
        public Table<PV_BO_WeldReportMain> PV_BO_WeldReportMain => GetTable<PV_BO_WeldReportMain>();
        public Table<PV_CH_AgainHotInfo> PV_CH_AgainHotInfo => GetTable<PV_CH_AgainHotInfo>();
        public Table<PV_CH_HardProessResult> PV_CH_HardProessResult => GetTable<PV_CH_HardProessResult>();
        public Table<PV_CH_HardProessTrust> PV_CH_HardProessTrust => GetTable<PV_CH_HardProessTrust>();
        public Table<PV_CH_HotProessResult> PV_CH_HotProessResult => GetTable<PV_CH_HotProessResult>();
        public Table<PV_CH_HotProessTrust> PV_CH_HotProessTrust => GetTable<PV_CH_HotProessTrust>();
        public Table<PV_CH_HotProessTrustItem> PV_CH_HotProessTrustItem => GetTable<PV_CH_HotProessTrustItem>();
        public Table<PV_CH_RepairItemRecord> PV_CH_RepairItemRecord => GetTable<PV_CH_RepairItemRecord>();
        public Table<PV_CH_TestingReportPrint> PV_CH_TestingReportPrint => GetTable<PV_CH_TestingReportPrint>();
        public Table<PV_DetectionTime> PV_DetectionTime => GetTable<PV_DetectionTime>();
        public Table<PV_EntrustRecord> PV_EntrustRecord => GetTable<PV_EntrustRecord>();
        public Table<PV_HardProessItem> PV_HardProessItem => GetTable<PV_HardProessItem>();
        public Table<PV_ManagementMethod> PV_ManagementMethod => GetTable<PV_ManagementMethod>();
        public Table<PV_QualityRatingItem> PV_QualityRatingItem => GetTable<PV_QualityRatingItem>();
        public Table<PV_ReworkManagementMethod> PV_ReworkManagementMethod => GetTable<PV_ReworkManagementMethod>();
        public Table<PV_TestMethod> PV_TestMethod => GetTable<PV_TestMethod>();
        /// <summary>
        /// Queries always go to the database, so inserts queued on the trust item tables appear in
        /// no query, these views included, until SubmitChanges has run.
        /// </summary>
        public Table<PV_View_CH_HardProessTrustItem> PV_View_CH_HardProessTrustItem => GetTable<PV_View_CH_HardProessTrustItem>();
        public Table<PV_View_CH_HotProessTrustItem> PV_View_CH_HotProessTrustItem => GetTable<PV_View_CH_HotProessTrustItem>();
        public Table<PV_View_HotWeldInformation> PV_View_HotWeldInformation => GetTable<PV_View_HotWeldInformation>();
        public Table<PV_WeldAppearanceRecord> PV_WeldAppearanceRecord => GetTable<PV_WeldAppearanceRecord>();
        public Table<PV_WeldInformation> PV_WeldInformation => GetTable<PV_WeldInformation>();
    }
}
