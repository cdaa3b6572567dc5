/*
 * A plain class with no table or column attributes, so the data context has no table for it and
 * code creates and fills its instances. Its three decimal fields are nullable, so an unset value
 * stays null rather than 0.
 */
namespace Model
{
    /// <summary>
    /// One joint row of a daily weld report, as the weld report page shows and edits it.
    /// </summary>
    public class HJGL_SpRpWeldReportItem
    {
        /// <summary>
        /// Several ids have a display text further down: JOT_CellWelderID with JOT_CellWelder,
        /// JOT_FloorWelderID with JOT_FloorWelder, and WLO_CodeID with WLO_Code. Setting one member
        /// of a pair does not set the other.
        /// </summary>
        public string JOT_CellWelderID { get; set; }
        public decimal? JOT_Dia { get; set; }
        public decimal? JOT_DoneDin { get; set; }
        public string JOT_FloorWelderID { get; set; }
        public string JOT_ID { get; set; }
        public string JOT_JointAttribute { get; set; }
        public string JOT_Location { get; set; }
        public string JOT_Sch { get; set; }
        public decimal? JOT_Size { get; set; }
        public string JOT_WeldMat { get; set; }
        public string JOT_WeldSilk { get; set; }
        public string WLO_CodeID { get; set; }
        public string WME_ID { get; set; }
        public string ISO_IsoNo { get; set; }
        public string JOT_JointNo { get; set; }
        public string JOT_CellWelder { get; set; }
        public string JOT_FloorWelder { get; set; }
        public string WLO_Code { get; set; }
    }
}
