// Stand-in for the maker's integration manager (sign-in and permission services, not rebuilt).
namespace DALTATO.Integration
{
    public class IntegrationManagerForCore : IIntegrationManagerForCore
    {
    }
}
