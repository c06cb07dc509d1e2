// Stand-in for the maker's paging framework (not served by any registry): one page of rows and the count of all matching rows.
using System.Collections.Generic;

namespace DALTATO.ExtensionMethods.Paging
{
    public class PagingResult<T>
    {
        public List<T> Items { get; set; } = new List<T>();
        public int Count { get; set; }
    }
}
