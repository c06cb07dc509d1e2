// Part of the SQLite stand-in of SQL Server (see ConnectionStringData, which opens it): a SQLite
// connection whose commands turn the T-SQL forms that the code's SQL uses into SQLite's, so the
// given SQL stays as written.
using Microsoft.Data.Sqlite;
using System.Text.RegularExpressions;

namespace SharedKernel.Global
{
    public class SqliteTSqlConnection : SqliteConnection
    {
        public SqliteTSqlConnection(string connectionString) : base(connectionString)
        {
        }

        public override SqliteCommand CreateCommand()
        {
            return new TSqlCommand { Connection = this, CommandTimeout = DefaultTimeout, Transaction = Transaction };
        }

        /// <summary>
        /// SQLite inserts given keys as they are, so the IDENTITY_INSERT switches go; Unicode
        /// literals (N'text') become plain literals ('text'); CONVERT(DATE, x) becomes date(x); and
        /// a join nested in another (JOIN b JOIN c ON x ON y, inner joins) takes both conditions
        /// (ON x AND y).
        /// </summary>
        public static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"(\bIF\s[^;]*?)?\bSET\s+IDENTITY_INSERT\s[^;]*;?", string.Empty, RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            sql = Regex.Replace(sql, @"\bCONVERT\(\s*DATE\s*,\s*([^()]*?)\s*\)", "date($1)", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\bON\b((?:(?!\b(?:JOIN|WHERE|ON)\b)[^;'])+?)\bON\b", "ON$1AND", RegexOptions.IgnoreCase);
        }

        private class TSqlCommand : SqliteCommand
        {
            public override string CommandText
            {
                get => base.CommandText;
                set => base.CommandText = ToSqlite(value);
            }
        }
    }
}
