/*
 * A request type's id, two names and an icon string.
 */
namespace Models.Workflow
{
    public class WfRequestTypeListDto
    {
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public string Icon { get; set; }
    }
}
