/*
 * Shows a keeping type by code and name with a selected flag.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    public class KeepingDto
    {
        public int KeepingTypeCode { get; set; }
        public string KeepingTypeName { get; set; }
        public bool IsSelected { get; set; }
    }
}
