/*
 * Serves manpower budget requests through MasterRequestDetailAppService, configured with
 * RequestType.ManpowerBudgetRequest and, through the Repo override, with
 * ManpowerBudgetRequestRepo. The Task-returning methods compute synchronously and wrap the result
 * with Task.FromResult, so not-found exceptions surface from the call itself.
 * GetPositionBudgetDetails takes the section from its argument or from the stored request, then
 * reads that section's positions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using BLL.Workflow._IAppServices.RecruitRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices.RecruitRequests
{
    /// <summary>
    /// Service for manpower budget requests: master requests with a WfManpowerBudgetRequest detail
    /// (section, budget period and section manager approval).
    /// </summary>
    public class ManpowerBudgetRequestAppService : MasterRequestDetailAppService<WfManpowerBudgetRequest>, IManpowerBudgetRequestAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public ManpowerBudgetRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine, RequestType.ManpowerBudgetRequest)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        /// <summary>
        /// Supplies the repository that Search, Found, Save and RemoveRequest in the base work
        /// against.
        /// </summary>
        protected override IMasterRequestDetailRepo<WfManpowerBudgetRequest> Repo => _unitOfWork.ManpowerBudgetRequestRepo;

        public PagingResult<ManpowerBudgetRequestOutPutGridDto> GetAll(RequestSearchDto search)
        {
            return Search<ManpowerBudgetRequestOutPutGridDto>(search);
        }

        public Task<WfMasterRequestDto> GetById(int id)
        {
            return Task.FromResult(_mapper.Map<WfMasterRequestDto>(Found(Repo.GetById(id))));
        }

        public Task<WfMasterRequestDto> GetDetails(int id)
        {
            return Task.FromResult(GetRequestDetails(id));
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            return GetRequestWithOutSig(id);
        }

        public Task<int> Add(WfManpowerBudgetRequestSaveDto dto)
        {
            // true makes Save add a new request, while Edit passes false to update an existing
            // one.
            return Task.FromResult(Save(dto, true));
        }

        public Task<int> Edit(WfManpowerBudgetRequestSaveDto dto)
        {
            return Task.FromResult(Save(dto, false));
        }

        public Task<int> Remove(int id, int actionBy)
        {
            return RemoveRequest(id, actionBy);
        }

        /// <summary>
        /// The positions of the section (by default the section of request masterRequestCode) with
        /// the number of its active employees on each.
        /// </summary>
        public List<BudgetPositionDto> GetPositionBudgetDetails(string sectionCode, int? masterRequestCode)
        {
            // The stored request is consulted only when no section code is given. Example: ("",
            // 12) uses the section of request 12, while ("S1", 12) uses S1 and ignores 12. When
            // neither is given, the null or empty code goes to the repository unchanged.
            if (string.IsNullOrEmpty(sectionCode) && masterRequestCode.HasValue)
                sectionCode = Found(Repo.GetWithOutSigById(masterRequestCode.Value)).WF_ManpowerBudgetRequestNavigations.SectionCode;
            return _mapper.Map<List<BudgetPositionDto>>(_unitOfWork.ManpowerBudgetRequestRepo.GetSectionPositions(sectionCode));
        }
    }
}
