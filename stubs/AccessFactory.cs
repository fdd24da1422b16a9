// Stand-in for the Microsoft Access database engine, which does not run here (Mono's OleDb
// throws NotImplementedException). Connections come from Mono's SQLite provider; the data
// adapter rewrites the two Access forms of the given SQL that SQLite refuses before Fill.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Stubs
{
    public sealed class AccessFactory : DbProviderFactory
    {
        public static readonly AccessFactory Instance = new AccessFactory();

        private static DbProviderFactory Sqlite
        {
            get { return DbProviderFactories.GetFactory("Mono.Data.Sqlite"); }
        }

        public override DbConnection CreateConnection()
        {
            return Sqlite.CreateConnection();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new AccessDataAdapter();
        }

        private sealed class AccessDataAdapter : DbDataAdapter
        {
            protected override int Fill(DataTable[] dataTables, int startRecord, int maxRecords, IDbCommand command, CommandBehavior behavior)
            {
                // Access takes an alias that starts with a digit; SQLite needs it bracketed.
                string sql = Regex.Replace(command.CommandText, @"(?<=\bAS\s+)(\d\w*)", "[$1]", RegexOptions.IgnoreCase);
                // A closing integer constant in a GROUP BY list groups nothing in Access but is a
                // column number in SQLite.
                sql = Regex.Replace(sql, @"(\bGROUP BY\b[^)]*?)\s*,\s*\d+(?=\s*\))", "$1", RegexOptions.IgnoreCase);
                // A zero column of a UNION takes the type of the union in Access; SQLite types a column
                // without declared type by its first row, which would make amounts whole numbers.
                command.CommandText = Regex.Replace(sql, @"(?<![\w.])0(?=\s+AS\b)", "0.0", RegexOptions.IgnoreCase);
                return base.Fill(dataTables, startRecord, maxRecords, command, behavior);
            }
        }
    }
}
