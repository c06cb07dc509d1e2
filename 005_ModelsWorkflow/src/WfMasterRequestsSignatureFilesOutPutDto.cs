/*
 * Declares an output DTO class with no members.
 */
namespace Models.Workflow
{
    public class WfMasterRequestsSignatureFilesOutPutDto
    {
    }
}
