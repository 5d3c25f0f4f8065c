// Stand-in for SQL Server (not part of the library): a DbProviderFactory whose connections
// run the library's T-SQL on a SQLite file. Used by the example and the tests only.
using System.Data.Common;
using System.IO;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public const string InvariantName = "SqlServerStandIn";

        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        public override DbConnection CreateConnection()
        {
            return new SqlServerStandInConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new SqlServerStandInCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new SqliteParameter();
        }

        /// <summary>
        /// Registers the stand-in under its invariant name, so that a connection string whose
        /// providerName is "SqlServerStandIn" uses it.
        /// </summary>
        public static void Register()
        {
            DbProviderFactories.RegisterFactory(InvariantName, Instance);
        }

        /// <summary>
        /// Makes a new, empty database file for the connection string and runs the schema script
        /// (T-SQL DDL) in it.
        /// </summary>
        public static void CreateDatabase(string connectionString, string schemaFile)
        {
            SqliteConnection.ClearAllPools();
            File.Delete(new SqliteConnectionStringBuilder(connectionString).DataSource);
            using (SqlServerStandInConnection connection = new SqlServerStandInConnection(connectionString))
            {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = File.ReadAllText(schemaFile);
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
