// Stand-in for RazorEngine.Templating.ICachingProvider of RazorEngine (the served 3.3.0 lacks this API).
namespace RazorEngine.Templating
{
    public interface ICachingProvider
    {
        void CacheTemplate(string name);
    }
}
