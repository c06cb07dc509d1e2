/*
 * One attached file of a new-hire request, with its document type code and name.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    public class NewHireRequestFilesDto
    {
        public int DocumentsTypeCode { get; set; }
        public string DocumentsTypeName { get; set; }
        public string FileName { get; set; }
    }
}
