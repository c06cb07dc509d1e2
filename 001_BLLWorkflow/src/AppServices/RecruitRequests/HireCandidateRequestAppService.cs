/*
 * Serves hire candidate requests through MasterRequestDetailAppService, configured with
 * RequestType.HireCandidateRequest and, through the Repo override, with HireCandidateRequestRepo.
 * Its reads map only the WF_HireCandidateRequest navigation of the found master request into
 * WfHireCandidateRequestOutPutDto, after Found rejects a missing request. Add blocks a second
 * pending request for the same foreigner user before saving, while Edit and Remove go straight to
 * the base. Two lookups serve the form: the section of a new employees request and the foreigner
 * user codes the repository returns for given recruit job positions.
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
    /// Service for hire candidate requests: master requests for a candidate (the foreigner user)
    /// with a HireCandidateRequest detail (new employees request and recruit job position).
    /// </summary>
    public class HireCandidateRequestAppService : MasterRequestDetailAppService<HireCandidateRequest>, IHireCandidateRequestAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public HireCandidateRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine, RequestType.HireCandidateRequest)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        /// <summary>
        /// Supplies the repository that Search, Found, Save and RemoveRequest in the base work
        /// against.
        /// </summary>
        protected override IMasterRequestDetailRepo<HireCandidateRequest> Repo => _unitOfWork.HireCandidateRequestRepo;

        public PagingResult<HireCandidateRequestOutPutGridDto> GetAll(RequestSearchDto search)
        {
            return Search<HireCandidateRequestOutPutGridDto>(search);
        }

        public WfHireCandidateRequestOutPutDto GetById(int id)
        {
            // Found runs before the navigation is read, so a missing request throws instead of
            // being dereferenced.
            return _mapper.Map<WfHireCandidateRequestOutPutDto>(Found(Repo.GetById(id)).WF_HireCandidateRequest);
        }

        public WfHireCandidateRequestOutPutDto GetDetails(int id)
        {
            return _mapper.Map<WfHireCandidateRequestOutPutDto>(Found(Repo.GetDetails(id)).WF_HireCandidateRequest);
        }

        public WfHireCandidateRequestOutPutDto GetWithOutSigById(int id)
        {
            return _mapper.Map<WfHireCandidateRequestOutPutDto>(Found(Repo.GetWithOutSigById(id)).WF_HireCandidateRequest);
        }

        /// <summary>
        /// A candidate may have only one pending hire candidate request.
        /// </summary>
        public int Add(WfMasterRequestDto model)
        {
            // The duplicate check runs only when ForeignerUserCode has a value, and without one
            // the request is saved unchecked. A match raises ConflictException with
            // MsgDuplicateRequest.
            if (model.ForeignerUserCode.HasValue && _unitOfWork.MasterRequestRepo.ChackIfEmployeeHasPendingRequestsForHireCandidateRequest(model.ForeignerUserCode.Value, (int)RequestType.HireCandidateRequest))
                throw new ConflictException(ValidationMessageRes.MsgDuplicateRequest);
            return Save(model, true);
        }

        public int Edit(WfMasterRequestDto model)
        {
            // Edit runs no duplicate check.
            return Save(model, false);
        }

        public Task<int> Remove(int id, int actionBy)
        {
            return RemoveRequest(id, actionBy);
        }

        public string GetSectionCodeByNewEmployeesRequestCode(int newEmployeesRequestCode)
        {
            var request = _unitOfWork.NewEmployeesRequestRepo.GetById(newEmployeesRequestCode);
            // An unknown new employees request throws NotExistException instead of returning null.
            if (request == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return request.SectionCode;
        }

        public List<int> GetForeignerUsersCodeHaveApprovalReq(List<string> recruitJobPositionCodeList)
        {
            return _unitOfWork.HireCandidateRequestRepo.GetForeignerUsersCodeHaveApprovalReq(recruitJobPositionCodeList);
        }
    }
}
