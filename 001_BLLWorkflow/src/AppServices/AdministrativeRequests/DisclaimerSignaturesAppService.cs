using AutoMapper;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories;
using Models.Workflow;
using Models.Workflow.Resource;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// Signing of the disclaimer (clearance) that a resignation opens: the auto-approval job signs
    /// overdue disclaimer signatures through it.
    /// </summary>
    public class DisclaimerSignaturesAppService : AutoApprovedSignatureAppService<DisclaimerRequestSignature>, IDisclaimerSignaturesAppService
    {
        private readonly IUnitOfWork _unitOfWork;

        public DisclaimerSignaturesAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
        }

        protected override ISignatureRepo<DisclaimerRequestSignature> SignatureRepo => _unitOfWork.DisclaimerRequestSignatureRepo;

        /// <summary>
        /// Mails the decision and the next signer. The disclaimer keeps no decision of its own, so the
        /// mail goes to the employee and creator of the request it belongs to.
        /// </summary>
        protected override void SignatureSaved(DisclaimerRequestSignature entity, int nextUser)
        {
            // Disclaimers are opened by resignations.
            var resignation = entity.RequestTypeId == (int)RequestType.Resignation
                ? _unitOfWork.ResignationRequestRepo.GetById(entity.RequestCode)
                : null;
            MailSignatureDecision(new SignatureMailDto
            {
                EmployeeId = resignation?.EmployeeCode,
                RequestCreatedBy = resignation?.CreatedBy ?? 0,
                NextUserTrackCode = nextUser,
                UserId = entity.UserId,
                RequestId = entity.RequestCode,
                RequestTypeId = (int)CoreEnums.WorkflowRequests.DisclaimerOfSalary,
                TrackCode = resignation?.DisclaimerTrackCode ?? 0,
                Approved = entity.Approved,
                SignatureComment = entity.SignatureComment
            }, entity.CreationDate);
        }
    }
}
