/*
 * Maps the table dbo.HJGL_WeldingProcedure_WeldingProcessCard for LINQ to SQL, with one card per
 * WeldingProcessCardId. Layer, Remark, WeldCurrent, WeldGrade, WeldMethod, WeldSpecifications,
 * WeldSpeed and WeldVoltage run from 1 to 6. MaterialBakingSpecifications, MaterialGrade,
 * MaterialSpecifications and Polarity come in pairs numbered 1 and 2. The card holds a
 * JointImageId string and a procedure code in WeldingProcedureCode. Apart from three nullable
 * dates, every column is a string.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_WeldingProcedure_WeldingProcessCard")]
    public partial class HJGL_WeldingProcedure_WeldingProcessCard
    {
        /// <summary>
        /// Without a version column, every mapped column takes part in LINQ to SQL's default update
        /// check, so a row edited elsewhere since it was read makes SubmitChanges raise a change
        /// conflict.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string WeldingProcessCardId { get; set; }
        /// <summary>
        /// Approval, compile and examine each have a nullable date and a name, which are set
        /// independently.
        /// </summary>
        [Column] public DateTime? ApprovalDate { get; set; }
        [Column] public string ApprovalMan { get; set; }
        [Column] public string BaseGrade { get; set; }
        [Column] public string BaseSpecifications { get; set; }
        [Column] public string BaseWeldThickness { get; set; }
        [Column] public string BluntEdge { get; set; }
        [Column] public DateTime? CompileDate { get; set; }
        [Column] public string CompileMan { get; set; }
        [Column] public string CoolRate { get; set; }
        [Column] public string CurrentType { get; set; }
        [Column] public DateTime? ExamineDate { get; set; }
        [Column] public string ExamineMan { get; set; }
        [Column] public string GasBackFlow { get; set; }
        [Column] public string GasBackType { get; set; }
        [Column] public string GasPositiveFlow { get; set; }
        [Column] public string GasPositiveType { get; set; }
        [Column] public string GrooveAngle { get; set; }
        [Column] public string GrooveProcessing { get; set; }
        [Column] public string GroupPairGap { get; set; }
        [Column] public string HeatingRate { get; set; }
        [Column] public string HeatingTemperature { get; set; }
        [Column] public string HoldTime { get; set; }
        [Column] public string InterlayerTemperature { get; set; }
        [Column] public string JointForm { get; set; }
        /// <summary>
        /// Same name and type as the JointImage key, so several cards can share one image.
        /// </summary>
        [Column] public string JointImageId { get; set; }
        /// <summary>
        /// Each numbered series is its own set of columns. Code filling entry 3 sets Layer3,
        /// WeldCurrent3 and the rest one by one, because there is no collection.
        /// </summary>
        [Column] public string Layer1 { get; set; }
        [Column] public string Layer2 { get; set; }
        [Column] public string Layer3 { get; set; }
        [Column] public string Layer4 { get; set; }
        [Column] public string Layer5 { get; set; }
        [Column] public string Layer6 { get; set; }
        [Column] public string Major { get; set; }
        [Column] public string MaterialBakingSpecifications1 { get; set; }
        [Column] public string MaterialBakingSpecifications2 { get; set; }
        [Column] public string MaterialGrade1 { get; set; }
        [Column] public string MaterialGrade2 { get; set; }
        [Column] public string MaterialSpecifications1 { get; set; }
        [Column] public string MaterialSpecifications2 { get; set; }
        /// <summary>
        /// Polarity has only entries 1 and 2, unlike the six-entry series, so a loop over 6 cannot
        /// use it.
        /// </summary>
        [Column] public string Polarity1 { get; set; }
        [Column] public string Polarity2 { get; set; }
        /// <summary>
        /// PreheatTemperature and the other heat settings are text, so ordering puts '150' before
        /// '80'.
        /// </summary>
        [Column] public string PreheatTemperature { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string Remark1 { get; set; }
        [Column] public string Remark2 { get; set; }
        [Column] public string Remark3 { get; set; }
        [Column] public string Remark4 { get; set; }
        [Column] public string Remark5 { get; set; }
        [Column] public string Remark6 { get; set; }
        /// <summary>
        /// State is free text, so a filter on it compares text.
        /// </summary>
        [Column] public string State { get; set; }
        [Column] public string SurfaceCleaning { get; set; }
        [Column] public string TungstenSpecifications { get; set; }
        [Column] public string TungstenType { get; set; }
        [Column] public string WME_ID { get; set; }
        [Column] public string WeldCurrent1 { get; set; }
        [Column] public string WeldCurrent2 { get; set; }
        [Column] public string WeldCurrent3 { get; set; }
        [Column] public string WeldCurrent4 { get; set; }
        [Column] public string WeldCurrent5 { get; set; }
        [Column] public string WeldCurrent6 { get; set; }
        [Column] public string WeldGrade1 { get; set; }
        [Column] public string WeldGrade2 { get; set; }
        [Column] public string WeldGrade3 { get; set; }
        [Column] public string WeldGrade4 { get; set; }
        [Column] public string WeldGrade5 { get; set; }
        [Column] public string WeldGrade6 { get; set; }
        [Column] public string WeldMethod1 { get; set; }
        [Column] public string WeldMethod2 { get; set; }
        [Column] public string WeldMethod3 { get; set; }
        [Column] public string WeldMethod4 { get; set; }
        [Column] public string WeldMethod5 { get; set; }
        [Column] public string WeldMethod6 { get; set; }
        [Column] public string WeldSpecifications1 { get; set; }
        [Column] public string WeldSpecifications2 { get; set; }
        [Column] public string WeldSpecifications3 { get; set; }
        [Column] public string WeldSpecifications4 { get; set; }
        [Column] public string WeldSpecifications5 { get; set; }
        [Column] public string WeldSpecifications6 { get; set; }
        [Column] public string WeldSpeed1 { get; set; }
        [Column] public string WeldSpeed2 { get; set; }
        [Column] public string WeldSpeed3 { get; set; }
        [Column] public string WeldSpeed4 { get; set; }
        [Column] public string WeldSpeed5 { get; set; }
        [Column] public string WeldSpeed6 { get; set; }
        [Column] public string WeldVoltage1 { get; set; }
        [Column] public string WeldVoltage2 { get; set; }
        [Column] public string WeldVoltage3 { get; set; }
        [Column] public string WeldVoltage4 { get; set; }
        [Column] public string WeldVoltage5 { get; set; }
        [Column] public string WeldVoltage6 { get; set; }
        [Column] public string WeldingPosition { get; set; }
        /// <summary>
        /// Same name as the code column of HJGL_WeldingProcedure_WeldingProcedure, not its key, so
        /// a join on it compares codes.
        /// </summary>
        [Column] public string WeldingProcedureCode { get; set; }
        /// <summary>
        /// The card code is a plain column, and this mapping does not make it unique.
        /// </summary>
        [Column] public string WeldingProcessCardCode { get; set; }
    }
}
