/*
 * Wraps BranchMasterRequestRepo so that master requests and their signatures are read and signed
 * for a given branch. Each method maps search DTOs to repository models and maps the results back
 * with AutoMapper, passing branchId along. Signer names and photos come from
 * MasterRequestsAppService helpers, called with the same branch. SaveSignature is the only write
 * and uses the LogData inherited from the base class.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Reads and signs the master requests of another branch, over that branch's database
    /// (BranchMasterRequestRepo).
    /// </summary>
    public class BranchMasterRequestsSignatureAppService : MasterRequestsAppService, IBranchMasterRequestsSignatureAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public BranchMasterRequestsSignatureAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// The request's signatures with each signer's name read in the branch; on mobile each
        /// also gets the signer's photo from the branch's folder.
        /// </summary>
        public List<WfMasterRequestsSignatureDto> GetMasterRequestsSignatures(int id, int branchId, bool isMobile)
        {
            // Each signer's name is looked up separately, one call per signature.
            var result = _mapper.Map<List<WfMasterRequestsSignatureDto>>(_unitOfWork.BranchMasterRequestRepo.GetMasterRequestsSignatures(id, branchId));
            foreach (var signature in result)
            {
                var signer = GetEmployeeNameByUserId(signature.UserCode, branchId);
                // Arabic gets Arabic_Name; every other language falls back to English_Name.
                signature.UserName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Ar ? signer.Arabic_Name : signer.English_Name;
                // The photo is found by the signer's EmployeeCode, not by the signature's
                // UserCode.
                if (isMobile)
                    signature.ImagePath = GetImagesUserNotAzureByBranch(signer.EmployeeCode.ToString(), branchId, null);
            }
            return result;
        }

        public WfMasterRequestDto GetRequestById(int masterRequestCode, int branchId)
        {
            return _mapper.Map<WfMasterRequestDto>(_unitOfWork.BranchMasterRequestRepo.GetById(masterRequestCode, branchId));
        }

        public WfMasterRequestsSignatureDto GetSignatureById(int masterRequestSignatureCode, int branchId)
        {
            return _mapper.Map<WfMasterRequestsSignatureDto>(_unitOfWork.BranchMasterRequestRepo.GetSignatureById(masterRequestSignatureCode, branchId));
        }

        public List<WfMasterRequestDto> GetRequestHistory(RequestSearchDto requestSearchModel)
        {
            // Unlike the other reads, no branchId is passed separately; only the mapped search
            // model reaches the repository.
            return _mapper.Map<List<WfMasterRequestDto>>(_unitOfWork.BranchMasterRequestRepo.GetRequestHistory(_mapper.Map<RequestSearchModel>(requestSearchModel)));
        }

        public bool CheckHaveAnySignatureDone(int masterRequestCode, int branchId)
        {
            return _unitOfWork.BranchMasterRequestRepo.CheckHaveAnySignatureDone(masterRequestCode, branchId);
        }

        public List<WfMasterRequestsSignatureDto> GetRequestSignaturesByUser(RequestSearchDto searchDto)
        {
            return _mapper.Map<List<WfMasterRequestsSignatureDto>>(_unitOfWork.BranchMasterRequestRepo.GetRequestSignatureByClientUser(_mapper.Map<RequestSearchModel>(searchDto)));
        }

        /// <summary>
        /// Stores the decision in the signature's branch and moves its chain on; returns the next
        /// signer's user code, 0 when none.
        /// </summary>
        public int SaveSignature(WfMasterRequestsSignatureDto dto)
        {
            // LogData inherited from the base class is handed to the unit of work before the
            // write.
            _unitOfWork.LogData = LogData;
            // RequestTypeCode is cast to RequestType, and the repository's out value is discarded.
            // No Commit is called in this method.
            return _unitOfWork.BranchMasterRequestRepo.SaveSignature(_mapper.Map<WfMasterRequestsSignature>(dto), (RequestType)dto.RequestTypeCode, dto.BranchId, out _);
        }

        public WfMasterRequestDto GetRequestWithBusiness(int requestId, int branchId)
        {
            return _mapper.Map<WfMasterRequestDto>(_unitOfWork.BranchMasterRequestRepo.GetRequestWithBusiness(requestId, branchId));
        }
    }
}
