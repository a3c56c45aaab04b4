/*
 * Executes one stored procedure per call and returns each result set it yields as a table of a
 * DataSet. The constructor only stores the settings. Each DBExecuteProc call builds a new
 * connection and adapter, choosing MySqlConnector or OLE DB by the flag, and disposes the
 * connection before returning. No connection is kept between calls.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using MySqlConnector;

namespace RENBEMEX.Data
{
    /// <summary>
    /// Runs stored procedures on the feed database, through MySQL when it is enabled, else through
    /// OLE DB with the given provider
    /// </summary>
    public class DBManager
    {
        private string m_Provider;
        private string m_Server;
        private string m_Database;
        private string m_UserId;
        private string m_Password;
        /// <summary>
        /// Command timeout in seconds, applied to every command this class creates.
        /// </summary>
        private int m_TimeOut;
        private bool m_EnableMySql;

        public DBManager(string provider, string server, string database, string userId, string password, int timeOut, bool enableMySql)
        {
            m_Provider = provider;
            m_Server = server;
            m_Database = database;
            m_UserId = userId;
            m_Password = password;
            m_TimeOut = timeOut;
            m_EnableMySql = enableMySql;
        }

        /// <summary>
        /// Runs the stored procedure with the given parameters (name and value) and returns its
        /// result sets, one table each
        /// </summary>
        public DataSet DBExecuteProc(string procedureName, DictionaryEntry[] parameters)
        {
            DbConnection connection;
            DbDataAdapter adapter;
            if (m_EnableMySql)
            {
                // The stored provider name plays no part on this path. Only server, database, user
                // and password go into the builder, so port and other options keep
                // MySqlConnector's defaults.
                MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
                builder.Server = m_Server;
                builder.Database = m_Database;
                builder.UserID = m_UserId;
                builder.Password = m_Password;
                connection = new MySqlConnection(builder.ConnectionString);
                adapter = new MySqlDataAdapter();
            }
            else
            {
                // The OLE DB string is plain concatenation of the stored values. For example,
                // provider P, server S and database D give Provider=P;Data Source=S;Initial
                // Catalog=D;User ID=...;Password=....
                connection = new OleDbConnection("Provider=" + m_Provider + ";Data Source=" + m_Server + ";Initial Catalog=" + m_Database + ";User ID=" + m_UserId + ";Password=" + m_Password);
                adapter = new OleDbDataAdapter();
            }

            using (connection)
            {
                DbCommand command = connection.CreateCommand();
                command.CommandText = procedureName;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = m_TimeOut;
                if (parameters != null)
                {
                    foreach (DictionaryEntry entry in parameters)
                    {
                        DbParameter parameter = command.CreateParameter();
                        parameter.ParameterName = entry.Key.ToString();
                        // A null value becomes DBNull.Value, which the providers send as SQL NULL.
                        parameter.Value = entry.Value ?? DBNull.Value;
                        command.Parameters.Add(parameter);
                    }
                }
                adapter.SelectCommand = command;
                DataSet result = new DataSet();
                // Fill opens the still-closed connection itself, runs the command and closes it
                // again. It adds one table per result set, named Table, Table1 and so on; a
                // procedure with no result set leaves the DataSet empty.
                adapter.Fill(result);
                return result;
            }
        }
    }
}
