using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The view's columns the CPT report (Report/ReportPrint) reads: the discipline's name and the contract admin's Chinese name.
    /// </summary>
    public partial class View_FC_SESRelatedData
    {
        [Column] public string Discipline_Eng { get; set; }
        [Column] public string ChineseName { get; set; }
    }
}
