using System;
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace CommonFunc
{
    /// <summary>
    /// 中控数据库访问类. Despite its name it talks MySQL, over MySql.Data, to the connection
    /// string "centralControl" of the caller's App.config. Errors propagate to the caller.
    /// </summary>
    public static class DbHelperSQLServer
    {
        public const string ConnectionName = "centralControl";

        /// <summary>
        /// Runs the SQL (one or more statements) and returns its result sets, one table each.
        /// </summary>
        public static DataSet Query(string sql, params MySqlParameter[] parameters)
        {
            using (MySqlConnection connection = OpenConnection())
            using (MySqlCommand command = CreateCommand(connection, sql, parameters))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
            {
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// Runs the SQL and returns the number of rows it affected.
        /// </summary>
        public static int ExecuteNonQuery(string sql, params MySqlParameter[] parameters)
        {
            using (MySqlConnection connection = OpenConnection())
            using (MySqlCommand command = CreateCommand(connection, sql, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the SQL and returns the first column of the first row of its first result set,
        /// or null when there is no row or the value is NULL.
        /// </summary>
        public static object ExecuteScalar(string sql, params MySqlParameter[] parameters)
        {
            using (MySqlConnection connection = OpenConnection())
            using (MySqlCommand command = CreateCommand(connection, sql, parameters))
            {
                object obj = command.ExecuteScalar();
                return obj == DBNull.Value ? null : obj;
            }
        }

        private static MySqlConnection OpenConnection()
        {
            MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings[ConnectionName].ConnectionString);
            connection.Open();
            return connection;
        }

        private static MySqlCommand CreateCommand(MySqlConnection connection, string sql, MySqlParameter[] parameters)
        {
            MySqlCommand command = new MySqlCommand(sql, connection);
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters);
            }
            return command;
        }
    }
}
