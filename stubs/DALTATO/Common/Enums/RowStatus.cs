// Stand-in for the maker's DALTATO.Common (not served by any registry): the row status codes kept
// in RowStatusCode columns (0 = deleted).
namespace DALTATO.Common.Enums
{
    public enum RowStatus : byte
    {
        Deleted = 0,
        Active = 1
    }
}
