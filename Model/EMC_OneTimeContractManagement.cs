/*
 * Maps dbo.EMC_OneTimeContractManagement for LINQ to SQL: one uploaded management file of a
 * one-time contract, tied to it by OneTimeContractsId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The contract management files of a one-time contract (FileTypeId: Base_FileType).
    /// </summary>
    [Table(Name = "dbo.EMC_OneTimeContractManagement")]
    public partial class EMC_OneTimeContractManagement
    {
        /// <summary>
        /// FileId is a string key the caller assigns; it is not generated.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string FileId { get; set; }
        [Column] public string OneTimeContractsId { get; set; }
        [Column] public string FileName { get; set; }
        [Column] public string FileTypeId { get; set; }
        [Column] public string FileTypeCode { get; set; }
        [Column] public string UploadMan { get; set; }
        [Column] public DateTime? UploadDate { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
