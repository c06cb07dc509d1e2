// Stand-in for the maker's DALTATO.Dapper data layer (not served by any registry): runs SQL through
// Dapper on a SqlConnection opened for the call.
using Dapper;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DALTATO.Dapper
{
    public static class DapperDataLayer
    {
        public static IEnumerable<T> Query<T>(string connectionString, string sql, Dictionary<string, object> parameters = null)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                return connection.Query<T>(sql, ToParameters(parameters)).ToList();
            }
        }

        public static IEnumerable<dynamic> Query(string connectionString, string sql, Dictionary<string, object> parameters = null)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                return connection.Query(sql, ToParameters(parameters)).ToList();
            }
        }

        public static int Execute(string connectionString, string sql, Dictionary<string, object> parameters = null)
        {
            using (var connection = new SqlConnection(connectionString))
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
