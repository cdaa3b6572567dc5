/*
 * Maps each row of dbo.HJGL_BO_RemakeReason to an object through LINQ to SQL attributes, keyed by
 * the string RemakeId, with a QualityRatingId, a CheckMan string and one nullable flag per listed
 * reason.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BO_RemakeReason")]
    public partial class HJGL_BO_RemakeReason
    {
        [Column] public string QualityRatingId { get; set; }
        /// <summary>
        /// RemakeId is the key even though it is not the first column; LINQ to SQL identifies and
        /// updates rows by it, so it must be set and unique before an insert.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string RemakeId { get; set; }
        [Column] public string CheckMan { get; set; }
        /// <summary>
        /// Each bool? flag reads back as null when its column is NULL, so code testing a flag must
        /// treat null apart from false, for example by comparing with == true.
        /// </summary>
        [Column] public bool? BackScattering { get; set; }
        [Column] public bool? Blackness_TooHigh { get; set; }
        /// <summary>
        /// Paired flags such as Blackness_TooHigh and Blackness_TooLow are separate columns, each
        /// read and written on its own.
        /// </summary>
        [Column] public bool? Blackness_TooLow { get; set; }
        [Column] public bool? EllipticalOpening_TooMuch { get; set; }
        [Column] public bool? EllipticalOpening_TooSmall { get; set; }
        [Column] public bool? FilmSensitizingScreen { get; set; }
        [Column] public bool? Ghosting { get; set; }
        [Column] public bool? ImageQualityMeter_Defect { get; set; }
        [Column] public bool? ImageQualityMeter_Error { get; set; }
        [Column] public bool? LocationIsNot { get; set; }
        [Column] public bool? NegativeOffset { get; set; }
        [Column] public bool? PseudoDefects_Mark { get; set; }
        [Column] public bool? PseudoDefects_Obstacles { get; set; }
        [Column] public bool? RayField_FocalLengthSmall { get; set; }
        [Column] public bool? RayField_Tilt { get; set; }
        [Column] public bool? RayField_Whitehead { get; set; }
        [Column] public bool? TypeNum_Defect { get; set; }
        [Column] public bool? TypeNum_Displacement { get; set; }
        [Column] public bool? TypeNum_Error { get; set; }
        [Column] public bool? TypeNum_Position { get; set; }
        [Column] public bool? WashPiece { get; set; }
    }
}
