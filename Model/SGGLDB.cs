using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Model
{
    /// <summary>
    /// The program's data context. Each area adds its tables in its own file as a part of this class.
    /// </summary>
    public partial class SGGLDB : DataContext
    {
        private static readonly MappingSource mappingSource = new AttributeMappingSource();

        public SGGLDB(string connection)
            : base(connection, mappingSource)
        {
        }

        public SGGLDB(IDbConnection connection)
            : base(connection, mappingSource)
        {
        }

        /// <summary>
        /// Whether the context has been disposed (a page may dispose the context of its request).
        /// </summary>
        public bool IsDisposed { get; private set; }

        protected override void Dispose(bool disposing)
        {
            IsDisposed = true;
            base.Dispose(disposing);
        }
    }
}
