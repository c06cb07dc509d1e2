// Stand-in for the maker's DALTATO.ArchitectureBase (not served by any registry): marks a domain
// entity; holds the namespace that repository contracts import.
namespace DALTATO.ArchitectureBase.Entities
{
    public interface IEntity
    {
    }
}
