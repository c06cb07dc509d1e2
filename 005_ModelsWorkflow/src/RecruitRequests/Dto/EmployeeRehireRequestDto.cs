namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// The former employee a rehire request is made for.
    /// </summary>
    public class EmployeeRehireRequestDto
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
        public byte? ContractCode { get; set; }
        public System.DateTime? HiringDate { get; set; }
        public bool IsActive { get; set; }
    }
}
