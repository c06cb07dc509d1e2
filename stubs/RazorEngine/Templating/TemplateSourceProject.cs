// Part of the RazorEngine stand-in: the template sources given to RazorEngineService.Compile, served to RazorLight by name.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RazorLight.Razor;

namespace RazorEngine.Templating
{
    internal sealed class TemplateSourceProject : RazorLightProject
    {
        private readonly ConcurrentDictionary<string, string> _sources = new ConcurrentDictionary<string, string>();

        public bool Contains(string name) => _sources.ContainsKey(name);

        public void Add(string name, string source) => _sources[name] = source;

        public void Remove(string name) => _sources.TryRemove(name, out _);

        public void Clear() => _sources.Clear();

        public override Task<RazorLightProjectItem> GetItemAsync(string templateKey)
        {
            // RazorEngineService only asks for names it was given, so the source is always there.
            _sources.TryGetValue(templateKey, out var source);
            return Task.FromResult<RazorLightProjectItem>(new TextSourceRazorProjectItem(templateKey, source));
        }

        public override Task<IEnumerable<RazorLightProjectItem>> GetImportsAsync(string templateKey)
        {
            return Task.FromResult(Enumerable.Empty<RazorLightProjectItem>());
        }
    }
}
