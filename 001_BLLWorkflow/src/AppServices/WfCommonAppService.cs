using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using Models.Workflow;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    public class WfCommonAppService : IWfCommonAppService
    {
        private readonly IUnitOfWork _unitOfWork;

        public WfCommonAppService(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Signatures of the request type that wait on their signer now (pending, at the signer's
        /// turn, on a pending request). LastSignatureDate is the date of the request's latest
        /// signature action, or its creation date when nobody has signed yet. With isAutoApproval,
        /// cancelled requests are left out.
        /// </summary>
        public List<NotificationRequestDto> GetPendingRequestSigLstByUser(int requestTypeId, bool isAutoApproval)
        {
            var signatures = _unitOfWork.MasterRequestRepo.GetAllSignatures()
                .Where(s => s.MasterRequestCodeNavigation.RequestTypeCode == requestTypeId
                            && s.Approved == (byte)Approved.Pending
                            && s.Turn == (byte)WfTurns.SignaturePendingYourTurn
                            && s.MasterRequestCodeNavigation.DepartmentApproval == (byte)departmentApproval.Pending);
            if (isAutoApproval)
                signatures = signatures.Where(s => !s.MasterRequestCodeNavigation.Canceled);

            return signatures.Select(s => new NotificationRequestDto
            {
                RequestTypeId = requestTypeId,
                RequestId = s.MasterRequestCode,
                SignatureId = s.MasterRequestSignatureCode,
                UserId = s.UserCode,
                LastSignatureDate = s.MasterRequestCodeNavigation.WfMasterRequestsSignatures
                    .Where(o => o.SignatureDate != null)
                    .Max(o => o.SignatureDate) ?? s.MasterRequestCodeNavigation.CreationDate
            }).ToList();
        }

        public int GetMonthsBetween(DateTime from, DateTime to)
        {
            return DateUtilities.GetMonthsBetween(from, to);
        }
    }
}
