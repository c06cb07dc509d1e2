namespace Models.Workflow
{
    /// <summary>
    /// The sponsorship detail carried by a WfMasterRequestDto.
    /// </summary>
    public class AcademicSponserDto
    {
        public int? FundStatusCode { get; set; }
    }
}
