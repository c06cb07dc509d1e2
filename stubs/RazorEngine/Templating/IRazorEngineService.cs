// Stand-in for RazorEngine.Templating.IRazorEngineService of RazorEngine (the served 3.3.0 lacks this API); the templating is handed on to RazorLight.
using System;

namespace RazorEngine.Templating
{
    public interface IRazorEngineService : IDisposable
    {
        bool IsTemplateCached(string name, Type modelType);
        void Compile(string templateSource, string name);
        string Run(string name, Type modelType, object model);
    }
}
