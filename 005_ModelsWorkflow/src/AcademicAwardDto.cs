namespace Models.Workflow
{
    /// <summary>
    /// The award detail carried by a WfMasterRequestDto.
    /// </summary>
    public class AcademicAwardDto
    {
        public int? AwardTypeCode { get; set; }
    }
}
