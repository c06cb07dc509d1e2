/*
 * Records decisions on candidate-request signatures and lists a signer's signatures. SaveSignature
 * is the core path. It copies the instance's LogData onto the unit of work, validates the
 * decision, turn and owner, stamps the time and Hijri date, saves through the signature
 * repository, commits and then mails the decision. GetRequestByUser pages the signer's signatures
 * into grid rows. AutoApprovedSignature feeds stored signatures back through SaveSignature one at
 * a time, and LogData, inherited from WFCommonRequestFunctions, must be set before each
 * SaveSignature call.
 */
using AutoMapper;
using BLL.Workflow._IAppServices.RecruitRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.General;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.Resource;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.RecruitRequests
{
    /// <summary>
    /// Signing of new employees (candidate) requests.
    /// </summary>
    public class NewEmployeesRequestSignatureService : WFCommonRequestFunctions, INewEmployeesRequestSignatureService
    {
        /// <summary>
        /// The candidate request type id. It selects the type's refusal-comment setting during
        /// validation and is sent with every decision mail.
        /// </summary>
        private const int RequestTypeId = (int)CoreEnums.WorkflowRequests.CandidateRequest;

        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public NewEmployeesRequestSignatureService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #region Signature

        /// <summary>
        /// A refusal needs a comment when the request type says so, an inverse always; the
        /// signature must be at its turn and belong to the signer.
        /// </summary>
        private void ValidateSaveSignature(NewEmployeesRequestSignatureDto dto)
        {
            // A non-empty comment skips both branches. For example, Approved 2 with the comment
            // "late" goes straight on to the turn and owner checks, and so does any Approved value
            // other than 2 or 3.
            if (dto.Approved == 2 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                if (_unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory(RequestTypeId))
                    throw new CustomException(WorkflowCommonRes.MsgSignatureRefusedComentMandatory);
            }
            else if (dto.Approved == 3 && string.IsNullOrEmpty(dto.SignatureComment))
            {
                throw new CustomException(WorkflowCommonRes.SignatureCommentInverseRequired);
            }
            // The turn and owner come from the stored row that the dto's signature code loads; the
            // dto only supplies the user to compare against. The turn check runs first, so an
            // out-of-turn signature fails there even when the user also differs.
            var signature = _unitOfWork.NewEmployeesRequestSignatureRepo.GetSignatureById(dto.NewEmployeesRequestSignatureCode);
            ValidateSignatureTurn(signature.Turn);
            if (signature.SecurityUserCode != dto.SecurityUserCode)
                throw new CustomException(WorkflowCommonRes.SignatureNotPendingInThisUser);
        }

        /// <summary>
        /// Stores the signer's decision, moves the chain on and commits, then mails the decision
        /// and the next signer. Returns the next signer's user code, 0 when none is pending.
        /// </summary>
        public int SaveSignature(NewEmployeesRequestSignatureDto dto)
        {
            // Set before validation and saving so the repository work and the commit are logged
            // with this call's LogData. AutoApprovedSignature sets LogData just before calling in
            // for this reason.
            _unitOfWork.LogData = LogData;
            ValidateSaveSignature(dto);

            // Derived from SignatureDate in 24-hour form, so 14:05:09 becomes "14:05:09". A null
            // date falls back to default(DateTime), which gives "00:00:00" and the Hijri form of
            // that default.
            dto.SignatureTime = dto.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            dto.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dto.SignatureDate.GetValueOrDefault());
            // The mapped entity always goes to the repository with Turn 1, whatever Turn the
            // caller's dto held.
            dto.Turn = 1;
            var entity = _mapper.Map<NewEmployeesRequestSignature>(dto);
            var nextUser = _unitOfWork.NewEmployeesRequestSignatureRepo.SaveSignature(entity, out _);
            // Committed before any mail work, so the decision stays stored even if loading the
            // request or sending the mail fails afterwards.
            _unitOfWork.Commit();

            // Reloaded after the commit to reach the parent request through the signature's
            // navigation. The mail needs the request's creator, track, status and creation date.
            var request = _unitOfWork.NewEmployeesRequestSignatureRepo.GetSignatureById(dto.NewEmployeesRequestSignatureCode).NewEmployeesRequestCodeNavigation;
            // Any mail failure is swallowed, so the caller still gets nextUser once the commit has
            // succeeded.
            try
            {
                SendSignatureDecisionMail(new SignatureMailDto
                {
                    RequestCreatedBy = request.CreatedBy,
                    NextUserTrackCode = nextUser,
                    UserId = dto.SecurityUserCode,
                    RequestId = request.NewEmployeesRequestCode,
                    RequestTypeId = RequestTypeId,
                    TrackCode = request.TrackCode,
                    Approved = dto.Approved,
                    DepartmentApproval = request.DepartmentApproval,
                    SignatureComment = dto.SignatureComment
                }, request.CreationDate);
            }
            catch (Exception)
            {
            }
            return nextUser;
        }

        /// <summary>
        /// The signer's pending and taken signatures with their requests, a page at a time.
        /// </summary>
        public PagingResult<NewEmployeesRequestSignatureGridDto> GetRequestByUser(RequestSearchDto searchDto)
        {
            // AutoMapping reads SrchEmployeeId into SrchEmployeeCode and copies the paging fields
            // from PagingRequest onto the search model.
            var searchModel = _mapper.Map<RequestSearchModel>(searchDto);
            // Each row sets IsInverse when SignatureCommentInverse holds text. It takes the
            // department-approval name in Arabic when the current language is Arabic, and the
            // English name otherwise.
            var result = _unitOfWork.NewEmployeesRequestSignatureRepo.GetNewEmployeesRequestSignaturesByUser(searchModel)
                .Select(p => new NewEmployeesRequestSignatureGridDto
                {
                    NewEmployeesRequestCode = p.NewEmployeesRequestCode,
                    NewEmployeesRequestSignatureCode = p.NewEmployeesRequestSignatureCode,
                    StepNumber = p.StepNumber,
                    SignatureApprove = p.Approved,
                    SignatureComment = p.SignatureComment,
                    IsInverse = !string.IsNullOrEmpty(p.SignatureCommentInverse),
                    CreationDate = p.NewEmployeesRequestCodeNavigation.CreationDate,
                    DepartmentApproval = p.NewEmployeesRequestCodeNavigation.DepartmentApproval,
                    DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic
                        ? p.NewEmployeesRequestCodeNavigation.DepartmentApprovalNavigation.RequestStatusName
                        : p.NewEmployeesRequestCodeNavigation.DepartmentApprovalNavigation.RequestStatusNameEn
                }).ToPagingResult(searchDto.PagingRequest);

            // A zero Count throws NotExistException instead of returning an empty page, so callers
            // receive "no results" as an error.
            if (result.Count <= 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return result;
        }

        public NewEmployeesRequestSignatureDto GetSignatureById(long newEmployeesRequestSignatureCode)
        {
            return _mapper.Map<NewEmployeesRequestSignatureDto>(_unitOfWork.NewEmployeesRequestSignatureRepo.GetSignatureById(newEmployeesRequestSignatureCode));
        }

        /// <summary>
        /// Signs each listed signature with the given decision in its own signer's name. Each runs
        /// on its own, so one that fails does not stop the rest.
        /// </summary>
        public void AutoApprovedSignature(List<long> signatureIdz, RequestSignature signature)
        {
            foreach (var signatureId in signatureIdz)
            {
                try
                {
                    // Each signature is loaded fresh, so its own SecurityUserCode flows into the
                    // dto and passes the owner check in ValidateSaveSignature.
                    var entity = _unitOfWork.NewEmployeesRequestSignatureRepo.GetSignatureById(signatureId);
                    // LogData is replaced for each signature with an auto-approve entry for that
                    // signature's user; SaveSignature then copies it onto the unit of work.
                    LogData = HeaderData.CreateAutoApproveRequestLogData(entity.SecurityUserCode, (int)AppActions.AutoApproveSignature);
                    var dto = _mapper.Map<NewEmployeesRequestSignatureDto>(entity);
                    dto.SignatureDate = signature.SignatureDate;
                    dto.Approved = signature.Approved;
                    dto.SignatureComment = signature.SignatureComment;
                    // Each call commits on its own, so signatures saved before a failing one stay
                    // saved.
                    SaveSignature(dto);
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion
    }
}
