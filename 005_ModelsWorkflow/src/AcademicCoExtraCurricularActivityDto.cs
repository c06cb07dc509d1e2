namespace Models.Workflow
{
    /// <summary>
    /// The co-curricular and extracurricular activity detail carried by a WfMasterRequestDto.
    /// </summary>
    public class AcademicCoExtraCurricularActivityDto
    {
        public int? CurricularActivityTypeCode { get; set; }
    }
}
