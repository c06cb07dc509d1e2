namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The delegation (Emp_Delegation row) a delegation request asks to activate.
    /// </summary>
    public class EmployeeDelegationRequestDto
    {
        public int MasterRequestCode { get; set; }
        public int DelegationId { get; set; }
    }
}
