using AutoMapper;
using BLL.Workflow._IAppServices.Helpdesk;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Helpdesk;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices.Helpdesk
{
    /// <summary>
    /// Service for helpdesk requests. The base class runs the shared request workflow and opens
    /// the request's work item in the outside tracker (CreateWorkItemAsync).
    /// </summary>
    public class HelpdeskRequestAppService : MasterRequestsAppService, IHelpdeskRequestAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public HelpdeskRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// An empty page is raised as NotExistException.
        /// </summary>
        public PagingResult<HelpdeskRequestGridDto> GetAll(RequestSearchDto search)
        {
            var searchModel = _mapper.Map<RequestSearchModel>(search);
            searchModel.SrchRequestType = (int)RequestType.HelpdeskRequest;
            var metaData = _unitOfWork.HelpdeskRequestRepo.GetAll(searchModel).ToPagingResult(searchModel);
            if (metaData.Count <= 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return _mapper.Map<PagingResult<HelpdeskRequestGridDto>>(metaData);
        }

        public Task<WfMasterRequestDto> GetById(int id)
        {
            return Task.FromResult(_mapper.Map<WfMasterRequestDto>(_unitOfWork.HelpdeskRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist)));
        }

        public Task<WfMasterRequestDto> GetDetails(int id)
        {
            return Task.FromResult(_mapper.Map<WfMasterRequestDto>(_unitOfWork.HelpdeskRequestRepo.GetDetails(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist)));
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            return _mapper.Map<WfMasterRequestDto>(_unitOfWork.HelpdeskRequestRepo.GetWithOutSigById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist));
        }

        /// <summary>
        /// Stores the request with its first signatures and helpdesk details in one commit, then
        /// mails the first signers.
        /// </summary>
        public Task<int> Add(WfMasterRequestDto dto)
        {
            dto.RequestTypeCode = (int)RequestType.HelpdeskRequest;
            var wfMasterRequest = base.Add(dto, out List<EmployeeDto> lstMailAddresses);
            var result = _unitOfWork.Commit();
            dto.MasterRequestCode = wfMasterRequest.MasterRequestCode;
            CheckAndSendEmail(dto, lstMailAddresses, dto.CreatedBy);
            return Task.FromResult(result);
        }

        /// <summary>
        /// Stores the changed request; of its helpdesk details only the type and module change, so
        /// the work item data stays.
        /// </summary>
        public Task<int> Edit(WfMasterRequestDto dto)
        {
            dto.RequestTypeCode = (int)RequestType.HelpdeskRequest;
            var details = dto.HelpdeskRequestNavigation;
            dto.HelpdeskRequestNavigation = null;
            base.Edit(dto, out _);
            var stored = _unitOfWork.HelpdeskRequestRepo.GetById(dto.MasterRequestCode.GetValueOrDefault()).HelpdeskRequestNavigation;
            if (details != null && stored != null)
            {
                stored.HelpdeskTypeCode = details.HelpdeskTypeCode;
                stored.AppModuleCode = details.AppModuleCode;
            }
            return Task.FromResult(_unitOfWork.Commit());
        }

        /// <summary>
        /// Removes the request with its helpdesk details as the base allows (its creator, before
        /// any signer acted), then its files.
        /// </summary>
        public async Task<int> Remove(int id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            // The request with its signatures (for the base's check), and its details loaded onto it.
            var entity = _unitOfWork.MasterRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            _unitOfWork.HelpdeskRequestRepo.GetById(id);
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
        /// The helpdesk types named in the resources (HelpdeskType{code}), by code.
        /// </summary>
        public List<LookupDto> GetHelpdeskTypeList()
        {
            var resources = WorkflowCommonRes.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true);
            return resources.Cast<DictionaryEntry>()
                .Select(e => new { Key = (string)e.Key, e.Value })
                .Where(e => e.Key.StartsWith("HelpdeskType") && int.TryParse(e.Key.Substring("HelpdeskType".Length), out _))
                .Select(e => int.Parse(e.Key.Substring("HelpdeskType".Length)))
                .OrderBy(code => code)
                .Select(code => new LookupDto { LookupCode = code, LookupName = GetHelpdeskTypeName(code), LookupNameAr = WorkflowCommonRes.ResourceManager.GetString("HelpdeskType" + code, new CultureInfo("ar")) })
                .ToList();
        }
    }
}
