// Stand-in for RazorEngine.Configuration.TemplateServiceConfiguration of RazorEngine (the served 3.3.0 lacks this API).
// RazorLight compiles in memory, so no temporary files are written or locked whatever DisableTempFileLocking says.
using RazorEngine.Templating;

namespace RazorEngine.Configuration
{
    public class TemplateServiceConfiguration : ITemplateServiceConfiguration
    {
        public bool DisableTempFileLocking { get; set; }
        public ICachingProvider CachingProvider { get; set; }
    }
}
