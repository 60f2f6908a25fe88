// Stand-in for the phone's local database (LINQ to SQL on SQL CE): one XML file in isolated storage,
// <Database><TableName><Row Column="value" .../></TableName></Database>; a missing attribute is null.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Data.Linq.Mapping;
using System.Xml.Linq;

namespace System.Data.Linq.Mapping
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TableAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ColumnAttribute : Attribute
    {
        public string Storage { get; set; }
        public string DbType { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsDbGenerated { get; set; }
    }
}

namespace System.Data.Linq
{
    public class DataContext : IDisposable
    {
        readonly string file;
        readonly Dictionary<Type, ITable> tables = new Dictionary<Type, ITable>();

        /// <summary>connectionString: "Data Source=isostore:/NAME".</summary>
        public DataContext(string connectionString)
        {
            file = connectionString.Split(';')[0].Split(new[] { "isostore:/" }, StringSplitOptions.None).Last();
        }

        /// <summary>
        /// Nothing is ever written to Log in this stub, while LINQ to SQL writes its generated SQL
        /// there.
        /// </summary>
        public TextWriter Log { get; set; }

        string FilePath => Path.Combine(IsolatedStorageFile.GetUserStoreForApplication().Directory, file);

        public bool DatabaseExists() { return File.Exists(FilePath); }
        /// <summary>
        /// Unlike LINQ to SQL, which creates a table for each mapped entity type, this stub writes
        /// only an empty Database root. A table element first appears when SubmitChanges writes it.
        /// </summary>
        public void CreateDatabase() { new XDocument(new XElement("Database")).Save(FilePath); }

        public Table<T> GetTable<T>() where T : class
        {
            if (!tables.TryGetValue(typeof(T), out var table))
                tables[typeof(T)] = table = new Table<T>(XDocument.Load(FilePath).Root.Element(Table<T>.Name));
            return (Table<T>)table;
        }

        /// <summary>Writes back every table this context read, with its changed and inserted rows.</summary>
        public void SubmitChanges()
        {
            var document = XDocument.Load(FilePath);
            foreach (var table in tables.Values)
            {
                document.Root.Element(table.TableName)?.Remove();
                document.Root.Add(table.Save());
            }
            document.Save(FilePath);
        }

        public void Dispose() { }
    }

    internal interface ITable
    {
        string TableName { get; }
        XElement Save();
    }

    public sealed class Table<T> : IEnumerable<T>, ITable where T : class
    {
        internal static readonly string Name = typeof(T).GetCustomAttribute<TableAttribute>().Name;
        static readonly List<(PropertyInfo Property, ColumnAttribute Column)> columns = typeof(T).GetProperties()
            .Select(p => (p, p.GetCustomAttribute<ColumnAttribute>())).Where(c => c.Item2 != null).ToList();

        readonly List<T> rows;
        readonly List<T> inserted = new List<T>();

        internal Table(XElement table)
        {
            rows = table == null ? new List<T>() : table.Elements().Select(Read).ToList();
        }

        string ITable.TableName => Name;

        public void InsertOnSubmit(T entity) { inserted.Add(entity); }

        static T Read(XElement row)
        {
            var entity = Activator.CreateInstance<T>();
            foreach (var (property, _) in columns)
            {
                var text = (string)row.Attribute(property.Name);
                if (text == null) continue;
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(entity, type == typeof(DateTime)
                    ? DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                    : Convert.ChangeType(text, type, CultureInfo.InvariantCulture));
            }
            return entity;
        }

        XElement ITable.Save()
        {
            foreach (var entity in inserted)
            {
                foreach (var (property, column) in columns.Where(c => c.Column.IsDbGenerated))
                    property.SetValue(entity, rows.Select(r => Convert.ToInt32(property.GetValue(r))).DefaultIfEmpty(0).Max() + 1);
                rows.Add(entity);
            }
            inserted.Clear();
            return new XElement(Name, rows.Select(r => new XElement("Row", columns
                .Select(c => c.Property.GetValue(r)
                    is object value ? new XAttribute(c.Property.Name, value is DateTime d ? d.ToString("o") : Convert.ToString(value, CultureInfo.InvariantCulture)) : null))));
        }

        public IEnumerator<T> GetEnumerator() { return rows.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
