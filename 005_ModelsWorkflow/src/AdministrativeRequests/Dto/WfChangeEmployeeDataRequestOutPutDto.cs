namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// One changed datum of a change-employee-data request.
    /// </summary>
    public class WfChangeEmployeeDataRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
