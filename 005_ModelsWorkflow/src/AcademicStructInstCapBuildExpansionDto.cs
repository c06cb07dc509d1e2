namespace Models.Workflow
{
    /// <summary>
    /// The capability-building expansion detail carried by a WfMasterRequestDto.
    /// </summary>
    public class AcademicStructInstCapBuildExpansionDto
    {
        public int? ActivityTypeCode { get; set; }
    }
}
