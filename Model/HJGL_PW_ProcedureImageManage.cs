/*
 * Maps the image rows of dbo.HJGL_PW_ProcedureImageManage. Each row holds an AttachUrl and
 * content, matched by JOTY_ID, JST_ID, WME_ID and a thickness.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_PW_ProcedureImageManage")]
    public partial class HJGL_PW_ProcedureImageManage
    {
        [Column(IsPrimaryKey = true)] public string ImageId { get; set; }
        [Column] public string AttachUrl { get; set; }
        [Column] public string ImageContent { get; set; }
        [Column] public string JOTY_ID { get; set; }
        [Column] public string JST_ID { get; set; }
        /// <summary>
        /// Thickness is a decimal?, so a lookup by thickness compares exact decimal values.
        /// </summary>
        [Column] public decimal? Thickness { get; set; }
        [Column] public string WME_ID { get; set; }
    }
}
