using System.Linq;

namespace BLL
{
    /// <summary>
    /// Pipe size tables (HJGL_BS_SchTab): outside diameter to nominal size in inches.
    /// </summary>
    public static class HJGL_ControlService
    {
        /// <summary>
        /// The size (inches) of the outside diameter, null when the table has no such diameter.
        /// </summary>
        public static decimal? GetSizeByDia(decimal dia)
        {
            var s = Funs.DB.HJGL_BS_SchTab.FirstOrDefault(x => x.BST_Dia == dia);
            return s == null ? null : s.BST_Inch;
        }
    }
}
