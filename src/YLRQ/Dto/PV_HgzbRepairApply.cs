using System;
using System.Web;

namespace FineUIPro.Web.YLRQ.Dto
{
    /// <summary>
    /// 待完成检测记录弹窗
    /// </summary>
    public class PV_SpRpWeldReportItem
    {

        /// <summary>
        /// 焊口ID
        /// </summary>
        public string WeldingId { get; set; }
        /// <summary>
        /// 焊口号
        /// </summary>
        public string WeldingCode { get; set; }
        /// <summary>
        /// 报告ID
        /// </summary>
        public string DReportID { get; set; }
        /// <summary>
        /// 项目Id
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string ProjectCode { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 执行日期
        /// </summary>
        public DateTime ReportDate { get; set; }
        /// <summary>
        /// 编制日期
        /// </summary>
        public DateTime TableDate { get; set; }
        /// <summary>
        /// 记录人
        /// </summary>
        public string Tabler { get; set; }
        /// <summary>
        /// 检测单位
        /// </summary>
        public string UnitId { get; set; }
        /// <summary>
        /// 报告编号
        /// </summary>
        public string WeldDailyReportNo { get; set; }
        /// <summary>
        /// 焊口焊工ID
        /// </summary>
        public string BackingWelderId { get; set; }
        /// <summary>
        /// 焊口焊工名称
        /// </summary>
        public string BackingWelderName { get; set; }
        /// <summary>
        /// 盖面焊工ID
        /// </summary>
        public string CoverWelderId { get; set; }
        /// <summary>
        /// 焊工名称
        /// </summary>
        public string CoverWelderName { get; set; }
        /// <summary>
        /// 焊接方法ID
        /// </summary>
        public string WmeId { get; set; }
        /// <summary>
        /// 焊接方法名称
        /// </summary>
        public string WME_Name { get; set; }

        /// <summary>
        /// 是否确认
        /// </summary>
        public int Confirmation { get; set; }

        /// <summary>
        /// Display text for Confirmation, filled by the query's case expression: 0 gives 未确认, 1
        /// gives 已确认, any other value gives an empty string.
        /// </summary>
        public string ConfirmationName { get; set; }
    }

    /// <summary>
    /// 待完成检测记录--返修
    /// </summary>
    public class PV_ReworkSpRpWeldReportItem
    {
        /// <summary>
        /// 返修记录Id
        /// </summary>
        public string RepairItemRecordId { get; set; }

        /// <summary>
        /// 底片编号
        /// </summary>
        public string FilmNum { get; set; }

        /// <summary>
        /// 返修标识
        /// </summary>
        public string RepairMark { get; set; }

        /// <summary>
        /// 缺陷性质ID
        /// </summary>
        public string DefectNature { get; set; }

        /// <summary>
        /// 缺陷性质名称
        /// </summary>
        public string DefectResult { get; set; }

        /// <summary>
        /// 焊口ID
        /// </summary>
        public string WeldingId { get; set; }
        /// <summary>
        /// 焊口号
        /// </summary>
        public string WeldingCode { get; set; }
        /// <summary>
        /// 报告ID
        /// </summary>
        public string DReportID { get; set; }
        /// <summary>
        /// 项目Id
        /// </summary>
        public string ProjectId { get; set; }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string ProjectCode { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 执行日期
        /// </summary>
        public DateTime ReportDate { get; set; }
        /// <summary>
        /// 编制日期
        /// </summary>
        public DateTime TableDate { get; set; }
        /// <summary>
        /// 记录人
        /// </summary>
        public string Tabler { get; set; }
        /// <summary>
        /// 检测单位
        /// </summary>
        public string UnitId { get; set; }
        /// <summary>
        /// 报告编号
        /// </summary>
        public string WeldDailyReportNo { get; set; }
        /// <summary>
        /// 焊口焊工ID
        /// </summary>
        public string BackingWelderId { get; set; }
        /// <summary>
        /// 焊口焊工名称
        /// </summary>
        public string BackingWelderName { get; set; }
        /// <summary>
        /// 盖面焊工ID
        /// </summary>
        public string CoverWelderId { get; set; }
        /// <summary>
        /// 焊工名称
        /// </summary>
        public string CoverWelderName { get; set; }
        /// <summary>
        /// 焊接方法ID
        /// </summary>
        public string WmeId { get; set; }
        /// <summary>
        /// 焊接方法名称
        /// </summary>
        public string WME_Name { get; set; }

        /// <summary>
        /// 是否确认
        /// </summary>
        public int Confirmation { get; set; }

        /// <summary>
        /// Display text derived from Confirmation in the same way as on PV_SpRpWeldReportItem; it
        /// is not a separate stored state.
        /// </summary>
        public string ConfirmationName { get; set; }
    }
}
