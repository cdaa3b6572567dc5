/*
 * Maps the view dbo.HJGL_View_CH_HotProessResult for LINQ to SQL queries.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_View_CH_HotProessResult")]
    public partial class HJGL_View_CH_HotProessResult
    {
        /// <summary>
        /// This key drives the context's identity cache, so tracking returns one object per id.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string HotProessResultId { get; set; }
        [Column] public string JOT_ID { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public bool? IsOK { get; set; }
    }
}
