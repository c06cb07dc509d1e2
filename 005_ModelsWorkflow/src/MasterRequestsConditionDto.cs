/*
 * Links a master request condition code to a master request code.
 */
namespace Models.Workflow
{
    public class MasterRequestsConditionDto
    {
        public int MasterRequestConditionCode { get; set; }
        public int MasterRequestCode { get; set; }
    }
}
