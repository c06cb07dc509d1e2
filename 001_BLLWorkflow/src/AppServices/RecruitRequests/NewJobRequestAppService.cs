/*
 * Serves new job requests as master requests whose detail is a NewJobRequest row. Nearly every
 * method forwards to MasterRequestDetailAppService helpers (Search, Found, Save, RemoveRequest,
 * GetRequestDetails). Those helpers act on the Repo this class supplies and on the request type
 * passed to the base constructor.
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
    /// Service for new job requests: master requests with a NewJobRequest detail (the job's
    /// section).
    /// </summary>
    public class NewJobRequestAppService : MasterRequestDetailAppService<NewJobRequest>, INewJobRequestAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public NewJobRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine, RequestType.NewJobRequest)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        /// <summary>
        /// The repository the base helpers work on. It is read from the unit of work on each
        /// access.
        /// </summary>
        protected override IMasterRequestDetailRepo<NewJobRequest> Repo => _unitOfWork.NewJobRequestRepo;

        public PagingResult<WfNewJobRequestOutPutGridDto> GetAll(RequestSearchDto search)
        {
            return Search<WfNewJobRequestOutPutGridDto>(search);
        }

        public Task<WfNewJobRequestOutPutDto> GetById(int id)
        {
            // Only the NewJobRequestNavigations detail is mapped, not the master row. The work is
            // synchronous and merely wrapped in an already completed Task.
            return Task.FromResult(_mapper.Map<WfNewJobRequestOutPutDto>(Found(Repo.GetById(id)).NewJobRequestNavigations));
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            return GetRequestWithOutSig(id);
        }

        /// <summary>
        /// The job with its request and the request's signatures.
        /// </summary>
        public Task<WfNewJobRequestOutPutDto> GetDetailsForNewJobFront(int id)
        {
            // Differs from GetById only in loading the row through Repo.GetDetails.
            return Task.FromResult(_mapper.Map<WfNewJobRequestOutPutDto>(Found(Repo.GetDetails(id)).NewJobRequestNavigations));
        }

        public Task<int> Remove(int id, int actionBy)
        {
            return RemoveRequest(id, actionBy);
        }

        public Task<WfMasterRequestDto> GetDetails(int id)
        {
            return Task.FromResult(GetRequestDetails(id));
        }

        /// <summary>
        /// Adds the request when id is 0, else edits request id.
        /// </summary>
        public Task SaveNewJobRequest(WfNewJobRequestSaveDto masterRequest, long id = 0)
        {
            // For example, id 42 sets MasterRequestCode to 42 and calls Save with false. Save's
            // returned value is dropped.
            if (id != 0)
                masterRequest.MasterRequestCode = (int)id;
            Save(masterRequest, id == 0);
            return Task.CompletedTask;
        }

        public List<NewJobRequestConditionDto> GetConditionRead(int? masterRequestCode)
        {
            // A null masterRequestCode is queried as 0.
            return _mapper.Map<List<NewJobRequestConditionDto>>(_unitOfWork.MasterRequestRepo.GetMasterRequestsCondition(masterRequestCode.GetValueOrDefault()));
        }
    }
}
