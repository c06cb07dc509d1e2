/*
 * Pairs a track with a cost center string.
 */
namespace Models.Workflow
{
   public class TrackAndCostCenterCustomDto
    {
        public WfTrackDto trackNavigation { get; set; }
        public string CostCenter { get; set; }
    }
}
