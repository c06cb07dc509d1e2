/*
 * A track with an optional id, a name and a budget-overload flag.
 */
namespace Models.Workflow
{
    public class WfEmployeeTrackDto
    {
        public int? TrackId { get; set; }
        public string TrackName { get; set; }
        public bool IsOverloadBudget { get; set; }
    }
}
