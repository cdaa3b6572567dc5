/*
 * Adds repair, hardness and heat treatment columns to the joint entity as another part of the
 * partial class. Its [Column] marks join those of the part that declares the table, so LINQ to SQL
 * reads and writes them on the same dbo.HJGL_PW_JointInfo rows.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Joint columns the repairs, hardness tests and heat treatments write back.
    /// </summary>
    public partial class HJGL_PW_JointInfo
    {
        /// <summary>
        /// Trust and result dates are nullable, so a joint can exist with none of them set.
        /// </summary>
        [Column] public DateTime? HardTrustDate { get; set; }
        /// <summary>
        /// A bool? has three states: true, false, and null when nothing is stored.
        /// </summary>
        [Column] public bool? HardTestResultOK { get; set; }
        [Column] public DateTime? HardTestResultDate { get; set; }
        [Column] public DateTime? HotProessTrustDate { get; set; }
        [Column] public DateTime? HotProessResultDate { get; set; }
        /// <summary>
        /// Each method has one flag column per round, numbered 1 to 3, so this class can record at
        /// most three rounds for each method.
        /// </summary>
        [Column] public bool? MT_IsRepair1 { get; set; }
        [Column] public bool? MT_IsRepair2 { get; set; }
        [Column] public bool? MT_IsRepair3 { get; set; }
        [Column] public bool? PT_IsRepair1 { get; set; }
        [Column] public bool? PT_IsRepair2 { get; set; }
        [Column] public bool? PT_IsRepair3 { get; set; }
        [Column] public bool? UT_IsRepair1 { get; set; }
        [Column] public bool? UT_IsRepair2 { get; set; }
        [Column] public bool? UT_IsRepair3 { get; set; }
        [Column] public bool? PAUT_IsRepair1 { get; set; }
        [Column] public bool? PAUT_IsRepair2 { get; set; }
        [Column] public bool? PAUT_IsRepair3 { get; set; }
        /// <summary>
        /// RT rounds store a film string and an int count instead of a flag, and both may be null.
        /// </summary>
        [Column] public string RT1_RepairFilm { get; set; }
        [Column] public int? RT1_RepairNum { get; set; }
        [Column] public string RT2_RepairFilm { get; set; }
        [Column] public int? RT2_RepairNum { get; set; }
        [Column] public string RT3_RepairFilm { get; set; }
        [Column] public int? RT3_RepairNum { get; set; }
    }
}
