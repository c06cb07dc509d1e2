namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The details of a vehicle request.
    /// </summary>
    public class WfVehiclesRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
