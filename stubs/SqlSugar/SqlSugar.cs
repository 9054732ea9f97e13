// A small replacement for the SqlSugar ORM, which no package registry here serves. It holds only
// the members that WeltaRa.Entity and WeltaRa.Service call, and hands the SQL work on to linq2db
// over Microsoft.Data.Sqlite. DbType.Access is a plain stand-in for the Jet OLEDB engine, a
// Windows component: the file that the connection string's Data Source names is opened as SQLite.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.DataProvider.SQLite;
using LinqToDB.Mapping;
using Microsoft.Data.Sqlite;

namespace SqlSugar
{
    /// <summary>
    /// Column attribute; linq2db reads it as its own ColumnAttribute, so the entities give the schema.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class SugarColumnAttribute : ColumnAttribute
    {
        public bool IsNullable
        {
            get { return CanBeNull; }
            set { CanBeNull = value; }
        }
    }

    public enum DbType
    {
        Sqlite,
        /// <summary>
        /// Stand-in for the Jet OLEDB engine: the Data Source file is opened as SQLite.
        /// </summary>
        Access,
    }

    public enum InitKeyType
    {
        Attribute,
    }

    public enum OrderByType
    {
        Asc,
        Desc,
    }

    public class ConnectionConfig
    {
        public string ConnectionString { get; set; }
        public DbType DbType { get; set; }
        public bool IsAutoCloseConnection { get; set; }
        public InitKeyType InitKeyType { get; set; }
    }

    public class SqlSugarClient
    {
        private readonly ConnectionConfig _config;
        private readonly DataConnection _db;

        public SqlSugarClient(ConnectionConfig config)
        {
            _config = config;
            var connectionString = config.ConnectionString;
            if (config.DbType == DbType.Access)
            {
                // Access stand-in: keep the file that Data Source names and drop the OLEDB keywords
                // (Provider, the password and the rest), which SQLite does not take.
                var oledb = new DbConnectionStringBuilder { ConnectionString = connectionString };
                connectionString = new SqliteConnectionStringBuilder { DataSource = (string)oledb["Data Source"] }.ToString();
            }
            _db = SQLiteTools.CreateDataConnection(connectionString, SQLiteProvider.Microsoft);
            CodeFirst = new CodeFirstProvider(this);
            Ado = new AdoProvider(this);
        }

        public CodeFirstProvider CodeFirst { get; private set; }

        public AdoProvider Ado { get; private set; }

        internal DataConnection Db { get { return _db; } }

        /// <summary>
        /// Runs one operation, closing the connection afterwards when IsAutoCloseConnection is set.
        /// </summary>
        internal TResult Run<TResult>(Func<DataConnection, TResult> operation)
        {
            try
            {
                return operation(_db);
            }
            finally
            {
                if (_config.IsAutoCloseConnection) _db.Close();
            }
        }

        public SugarQueryable<T> Queryable<T>() where T : class
        {
            return new SugarQueryable<T>(this, _db.GetTable<T>());
        }

        public InsertableProvider<T> Insertable<T>(T item) where T : class
        {
            return new InsertableProvider<T>(this, item);
        }

        public UpdateableProvider<T> Updateable<T>(T item) where T : class
        {
            return new UpdateableProvider<T>(this, item);
        }

        public DeleteableProvider<T> Deleteable<T>() where T : class
        {
            return new DeleteableProvider<T>(this);
        }

        /// <summary>
        /// x => x.Key == id, where Key is the property marked IsPrimaryKey; id may be the key's string form.
        /// </summary>
        internal static Expression<Func<T, bool>> KeyEquals<T>(object id)
        {
            var key = typeof(T).GetProperties().First(p => p.GetCustomAttributes<SugarColumnAttribute>().Any(a => a.IsPrimaryKey));
            var x = Expression.Parameter(typeof(T), "x");
            var value = Expression.Constant(Convert.ChangeType(id, key.PropertyType), key.PropertyType);
            return Expression.Lambda<Func<T, bool>>(Expression.Equal(Expression.Property(x, key), value), x);
        }
    }

    public class CodeFirstProvider
    {
        private readonly SqlSugarClient _client;

        internal CodeFirstProvider(SqlSugarClient client)
        {
            _client = client;
        }

        /// <summary>
        /// Creates the table of each type that the database does not hold yet.
        /// </summary>
        public void InitTables(Type[] entityTypes)
        {
            var create = typeof(CodeFirstProvider).GetMethod(nameof(CreateTable), BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var type in entityTypes)
            {
                create.MakeGenericMethod(type).Invoke(this, null);
            }
        }

        private void CreateTable<T>() where T : class
        {
            _client.Run(db => db.CreateTable<T>(tableOptions: TableOptions.CreateIfNotExists));
        }
    }

    public class AdoProvider
    {
        private readonly SqlSugarClient _client;

        internal AdoProvider(SqlSugarClient client)
        {
            _client = client;
        }

        public DbConnection Connection { get { return _client.Db.TryGetDbConnection() ?? _client.Db.OpenDbConnection(); } }

        public void Open()
        {
            _client.Db.OpenDbConnection();
        }

        /// <summary>
        /// Runs the SQL and maps its columns by name onto T.
        /// </summary>
        public List<T> SqlQuery<T>(string sql)
        {
            return _client.Run(db => db.Query<T>(sql).ToList());
        }
    }

    public class SugarQueryable<T> where T : class
    {
        private readonly SqlSugarClient _client;
        private IQueryable<T> _query;

        internal SugarQueryable(SqlSugarClient client, IQueryable<T> query)
        {
            _client = client;
            _query = query;
        }

        public SugarQueryable<T> Where(Expression<Func<T, bool>> expression)
        {
            _query = _query.Where(expression);
            return this;
        }

        public SugarQueryable<T> OrderBy<TKey>(Expression<Func<T, TKey>> expression, OrderByType type = OrderByType.Asc)
        {
            _query = type == OrderByType.Asc ? _query.OrderBy(expression) : _query.OrderByDescending(expression);
            return this;
        }

        public List<T> ToList()
        {
            return _client.Run(db => _query.ToList());
        }

        /// <summary>
        /// One page of the matches (pageIndex counts from 1); totalNumber gets the count of all matches.
        /// </summary>
        public List<T> ToPageList(int pageIndex, int pageSize, ref int totalNumber)
        {
            var total = 0;
            var items = _client.Run(db =>
            {
                total = _query.Count();
                return _query.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
            });
            totalNumber = total;
            return items;
        }

        public int Count()
        {
            return _client.Run(db => _query.Count());
        }

        public int Count(Expression<Func<T, bool>> expression)
        {
            return _client.Run(db => _query.Count(expression));
        }

        /// <summary>
        /// The first match, or null when nothing matches.
        /// </summary>
        public T First(Expression<Func<T, bool>> expression)
        {
            return _client.Run(db => _query.FirstOrDefault(expression));
        }

        /// <summary>
        /// The row with this primary key, or null.
        /// </summary>
        public T InSingle(object id)
        {
            return First(SqlSugarClient.KeyEquals<T>(id));
        }
    }

    public class InsertableProvider<T> where T : class
    {
        private readonly SqlSugarClient _client;
        private readonly T _item;

        internal InsertableProvider(SqlSugarClient client, T item)
        {
            _client = client;
            _item = item;
        }

        /// <summary>
        /// Inserts the item and returns the identity that the database gave it.
        /// </summary>
        public int ExecuteReturnIdentity()
        {
            return _client.Run(db => db.InsertWithInt32Identity(_item));
        }
    }

    public class UpdateableProvider<T> where T : class
    {
        private readonly SqlSugarClient _client;
        private readonly T _item;

        internal UpdateableProvider(SqlSugarClient client, T item)
        {
            _client = client;
            _item = item;
        }

        /// <summary>
        /// The callers pass true: the row to change is the one with the item's primary key.
        /// </summary>
        public UpdateableProvider<T> Where(bool isByPrimaryKey)
        {
            return this;
        }

        /// <summary>
        /// Updates the row with the item's primary key and returns the rows changed.
        /// </summary>
        public int ExecuteCommand()
        {
            return _client.Run(db => db.Update(_item));
        }
    }

    public class DeleteableProvider<T> where T : class
    {
        private readonly SqlSugarClient _client;
        private object _id;

        internal DeleteableProvider(SqlSugarClient client)
        {
            _client = client;
        }

        public DeleteableProvider<T> In(object id)
        {
            _id = id;
            return this;
        }

        /// <summary>
        /// Deletes the row with the given primary key and returns the rows removed.
        /// </summary>
        public int ExecuteCommand()
        {
            return _client.Run(db => db.GetTable<T>().Where(SqlSugarClient.KeyEquals<T>(_id)).Delete());
        }
    }
}
