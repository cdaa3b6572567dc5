/*
 * Maps one signed contract file of dbo.FC_SignedContracts, keyed by a string FileId and linked to
 * its contract by the nullable FC_ID.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The signed contract files of a framework contract (FC_SESRelatedData.ID).
    /// </summary>
    [Table(Name = "dbo.FC_SignedContracts")]
    public partial class FC_SignedContracts
    {
        /// <summary>
        /// FileId is assigned by the caller, not by the database.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string FileId { get; set; }
        [Column] public int? FC_ID { get; set; }
        [Column] public string FileName { get; set; }
        /// <summary>
        /// The type column is FileType here but FileTypeId in FC_ContractManagement, so code shared
        /// between the two file tables must name each one separately.
        /// </summary>
        [Column] public string FileType { get; set; }
        [Column] public string FileTypeCode { get; set; }
        [Column] public string UploadMan { get; set; }
        [Column] public DateTime? UploadDate { get; set; }
        [Column] public string Remark { get; set; }
        [Column] public string AttachUrl { get; set; }
    }
}
