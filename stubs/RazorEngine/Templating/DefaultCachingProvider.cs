// Stand-in for RazorEngine.Templating.DefaultCachingProvider of RazorEngine (the served 3.3.0 lacks this API).
// The compiled templates themselves live in RazorLight's memory cache; this provider reports each
// cached template name to the cleanup callback given at construction.
using System;

namespace RazorEngine.Templating
{
    public class DefaultCachingProvider : ICachingProvider
    {
        private readonly Action<string> _registerForCleanup;

        public DefaultCachingProvider(Action<string> registerForCleanup)
        {
            _registerForCleanup = registerForCleanup;
        }

        public void CacheTemplate(string name)
        {
            _registerForCleanup?.Invoke(name);
        }
    }
}
