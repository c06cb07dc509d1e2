// Stand-in for the maker's file storage (LocalStorageManagement): keeps the workflow attachments in
// a local folder (setting WORKFLOW_STORAGE_ROOT, else "Storage" beside the program). It sits in the
// namespace its callers import.
using System;
using System.IO;

namespace DALTATO.Exceptions
{
    public class LocalStorageManagement
    {
        private static string Root =>
            Environment.GetEnvironmentVariable("WORKFLOW_STORAGE_ROOT") is { Length: > 0 } root
                ? root
                : Path.Combine(AppContext.BaseDirectory, "Storage");

        /// <summary>
        /// The folder of a request's attachments: WorkFlow/{request type}/{request id}.
        /// </summary>
        public string GetWorkFlowPathAttachment(double requestId, Enum requestType)
        {
            return Path.Combine(Root, "WorkFlow", requestType.ToString(), requestId.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The folder of the files saved with one signature step of a request.
        /// </summary>
        public string GetWorkFlowPathAttachmentForSignature(double requestId, Enum requestType, int stepNumber)
        {
            return Path.Combine(GetWorkFlowPathAttachment(requestId, requestType), "Signatures", stepNumber.ToString());
        }

        /// <summary>
        /// Writes the Base64 content as the named file in the folder, creating the folder and
        /// replacing a file of that name.
        /// </summary>
        public void SaveFile(string folder, string base64Content, string fileName)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(fileName)), Convert.FromBase64String(base64Content));
        }
    }
}
