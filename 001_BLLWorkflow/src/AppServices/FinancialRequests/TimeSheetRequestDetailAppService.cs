using AutoMapper;
using BLL.Workflow._IAppServices.FinancialRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.FinancialRequests.Dto;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices.FinancialRequests
{
    /// <summary>
    /// Service for time sheet requests: amounts of monthly effect types. The base class runs the
    /// shared request workflow; this class stores the lines.
    /// </summary>
    public class TimeSheetRequestDetailAppService : MasterRequestsAppService, ITimeSheetRequestDetailAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public TimeSheetRequestDetailAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// An empty page is raised as NotExistException.
        /// </summary>
        public PagingResult<TimeSheetRequestDetailOutPutGridDto> GetAll(RequestSearchDto search)
        {
            var searchModel = _mapper.Map<RequestSearchModel>(search);
            searchModel.SrchRequestType = (int)RequestType.TimeSheetRequest;
            var metaData = _unitOfWork.MasterRequestRepo.GetAll(searchModel).ToPagingResult(searchModel);
            if (metaData.Count <= 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return _mapper.Map<PagingResult<TimeSheetRequestDetailOutPutGridDto>>(metaData);
        }

        public Task<WfMasterRequestDto> GetById(int id)
        {
            return Task.FromResult(_mapper.Map<WfMasterRequestDto>(_unitOfWork.TimeSheetRequestDetailRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist)));
        }

        /// <summary>
        /// The request with its lines and signatures.
        /// </summary>
        public Task<WfMasterRequestDto> GetDetails(int id)
        {
            var result = _mapper.Map<WfMasterRequestDto>(_unitOfWork.TimeSheetRequestDetailRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist));
            result.WfMasterRequestsSignatures = _mapper.Map<List<WfMasterRequestsSignatureDto>>(_unitOfWork.MasterRequestRepo.GetMasterRequestsSignatures(id));
            return Task.FromResult(result);
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            return _mapper.Map<WfMasterRequestDto>(_unitOfWork.MasterRequestRepo.GetMasterRequestWithOutSigById(id).FirstOrDefault() ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist));
        }

        /// <summary>
        /// Stores the request with its first signatures and lines in one commit, then mails the
        /// first signers.
        /// </summary>
        public Task<int> Add(WfMasterRequestDto model)
        {
            model.RequestTypeCode = (int)RequestType.TimeSheetRequest;
            var wfMasterRequest = base.Add(model, out List<EmployeeDto> lstMailAddresses);
            var result = _unitOfWork.Commit();
            model.MasterRequestCode = wfMasterRequest.MasterRequestCode;
            CheckAndSendEmail(model, lstMailAddresses, model.CreatedBy);
            return Task.FromResult(result);
        }

        /// <summary>
        /// Stores the changed request: its stored lines are updated and new lines added.
        /// </summary>
        public Task<int> Edit(WfMasterRequestDto model)
        {
            model.RequestTypeCode = (int)RequestType.TimeSheetRequest;
            var wfMasterRequest = base.Edit(model, out _);
            _unitOfWork.TimeSheetRequestDetailRepo.Edit(wfMasterRequest.TimeSheetRequestDetail.Where(d => d.TimeSheetRequestDetailCode != 0).ToList());
            return Task.FromResult(_unitOfWork.Commit());
        }

        /// <summary>
        /// Removes the request with its lines as the base allows (its creator, before any signer
        /// acted), then its files.
        /// </summary>
        public async Task<int> Remove(int id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            // The request with its signatures (for the base's check), and its lines loaded onto it.
            var entity = _unitOfWork.MasterRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            _unitOfWork.TimeSheetRequestDetailRepo.GetById(id);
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
        /// Per monthly effect type of time sheet requests, what is left of its monthly maximum
        /// after the employee's time sheet requests of this month that are not refused.
        /// </summary>
        public TimeSheetRequestRelatedDataForSaveDto GetRelatedDataForSave(int employeeCode)
        {
            var monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            var search = new RequestSearchModel { SrchEmployeeCode = employeeCode, SrchRequestType = (int)RequestType.TimeSheetRequest, SrchFromDate = monthStart, SrchToDate = monthStart.AddMonths(1).AddDays(-1) };
            var requestCodes = _unitOfWork.MasterRequestRepo.GetAll(search)
                .Where(p => p.DepartmentApproval != (byte)departmentApproval.Refused && !p.Canceled)
                .Select(p => p.MasterRequestCode).ToList();
            return new TimeSheetRequestRelatedDataForSaveDto
            {
                MonthlyEffectTypeRemaining = _unitOfWork.MonthlyEffectTypeRepo.GetByRelatedRequest((int)RequestType.TimeSheetRequest)
                    .ToDictionary(t => t.MonthlyEffectTypeCode, t => t.MaximumPerMonth - (_unitOfWork.TimeSheetRequestDetailRepo.GetAmountTimeSheetRequestInPerMonth(requestCodes, t.MonthlyEffectTypeCode) ?? 0))
            };
        }
    }
}
