/*
 * Reports app and API version numbers, whether an update is enforced, and whether one is needed.
 */
namespace Models.Workflow
{
    public class MobileAppVersionDto
    {
        public int MobileAppVersionNumber { get; set; }
        public int MobileApiVersionNumber { get; set; }
        public bool IsEnforceUpdate { get; set; }
        public bool NeedUpdate { get; set; }
    }
}
