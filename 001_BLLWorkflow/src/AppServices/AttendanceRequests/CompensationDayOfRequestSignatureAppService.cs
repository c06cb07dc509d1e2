using AutoMapper;
using BLL.Workflow._IAppServices.AttendanceRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.Resource;

namespace BLL.Workflow.AppServices.AttendanceRequests
{
    /// <summary>
    /// Signing of compensation day of rest requests: the auto-approval job signs overdue signatures through it.
    /// </summary>
    public class CompensationDayOfRequestSignatureAppService : AutoApprovedSignatureAppService<CompensationRequestForADayOfRestSignature>, ICompensationDayOfRequestSignatureAppService
    {
        private readonly IUnitOfWork _unitOfWork;

        public CompensationDayOfRequestSignatureAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
        }

        protected override ISignatureRepo<CompensationRequestForADayOfRestSignature> SignatureRepo => _unitOfWork.CompensationDayOfRequestSignatureRepo;

        /// <summary>
        /// An approved request is synced with payroll; then the decision and the next signer are mailed.
        /// </summary>
        protected override void SignatureSaved(CompensationRequestForADayOfRestSignature entity, int nextUser)
        {
            var request = entity.CompensationRequestForAdayOfRest;
            // An approved request goes on to payroll, as the other attendance and financial
            // requests do.
            if (request.DepartmentApproval == 1)
            {
                SyncWithPayRollRepo(new RequestsSignatureModel
                {
                    MainType = 0,
                    RequestCode = request.CompensationDayOfRequestId,
                    RequestTypeCode = (int)CoreEnums.WorkflowRequests.CompansationForWork
                });
            }
            MailSignatureDecision(new SignatureMailDto
            {
                EmployeeId = request.EmployeeId,
                RequestCreatedBy = request.CreatedBy,
                NextUserTrackCode = nextUser,
                UserId = entity.UserCode,
                RequestId = request.CompensationDayOfRequestId,
                RequestTypeId = (int)CoreEnums.WorkflowRequests.CompansationForWork,
                TrackCode = request.TrackCode,
                Approved = entity.Approved,
                DepartmentApproval = request.DepartmentApproval,
                SignatureComment = entity.SignatureComment
            }, request.CreationDate);
        }
    }
}
