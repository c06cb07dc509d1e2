using System;
using System.IO;
using System.Threading.Tasks;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The files the workflow keeps in cloud storage: one folder per plan, addressed by the path
    /// parts given (container, then sub folders). No cloud storage client is referenced here, so the
    /// folders live under the storage root (setting WORKFLOW_STORAGE_ROOT, else "Storage" beside
    /// the program), in Azure/{plan}/{parts}.
    /// </summary>
    public class AzureStorageManagement
    {
        private readonly string _folder;

        public AzureStorageManagement(AzureServicePlanEnum plan, params string[] pathParts)
        {
            string root = Environment.GetEnvironmentVariable("WORKFLOW_STORAGE_ROOT") is { Length: > 0 } r
                ? r
                : Path.Combine(AppContext.BaseDirectory, "Storage");
            _folder = Path.Combine(root, "Azure", plan.ToString(), Path.Combine(pathParts));
        }

        /// <summary>
        /// The content of the file in this folder; null when it does not exist.
        /// </summary>
        public async Task<byte[]> ReadEmployeeFile(string fileName)
        {
            string path = Path.Combine(_folder, fileName);
            if (!File.Exists(path))
                return null;
            return await File.ReadAllBytesAsync(path);
        }

        /// <summary>
        /// Deletes this folder with everything in it (nothing happens when it does not exist).
        /// </summary>
        public Task DeleteFolder()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
            return Task.CompletedTask;
        }
    }
}
