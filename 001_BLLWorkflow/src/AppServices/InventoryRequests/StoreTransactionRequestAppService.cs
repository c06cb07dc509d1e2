using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using BLL.Workflow._IAppServices.InventoryRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Inventory;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.InventoryRequests.Dto;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices.InventoryRequests
{
    /// <summary>
    /// Service for store transaction requests. The base class runs the shared request workflow;
    /// this class adds the store transaction with its item lines, the store user's signature with
    /// the issued quantities, and the closing of the request.
    /// </summary>
    public class StoreTransactionRequestAppService : MasterRequestsAppService, IStoreTransactionRequestAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public StoreTransactionRequestAppService(IUnitOfWork unitOfWork
                                                 , IMapper mapper
                                                 , IRazorTemplateEngine razorTemplateEngine
        )
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        /// <summary>
        /// An empty page is raised as NotExistException.
        /// </summary>
        public PagingResult<WfMasterRequestDto> GetAll(RequestSearchModel search)
        {
            var metaData = _unitOfWork.StoreTransactionRequestRepo.GetAll(search);
            if (metaData.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<WfMasterRequestDto>>(metaData);
        }

        public WfMasterRequestDto GetById(int id)
        {
            var result = _unitOfWork.StoreTransactionRequestRepo.GetById(id);
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<WfMasterRequestDto>(result);
        }

        public WfMasterRequestDto GetDetails(int id)
        {
            var result = _unitOfWork.StoreTransactionRequestRepo.GetDetails(id);
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<WfMasterRequestDto>(result);
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            var result = _unitOfWork.StoreTransactionRequestRepo.GetWithOutSigById(id);
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<WfMasterRequestDto>(result);
        }

        /// <summary>
        /// Removes the request as the base allows (its creator, before any signer acted), then its
        /// files.
        /// </summary>
        public async Task<int> Remove(int id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.StoreTransactionRequestRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            await base.Remove(entity, actionBy);
            _unitOfWork.StoreTransactionRequestRepo.Remove(entity.StoreTransactionRequestNavigations);
            var result = _unitOfWork.Commit();
            if (result > 0)
            {
                await RemoveAttachmentListFiles(entity);
                await RemoveAttachment(entity);
            }
            return result;
        }

        /// <summary>
        /// The employee's own track for the request type, else the first by level, general type or
        /// default; null when there is none.
        /// </summary>
        public WfTrackDto GetEmployeeTrack(int employeeId, int requestTypeId)
        {
            var track = _unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrack(employeeId, requestTypeId, false)?.Track
                        ?? _unitOfWork.WfEmployeeTrackRepo.GetTrackByLevelsOrGeneralType(employeeId, requestTypeId, false, null).FirstOrDefault();
            return _mapper.Map<WfTrackDto>(track);
        }

        /// <summary>
        /// Stores the request with its first signatures and store transaction in one commit, then
        /// mails the first signers.
        /// </summary>
        public int Add(WfStoreTransactionRequestSaveDto dto)
        {
            dto.RequestTypeCode = (int)RequestType.StoreTransactionRequest;
            var wfMasterRequest = base.Add(dto, out List<EmployeeDto> lstMailAddresses);
            _unitOfWork.StoreTransactionRequestRepo.Add(wfMasterRequest.StoreTransactionRequestNavigations);
            var result = _unitOfWork.Commit();

            // The saved request's code goes to the mail.
            dto.MasterRequestCode = wfMasterRequest.MasterRequestCode;
            CheckAndSendEmail(dto, lstMailAddresses, dto.CreatedBy);
            return result;
        }

        public int Edit(WfStoreTransactionRequestSaveDto dto)
        {
            dto.RequestTypeCode = (int)RequestType.StoreTransactionRequest;
            var wfMasterRequest = base.Edit(dto, out _);
            wfMasterRequest.StoreTransactionRequestNavigations.MasterRequestCode = wfMasterRequest.MasterRequestCode;
            _unitOfWork.StoreTransactionRequestRepo.Edit(wfMasterRequest.StoreTransactionRequestNavigations);
            return _unitOfWork.Commit();
        }

        public List<WfMasterRequestsSignatureDto> GetMasterRequestsSignatures(int id)
        {
            return _mapper.Map<List<WfMasterRequestsSignatureDto>>(_unitOfWork.MasterRequestRepo.GetMasterRequestsSignatures(id));
        }

        /// <summary>
        /// Marks the store transaction of the request closed.
        /// </summary>
        public int CloseRequest(int masterRequestCode)
        {
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.StoreTransactionRequestRepo.GetStoreTransactionRequest(masterRequestCode);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            entity.IsClosed = true;
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Saves the store user's signature, which moves the chain on, together with the quantities
        /// issued on the given lines, in one commit. Returns the next signer's user code, 0 when
        /// none.
        /// </summary>
        public int SaveStoreUserSignature(WfMasterRequestsSignatureDto model, List<StoreTransactionRequestsDetailsDto> StoreTransactionDetail)
        {
            _unitOfWork.LogData = LogData;
            var signature = _mapper.Map<WfMasterRequestsSignature>(model);
            _unitOfWork.StoreTransactionRequestRepo.UpdateIssuedQuantities(model.MasterRequestCode, _mapper.Map<List<StoreTransactionRequestsDetail>>(StoreTransactionDetail));
            int userCode = _unitOfWork.MasterRequestRepo.SaveSignature(signature, RequestType.StoreTransactionRequest, out _);
            _unitOfWork.Commit();
            return userCode;
        }
    }
}
