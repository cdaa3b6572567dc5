using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<HJGL_PW_JointInfo> HJGL_PW_JointInfo => GetTable<HJGL_PW_JointInfo>();
    }
}
