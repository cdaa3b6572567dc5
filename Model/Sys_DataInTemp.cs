/*
 * Maps a staging table whose rows belong to a project and a user. Each row keeps a row number and
 * a time, plus up to 36 cell values held as text in Value1 to Value36.
 */
using System;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// Welding process (pipe): table Sys_DataInTemp.
    /// </summary>
    [Table(Name = "dbo.Sys_DataInTemp")]
    public partial class Sys_DataInTemp
    {
        /// <summary>
        /// TempId is the only key and has no generation declared, so the inserting code gives every
        /// staged row its id.
        /// </summary>
        [Column(IsPrimaryKey = true)] public string TempId { get; set; }
        [Column] public string ProjectId { get; set; }
        /// <summary>
        /// RowNo is nullable, so ordering staged rows by it puts rows with no number first on SQL
        /// Server.
        /// </summary>
        [Column] public int? RowNo { get; set; }
        [Column] public DateTime? Time { get; set; }
        [Column] public string ToopValue { get; set; }
        [Column] public string UserId { get; set; }
        /// <summary>
        /// The ValueN properties are declared in text order (Value1, Value10, …, Value2), which has
        /// no effect because each maps by name: Value2 is still column Value2. Every value is a
        /// string, so any number or date in it is parsed by the code that reads it.
        /// </summary>
        [Column] public string Value1 { get; set; }
        [Column] public string Value10 { get; set; }
        [Column] public string Value11 { get; set; }
        [Column] public string Value12 { get; set; }
        [Column] public string Value13 { get; set; }
        [Column] public string Value14 { get; set; }
        [Column] public string Value15 { get; set; }
        [Column] public string Value16 { get; set; }
        [Column] public string Value17 { get; set; }
        [Column] public string Value18 { get; set; }
        [Column] public string Value19 { get; set; }
        [Column] public string Value2 { get; set; }
        [Column] public string Value20 { get; set; }
        [Column] public string Value21 { get; set; }
        [Column] public string Value22 { get; set; }
        [Column] public string Value23 { get; set; }
        [Column] public string Value24 { get; set; }
        [Column] public string Value25 { get; set; }
        [Column] public string Value26 { get; set; }
        [Column] public string Value27 { get; set; }
        [Column] public string Value28 { get; set; }
        [Column] public string Value29 { get; set; }
        [Column] public string Value3 { get; set; }
        [Column] public string Value30 { get; set; }
        [Column] public string Value31 { get; set; }
        [Column] public string Value32 { get; set; }
        [Column] public string Value33 { get; set; }
        [Column] public string Value34 { get; set; }
        [Column] public string Value35 { get; set; }
        [Column] public string Value36 { get; set; }
        [Column] public string Value4 { get; set; }
        [Column] public string Value5 { get; set; }
        [Column] public string Value6 { get; set; }
        [Column] public string Value7 { get; set; }
        [Column] public string Value8 { get; set; }
        [Column] public string Value9 { get; set; }
    }
}
