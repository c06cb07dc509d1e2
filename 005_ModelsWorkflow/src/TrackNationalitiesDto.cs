/*
 * Links a track to a nationality code and holds a navigation property for the track.
 */
namespace Models.Workflow
{
   public class TrackNationalitiesDto
    {
        public int? TrackNationalityCode { get; set; }
        public int TrackId { get; set; }
        public byte NationalityCode { get; set; }

        public virtual WfTrackDto WF_Track { get; set; }
    }
}
