using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The columns of Base_Depart that the BaseInfo pages use beyond those in Base.cs.
    /// </summary>
    public partial class Base_Depart
    {
        [Column] public string DepartLeader { get; set; }
        [Column] public string DelegatedRepresentative { get; set; }
        [Column] public string SupCheckItem { get; set; }
    }
}
