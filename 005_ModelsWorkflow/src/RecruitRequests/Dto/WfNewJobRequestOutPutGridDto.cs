namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A row of the new job request search grid.
    /// </summary>
    public class WfNewJobRequestOutPutGridDto
    {
        public int MasterRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public System.DateTime? RequestDate { get; set; }
        public byte DepartmentApproval { get; set; }
        public bool Canceled { get; set; }
        public string SectionCode { get; set; }
    }
}
