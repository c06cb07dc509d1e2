// Stand-in for the maker's DALTATO.ArchitectureBase (not served by any registry): the contract a
// repository of one domain entity type declares.
namespace DALTATO.ArchitectureBase.IRepositories
{
    public interface IDomainRepository<T> where T : class
    {
    }
}
