// Stand-in for the maker's DALTATO.Dapper data layer (not served by any registry): runs SQL through
// Dapper on a connection opened for the call (SQL Server, or its SQLite stand-in).
using Dapper;
using SharedKernel.Global;
using System.Collections.Generic;
using System.Linq;

namespace DALTATO.Dapper
{
    public static class DapperDataLayer
    {
        public static IEnumerable<T> Query<T>(string connectionString, string sql, Dictionary<string, object> parameters = null)
        {
            using (var connection = ConnectionStringData.CreateConnection(connectionString))
            {
                return connection.Query<T>(sql, ToParameters(parameters)).ToList();
            }
        }

        public static IEnumerable<dynamic> Query(string connectionString, string sql, Dictionary<string, object> parameters = null)
        {
            using (var connection = ConnectionStringData.CreateConnection(connectionString))
            {
                return connection.Query(sql, ToParameters(parameters)).ToList();
            }
        }

        public static int Execute(string connectionString, string sql, Dictionary<string, object> parameters = null)
        {
            using (var connection = ConnectionStringData.CreateConnection(connectionString))
            {
                return connection.Execute(sql, ToParameters(parameters));
            }
        }

        private static DynamicParameters ToParameters(Dictionary<string, object> parameters)
        {
            return parameters == null ? null : new DynamicParameters(parameters);
        }
    }
}
