/*
 * Adds accessors for shared tables to SGGLDB. Each property calls GetTable<T>() on every read, so
 * a query built from one runs through the SGGLDB instance it was read from.
 */
using System.Data.Linq;

namespace Model
{
    public partial class SGGLDB
    {
        public Table<AttachFile> AttachFile => GetTable<AttachFile>();
        public Table<Base_ProjectType> Base_ProjectType => GetTable<Base_ProjectType>();
        public Table<AudiFlow> AudiFlow => GetTable<AudiFlow>();
        public Table<Common_NoticeSign> Common_NoticeSign => GetTable<Common_NoticeSign>();
        /// <summary>
        /// View_Common_Notice and View_Common_NoticeSign come through Table&lt;T&gt; like the
        /// tables; the accessor itself does not make them read-only.
        /// </summary>
        public Table<View_Common_Notice> View_Common_Notice => GetTable<View_Common_Notice>();
        public Table<View_Common_NoticeSign> View_Common_NoticeSign => GetTable<View_Common_NoticeSign>();
        public Table<Common_LawRegulation> Common_LawRegulation => GetTable<Common_LawRegulation>();
        public Table<Common_ConstructionStandardList> Common_ConstructionStandardList => GetTable<Common_ConstructionStandardList>();
        public Table<Common_FileManage> Common_FileManage => GetTable<Common_FileManage>();
    }
}
