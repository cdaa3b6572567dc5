/*
 * Plain class with no mapping attributes, so a data context cannot query or save it as a table.
 * Every field is a string except SignDate, a DateTime? that stays null until assigned.
 */
using System;

namespace Model
{
    /// <summary>质量评级页的一行（未存库的评级条目）</summary>
    public class QualityRatingItem
    {
        public string QualityRatingId { get; set; }
        public string CH_TrustItemID { get; set; }
        public string ProjectCode { get; set; }
        public string ISO_IsoNo { get; set; }
        public string JOT_QualifiedLevel { get; set; }
        public string JOT_JointNo { get; set; }
        public string WED_Code { get; set; }
        public string FilmNum { get; set; }
        public string SignMan { get; set; }
        public DateTime? SignDate { get; set; }
        public string IsPass { get; set; }
        public string DefectResult { get; set; }
    }
}
