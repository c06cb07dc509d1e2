using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Service for training course requests. The base class runs the shared request workflow;
    /// this class stores the courses asked for.
    /// </summary>
    public class TrainingCourseRequestAppService : MasterRequestsAppService, ITrainingCourseRequestAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public TrainingCourseRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// An empty page is raised as NotExistException.
        /// </summary>
        public PagingResult<TrainingCourseRequestGridDto> GetAll(RequestSearchDto search)
        {
            var searchModel = _mapper.Map<RequestSearchModel>(search);
            searchModel.SrchRequestType = (int)RequestType.TraineeCourseRequest;
            var metaData = _unitOfWork.TrainingCourseRequestRepo.GetAll(searchModel).ToPagingResult(searchModel);
            if (metaData.Count <= 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return _mapper.Map<PagingResult<TrainingCourseRequestGridDto>>(metaData);
        }

        public WfMasterRequestDto GetById(int id)
        {
            return _mapper.Map<WfMasterRequestDto>(_unitOfWork.TrainingCourseRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist));
        }

        public WfMasterRequestDto GetDetails(int id)
        {
            return _mapper.Map<WfMasterRequestDto>(_unitOfWork.TrainingCourseRequestRepo.GetDetails(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist));
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            return _mapper.Map<WfMasterRequestDto>(_unitOfWork.TrainingCourseRequestRepo.GetWithOutSigById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist));
        }

        /// <summary>
        /// Stores the request with its first signatures and courses in one commit, then mails the
        /// first signers.
        /// </summary>
        public int Add(WfMasterRequestDto dto)
        {
            dto.RequestTypeCode = (int)RequestType.TraineeCourseRequest;
            var wfMasterRequest = base.Add(dto, out List<EmployeeDto> lstMailAddresses);
            var result = _unitOfWork.Commit();
            dto.MasterRequestCode = wfMasterRequest.MasterRequestCode;
            CheckAndSendEmail(dto, lstMailAddresses, dto.CreatedBy);
            return result;
        }

        /// <summary>
        /// Stores the changed request; its courses replace the stored ones.
        /// </summary>
        public int Edit(WfMasterRequestDto dto)
        {
            dto.RequestTypeCode = (int)RequestType.TraineeCourseRequest;
            var wfMasterRequest = base.Edit(dto, out _);
            _unitOfWork.TrainingCourseRequestRepo.SaveCourses(wfMasterRequest.MasterRequestCode, wfMasterRequest.TrainingCourseRequestNavigation);
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Removes the request with its courses as the base allows (its creator, before any signer
        /// acted), then its files.
        /// </summary>
        public async Task<int> Remove(int id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            // The request with its signatures (for the base's check), and its details loaded onto it.
            var entity = _unitOfWork.MasterRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            _unitOfWork.TrainingCourseRequestRepo.GetById(id);
            await base.Remove(entity, actionBy);
            _unitOfWork.TrainingCourseRequestRepo.SaveCourses(id, new List<DAL.Workflow.Entities.TrainingCourseRequest>());
            var result = _unitOfWork.Commit();
            if (result > 0)
            {
                await RemoveAttachmentListFiles(entity);
                await RemoveAttachment(entity);
            }
            return result;
        }

        public List<CourseListDto> GetCourseList(int employeeCode)
        {
            return _mapper.Map<List<CourseListDto>>(_unitOfWork.TrainingCourseRequestRepo.GetCourseList(employeeCode));
        }
    }
}
