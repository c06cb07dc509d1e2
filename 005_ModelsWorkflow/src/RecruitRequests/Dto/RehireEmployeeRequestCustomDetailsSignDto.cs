namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A rehire request's details with the signature being taken on it.
    /// </summary>
    public class RehireEmployeeRequestCustomDetailsSignDto : RehireEmployeeRequestDetailsDto
    {
        public WfMasterRequestsSignatureDto Signature { get; set; }
    }
}
