// Stand-in for RazorEngine.Templating.RazorEngineService of RazorEngine (the served 3.3.0 lacks this API).
// Templates are compiled and rendered by the served RazorLight 2.3.1.
using System;
using RazorEngine.Configuration;
using RazorLight;

namespace RazorEngine.Templating
{
    public class RazorEngineService : IRazorEngineService
    {
        private readonly TemplateSourceProject _project = new TemplateSourceProject();
        private readonly ITemplateServiceConfiguration _configuration;
        private RazorLightEngine _engine;

        private RazorEngineService(ITemplateServiceConfiguration configuration)
        {
            _configuration = configuration;
            _engine = new RazorLightEngineBuilder()
                .UseProject(_project)
                .UseMemoryCachingProvider()
                .Build();
        }

        public static IRazorEngineService Create(ITemplateServiceConfiguration configuration)
        {
            return new RazorEngineService(configuration);
        }

        public bool IsTemplateCached(string name, Type modelType)
        {
            return _project.Contains(name);
        }

        /// <summary>
        /// Compiles the template now (a template that does not compile throws here) and keeps the
        /// compiled page in RazorLight's memory cache under the name.
        /// </summary>
        public void Compile(string templateSource, string name)
        {
            _project.Add(name, templateSource);
            try
            {
                Engine.CompileTemplateAsync(name).GetAwaiter().GetResult();
            }
            catch
            {
                _project.Remove(name);
                throw;
            }
            _configuration?.CachingProvider?.CacheTemplate(name);
        }

        public string Run(string name, Type modelType, object model)
        {
            if (!_project.Contains(name))
                throw new InvalidOperationException($"No template named '{name}' was compiled.");

            var template = Engine.CompileTemplateAsync(name).GetAwaiter().GetResult();
            return Engine.RenderTemplateAsync(template, model).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            _project.Clear();
            _engine = null;
        }

        private RazorLightEngine Engine => _engine ?? throw new ObjectDisposedException(nameof(RazorEngineService));
    }
}
