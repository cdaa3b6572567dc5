/*
 * Holds one weld joint row as plain properties with no mapping attributes, so SGGLDB cannot return
 * it through GetTable and instances have to be built in code, for example by projecting a query
 * into it. The welder, weld type, location and method each appear as an Id and a Code.
 */
using System;

namespace Model
{
    /// <summary>
    /// One joint row of a weld report (WeldReportEdit's grid, the joints WeldReportItemEdit offers).
    /// </summary>
    public class SpWeldingDailyItem
    {
        public string WeldJointId { get; set; }
        public string PipelineId { get; set; }
        public string PipelineCode { get; set; }
        public string WeldJointCode { get; set; }
        public string CoverWelderId { get; set; }
        public string CoverWelderCode { get; set; }
        public string BackingWelderId { get; set; }
        public string BackingWelderCode { get; set; }
        public string WeldTypeId { get; set; }
        public string WeldTypeCode { get; set; }
        public string JointAttribute { get; set; }
        public string JointArea { get; set; }
        public string WeldingLocationId { get; set; }
        public string WeldingLocationCode { get; set; }
        /// <summary>
        /// Size, Dia and Thickness are nullable decimals, so C# arithmetic on them yields null when
        /// either operand is null.
        /// </summary>
        public decimal? Size { get; set; }
        public decimal? Dia { get; set; }
        public decimal? Thickness { get; set; }
        public string WeldingMethodId { get; set; }
        public string WeldingMethodCode { get; set; }
        public string Material1Code { get; set; }
        public string WeldMatCode { get; set; }
    }
}
