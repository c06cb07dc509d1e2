/*
 * One file attached to a signature, known by its file name only.
 */
namespace Models.Workflow
{
    public class WfMasterRequestsSignatureFilesDto
    {
        public string FileName { get; set; }
    }
}
