using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The framework contracts with the names of their contractor, discipline and people (the part the FC list, contract, template, SSR and punishment pages read).
    /// </summary>
    [Table(Name = "dbo.View_FC_SESRelatedData")]
    public partial class View_FC_SESRelatedData
    {
        [Column(IsPrimaryKey = true)] public int ID { get; set; }
        [Column] public string FO_NO { get; set; }
        [Column] public string Contractor { get; set; }
        [Column] public string Discipline { get; set; }
        [Column] public string Contract_Admin { get; set; }
        [Column] public string Main_Coordinator { get; set; }
        [Column] public string User_Representative { get; set; }
        [Column] public string MCDept { get; set; }
        [Column] public string FC_Status { get; set; }
        [Column] public string Type { get; set; }
    }
}
