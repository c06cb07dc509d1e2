/*
 * Serves client users' master requests from the signer's side. Reads go through the client master
 * request repository and are mapped to DTOs. CancelRequest and SaveSignature validate the stored
 * request or signature, change it, commit, and only then mail the signers. LogData,
 * SaveRequestSignatures, CheckAndSendEmail and MapFromSecurityUser come from the
 * ClientMasterRequestsAppService base, which receives the same unit of work and mapper. The caller
 * sets LogData before a write.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.ClientRequests;
using Models.Workflow.Resource;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Signature side of the client users' requests: lists and saves their signatures and cancels
    /// approved requests.
    /// </summary>
    public class ClientMasterRequestsSignatureAppService : ClientMasterRequestsAppService, IClientMasterRequestsSignatureAppService
    {
        /// <summary>
        /// The same instances given to the base constructor, kept here for this class's own calls.
        /// </summary>
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public ClientMasterRequestsSignatureAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public WfClientMasterRequestDto GetRequestById(int masterRequestCode)
        {
            return _mapper.Map<WfClientMasterRequestDto>(_unitOfWork.ClientMasterRequestRepo.GetById(masterRequestCode));
        }

        public WfClientMasterRequestsSignatureDto GetSignatureById(int masterRequestSignatureCode)
        {
            return _mapper.Map<WfClientMasterRequestsSignatureDto>(_unitOfWork.ClientMasterRequestRepo.GetSignatureById(masterRequestSignatureCode));
        }

        public Task<List<WfClientMasterRequestsSignatureDto>> GetMasterRequestsSignatures(int id)
        {
            // The work runs synchronously; the returned task is already complete.
            return Task.FromResult(_mapper.Map<List<WfClientMasterRequestsSignatureDto>>(_unitOfWork.ClientMasterRequestRepo.GetMasterRequestsSignatures(id)));
        }

        public List<WfClientMasterRequestDto> GetRequestHistory(RequestSearchDto requestSearchModel)
        {
            return _mapper.Map<List<WfClientMasterRequestDto>>(_unitOfWork.ClientMasterRequestRepo.GetRequestHistory(_mapper.Map<RequestSearchModel>(requestSearchModel)));
        }

        public List<WfClientMasterRequestsSignatureDto> GetRequestSignaturesByUser(RequestSearchDto searchDto)
        {
            return _mapper.Map<List<WfClientMasterRequestsSignatureDto>>(_unitOfWork.ClientMasterRequestRepo.GetMasterRequestSignaturesByUser(_mapper.Map<RequestSearchModel>(searchDto)));
        }

        public bool CheckHaveAnySignatureDone(int masterRequestCode)
        {
            return _unitOfWork.ClientMasterRequestRepo.CheckHaveAnySignatureDone(masterRequestCode);
        }

        /// <summary>
        /// Adds a cancel request (BaseRequestCode = the approved request, which is marked
        /// canceled) with its own signature chain, commits and mails its first signers. Only the
        /// creator of an approved request that is no cancel itself may cancel it, and only once.
        /// </summary>
        public void CancelRequest(WfClientMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses)
        {
            _unitOfWork.LogData = LogData;
            var repo = _unitOfWork.ClientMasterRequestRepo;
            // A null code is looked up as 0.
            var request = repo.GetMasterRequestWithOutSigById(dto.MasterRequestCode.GetValueOrDefault());
            if (request == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            // Cancel is refused when the request is not approved, is itself a cancel (has a
            // BaseRequestCode), is already canceled, was created by another user, or already has a
            // cancel track. For example, an approved request of user 5 that user 7 asks to cancel
            // throws ConflictException.
            if (request.DepartmentApproval != (byte)departmentApproval.Approved || request.BaseRequestCode.HasValue || request.IsCanceled
                || request.CreatedBy != dto.CreatedBy || repo.TrackCanceledExist(request.MasterRequestCode))
                throw new ConflictException(WorkflowCommonRes.MsgCantCancelRequest);

            // The cancel copies the original's type, track, section, employee and request date,
            // starts pending, and belongs to the caller.
            var cancelRequest = new WfClientMasterRequest
            {
                BaseRequestCode = request.MasterRequestCode,
                RequestTypeId = request.RequestTypeId,
                TrackCode = request.TrackCode,
                SectionCode = request.SectionCode,
                EmployeeCode = request.EmployeeCode,
                RequestDate = request.RequestDate,
                DepartmentApproval = (byte)departmentApproval.Pending,
                CreatedBy = dto.CreatedBy,
                CreationDate = dto.CreationDate
            };
            repo.AddCancelRequest(cancelRequest);
            // Builds the cancel's signature chain before the commit and fills the mail list that
            // is also handed back to the caller.
            SaveRequestSignatures(cancelRequest, true, out lstMailAddresses);
            _unitOfWork.Commit();
            // Mail is sent only after Commit has returned, so a commit that throws mails no one.
            CheckAndSendEmail(_mapper.Map<WfMasterRequestDto>(cancelRequest), lstMailAddresses, dto.CreatedBy);
        }

        /// <summary>
        /// Stores the signer's decision on a signature waiting on him, moves the chain on, commits
        /// and mails the next signer. Returns the next signer's user code, 0 when none.
        /// </summary>
        public async Task<int> SaveSignature(WfClientMasterRequestsSignatureDto dto)
        {
            _unitOfWork.LogData = LogData;
            var repo = _unitOfWork.ClientMasterRequestRepo;
            var stored = repo.GetSignatureById(dto.MasterRequestSignatureCode);
            // The signature must exist, be at its pending-your-turn stage and belong to the
            // caller's user; each failing case throws the same not-exist error.
            if (stored == null || stored.Turn != (byte)WfTurns.SignaturePendingYourTurn || stored.UserCode != dto.UserCode)
                throw new NotExistException(ValidationMessageRes.MsgRequestSignaturesNotExist);

            // The stored decision comes from the mapped DTO; the repository returns the next
            // signer's user code and its out value is discarded.
            int userCode = repo.SaveSignature(_mapper.Map<WfClientMasterRequestsSignature>(dto), (RequestType)dto.RequestTypeId, out _);
            _unitOfWork.Commit();
            // 0 means the chain has no next signer, so nobody is mailed.
            if (userCode != 0)
            {
                var request = _mapper.Map<WfMasterRequestDto>(repo.GetMasterRequestWithOutSigById(dto.MasterRequestCode));
                // The single recipient is the next signer, loaded as a security user; the acting
                // signer's code is passed along with it.
                CheckAndSendEmail(request, new List<EmployeeDto> { MapFromSecurityUser(_unitOfWork.SecurityUserRepo.GetById(userCode)) }, dto.UserCode);
            }
            // The value is already computed, so the await completes at once.
            return await Task.FromResult(userCode);
        }
    }
}
