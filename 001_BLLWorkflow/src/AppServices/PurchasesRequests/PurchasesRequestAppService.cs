/*
 * Runs purchases requests on top of the request workflow in MasterRequestsAppService. Reads go
 * through PurchasesRequestRepo, turn a null result into NotExistException and map to DTOs, and
 * GetSummaryDetailsOfPurchasesRequests totals item lines across several requests. Add and Edit
 * stamp the request type, let the base build or update the master request, then queue the
 * purchases request held in its PurchasesRequestNavigations and commit once. Remove takes the
 * acting user as a parameter and deletes files only after a positive Commit.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Workflow._IAppServices.PurchasesRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using Models.Workflow;
using Models.Workflow.PurchasesRequests.Dto;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices.PurchasesRequests
{
    /// <summary>
    /// Service for purchases requests. The base class runs the shared request workflow; this class
    /// adds the purchases request with its item lines.
    /// </summary>
    public class PurchasesRequestAppService : MasterRequestsAppService, IPurchasesRequestAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        /// <summary>
        /// The same unit of work instance is passed to the base constructor, so what each method
        /// queues is written by the one Commit it calls.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public PurchasesRequestAppService(IUnitOfWork unitOfWork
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
        public PagingResult<PurchasesRequestOutPutGridDto> GetAll(RequestSearchDto search)
        {
            // The DTO search is mapped to the DAL model, and an empty result raises
            // NotExistException instead of returning an empty page.
            var searchModel = _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search);
            var metaData = _unitOfWork.PurchasesRequestRepo.GetAll(searchModel);
            if (metaData.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<PurchasesRequestOutPutGridDto>>(metaData);
        }

        public WfMasterRequestDto GetById(int id)
        {
            // GetById, GetDetails and GetWithOutSigById share one shape and differ only in the
            // repository read, and each throws NotExistException on null.
            var result = _unitOfWork.PurchasesRequestRepo.GetById(id);
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<WfMasterRequestDto>(result);
        }

        public WfMasterRequestDto GetDetails(int id)
        {
            var result = _unitOfWork.PurchasesRequestRepo.GetDetails(id);
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<WfMasterRequestDto>(result);
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            var result = _unitOfWork.PurchasesRequestRepo.GetWithOutSigById(id);
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<WfMasterRequestDto>(result);
        }

        public List<PurchasesRequestDto> GetNotConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode)
        {
            // A null code is passed to the repository unchanged.
            return _mapper.Map<List<PurchasesRequestDto>>(_unitOfWork.PurchasesRequestRepo.GetNotConslidatedPurchasesRequests(conslidatedPurchasesRequestCode));
        }

        /// <summary>
        /// The item lines of the given requests summed per item and unit.
        /// </summary>
        public List<PurchasesRequestDetailDto> GetSummaryDetailsOfPurchasesRequests(List<int> purchasesRequestCodes)
        {
            // Example: lines (item 5, unit 1, qty 2), (5, 1, 3) and (5, 2, 1) give (5, 1, 5) and
            // (5, 2, 1). Lines of the same item in different units stay apart, the name comes from
            // the first line of each group, and rows are ordered by item code.
            return _unitOfWork.PurchasesRequestRepo.GetPurchasesRequestsDetails(purchasesRequestCodes)
                .GroupBy(d => new { d.ItemCode, d.UnitCode })
                .Select(g => new PurchasesRequestDetailDto
                {
                    ItemCode = g.Key.ItemCode,
                    UnitCode = g.Key.UnitCode,
                    ItemName = g.First().ItemName,
                    Quantity = g.Sum(d => d.Quantity)
                })
                .OrderBy(d => d.ItemCode)
                .ToList();
        }

        /// <summary>
        /// Stores the request with its first signatures and purchases request in one commit, then
        /// mails the first signers.
        /// </summary>
        public int Add(WfPurchasesRequestSaveDto dto, out List<EmployeeDto> lstMailAddresses)
        {
            // Set before base.Add so the base handles this as a purchases request.
            dto.RequestTypeCode = (int)RequestType.PurchasesRequest;
            var wfMasterRequest = base.Add(dto, out lstMailAddresses);
            // The purchases request is taken from the master request that the base returned, so
            // base.Add must have filled PurchasesRequestNavigations.
            _unitOfWork.PurchasesRequestRepo.Add(wfMasterRequest.PurchasesRequestNavigations);
            // Nothing is stored until this Commit, and if it throws, no mail goes out.
            var result = _unitOfWork.Commit();

            // The saved request's code goes to the mail.
            dto.MasterRequestCode = wfMasterRequest.MasterRequestCode;
            // Mail goes to the addresses returned by base.Add, which are also handed back to the
            // caller.
            CheckAndSendEmail(dto, lstMailAddresses, dto.CreatedBy);
            return result;
        }

        public int Edit(WfPurchasesRequestSaveDto dto, out List<EmployeeDto> lstMailAddresses)
        {
            dto.RequestTypeCode = (int)RequestType.PurchasesRequest;
            var wfMasterRequest = base.Edit(dto, out lstMailAddresses);
            // The master code is copied onto the detail so that the repository's Edit targets this
            // request's row.
            wfMasterRequest.PurchasesRequestNavigations.MasterRequestCode = wfMasterRequest.MasterRequestCode;
            _unitOfWork.PurchasesRequestRepo.Edit(wfMasterRequest.PurchasesRequestNavigations);
            // Edit sends no mail, and the addresses from base.Edit are only returned.
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Removes the request as the base allows (its creator, before any signer acted), then its
        /// files.
        /// </summary>
        public int Remove(int id, int actionBy)
        {
            // Set first so the lookup and the base removal run with the caller's log data.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.PurchasesRequestRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // Here actionBy comes from the parameter, not from LogData, and the base removal is
            // awaited synchronously.
            base.Remove(entity, actionBy).GetAwaiter().GetResult();
            // The purchases request detail is queued for removal after the base removal, and the
            // one Commit writes both.
            _unitOfWork.PurchasesRequestRepo.Remove(entity.PurchasesRequestNavigations);
            var result = _unitOfWork.Commit();
            // Files are deleted only after a positive Commit result, so a Commit that saves
            // nothing or throws keeps them.
            if (result > 0)
            {
                RemoveAttachmentListFiles(entity).GetAwaiter().GetResult();
                RemoveAttachment(entity).GetAwaiter().GetResult();
            }
            return result;
        }
    }
}
