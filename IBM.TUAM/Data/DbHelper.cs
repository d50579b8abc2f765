/*
 * Runs SQL on one DataSource. Each execute method opens its own connection through OpenConnection
 * and builds a command through CreateCommand, which applies the timeout, transaction and
 * parameters. After running, it clears the command's parameters so the same DbParameter objects
 * can go into another command. ExecuteReader hands its connection to the returned reader, and
 * ExecuteDataTable drains and disposes that reader. The overload of ExecuteNonQuery that takes a
 * connection runs on the caller's open connection and transaction and does not close them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using IBM.TUAM.Common;
using IBM.TUAM.Exceptions;
using Npgsql;

namespace IBM.TUAM.Data
{
    /// <summary>
    /// Runs SQL on the reporting data source. Parameters are written @name in the SQL.
    /// </summary>
    public class DbHelper
    {
        private readonly DataSource dataSource;
        /// <summary>
        /// Seconds, applied to every command created after it is set.
        /// </summary>
        private int commandTimeout = 30;

        /// <summary>
        /// The registry is read at construction, so this throws DataSourceNotFoundException when no
        /// reporting data source is named.
        /// </summary>
        public DbHelper()
            : this(DataSource.ReportingDataSource)
        {
        }

        public DbHelper(DataSource dataSource)
        {
            this.dataSource = dataSource;
        }

        /// <summary>
        /// Command timeout in seconds; 0 waits without limit.
        /// </summary>
        public int CommandTimeout
        {
            get { return commandTimeout; }
            set { commandTimeout = value; }
        }

        /// <summary>
        /// A new, closed connection to the data source.
        /// </summary>
        public DbConnection Connection
        {
            get { return dataSource.CreateConnection(); }
        }

        public DbParameter CreateParameter(string name, DbType dbType, object value)
        {
            // Stripping the leading '@' lets SQL written with @name bind to a parameter named
            // "name". TrimStart removes every leading '@', so "@@x" becomes "x".
            NpgsqlParameter parameter = new NpgsqlParameter(name.TrimStart('@'), dbType);
            // A null value is sent as DBNull.Value, that is, SQL NULL.
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }

        public object ExecuteScalar(string sqlText)
        {
            return ExecuteScalar(sqlText, null);
        }

        public object ExecuteScalar(string sqlText, IEnumerable<DbParameter> parameters)
        {
            using (DbConnection connection = OpenConnection())
            using (DbCommand command = CreateCommand(connection, null, sqlText, parameters))
            {
                try
                {
                    // Returns the first column of the first row; the using blocks then dispose the
                    // command and connection.
                    return command.ExecuteScalar();
                }
                finally
                {
                    // Runs even when execution throws, leaving the parameter objects free for
                    // reuse.
                    command.Parameters.Clear();
                }
            }
        }

        public DbDataReader ExecuteReader(string sqlText)
        {
            return ExecuteReader(sqlText, null);
        }

        /// <summary>
        /// Runs a query; the connection closes when the reader closes.
        /// </summary>
        public DbDataReader ExecuteReader(string sqlText, IEnumerable<DbParameter> parameters)
        {
            // Not in a using block, because on success the reader owns the connection.
            DbConnection connection = OpenConnection();
            try
            {
                DbCommand command = CreateCommand(connection, null, sqlText, parameters);
                // With CloseConnection, closing or disposing the reader also closes the
                // connection.
                DbDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                command.Parameters.Clear();
                return reader;
            }
            catch
            {
                // If creating the command or reader fails, no reader will close the connection, so
                // it is closed here before rethrowing.
                connection.Close();
                throw;
            }
        }

        public DataTable ExecuteDataTable(string sqlText, IEnumerable<DbParameter> parameters)
        {
            DataTable table = new DataTable();
            using (DbDataReader reader = ExecuteReader(sqlText, parameters))
            {
                // Load reads every row, and disposing the reader then closes the connection.
                table.Load(reader);
            }
            return table;
        }

        public int ExecuteNonQuery(string sqlText, IEnumerable<DbParameter> parameters)
        {
            using (DbConnection connection = OpenConnection())
            {
                return ExecuteNonQuery(connection, null, sqlText, parameters);
            }
        }

        /// <summary>
        /// The connection must already be open and stays open, and the transaction may be null. The
        /// caller owns both.
        /// </summary>
        public int ExecuteNonQuery(DbConnection connection, DbTransaction transaction, string sqlText, IEnumerable<DbParameter> parameters)
        {
            using (DbCommand command = CreateCommand(connection, transaction, sqlText, parameters))
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }
        }

        private DbConnection OpenConnection()
        {
            DbConnection connection = dataSource.CreateConnection();
            try
            {
                connection.Open();
            }
            catch (Exception e)
            {
                // The failed connection is disposed so it is not leaked, and the error is rethrown
                // with the data source name.
                connection.Dispose();
                throw new DataSourceInvalidException(dataSource.Name, e);
            }
            return connection;
        }

        private DbCommand CreateCommand(DbConnection connection, DbTransaction transaction, string sqlText, IEnumerable<DbParameter> parameters)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sqlText;
            // 0 means no limit.
            command.CommandTimeout = commandTimeout;
            command.Transaction = transaction;
            // Null parameters mean the SQL runs without any.
            if (parameters != null)
            {
                foreach (DbParameter parameter in parameters)
                {
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }
    }
}
