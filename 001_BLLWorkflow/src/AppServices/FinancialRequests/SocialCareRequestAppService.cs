using AutoMapper;
using BLL.Workflow._IAppServices.FinancialRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.FinancialRequests.Dto;
using Models.Workflow.FinancialRequests.Resource;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices.FinancialRequests
{
    /// <summary>
    /// Service for social care requests. The base class runs the shared request workflow; this
    /// class stores the care details and checks them against what the employee's level is granted
    /// for the care type in the booking year.
    /// </summary>
    public class SocialCareRequestAppService : MasterRequestsAppService, ISocialCareRequestAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public SocialCareRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// An empty page is raised as NotExistException.
        /// </summary>
        public PagingResult<SocialCareRequestOutPutGridDto> GetAll(RequestSearchDto search)
        {
            var searchModel = _mapper.Map<RequestSearchModel>(search);
            searchModel.SrchRequestType = (int)RequestType.SocialCareRequest;
            var metaData = _unitOfWork.MasterRequestRepo.GetAll(searchModel).ToPagingResult(searchModel);
            if (metaData.Count <= 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return _mapper.Map<PagingResult<SocialCareRequestOutPutGridDto>>(metaData);
        }

        /// <summary>
        /// The care details with their request.
        /// </summary>
        public Task<WfSocialCareRequestOutPutDto> GetById(int id)
        {
            var entity = _unitOfWork.SocialCareRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return Task.FromResult(_mapper.Map<WfSocialCareRequestOutPutDto>(entity.SocialCareRequestNavigations));
        }

        /// <summary>
        /// The care details with their request and its signatures.
        /// </summary>
        public Task<WfSocialCareRequestOutPutDto> GetDetails(int id)
        {
            var entity = _unitOfWork.SocialCareRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            var result = _mapper.Map<WfSocialCareRequestOutPutDto>(entity.SocialCareRequestNavigations);
            result.MasterRequestCodeNavigation.WfMasterRequestsSignatures = _mapper.Map<List<WfMasterRequestsSignatureDto>>(_unitOfWork.MasterRequestRepo.GetMasterRequestsSignatures(id));
            return Task.FromResult(result);
        }

        /// <summary>
        /// The care type's due value and installments for the employee's level, and how much of it
        /// his other requests of the type already took in the year (masterRequestCode, when given,
        /// is left out of that sum).
        /// </summary>
        public SocialCareEmpCheckDataDto GetEmpDataBySocialCareTypeCode(int employeeCode, int socialCareTypeCode, int? masterRequestCode, int year)
        {
            var level = _unitOfWork.SocialCareTypeRepo.GetSocialCareTypeLevel(socialCareTypeCode, employeeCode);
            var totalCost = _unitOfWork.SocialCareRequestRepo.GetRequestSumCostForEmployee(employeeCode, masterRequestCode.GetValueOrDefault(), socialCareTypeCode, year);
            var result = new SocialCareEmpCheckDataDto { TotalCost = totalCost };
            if (level != null)
            {
                result.LevelDueValue = level.DueValue;
                result.MaxInstallmentsCount = level.MaxInstallmentsCount;
                result.RemainingBalance = level.DueValue - totalCost;
            }
            return result;
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            return _mapper.Map<WfMasterRequestDto>(_unitOfWork.MasterRequestRepo.GetMasterRequestWithOutSigById(id).FirstOrDefault() ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist));
        }

        /// <summary>
        /// Removes the request with its care details as the base allows (its creator, before any
        /// signer acted), then its files.
        /// </summary>
        public async Task<int> Remove(int id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            // The request with its signatures (for the base's check), and its details loaded onto it.
            var entity = _unitOfWork.MasterRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            _unitOfWork.SocialCareRequestRepo.GetById(id);
            await base.Remove(entity, actionBy);
            var result = _unitOfWork.Commit();
            if (result > 0)
            {
                await RemoveAttachmentListFiles(entity);
                await RemoveAttachment(entity);
            }
            return result;
        }

        /// <summary>
        /// Adds the request (id 0) or stores the changes of request id. The due value may not
        /// exceed what is left of the employee's grant for the care type in the booking year. A new
        /// request is committed with its first signatures and its first signers are mailed.
        /// </summary>
        public Task SaveSocialCareRequest(WfSocialCareRequestSaveDto masterRequestDto, long id = 0)
        {
            masterRequestDto.RequestTypeCode = (int)RequestType.SocialCareRequest;
            masterRequestDto.MasterRequestCode = id == 0 ? null : (int)id;
            var details = masterRequestDto.SocialCareRequestNavigations;
            var check = GetEmpDataBySocialCareTypeCode(masterRequestDto.EmployeeCode.GetValueOrDefault(), details.SocialCareTypeCode, masterRequestDto.MasterRequestCode, details.StartBookingDate.Year);
            if (check.RemainingBalance.HasValue && details.DueValue > check.RemainingBalance)
                throw new CustomException(FinancialRequestsRes.MsgCostValid);

            if (id == 0)
            {
                var wfMasterRequest = base.Add(masterRequestDto, out List<EmployeeDto> lstMailAddresses);
                _unitOfWork.Commit();
                masterRequestDto.MasterRequestCode = wfMasterRequest.MasterRequestCode;
                CheckAndSendEmail(masterRequestDto, lstMailAddresses, masterRequestDto.CreatedBy);
            }
            else
            {
                var wfMasterRequest = base.Edit(masterRequestDto, out _);
                wfMasterRequest.SocialCareRequestNavigations.MasterRequestCode = wfMasterRequest.MasterRequestCode;
                _unitOfWork.SocialCareRequestRepo.Edit(wfMasterRequest.SocialCareRequestNavigations);
                _unitOfWork.Commit();
            }
            return Task.CompletedTask;
        }
    }
}
