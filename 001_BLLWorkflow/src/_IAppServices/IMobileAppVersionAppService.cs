/*
 * Declares one check that takes app and API version numbers plus two update flags, returning
 * MobileAppVersionDto.
 */
using Models.Workflow;

namespace BLL.Workflow._IAppServices
{
    public interface IMobileAppVersionAppService
    {
        MobileAppVersionDto CheckWorkFlowMobileAppVersionNumber(int mobileAppVersionNumber, int MobileApiVersionNumber, bool isEnforceUpdate, bool needUpdate);
    }
}
