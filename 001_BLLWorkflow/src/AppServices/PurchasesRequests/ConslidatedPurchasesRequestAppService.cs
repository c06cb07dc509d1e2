/*
 * Runs consolidated purchases requests on top of the request workflow in MasterRequestsAppService,
 * which it calls to add, edit and remove. Read methods fetch through
 * ConslidatedPurchasesRequestRepo, throw NotExistException with MsgRequestNotExist when nothing is
 * found, and map the result to DTOs. Add and Edit stamp the request type onto the DTO before
 * calling the base, then queue the consolidated record and its links to purchases requests, so a
 * single Commit writes everything. Remove deletes files only after that Commit reports a positive
 * result.
 */
using System.Collections.Generic;
using AutoMapper;
using BLL.Workflow._IAppServices.PurchasesRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.PurchasesRequests;
using Models.Workflow;
using Models.Workflow.PurchasesRequests.Dto;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices.PurchasesRequests
{
    /// <summary>
    /// Service for consolidated purchases requests. The base class runs the shared request
    /// workflow; this class adds the consolidated request and links the purchases requests it
    /// gathers.
    /// </summary>
    public class ConslidatedPurchasesRequestAppService : MasterRequestsAppService, IConslidatedPurchasesRequestAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        /// <summary>
        /// The same unit of work instance is passed to the base constructor, so the work of each
        /// method lands in the one Commit that method calls.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public ConslidatedPurchasesRequestAppService(IUnitOfWork unitOfWork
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
        public PagingResult<ConslidatedPurchasesRequestOutPutGridDto> GetAll(RequestSearchDto search)
        {
            // The DTO search is mapped to the DAL search model that the repository takes.
            var searchModel = _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search);
            var metaData = _unitOfWork.ConslidatedPurchasesRequestRepo.GetAll(searchModel);
            // A result with no rows raises NotExistException instead of returning an empty page,
            // so callers must handle it for an empty search.
            if (metaData.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<ConslidatedPurchasesRequestOutPutGridDto>>(metaData);
        }

        public List<WfMasterRequestDto> GetConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode)
        {
            // A null code is passed to the repository unchanged.
            return _mapper.Map<List<WfMasterRequestDto>>(_unitOfWork.ConslidatedPurchasesRequestRepo.GetConslidatedPurchasesRequests(conslidatedPurchasesRequestCode));
        }

        public WfMasterRequestDto GetById(int id)
        {
            // GetById, GetDetails and GetWithOutSigById differ only in which repository read they
            // use, and each turns a null result into NotExistException.
            var result = _unitOfWork.ConslidatedPurchasesRequestRepo.GetById(id);
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<WfMasterRequestDto>(result);
        }

        public WfMasterRequestDto GetDetails(int id)
        {
            var result = _unitOfWork.ConslidatedPurchasesRequestRepo.GetDetails(id);
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<WfMasterRequestDto>(result);
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            var result = _unitOfWork.ConslidatedPurchasesRequestRepo.GetWithOutSigById(id);
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<WfMasterRequestDto>(result);
        }

        public bool GetHasPurchasesOrderForConslidatedPurchasesRequest(int conslidatedPurchasesRequestCode)
        {
            // Unlike the other reads, this one never throws and returns the repository's answer
            // directly.
            return _unitOfWork.ConslidatedPurchasesRequestRepo.GetHasPurchasesOrder(conslidatedPurchasesRequestCode);
        }

        /// <summary>
        /// Stores the request with its first signatures, the consolidated request and the links of
        /// its purchases requests in one commit, then mails the first signers.
        /// </summary>
        public int Add(WfConslidatedPurchasesRequestSaveDto dto, out List<EmployeeDto> lstMailAddresses)
        {
            // Set before base.Add so the base handles this as a consolidated purchases request
            // whatever type the caller sent.
            dto.RequestTypeCode = (int)RequestType.ConslidatedPurchasesRequest;
            var wfMasterRequest = base.Add(dto, out lstMailAddresses);
            // The consolidated record holds the master request object itself, and the master
            // request points back to it, so the link is made by reference and holds through the
            // single Commit below.
            var conslidatedPurchasesRequest = new ConslidatedPurchasesRequest { Subject = dto.Subject, MasterRequest = wfMasterRequest };
            wfMasterRequest.ConslidatedPurchasesRequestNavigations = conslidatedPurchasesRequest;
            _unitOfWork.ConslidatedPurchasesRequestRepo.Add(conslidatedPurchasesRequest);
            // Links the purchases requests whose codes are in dto.PurchasesRequestCodes to the new
            // consolidated record.
            _unitOfWork.ConslidatedPurchasesRequestRepo.SetPurchasesRequests(conslidatedPurchasesRequest, dto.PurchasesRequestCodes);
            // Nothing is stored until this Commit, and if it throws, no mail goes out.
            var result = _unitOfWork.Commit();

            // The saved request's code goes to the mail.
            dto.MasterRequestCode = wfMasterRequest.MasterRequestCode;
            // The addresses filled by base.Add are used for the mail here and are also handed back
            // to the caller.
            CheckAndSendEmail(dto, lstMailAddresses, dto.CreatedBy);
            return result;
        }

        public int Edit(WfConslidatedPurchasesRequestSaveDto dto, out List<EmployeeDto> lstMailAddresses)
        {
            // Same type stamping as in Add, done before base.Edit.
            dto.RequestTypeCode = (int)RequestType.ConslidatedPurchasesRequest;
            var wfMasterRequest = base.Edit(dto, out lstMailAddresses);
            // A fresh entity holding only the request code and Subject goes to the repository's
            // Edit, so no other consolidated fields are taken from the DTO.
            var conslidatedPurchasesRequest = new ConslidatedPurchasesRequest { MasterRequestCode = wfMasterRequest.MasterRequestCode, Subject = dto.Subject };
            _unitOfWork.ConslidatedPurchasesRequestRepo.Edit(conslidatedPurchasesRequest);
            _unitOfWork.ConslidatedPurchasesRequestRepo.SetPurchasesRequests(conslidatedPurchasesRequest, dto.PurchasesRequestCodes);
            // Unlike Add, Edit sends no mail, and the addresses from base.Edit are only returned.
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Removes the request as the base allows (its creator, taken from the log data, before any
        /// signer acted), freeing its purchases requests, then its files.
        /// </summary>
        public int Remove(int id)
        {
            // LogData must be set, because its ActionBy is read below as the acting user.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.ConslidatedPurchasesRequestRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // The base removal is awaited synchronously before the consolidated record is queued
            // for removal.
            base.Remove(entity, LogData.ActionBy).GetAwaiter().GetResult();
            _unitOfWork.ConslidatedPurchasesRequestRepo.Remove(entity.ConslidatedPurchasesRequestNavigations);
            var result = _unitOfWork.Commit();
            // Files are deleted only when the Commit saved something, so a Commit that saves
            // nothing or throws leaves the files in place.
            if (result > 0)
            {
                RemoveAttachmentListFiles(entity).GetAwaiter().GetResult();
                RemoveAttachment(entity).GetAwaiter().GetResult();
            }
            return result;
        }

        public int UpdateHasPurchasesOrder(int id, bool hasPurchasesOrder)
        {
            // The log data goes to the unit of work before the flag update is queued and
            // committed.
            _unitOfWork.LogData = LogData;
            _unitOfWork.ConslidatedPurchasesRequestRepo.UpdateHasPurchasesOrder(id, hasPurchasesOrder);
            return _unitOfWork.Commit();
        }
    }
}
