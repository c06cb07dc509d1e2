/*
 * Serves employee assignment requests by handing the shared save, search, lookup and removal work
 * to MasterRequestDetailAppService. The base is configured with
 * RequestType.EmployeeAssignmentRequest and, through the Repo override, with
 * AssignmentRequestRepo. The Task-returning methods build their result synchronously and wrap it
 * with Task.FromResult, so an exception from Found is thrown by the call itself instead of by the
 * awaited task. Two lookups serve the form: active contracts and a section's budget positions.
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
    /// Service for employee assignment requests: master requests with an AssignmentRequest detail
    /// (contract, section and position).
    /// </summary>
    public class AssignmentRequestAppService : MasterRequestDetailAppService<AssignmentRequest>, IAssignmentRequestAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public AssignmentRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine, RequestType.EmployeeAssignmentRequest)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        /// <summary>
        /// Supplies the repository that the base class helpers used here (Search, Found, Save,
        /// RemoveRequest) work against.
        /// </summary>
        protected override IMasterRequestDetailRepo<AssignmentRequest> Repo => _unitOfWork.AssignmentRequestRepo;

        public PagingResult<AssignmentRequestOutPutGridDto> GetAll(RequestSearchDto search)
        {
            return Search<AssignmentRequestOutPutGridDto>(search);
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

        public Task<int> Add(WfAssignmentRequestSaveDto dto)
        {
            // true makes Save add a new request, while Edit passes false to update an existing
            // one.
            return Task.FromResult(Save(dto, true));
        }

        public Task<int> Edit(WfAssignmentRequestSaveDto dto)
        {
            return Task.FromResult(Save(dto, false));
        }

        public Task<int> Remove(int id, int actionBy)
        {
            return RemoveRequest(id, actionBy);
        }

        /// <summary>
        /// The active contracts an employee can be assigned under.
        /// </summary>
        public List<ContractDto> GetAssignmentRequestContracts()
        {
            // Only contracts with IsActive set are returned.
            return _mapper.Map<List<ContractDto>>(_unitOfWork.ContractRepo.Find(c => c.IsActive));
        }

        public AssignmentReqPositionRelatedDataDto GetPositionRelatedData(string sectionCode)
        {
            // The section code is echoed back with its positions, read from the manpower budget
            // repository.
            return new AssignmentReqPositionRelatedDataDto
            {
                SectionCode = sectionCode,
                Positions = _mapper.Map<List<BudgetPositionDto>>(_unitOfWork.ManpowerBudgetRequestRepo.GetSectionPositions(sectionCode))
            };
        }
    }
}
