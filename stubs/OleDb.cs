// Stand-in for System.Data.OleDb (Mono's throws "OleDb is not implemented"): the members the pages call, handed on to SQLite through Mono.Data.Sqlite.
using System;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbException : Exception
    {
        /// <summary>
        /// Newlines in the SQLite message become spaces. The library's OleDbException is sealed and
        /// has no public constructor like this one.
        /// </summary>
        public OleDbException(Exception inner)
            : base(inner.Message.Replace("\r\n", " ").Replace("\n", " "), inner)
        {
        }
    }

    public class OleDbConnection
    {
        internal readonly SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            // The string goes straight to SQLite, so it takes SQLite's keys rather than an OLE DB
            // string with a Provider.
            Connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            try
            {
                Connection.Open();
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex);
            }
        }

        public void Close()
        {
            Connection.Close();
        }
    }

    public class OleDbParameterCollection
    {
        private readonly SqliteCommand command;

        internal OleDbParameterCollection(SqliteCommand command)
        {
            this.command = command;
        }

        /// <summary>
        /// Binds by position, as OLE DB does: the name is not passed on, so each value takes the
        /// next "?".
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            command.Parameters.Add(new SqliteParameter { Value = value ?? DBNull.Value });
        }
    }

    public class OleDbCommand
    {
        private readonly SqliteCommand command;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            command = new SqliteCommand(commandText, connection.Connection);
            Parameters = new OleDbParameterCollection(command);
        }

        public OleDbParameterCollection Parameters { get; private set; }

        public OleDbDataReader ExecuteReader()
        {
            try
            {
                return new OleDbDataReader(command.ExecuteReader());
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex);
            }
        }

        public int ExecuteNonQuery()
        {
            try
            {
                return command.ExecuteNonQuery();
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex);
            }
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public object this[string name]
        {
            get { return reader[name]; }
        }

        public bool Read()
        {
            try
            {
                return reader.Read();
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex);
            }
        }

        public void Close()
        {
            reader.Close();
        }
    }
}
