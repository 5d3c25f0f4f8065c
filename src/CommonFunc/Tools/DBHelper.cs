using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace CommonFunc.Tools
{
    /// <summary>
    /// T-SQL database access over the ADO.NET provider that the connection string's
    /// providerName names (System.Data.SqlClient for SQL Server).
    /// </summary>
    public class DBHelper
    {
        private readonly string connectionName;

        public DBHelper(string connectionName)
        {
            this.connectionName = connectionName;
        }

        /// <summary>
        /// Runs the query and returns its rows as one table whose cells may be overwritten.
        /// </summary>
        public DataSet getDataSet(string sql, params SqlParameter[] parameters)
        {
            using (DbConnection connection = OpenConnection())
            using (DbCommand command = CreateCommand(connection, sql, parameters))
            using (DbDataReader reader = command.ExecuteReader())
            {
                DataSet ds = new DataSet();
                ds.Tables.Add(new DataTable());
                new ReaderAdapter().FillFrom(ds.Tables[0], reader);
                return ds;
            }
        }

        /// <summary>
        /// The first column of the first row, or null when the query returns no row.
        /// </summary>
        public object getScalar(string sql, params SqlParameter[] parameters)
        {
            using (DbConnection connection = OpenConnection())
            using (DbCommand command = CreateCommand(connection, sql, parameters))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Runs the statement and returns the number of rows it affected.
        /// </summary>
        public int executeUpdate(string sql)
        {
            using (DbConnection connection = OpenConnection())
            using (DbCommand command = CreateCommand(connection, sql, null))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the statements in one transaction: all are committed, or, when one fails, all are
        /// rolled back and false is returned.
        /// </summary>
        public bool executeBatchSql(List<string> sqls)
        {
            using (DbConnection connection = OpenConnection())
            using (DbTransaction transaction = connection.BeginTransaction())
            {
                try
                {
                    foreach (string sql in sqls)
                    {
                        using (DbCommand command = CreateCommand(connection, sql, null))
                        {
                            command.Transaction = transaction;
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                    return true;
                }
                catch (DbException)
                {
                    transaction.Rollback();
                    return false;
                }
            }
        }

        private DbConnection OpenConnection()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connectionName];
            DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection();
            connection.ConnectionString = settings.ConnectionString;
            connection.Open();
            return connection;
        }

        private static DbCommand CreateCommand(DbConnection connection, string sql, SqlParameter[] parameters)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (SqlParameter parameter in parameters ?? new SqlParameter[0])
            {
                DbParameter copy = command.CreateParameter();
                copy.ParameterName = parameter.ParameterName;
                copy.Value = parameter.Value ?? DBNull.Value;
                command.Parameters.Add(copy);
            }
            return command;
        }

        /// <summary>
        /// Fills a table from a reader the way a data adapter does (no keys, no read-only
        /// columns), for providers that have no adapter of their own.
        /// </summary>
        private class ReaderAdapter : DbDataAdapter
        {
            public int FillFrom(DataTable table, IDataReader reader)
            {
                return Fill(table, reader);
            }
        }
    }
}
