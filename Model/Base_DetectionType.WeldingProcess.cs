using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The detection type's system type (db/30_start_tables.sql adds the column), as the trust pages read it.
    /// </summary>
    public partial class Base_DetectionType
    {
        [Column] public string SysType { get; set; }
    }
}
