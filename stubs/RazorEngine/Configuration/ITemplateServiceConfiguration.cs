// Stand-in for RazorEngine.Configuration.ITemplateServiceConfiguration of RazorEngine (the served 3.3.0 lacks this API).
using RazorEngine.Templating;

namespace RazorEngine.Configuration
{
    public interface ITemplateServiceConfiguration
    {
        bool DisableTempFileLocking { get; }
        ICachingProvider CachingProvider { get; }
    }
}
