using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Data;

namespace DAL.Workflow.QueryExtentions
{
    /// <summary>
    /// Raw SQL helpers over the context's own connection.
    /// </summary>
    public static class SqlQueryExtentions
    {
        /// <summary>
        /// Runs the query and returns the first column of the first row, or null when there is no
        /// row.
        /// </summary>
        public static object GetSqlQueryScalar(this DbContext context, string query)
        {
            var connection = context.Database.GetDbConnection();
            bool wasClosed = connection.State == ConnectionState.Closed;
            if (wasClosed)
                connection.Open();
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    command.Transaction = context.Database.CurrentTransaction?.GetDbTransaction();
                    var value = command.ExecuteScalar();
                    return value == System.DBNull.Value ? null : value;
                }
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
        }
    }
}
