using BLL.Workflow._IAppServices;
using DAL.Workflow;
using Models.Workflow;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    public class MobileAppVersionAppService : IMobileAppVersionAppService
    {
        private readonly IUnitOfWork _unitOfWork;

        public MobileAppVersionAppService(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Compares the caller's app and API versions with the stored versions: an update is
        /// needed when a newer app version is stored, and enforced when a newer version is marked
        /// so or the stored API version is newer than the caller's. The flags passed in stay set.
        /// The answer carries the newest stored version numbers (the caller's when none is stored).
        /// </summary>
        public MobileAppVersionDto CheckWorkFlowMobileAppVersionNumber(int mobileAppVersionNumber, int MobileApiVersionNumber, bool isEnforceUpdate, bool needUpdate)
        {
            var versions = _unitOfWork.MobileAppVersionRepo.GetWorkFlowVersionNumbersList();
            var latest = versions.OrderByDescending(v => v.MobileAppVersionNumber).FirstOrDefault();
            var newer = versions.Where(v => v.MobileAppVersionNumber > mobileAppVersionNumber).ToList();

            needUpdate = needUpdate || newer.Count > 0;
            isEnforceUpdate = isEnforceUpdate || newer.Any(v => v.IsEnforceUpdate)
                || (latest != null && latest.MobileApiVersionNumber > MobileApiVersionNumber);

            return new MobileAppVersionDto
            {
                MobileAppVersionNumber = latest?.MobileAppVersionNumber ?? mobileAppVersionNumber,
                MobileApiVersionNumber = latest?.MobileApiVersionNumber ?? MobileApiVersionNumber,
                IsEnforceUpdate = isEnforceUpdate,
                NeedUpdate = needUpdate || isEnforceUpdate
            };
        }
    }
}
