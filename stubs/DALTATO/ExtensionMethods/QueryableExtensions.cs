// Stand-in for the maker's DALTATO.ExtensionMethods (not served by any registry): conditional
// filters on queries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DALTATO.ExtensionMethods
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// Applies the filter only when the condition holds.
        /// </summary>
        public static IQueryable<T> WhereIf<T>(this IQueryable<T> query, bool condition, Expression<Func<T, bool>> predicate)
        {
            return condition ? query.Where(predicate) : query;
        }

        /// <summary>
        /// Applies the filter only when the condition holds, on a list in memory.
        /// </summary>
        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition, Func<T, bool> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }
    }
}
