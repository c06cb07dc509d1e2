/*
 * Renders Razor template text against a model, keeping compiled templates in one RazorEngine
 * service keyed by the SHA-256 of the text. Each RazorParse first deletes a batch of leftover
 * RazorEngine_* temp entries, then compiles the template when its key is not cached and runs it.
 * Once 200 distinct keys are tracked, the next new template causes the whole engine to be disposed
 * and recreated with an empty key set.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using RazorEngine;
using RazorEngine.Configuration;
using RazorEngine.Templating;

namespace BLL.Workflow.Helper
{
    public sealed class RazorTemplateEngine : IRazorTemplateEngine, IDisposable
    {
        private const int MaxCachedTemplates = 200;

        private readonly object _syncRoot = new object();
        /// <summary>
        /// Static, so compilation and temp-file cleanup are serialized across all instances, not
        /// just within one.
        /// </summary>
        private static readonly object TempFilesLock = new object();
        /// <summary>
        /// Holds compiled keys only so they can be counted against the limit; the byte value is
        /// unused.
        /// </summary>
        private readonly ConcurrentDictionary<string, byte> _templateKeys = new ConcurrentDictionary<string, byte>();

        private IRazorEngineService _razorEngine;
        private bool _disposed;

        public RazorTemplateEngine()
        {
            _razorEngine = CreateEngine();
        }
        /// <summary>
        /// Because '.' does not match a newline, a tag that spans lines is left in place.
        /// </summary>
        public string HTMLStripper(string body)
        {
            // Removes everything between '<' and the nearest '>' and decodes only &nbsp;, so
            // "<b>Hi</b>&nbsp;there" becomes "Hi there".
            return System.Text.RegularExpressions.Regex.Replace(body, "<.*?>", string.Empty).Replace("&nbsp;", " ");
        }

        public string RazorParse(string body, object model)
        {
            // Null or blank text, or a null model, renders as an empty string, as does any compile
            // or run failure below.
            if (string.IsNullOrWhiteSpace(body) || model == null)
                return string.Empty;

            ClearRazorTempFiles();

            try
            {
                var templateKey = GenerateTemplateKey(body);

                // Checked before compiling, so a reset happens first and the new template then
                // goes into the fresh engine.
                EnsureTemplateCacheLimit(templateKey);

                if (!_razorEngine.IsTemplateCached(templateKey, null))
                {
                    lock (TempFilesLock) _razorEngine.Compile(body, templateKey);
                    _templateKeys.TryAdd(templateKey, 0);
                }

                return _razorEngine.Run(templateKey, null, model);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Runs before every parse and removes at most 20 files and 20 directories per call, so a
        /// large backlog is cleared over several calls; failures on single entries are skipped.
        /// </summary>
        private void ClearRazorTempFiles()
        {
            lock (TempFilesLock)
            try
            {
                var tempPath = System.IO.Path.GetTempPath();

                foreach (var folder in System.IO.Directory.GetFiles(tempPath, "RazorEngine_*").Take(20))
                {
                    try
                    {
                        System.IO.File.Delete(folder);
                    }
                    catch
                    {
                        // ignore
                    }
                }

                foreach (var folder in System.IO.Directory.GetDirectories(tempPath, "RazorEngine_*").Take(20))
                {
                    try
                    {
                        System.IO.Directory.Delete(folder, true);
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }
            catch
            {
                // ignore
            }
        }

        public void Dispose()
        {
            if (_disposed) return;

            _razorEngine?.Dispose();
            _disposed = true;
        }

        private void EnsureTemplateCacheLimit(string templateKey)
        {
            if (_templateKeys.ContainsKey(templateKey))
                return;

            if (_templateKeys.Count < MaxCachedTemplates)
                return;

            lock (_syncRoot)
            {
                if (_templateKeys.ContainsKey(templateKey))
                    return;

                if (_templateKeys.Count < MaxCachedTemplates)
                    return;

                // A reset drops every compiled template, and later calls recompile on demand.
                // Example: with 200 keys tracked, a new template finds Count not below 200, so the
                // engine is replaced and Count becomes 0 before that template compiles.
                _razorEngine?.Dispose();
                _razorEngine = CreateEngine();
                _templateKeys.Clear();
            }
        }

        private static IRazorEngineService CreateEngine()
        {
            return RazorEngineService.Create(new TemplateServiceConfiguration
            {
                DisableTempFileLocking = true,
                CachingProvider = new DefaultCachingProvider(_ => { })
            });
        }
        /// <summary>
        /// Yields 64 uppercase hex characters; identical texts share one key and compile once.
        /// </summary>
        private static string GenerateTemplateKey(string body)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(body));
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }
    }
}
