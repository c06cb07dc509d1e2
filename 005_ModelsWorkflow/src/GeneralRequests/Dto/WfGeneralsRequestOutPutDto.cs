namespace Models.Workflow.GeneralRequests.Dto
{
    /// <summary>
    /// The details of a general request with its type.
    /// </summary>
    public class WfGeneralsRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
        public GeneralRequestTypeDto GeneralRequestTypeCodeNavigation { get; set; }
    }
}
