using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;

namespace BLL
{
    /// <summary>
    /// Copies the mapped columns of one entity onto another (the update methods of the welding card services).
    /// </summary>
    internal static class HJGL_EntityCopy
    {
        public static void CopyColumns<T>(T from, T to)
        {
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                var col = p.GetCustomAttributes(typeof(ColumnAttribute), true).OfType<ColumnAttribute>().FirstOrDefault();
                if (col != null && !col.IsPrimaryKey)
                {
                    p.SetValue(to, p.GetValue(from, null), null);
                }
            }
        }
    }
}
