using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Service for health certificate requests (a new health card or a change of one). The base
    /// class runs the shared request workflow; this class stores the card data and lists the
    /// employees whose position needs a health certificate.
    /// </summary>
    public class HealthCertificateRequestAppService : MasterRequestsAppService, IHealthCertificateRequestAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public HealthCertificateRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// An empty page is raised as NotExistException.
        /// </summary>
        public PagingResult<HealthCertificateRequestGridDto> GetAll(RequestSearchDto search)
        {
            var searchModel = _mapper.Map<RequestSearchModel>(search);
            searchModel.SrchRequestType = (int)RequestType.HealthCertificateRequest;
            var metaData = _unitOfWork.HealthCertificateRequestRepo.GetAll(searchModel).ToPagingResult(searchModel);
            if (metaData.Count <= 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return _mapper.Map<PagingResult<HealthCertificateRequestGridDto>>(metaData);
        }

        public WfMasterRequestDto GetById(int id)
        {
            return _mapper.Map<WfMasterRequestDto>(_unitOfWork.HealthCertificateRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist));
        }

        public Task<WfMasterRequestDto> GetDetails(int id)
        {
            return Task.FromResult(_mapper.Map<WfMasterRequestDto>(_unitOfWork.HealthCertificateRequestRepo.GetDetails(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist)));
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            return _mapper.Map<WfMasterRequestDto>(_unitOfWork.HealthCertificateRequestRepo.GetWithOutSigById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist));
        }

        /// <summary>
        /// Stores the request with its first signatures and card data in one commit, then mails the
        /// first signers.
        /// </summary>
        public Task<int> Add(WfHealthCertificateRequestSaveDto dto)
        {
            dto.RequestTypeCode = (int)RequestType.HealthCertificateRequest;
            var wfMasterRequest = base.Add(dto, out List<EmployeeDto> lstMailAddresses);
            var result = _unitOfWork.Commit();
            dto.MasterRequestCode = wfMasterRequest.MasterRequestCode;
            CheckAndSendEmail(dto, lstMailAddresses, dto.CreatedBy);
            return Task.FromResult(result);
        }

        public Task<int> Edit(WfHealthCertificateRequestSaveDto dto)
        {
            dto.RequestTypeCode = (int)RequestType.HealthCertificateRequest;
            var wfMasterRequest = base.Edit(dto, out _);
            wfMasterRequest.HealthCertificateRequestNavigations.MasterRequestCode = wfMasterRequest.MasterRequestCode;
            _unitOfWork.HealthCertificateRequestRepo.Edit(wfMasterRequest.HealthCertificateRequestNavigations);
            return Task.FromResult(_unitOfWork.Commit());
        }

        /// <summary>
        /// Removes the request with its card data as the base allows (its creator, before any
        /// signer acted), then its files.
        /// </summary>
        public async Task<int> Remove(int id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            // The request with its signatures (for the base's check), and its details loaded onto it.
            var entity = _unitOfWork.MasterRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            _unitOfWork.HealthCertificateRequestRepo.GetById(id);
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
        /// The employees of the user's section whose position needs a health certificate: for a new
        /// card those without one, for a change those holding one.
        /// </summary>
        public List<EmployeeLookupDto> GethealthCertificateEmployeesByUserPosition(int actionBy, int healthCertificateTypeCode)
        {
            return _mapper.Map<List<EmployeeLookupDto>>(_unitOfWork.HealthCertificateRequestRepo.GetHealthCertificateEmployees(actionBy, healthCertificateTypeCode != (int)HealthCertificateTypeEnum.Add));
        }

        /// <summary>
        /// The health card holders of the user's section, filtered by employee and expiry dates.
        /// </summary>
        public Task<List<HealthCardEmployeesDto>> GetHealthCardEmployees(int actionBy, HealthCardEmployeesSerachDto search)
        {
            var employees = _unitOfWork.HealthCertificateRequestRepo.GetHealthCertificateEmployees(actionBy, true)
                .Where(e => !search.EmployeeCode.HasValue || e.EmployeeCode == search.EmployeeCode).ToList();
            var codes = employees.Select(e => e.EmployeeCode).ToList();
            var cards = _unitOfWork.HealthCardRepo.Find(c => codes.Contains(c.EmployeeCode)).ToList();
            var result = employees.Select(e => ToHealthCardEmployee(e, cards.FirstOrDefault(c => c.EmployeeCode == e.EmployeeCode)))
                .Where(e => (!search.ExpireDateFrom.HasValue || e.ExpireDate >= search.ExpireDateFrom) && (!search.ExpireDateTo.HasValue || e.ExpireDate <= search.ExpireDateTo))
                .ToList();
            return Task.FromResult(result);
        }

        public HealthCardEmployeesDto GetHealthCardEmployee(int employeeCode)
        {
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeName(employeeCode) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return ToHealthCardEmployee(employee, _unitOfWork.HealthCardRepo.Find(c => c.EmployeeCode == employeeCode).FirstOrDefault());
        }

        public List<PositionDto> GetPositionsHealthCertificate()
        {
            return _mapper.Map<List<PositionDto>>(_unitOfWork.HealthCertificateRequestRepo.GetPositionsHealthCertificate());
        }

        private HealthCardEmployeesDto ToHealthCardEmployee(DAL.Workflow.Entities.Employee employee, DAL.Workflow.Entities.HealthCard card)
        {
            var result = _mapper.Map<HealthCardEmployeesDto>(employee);
            return card == null ? result : _mapper.Map(card, result);
        }
    }
}
