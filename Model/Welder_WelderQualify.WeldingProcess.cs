using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Columns the welding process (pipe) pages read.
    /// </summary>
    public partial class Welder_WelderQualify
    {
        [Column] public DateTime? LimitDate { get; set; }
        [Column] public string WeldType { get; set; }
    }
}
