/*
 * Maps the table dbo.HJGL_WeldingProcedure_WeldRepairCard for LINQ to SQL, with one repair card
 * per WeldRepairCardId, each carrying a JOT_ID. The card's values sit in numbered columns.
 * AfterTemp, Current, Dia, Layer, LayerTemp, PowerPolarity, PreTemp, Speed, Voltage, WeldGrade and
 * WeldMethod run from 1 to 6, and RepairStep runs from 1 to 5. BakingSpecifications, Dosage,
 * Grade, Specifications and Time run from 1 to 4. Every column except CompileDate and ExamineDate
 * is a string.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_WeldingProcedure_WeldRepairCard")]
    public partial class HJGL_WeldingProcedure_WeldRepairCard
    {
        /// <summary>
        /// With no version column, LINQ to SQL by default checks every mapped column on update, so
        /// if any field changed in the database since the read, SubmitChanges raises a change
        /// conflict.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string WeldRepairCardId { get; set; }
        /// <summary>
        /// Numbered values are separate properties, not a collection, so code reading entry n must
        /// name each property; a seventh entry would need a new property and a new database column.
        /// </summary>
        [Column] public string AfterTemp1 { get; set; }
        [Column] public string AfterTemp2 { get; set; }
        [Column] public string AfterTemp3 { get; set; }
        [Column] public string AfterTemp4 { get; set; }
        [Column] public string AfterTemp5 { get; set; }
        [Column] public string AfterTemp6 { get; set; }
        /// <summary>
        /// BakingSpecifications, Dosage, Grade, Specifications and Time stop at 4, so code written
        /// for six entries finds no BakingSpecifications5.
        /// </summary>
        [Column] public string BakingSpecifications1 { get; set; }
        [Column] public string BakingSpecifications2 { get; set; }
        [Column] public string BakingSpecifications3 { get; set; }
        [Column] public string BakingSpecifications4 { get; set; }
        /// <summary>
        /// Nullable; a card with no CompileDate reads back as null, not as a default date.
        /// </summary>
        [Column] public DateTime? CompileDate { get; set; }
        [Column] public string CompileMan { get; set; }
        /// <summary>
        /// Values are text, so comparing '95' and '120' as strings puts '120' first; numeric checks
        /// must parse the values first.
        /// </summary>
        [Column] public string Current1 { get; set; }
        [Column] public string Current2 { get; set; }
        [Column] public string Current3 { get; set; }
        [Column] public string Current4 { get; set; }
        [Column] public string Current5 { get; set; }
        [Column] public string Current6 { get; set; }
        [Column] public string Dia1 { get; set; }
        [Column] public string Dia2 { get; set; }
        [Column] public string Dia3 { get; set; }
        [Column] public string Dia4 { get; set; }
        [Column] public string Dia5 { get; set; }
        [Column] public string Dia6 { get; set; }
        [Column] public string Dosage1 { get; set; }
        [Column] public string Dosage2 { get; set; }
        [Column] public string Dosage3 { get; set; }
        [Column] public string Dosage4 { get; set; }
        /// <summary>
        /// Independent of the compile pair, so one can be set while the other stays null.
        /// </summary>
        [Column] public DateTime? ExamineDate { get; set; }
        [Column] public string ExamineMan { get; set; }
        [Column] public string Flag { get; set; }
        [Column] public string Grade1 { get; set; }
        [Column] public string Grade2 { get; set; }
        [Column] public string Grade3 { get; set; }
        [Column] public string Grade4 { get; set; }
        /// <summary>
        /// Not a key, so one joint id may appear on many repair cards.
        /// </summary>
        [Column] public string JOT_ID { get; set; }
        [Column] public string Layer1 { get; set; }
        [Column] public string Layer2 { get; set; }
        [Column] public string Layer3 { get; set; }
        [Column] public string Layer4 { get; set; }
        [Column] public string Layer5 { get; set; }
        [Column] public string Layer6 { get; set; }
        [Column] public string LayerTemp1 { get; set; }
        [Column] public string LayerTemp2 { get; set; }
        [Column] public string LayerTemp3 { get; set; }
        [Column] public string LayerTemp4 { get; set; }
        [Column] public string LayerTemp5 { get; set; }
        [Column] public string LayerTemp6 { get; set; }
        [Column] public string PowerPolarity1 { get; set; }
        [Column] public string PowerPolarity2 { get; set; }
        [Column] public string PowerPolarity3 { get; set; }
        [Column] public string PowerPolarity4 { get; set; }
        [Column] public string PowerPolarity5 { get; set; }
        [Column] public string PowerPolarity6 { get; set; }
        [Column] public string PreTemp1 { get; set; }
        [Column] public string PreTemp2 { get; set; }
        [Column] public string PreTemp3 { get; set; }
        [Column] public string PreTemp4 { get; set; }
        [Column] public string PreTemp5 { get; set; }
        [Column] public string PreTemp6 { get; set; }
        [Column] public string ProjectId { get; set; }
        /// <summary>
        /// RepairLength and RepairNum are text, so summing them takes a parse; '3' + '4' as strings
        /// gives '34'.
        /// </summary>
        [Column] public string RepairLength { get; set; }
        [Column] public string RepairNum { get; set; }
        [Column] public string RepairPart { get; set; }
        /// <summary>
        /// RepairStep stops at 5, one short of the six-entry series.
        /// </summary>
        [Column] public string RepairStep1 { get; set; }
        [Column] public string RepairStep2 { get; set; }
        [Column] public string RepairStep3 { get; set; }
        [Column] public string RepairStep4 { get; set; }
        [Column] public string RepairStep5 { get; set; }
        [Column] public string Specifications1 { get; set; }
        [Column] public string Specifications2 { get; set; }
        [Column] public string Specifications3 { get; set; }
        [Column] public string Specifications4 { get; set; }
        [Column] public string Speed1 { get; set; }
        [Column] public string Speed2 { get; set; }
        [Column] public string Speed3 { get; set; }
        [Column] public string Speed4 { get; set; }
        [Column] public string Speed5 { get; set; }
        [Column] public string Speed6 { get; set; }
        [Column] public string Time1 { get; set; }
        [Column] public string Time2 { get; set; }
        [Column] public string Time3 { get; set; }
        [Column] public string Time4 { get; set; }
        [Column] public string Voltage1 { get; set; }
        [Column] public string Voltage2 { get; set; }
        [Column] public string Voltage3 { get; set; }
        [Column] public string Voltage4 { get; set; }
        [Column] public string Voltage5 { get; set; }
        [Column] public string Voltage6 { get; set; }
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
        /// <summary>
        /// The card code is a plain column, and nothing in this mapping keeps it unique.
        /// </summary>
        [Column] public string WeldRepairCardCode { get; set; }
        /// <summary>
        /// Same name as the code column of HJGL_WeldingProcedure_WeldingProcedure, not its key, so
        /// a join on it compares codes.
        /// </summary>
        [Column] public string WeldingProcedureCode { get; set; }
    }
}
