/*
 * Maps dbo.Weld_View_ReleaseRecovery with UsingMatId marked as primary key, so within one
 * DataContext each issue id yields one cached object, even though this is a view. Each row carries
 * the issued amount together with the returned amount, returned ends and recycle date, plus names
 * and URLs for the store man and the user.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// View: each issue of welding material with its return (发放回收记录).
    /// </summary>
    [Table(Name = "dbo.Weld_View_ReleaseRecovery")]
    public partial class Weld_View_ReleaseRecovery
    {
        [Column(IsPrimaryKey = true)] public string UsingMatId { get; set; }
        [Column] public string ProjectId { get; set; }
        [Column] public string UsingUnit { get; set; }
        [Column] public string TeamGroupName { get; set; }
        [Column] public string StoreMan { get; set; }
        [Column] public string StoreName { get; set; }
        [Column] public string StoreNameUrl { get; set; }
        [Column] public string WeldTypeId { get; set; }
        [Column] public string WeldTypeName { get; set; }
        [Column] public string WeldName { get; set; }
        [Column] public string WeldSpec { get; set; }
        [Column] public string WeldCode { get; set; }
        [Column] public string UsePosition { get; set; }
        [Column] public string UsingMan { get; set; }
        [Column] public string UsingManName { get; set; }
        [Column] public string UsingManUrl { get; set; }
        [Column] public DateTime? UsingDate { get; set; }
        /// <summary>
        /// Years, Months and Dayt are int? columns beside UsingDate; they are read as given and not
        /// computed from UsingDate here.
        /// </summary>
        [Column] public int? Years { get; set; }
        [Column] public int? Months { get; set; }
        [Column] public int? Dayt { get; set; }
        [Column] public decimal? Amount { get; set; }
        [Column] public decimal? RecycleAmount { get; set; }
        [Column] public int? ReturnMatTop { get; set; }
        [Column] public int? MatTopAmount { get; set; }
        [Column] public DateTime? RecycleDate { get; set; }
        [Column] public string Warrantybook { get; set; }
        [Column] public string Number { get; set; }
    }
}
