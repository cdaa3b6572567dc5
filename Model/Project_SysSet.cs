/*
 * Maps each row of dbo.Project_SysSet to one setting of a ProjectId, keyed by SysSetId, with
 * SetId, SetName and SetValue held as strings.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.Project_SysSet")]
    public partial class Project_SysSet
    {
        [Column(IsPrimaryKey = true)] public string SysSetId { get; set; }
        [Column] public string SetId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string SetName { get; set; }
        [Column] public string SetValue { get; set; }
    }
}
