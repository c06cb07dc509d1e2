using AutoMapper;
using BLL.Workflow._IAppServices.FinancialRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.Resource;

namespace BLL.Workflow.AppServices.FinancialRequests
{
    /// <summary>
    /// Signing of loan requests: the auto-approval job signs overdue signatures through it.
    /// </summary>
    public class LoanRequestSignaturesAppService : AutoApprovedSignatureAppService<LoanRequestSignature>, ILoanRequestSignaturesAppService
    {
        private readonly IUnitOfWork _unitOfWork;

        public LoanRequestSignaturesAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
        }

        protected override ISignatureRepo<LoanRequestSignature> SignatureRepo => _unitOfWork.LoanRequestSignatureRepo;

        /// <summary>
        /// An approved request is synced with payroll; then the decision and the next signer are mailed.
        /// </summary>
        protected override void SignatureSaved(LoanRequestSignature entity, int nextUser)
        {
            var request = entity.LoanRequestCodeNavigation;
            // An approved request goes on to payroll, as the other attendance and financial
            // requests do.
            if (request.DepartmentApproval == 1)
            {
                SyncWithPayRollRepo(new RequestsSignatureModel
                {
                    MainType = request.MainType,
                    RequestCode = request.LoanRequestId,
                    RequestTypeCode = (int)CoreEnums.WorkflowRequests.Loans
                });
            }
            MailSignatureDecision(new SignatureMailDto
            {
                EmployeeId = request.EmployeeId,
                RequestCreatedBy = request.RecordAddBy,
                NextUserTrackCode = nextUser,
                UserId = entity.UserId,
                RequestId = request.LoanRequestId,
                RequestTypeId = (int)CoreEnums.WorkflowRequests.Loans,
                TrackCode = request.TrackCode,
                Approved = entity.Approved,
                DepartmentApproval = request.DepartmentApproval,
                SignatureComment = entity.SignatureComment
            }, request.RequestDate);
        }
    }
}
