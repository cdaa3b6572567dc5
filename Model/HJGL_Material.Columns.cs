using System.Data.Linq.Mapping;

namespace Model
{
    // Columns that the HJGL material, import and report pages add to tables of other parts (db/54_hjgl_material.sql).
    public partial class HJGL_BS_SchTab
    {
        [Column] public string BST_DN { get; set; }
    }

    public partial class HJGL_BO_Batch
    {
        [Column] public bool? IsPrintRTTestingResult { get; set; }
    }

    public partial class Project_SysSet
    {
        [Column] public bool? IsAuto { get; set; }
    }
}
