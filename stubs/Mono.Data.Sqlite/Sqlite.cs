// Stand-in for Mono.Data.Sqlite (Unity's Mono SQLite provider): hands each call on to Microsoft.Data.Sqlite, translating
// the Mono connection string "URI=file:<path>" to "Data Source=<path>".
using System;
using System.Collections.Generic;
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    /// <summary>
    /// Unlike Mono's SqliteConnection, which is a DbConnection, this one is only IDisposable, so it
    /// cannot go where a DbConnection or IDbConnection is expected.
    /// </summary>
    public sealed class SqliteConnection : IDisposable
    {
        internal readonly Ms.SqliteConnection Inner;

        public SqliteConnection(string connectionString)
        {
            Inner = new Ms.SqliteConnection(Translate(connectionString));
        }

        // "URI=file:<path>", the form the game uses; Pooling off lets the file go when the connection is disposed.
        internal static string Translate(string monoConnectionString)
        {
            const string uri = "URI=file:";
            string path = monoConnectionString.StartsWith(uri, StringComparison.OrdinalIgnoreCase)
                ? monoConnectionString.Substring(uri.Length) : monoConnectionString;
            return new Ms.SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class SqliteParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// Only AddRange is offered; Mono's collection, a DbParameterCollection, also has Add and
    /// indexers.
    /// </summary>
    public sealed class SqliteParameterCollection
    {
        internal readonly List<SqliteParameter> Items = new List<SqliteParameter>();

        public void AddRange(SqliteParameter[] values)
        {
            Items.AddRange(values);
        }
    }

    public sealed class SqliteCommand : IDisposable
    {
        private readonly Ms.SqliteCommand inner;

        public SqliteCommand(string commandText, SqliteConnection connection)
        {
            inner = new Ms.SqliteCommand(commandText, connection.Inner);
        }

        public SqliteParameterCollection Parameters { get; } = new SqliteParameterCollection();

        private Ms.SqliteCommand Prepared()
        {
            inner.Parameters.Clear();
            foreach (SqliteParameter p in Parameters.Items)
            {
                inner.Parameters.AddWithValue(p.ParameterName, p.Value ?? DBNull.Value);
            }
            return inner;
        }

        public int ExecuteNonQuery()
        {
            return Prepared().ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return Prepared().ExecuteScalar();
        }

        public SqliteDataReader ExecuteReader()
        {
            return new SqliteDataReader(Prepared().ExecuteReader());
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    /// <summary>
    /// Unlike Mono's reader, this one is not IDisposable, so a using block over it does not
    /// compile; Close ends it.
    /// </summary>
    public sealed class SqliteDataReader
    {
        private readonly Ms.SqliteDataReader inner;

        internal SqliteDataReader(Ms.SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public bool HasRows => inner.HasRows;
        public int FieldCount => inner.FieldCount;

        public bool Read()
        {
            return inner.Read();
        }

        public string GetName(int i)
        {
            return inner.GetName(i);
        }

        public object GetValue(int i)
        {
            return inner.GetValue(i);
        }

        public void Close()
        {
            inner.Close();
        }
    }
}
