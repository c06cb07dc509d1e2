namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// The details of an employee assignment request.
    /// </summary>
    public class WfAssignmentRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
        public int MasterRequestCode { get; set; }
        public int ContractCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
    }
}
