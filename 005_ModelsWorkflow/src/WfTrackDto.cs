/*
 * A track's id, two names and three nullable email template codes; null means no code is set.
 */
namespace Models.Workflow
{
    public class WfTrackDto
    {
        public int TrackId { get; set; }
        public string TrackName { get; set; }
        public string TrackNameEn { get; set; }
        public int? EmailUserTypeAfterTrackTemplateCode { get; set; }
        public int? EmailUserTypeRefusedAfterTrackTemplateCode { get; set; }
        public int? EmailAfterTrackTemplateCode { get; set; }
    }
}
