// Stand-in for the maker's paging framework (not served by any registry): which page of a query to return, and its sort.
namespace DALTATO.ExtensionMethods.Paging
{
    public class PagingRequest
    {
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public SortObject[] Sort { get; set; }
    }
}
