// Stand-in for the maker's SharedKernel.Global (not served by any registry): which database of
// the branch a lookup reads.
namespace SharedKernel.Global
{
    public enum DatabaseType
    {
        WFDatabase = 1
    }
}
