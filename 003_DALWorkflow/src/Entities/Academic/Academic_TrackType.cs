/*
 * Plain entity holding TrackTypeCode, a display name and an Arabic name.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_TrackType
    {
        public int TrackTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
