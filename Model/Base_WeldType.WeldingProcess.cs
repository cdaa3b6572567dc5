using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The weld type's group, as the welding process (pipe) checks welder qualifications.
    /// </summary>
    public partial class Base_WeldType
    {
        [Column] public string WeldTypeGroup { get; set; }
    }
}
