/*
 * Adds the remaining FC_SESRelatedData columns: people and their contacts, creation and
 * modification stamps, budget figures and flags. As with the other partial, each property maps to
 * the column with its own name, so the properties across the partials form the set of columns read
 * and written.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The rest of a contract's columns: those SESRelatedData, its edit and contract management windows read and write.
    /// </summary>
    public partial class FC_SESRelatedData
    {
        [Column] public string Allocation { get; set; }
        [Column] public string BuyerId { get; set; }
        [Column] public string ConnectedTransaction { get; set; }
        [Column] public string ConstRecords { get; set; }
        [Column] public string Cost_Checker { get; set; }
        /// <summary>
        /// CreateDate, CreatePerson, ModifyDate and ModifyPerson are plain columns. Nothing in the
        /// class fills them, so the code that saves a row has to set them.
        /// </summary>
        [Column] public DateTime? CreateDate { get; set; }
        [Column] public string CreatePerson { get; set; }
        [Column] public DateTime? DateIn { get; set; }
        [Column] public string Email { get; set; }
        /// <summary>
        /// ExceedLimit is a nullable int and IfExtend a nullable bool. A null is stored as SQL NULL
        /// and is distinct from 0 or false in queries.
        /// </summary>
        [Column] public int? ExceedLimit { get; set; }
        [Column] public string FOTypeId { get; set; }
        [Column] public bool? IfExtend { get; set; }
        /// <summary>
        /// InitialAllocation and InitialBudget are nullable decimals, while Allocation above is a
        /// string column.
        /// </summary>
        [Column] public decimal? InitialAllocation { get; set; }
        [Column] public decimal? InitialBudget { get; set; }
        [Column] public string MainHead { get; set; }
        [Column] public string MainHeadContact { get; set; }
        [Column] public DateTime? ModifyDate { get; set; }
        [Column] public string ModifyPerson { get; set; }
        [Column] public string PreviousFO { get; set; }
        [Column] public string ProjectManager { get; set; }
        [Column] public string ProjectManagerContact { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string SafetyOfficer { get; set; }
        [Column] public string SafetyOfficerContact { get; set; }
    }
}
