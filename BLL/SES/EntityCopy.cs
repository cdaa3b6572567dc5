using System.Data.Linq.Mapping;
using System.Reflection;

namespace BLL
{
    /// <summary>
    /// The SES edit pages save a record by passing a new object with the form's values and the record's id.
    /// </summary>
    public static class EntityCopy
    {
        /// <summary>
        /// Copies every mapped column of from that holds a value onto to, the key apart.
        /// </summary>
        public static void SetValues<T>(T from, T to)
        {
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                var column = p.GetCustomAttribute<ColumnAttribute>();
                if (column == null || column.IsPrimaryKey)
                {
                    continue;
                }
                object value = p.GetValue(from, null);
                if (value != null)
                {
                    p.SetValue(to, value, null);
                }
            }
        }
    }
}
