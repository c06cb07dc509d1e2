// Stand-in for the maker's SharedKernel API-integration view models (not served by any registry);
// holds the namespace that the DAL imports.
namespace SharedKernel.Global.APIIntegration.ViewModel
{
    public class IntegrationViewModel
    {
    }
}
