/*
 * Plugs the air ticket signature table into the signing flow of AutoApprovedSignatureAppService.
 * The base class does the signing; this class only supplies the repository it works on and, after
 * a signature is saved, builds the mail data from the request that signature belongs to.
 */
using AutoMapper;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.Resource;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// Signing of air ticket requests: the auto-approval job signs overdue signatures through it.
    /// </summary>
    public class AirTicketRequestSignaturesAppService : AutoApprovedSignatureAppService<WF_AirTicketRequestSignature>, IAirTicketRequestSignaturesAppService
    {
        private readonly IUnitOfWork _unitOfWork;

        public AirTicketRequestSignaturesAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// The base class reads and writes every signature through this repository, so it decides
        /// which table the shared flow acts on.
        /// </summary>
        protected override ISignatureRepo<WF_AirTicketRequestSignature> SignatureRepo => _unitOfWork.AirTicketRequestSignatureRepo;

        /// <summary>
        /// Mails the decision and the next signer.
        /// </summary>
        protected override void SignatureSaved(WF_AirTicketRequestSignature entity, int nextUser)
        {
            // The employee, creator, track and creation date all come from the parent request,
            // reached through the signature's navigation property.
            var request = entity.AirTicketRequestCodeNavigation;
            // nextUser is passed on as NextUserTrackCode, and RequestTypeId tags the mail as an
            // air ticket request; the approval flag and comment come from the saved signature
            // itself.
            MailSignatureDecision(new SignatureMailDto
            {
                EmployeeId = request.EmployeeCode,
                RequestCreatedBy = request.CreatedBy,
                NextUserTrackCode = nextUser,
                UserId = entity.UserCode,
                RequestId = request.AirTicketRequestCode,
                RequestTypeId = (int)CoreEnums.WorkflowRequests.AirTicket,
                TrackCode = request.TrackCode,
                Approved = entity.Approved,
                DepartmentApproval = request.DepartmentApproval,
                SignatureComment = entity.SignatureComment
            }, request.CreationDate);
        }
    }
}
