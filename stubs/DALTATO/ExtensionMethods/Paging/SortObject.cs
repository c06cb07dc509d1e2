// Stand-in for the maker's paging framework (not served by any registry): one sort column of a paged query.
namespace DALTATO.ExtensionMethods.Paging
{
    public class SortObject
    {
        public string ColumnName { get; set; }
        public SortDirection SortDirection { get; set; }
    }
}
