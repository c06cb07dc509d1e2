// Stand-in for the maker's shared kernel (not served by any registry): the quick-search text and paging of a grid.
using DALTATO.ExtensionMethods.Paging;

namespace SharedKernel.Global.Dto
{
    public class QuickSearchDto
    {
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public PagingRequest PagingRequest { get; set; }
    }
}
