// Stand-in for the maker's paging framework (not served by any registry): sorts a query by the
// requested columns, then cuts out the requested page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DALTATO.ExtensionMethods.Paging
{
    public static class PagingExtensions
    {
        public static PagingResult<T> ToPagingResult<T>(this IQueryable<T> query, PagingRequest request)
        {
            request ??= new PagingRequest();
            var sorted = query;
            bool first = true;
            foreach (var sort in request.Sort ?? Array.Empty<SortObject>())
            {
                var property = typeof(T).GetProperties().FirstOrDefault(p => string.Equals(p.Name, sort?.ColumnName, StringComparison.OrdinalIgnoreCase));
                if (property == null)
                    continue;
                var row = Expression.Parameter(typeof(T), "x");
                var key = Expression.Lambda(Expression.Property(row, property), row);
                string method = (first ? "OrderBy" : "ThenBy") + (sort.SortDirection == SortDirection.Descending ? "Descending" : "");
                sorted = (IQueryable<T>)typeof(Queryable).GetMethods()
                    .Single(m => m.Name == method && m.GetParameters().Length == 2)
                    .MakeGenericMethod(typeof(T), property.PropertyType)
                    .Invoke(null, new object[] { sorted, key });
                first = false;
            }
            int pageSize = request.PageSize > 0 ? request.PageSize : 10;
            int pageNumber = request.PageNumber > 0 ? request.PageNumber : 1;
            return new PagingResult<T>
            {
                Count = query.Count(),
                Items = sorted.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList()
            };
        }

        public static PagingResult<T> ToPagingResult<T>(this IEnumerable<T> items, PagingRequest request)
        {
            return items.AsQueryable().ToPagingResult(request);
        }
    }
}
