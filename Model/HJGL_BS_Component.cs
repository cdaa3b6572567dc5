/*
 * Maps dbo.HJGL_BS_Component rows through LINQ to SQL; COM_ID is the string key, with a code and a
 * name alongside.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    [Table(Name = "dbo.HJGL_BS_Component")]
    public partial class HJGL_BS_Component
    {
        [Column(IsPrimaryKey = true)] public string COM_ID { get; set; }
        [Column] public string COM_Code { get; set; }
        [Column] public string COM_Name { get; set; }
    }
}
