/*
 * Links a track to a general type by code and holds navigation properties for both.
 */
using Models.Workflow.BasicData.Dto;

namespace Models.Workflow
{
   public class TrackGeneralTypeDto
    {
        public int TrackGeneralTypeCode { get; set; }
        public int TrackId { get; set; }
        public byte GeneralTypeCode { get; set; }

        public virtual GeneralTypeDto GeneralType { get; set; }
        public virtual WfTrackDto WF_Track { get; set; }
    }
}
