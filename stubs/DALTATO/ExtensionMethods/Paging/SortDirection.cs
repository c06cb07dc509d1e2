// Stand-in for the maker's paging framework (not served by any registry): sort direction of a paged query.
namespace DALTATO.ExtensionMethods.Paging
{
    public enum SortDirection
    {
        Ascending,
        Descending,
        desc = Descending
    }
}
