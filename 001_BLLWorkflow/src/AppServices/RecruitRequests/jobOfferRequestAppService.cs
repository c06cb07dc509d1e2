using System;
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
    /// Service for job offer requests: master requests for a candidate (the foreigner user) with a
    /// JobOfferRequest detail (job offer, recruit job and section). A job offer's request is its
    /// newest one.
    /// </summary>
    public class jobOfferRequestAppService : MasterRequestDetailAppService<JobOfferRequest>, IJobOfferRequestAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public jobOfferRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine, RequestType.JobOfferRequest)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        protected override IMasterRequestDetailRepo<JobOfferRequest> Repo => _unitOfWork.JobOfferRequestRepo;

        private DAL.Workflow.Entities.WfMasterRequest GetByJobOfferCode(int jobOfferCode)
        {
            return _unitOfWork.JobOfferRequestRepo.GetByJobOffer(jobOfferCode, null, null).FirstOrDefault();
        }

        public List<JobOfferRequestOutPutGridDto> GetAll(JobOfferRequestSearch search)
        {
            return _mapper.Map<List<JobOfferRequestOutPutGridDto>>(_unitOfWork.JobOfferRequestRepo.GetByJobOffer(search.JobOfferCode, search.RecruitJobCode, search.ForeignerUserCode));
        }

        public WfMasterRequestDto GetById(int id)
        {
            return _mapper.Map<WfMasterRequestDto>(Found(Repo.GetById(id)));
        }

        public int? GetJobOfferRequestId(int JobOfferCode)
        {
            return GetByJobOfferCode(JobOfferCode)?.MasterRequestCode;
        }

        public Task<WfMasterRequestDto> GetByMasterRequestId(int MasterRequestCode)
        {
            return Task.FromResult(GetRequestDetails(MasterRequestCode));
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            return GetRequestWithOutSig(id);
        }

        public Task Remove(int id, int actionBy)
        {
            return RemoveRequest(id, actionBy);
        }

        public WfMasterRequestDto GetDetails(int id)
        {
            return GetRequestDetails(id);
        }

        /// <summary>
        /// Adds the request when id is 0, else edits request id.
        /// </summary>
        public Task SaveJobOfferRequest(WfMasterRequestDto masterRequest, long id = 0)
        {
            if (id != 0)
                masterRequest.MasterRequestCode = (int)id;
            Save(masterRequest, id == 0);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Moves the request to another track and section: its signatures are rebuilt along the new
        /// track, each step's signer taken in the section, and the new first signers are mailed.
        /// </summary>
        public Task EditJobOfferRequest(int masterRequestCode, int trackCode, string sectionCode, DateTime clientDateTime)
        {
            _unitOfWork.LogData = LogData;
            var entity = Found(Repo.GetById(masterRequestCode));
            entity.TrackCode = trackCode;
            entity.JobOfferRequest.SectionCode = sectionCode;
            entity.ModificationDate = clientDateTime;
            entity.ModifiedBy = LogData?.ActionBy;
            SaveRequestSignaturesWithSectionMangerApproval(entity, true, out List<EmployeeDto> managers, sectionCode);
            _unitOfWork.Commit();
            CheckAndSendEmail(_mapper.Map<WfMasterRequestDto>(entity), managers, entity.CreatedBy);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Marks the job offer's request approved.
        /// </summary>
        public int UpdateDepartmentApprovalByJobOfferCode(int JobOfferCode)
        {
            _unitOfWork.LogData = LogData;
            var entity = GetByJobOfferCode(JobOfferCode);
            if (entity == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            entity.DepartmentApproval = (byte)departmentApproval.Approved;
            return _unitOfWork.Commit();
        }

        public JobOfferRequestDto GetJobOffer(int JobOfferCode)
        {
            var entity = GetByJobOfferCode(JobOfferCode);
            if (entity == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return _mapper.Map<JobOfferRequestDto>(entity.JobOfferRequest);
        }

        /// <summary>
        /// A job offer may be canceled while it has no request or no signer has acted on its
        /// request.
        /// </summary>
        public bool CheckValidToCancel(int JobOfferCode)
        {
            var entity = GetByJobOfferCode(JobOfferCode);
            return entity == null || entity.WfMasterRequestsSignatures.All(s => s.Approved == (byte)Approved.Pending);
        }

        public bool CheckDepartmentApproval(int jobOfferCode)
        {
            return GetByJobOfferCode(jobOfferCode)?.DepartmentApproval == (byte)departmentApproval.Approved;
        }

        /// <summary>
        /// 0 when the candidate has no request for the recruit job.
        /// </summary>
        public int GetJobOfferRequestIdByRecruitJobCodeAndForeignerUserCode(int recruitJobCode, int foreignerUserCode)
        {
            return _unitOfWork.JobOfferRequestRepo.GetByJobOffer(null, recruitJobCode, foreignerUserCode).FirstOrDefault()?.MasterRequestCode ?? 0;
        }

        public bool HasPendingJobOfferRequest(int foreignerUserCode, int recruitJobCode)
        {
            return _unitOfWork.JobOfferRequestRepo.GetByJobOffer(null, recruitJobCode, foreignerUserCode)
                .Any(p => !p.Canceled && p.DepartmentApproval == (byte)departmentApproval.Pending);
        }
    }
}
