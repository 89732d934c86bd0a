// Stand-in for Mono.Data.Sqlite (Unity's Mono SQLite provider): hands each call on to Microsoft.Data.Sqlite, translating
// the Mono connection string "URI=file:<path>" to "Data Source=<path>".
using System;
using System.Collections.Generic;
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    public sealed class SqliteConnection : IDisposable
    {
        internal readonly Ms.SqliteConnection Inner;

        public SqliteConnection(string connectionString)
        {
            Inner = new Ms.SqliteConnection(Translate(connectionString));
        }

        internal static string Translate(string monoConnectionString)
        {
            var builder = new Ms.SqliteConnectionStringBuilder();
            foreach (string part in monoConnectionString.Split(';'))
            {
                string item = part.Trim();
                int eq = item.IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }
                string key = item.Substring(0, eq).Trim();
                string value = item.Substring(eq + 1).Trim();
                if (key.Equals("URI", StringComparison.OrdinalIgnoreCase))
                {
                    builder.DataSource = value.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? value.Substring(5) : value;
                }
                else if (key.Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    builder.DataSource = value;
                }
            }
            builder.Pooling = false;
            return builder.ToString();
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
