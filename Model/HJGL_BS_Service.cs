/*
 * Maps dbo.HJGL_BS_Service rows through LINQ to SQL under the string key SER_ID, with code, name
 * and SER_Abbreviate text.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_Service")]
    public partial class HJGL_BS_Service
    {
        [Column(IsPrimaryKey = true)] public string SER_ID { get; set; }
        [Column] public string SER_Code { get; set; }
        [Column] public string SER_Name { get; set; }
        [Column] public string SER_Abbreviate { get; set; }
    }
}
