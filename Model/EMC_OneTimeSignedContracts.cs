/*
 * Maps dbo.EMC_OneTimeSignedContracts for LINQ to SQL: one signed contract file of a one-time
 * contract, tied to it by OneTimeContractsId.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The signed contract files of a one-time contract; FileType "1" contract, "2" changed contract.
    /// </summary>
    [Table(Name = "dbo.EMC_OneTimeSignedContracts")]
    public partial class EMC_OneTimeSignedContracts
    {
        [Column(IsPrimaryKey = true)] public string FileId { get; set; }
        [Column] public string OneTimeContractsId { get; set; }
        [Column] public string FileName { get; set; }
        /// <summary>
        /// FileType holds the code as a string, so tests compare it with "1" or "2".
        /// </summary>
        [Column] public string FileType { get; set; }
        [Column] public string FileTypeCode { get; set; }
        [Column] public string UploadMan { get; set; }
        [Column] public DateTime? UploadDate { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
