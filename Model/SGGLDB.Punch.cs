/*
 * Exposes one entity type, View_Punch, as a query on SGGLDB.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<View_Punch> View_Punch => GetTable<View_Punch>();
    }
}
