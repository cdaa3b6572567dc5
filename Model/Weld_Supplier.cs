/*
 * Maps dbo.Weld_Supplier, keyed by SupplierId, the id name that Weld_StockIn.SupplierId also
 * carries; the code and name are separate text columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Suppliers of welding material.
    /// </summary>
    [Table(Name = "dbo.Weld_Supplier")]
    public partial class Weld_Supplier
    {
        [Column(IsPrimaryKey = true)] public string SupplierId { get; set; }
        [Column] public string SupplierCode { get; set; }
        [Column] public string SupplierName { get; set; }
        [Column] public string Remark { get; set; }
    }
}
