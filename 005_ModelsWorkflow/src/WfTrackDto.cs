namespace Models.Workflow
{
    public class WfTrackDto
    {
        public int? EmailUserTypeAfterTrackTemplateCode { get; set; }
        public int? EmailUserTypeRefusedAfterTrackTemplateCode { get; set; }
    }
}
