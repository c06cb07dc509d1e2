namespace Models.Workflow.Helpdesk
{
    /// <summary>
    /// The details of a helpdesk request.
    /// </summary>
    public class WfHelpdeskRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
        public int HelpdeskTypeCode { get; set; }
        public int AppModuleCode { get; set; }
    }
}
