using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The contractors as the drop-down lists show them.
    /// </summary>
    [Table(Name = "dbo.View_Contractor_DropDownValue")]
    public partial class View_Contractor_DropDownValue
    {
        [Column(IsPrimaryKey = true)] public string ContractorId { get; set; }
        [Column] public string Contractor { get; set; }
    }
}
