// Stand-in for the maker's integration manager (sign-in and permission services, not rebuilt):
// the controllers take it in their constructors and call none of its members.
namespace DALTATO.Integration
{
    public interface IIntegrationManagerForCore
    {
    }
}
