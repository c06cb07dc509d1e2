/*
 * Serves the request tracker grid: it queries tracker rows for the searched user, narrows them
 * either by free-text quick search or by request type, follow status and department approval, then
 * projects each row to a grid DTO with names in the current language and pages the result. It also
 * closes follow-up on chosen master requests in one commit and supplies the follow-status choices
 * the grid filter uses.
 */
using AutoMapper;
using BLL.Workflow.Helper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    public class RequestTrackerAppService : MasterRequestsAppService, IRequestTrackerAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
   
        public RequestTrackerAppService(IUnitOfWork unitOfWork,
                                           IMapper mapper,
                                           IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public PagingResult<RequestTrackerOutPutGridDto> GetRequestTrackerByUser(RequestTrackerSearchDto searchDto)
        {
            // With no sort requested, rows are ordered by CreationDate descending so the newest
            // requests come first.
            if(searchDto.PagingRequest.Sort == null)
            {
                searchDto.SetSortByCustomColumn(nameof(RequestTrackerOutPutGridDto.CreationDate) ,SortDirection.desc);

            }
            // Computed once so every projected row uses Arabic names when the current language is
            // Arabic and English names otherwise.
            bool isAr = DAL.Workflow.ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            var search = _mapper.Map<RequestTrackerSearchModel>(searchDto);
            var requestTracker = _unitOfWork.RequestTrackerRepo.GetRequestTrackerByUser(search);
            // Quick search runs only when flagged and its text is non-empty; a flagged search with
            // blank text falls through to the field filters instead.
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                requestTracker = ApplayQuickSearch(search, requestTracker);
            }
            else
            {
                // The approval filter is added only when at least one approval flag is set, and
                // the flags combine by OR: with DeptPending and DeptRefused true, Pending and
                // Refused rows pass while Accepted rows do not.
                bool status = (search.DeptPending || search.DeptAccepted || search.DeptRefused);
                requestTracker = requestTracker
                    .WhereIf(search.SrchRequestType.HasValue, p => p.RequestTypeCode == search.SrchRequestType)
                    .WhereIf(search.SrchFollowStatus.HasValue, p => (int)p.FollowStatusCode == search.SrchFollowStatus)
                    .WhereIf(status, p => ((search.DeptPending) && (p.DepartmentApproval == (int)WorkflowEnums.WfDepartmentApprovalEnum.Pending)) 
                                      || ((search.DeptAccepted) && (p.DepartmentApproval == (int)WorkflowEnums.WfDepartmentApprovalEnum.Accepted)) 
                                      || ((search.DeptRefused) && (p.DepartmentApproval == (int)WorkflowEnums.WfDepartmentApprovalEnum.Refused))
                            );
            }

            // Nulls become defaults: a null RequestCode or RequestTypeCode gives 0 and a null
            // RequestDate gives DateTime.MinValue. A Closed follow status shows the close label
            // and any other code shows the under-follow-up label.
            var data = requestTracker.Select(x => new RequestTrackerOutPutGridDto()
            {
                RequestCode = x.RequestCode.GetValueOrDefault(),
                EmployeeCode = x.EmployeeCode,
                RequestTypeCode = x.RequestTypeCode.GetValueOrDefault(),
                RequestTypeName = isAr ? x.RequestTypeName : x.RequestTypeNameEn,
                RequestStatus = isAr ? x.RequestStatusName : x.RequestStatusNameEn,
                FollowStatus = x.FollowStatusCode == (byte)WorkflowEnums.WfFollowStatusEnum.Closed
                               ? WorkflowCommonRes.CloseTheFollowUp
                               : WorkflowCommonRes.UnderFollowUpLabel,
                RequestDate = x.RequestDate ?? default(DateTime),
                CreationDate = x.CreationDate,
                FollowStatusCode = x.FollowStatusCode,
                Notes = x.Notes,
                DepartmentApproval = x.DepartmentApproval.GetValueOrDefault(),
                IsMasterRequest = x.IsMasterRequest,
                EmployeeName = isAr ? x.EmployeeArabicName : x.EmployeeEnglishName,
            }).ToPagingResult(searchDto.PagingRequest);
            // When the paged result has a Count of zero, a newly constructed PagingResult is
            // returned in its place.
            return data.Count > 0 ? data : new PagingResult<RequestTrackerOutPutGridDto>();
            
        }
        /// <summary>
        /// Trims the search text in place on the model, then keeps rows where either employee name,
        /// either request type name or the notes contain it, or where the employee or request type
        /// code as digits equals it exactly. For "42", employee code 42 matches by code, but 421
        /// matches only if some text field contains "42".
        /// </summary>
        private IQueryable<RequestTrackerModel> ApplayQuickSearch(RequestTrackerSearchModel search, IQueryable<RequestTrackerModel> requestTracker)
        {
            search.SrchQuickSearch = search.SrchQuickSearch.Trim();
            requestTracker = requestTracker.Where(p =>   p.EmployeeArabicName.Contains(search.SrchQuickSearch.Trim()) 
                                                      || p.EmployeeEnglishName.Contains(search.SrchQuickSearch)
                                                      || ( p.EmployeeCode.HasValue && ( p.EmployeeCode.Value.ToString() == search.SrchQuickSearch ))
                                                      || ( p.RequestTypeNameEn.Contains(search.SrchQuickSearch))
                                                      || ( p.RequestTypeName.Contains(search.SrchQuickSearch))
                                                      || ( p.RequestTypeCode.HasValue && p.RequestTypeCode.Value.ToString() == search.SrchQuickSearch)
                                                      || ( p.Notes.Contains(search.SrchQuickSearch)));
            return requestTracker;

        }

        /// <summary>
        /// Only items flagged as master requests change: each is loaded by RequestCode (null
        /// becomes 0), set to Closed, given the item's modifier and modification dates, and marked
        /// edited. The single Commit after the loop saves every change together.
        /// </summary>
        public void EditRequestTracker(RequestTrackerUpdateListDto model) 
        {

            _unitOfWork.LogData = LogData;
            foreach (var masterRequest in model.Items)
            {
                if (masterRequest.IsMasterRequest.Value)
                {
                    var getWfMasterRequest = _unitOfWork.MasterRequestRepo.GetById(masterRequest.RequestCode.GetValueOrDefault());
                    getWfMasterRequest.FollowStatusCode = (byte)WorkflowEnums.WfFollowStatusEnum.Closed;
                    getWfMasterRequest.ModifiedBy = masterRequest.ModifiedBy;
                    getWfMasterRequest.ModificationDate = masterRequest.ModificationDate;
                    getWfMasterRequest.ModificationDateHijri = masterRequest.ModificationDateHijri;
                    _unitOfWork.MasterRequestRepo.Edit(getWfMasterRequest);
                }
            }
            _unitOfWork.Commit();
           
        }

        /// <summary>
        /// Codes come from the same follow-status enum the grid compares SrchFollowStatus against,
        /// and the labels match those the grid shows.
        /// </summary>
        public List<LookupDto> GetFollowStatusRequestTracker()
        {
            return new List<LookupDto>
            {
                new LookupDto{LookupCode = (int)WorkflowEnums.WfFollowStatusEnum.UnderFollowing, LookupName =WorkflowCommonRes.UnderFollowUpLabel,}, 
                new LookupDto{LookupCode = (int)WorkflowEnums.WfFollowStatusEnum.Closed, LookupName =WorkflowCommonRes.CloseTheFollowUp,},
                
            };
        }

    }
}
