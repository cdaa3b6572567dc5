/*
 * Exposes the HJGL_BS_Equipment table as a query on SGGLDB.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<HJGL_BS_Equipment> HJGL_BS_Equipment => GetTable<HJGL_BS_Equipment>();
    }
}
