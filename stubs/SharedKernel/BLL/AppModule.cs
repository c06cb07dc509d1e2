// Stand-in for the maker's application module codes (SharedKernel.BLL, not served by any registry).
namespace SharedKernel.BLL
{
    public enum AppModule
    {
        Hr = 1
    }
}
