/*
 * Maps the view dbo.HJGL_View_JointInfo, which holds a joint id and its project, for LINQ to SQL.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_View_JointInfo")]
    public partial class HJGL_View_JointInfo
    {
        [Column(IsPrimaryKey = true)] public string JOT_ID { get; set; }
        [Column] public string ProjectId { get; set; }
    }
}
