// Stand-in for SQL Server (not part of the library): a SQLite command whose text is
// translated from T-SQL as it is set.
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class SqlServerStandInCommand : SqliteCommand
    {
        public override string CommandText
        {
            get { return base.CommandText; }
            set { base.CommandText = TSqlTranslator.Translate(value); }
        }
    }
}
