/*
 * Pairs a request type id with its mobile flag.
 */
namespace Models.Workflow
{
    public class WfRequestTypeIdAndIsMobileDto
    {
        public int RequestTypeId { get; set; }
        public bool IsMobile { get; set; }
    }
}
