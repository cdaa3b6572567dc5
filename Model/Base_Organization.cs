/*
 * Maps dbo.Base_Organization, one row for each person, with post, card number and contact details.
 */
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// People of a unit's organization in a project.
    /// </summary>
    [Table(Name = "dbo.Base_Organization")]
    public partial class Base_Organization
    {
        [Column(IsPrimaryKey = true)] public string OrganizationId { get; set; }
        /// <summary>
        /// ProjectId and UnitId are plain string columns with no declared association, so nothing
        /// in this mapping checks that they match existing rows.
        /// </summary>
        [Column] public string ProjectId { get; set; }
        [Column] public string UnitId { get; set; }
        [Column] public string Post { get; set; }
        [Column] public string CardNo { get; set; }
        [Column] public string PersonName { get; set; }
        [Column] public string Telephone { get; set; }
        [Column] public string CellPhone { get; set; }
        [Column] public string Email { get; set; }
    }
}
