using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using BLL.Workflow._IAppServices.RecruitRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities.RecruitRequests;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices.RecruitRequests
{
    /// <summary>
    /// Service for new employees requests (how many employees a location's section needs in a
    /// position), signed along their track in their own signature table, then followed through
    /// their employment status.
    /// </summary>
    public class NewEmployeesRequestService : TrackRequestAppService, INewEmployeesRequestService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public NewEmployeesRequestService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        /// <summary>
        /// An empty page is raised as NotExistException.
        /// </summary>
        public PagingResult<NewEmployeeRequestGridDto> GetAll(RequestSearchDto search)
        {
            bool isArabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            var result = _unitOfWork.NewEmployeesRequestRepo.GetAll(_mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search))
                .Select(p => new NewEmployeeRequestGridDto
                {
                    NewEmployeesRequestCode = p.NewEmployeesRequestCode,
                    LocationCode = p.LocationCode,
                    SectionCode = p.SectionCode,
                    PositionCode = p.PositionCode,
                    EmployeesCount = p.EmployeesCount,
                    CreationDate = p.CreationDate,
                    MainType = p.MainType,
                    DepartmentApproval = p.DepartmentApproval,
                    DepartmentApprovalName = isArabic ? p.DepartmentApprovalNavigation.RequestStatusName : p.DepartmentApprovalNavigation.RequestStatusNameEn,
                    Canceled = p.Canceled,
                    EmploymentStatusCode = p.EmploymentStatusCode
                }).ToPagingResult(search.PagingRequest);
            if (result.Count == 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return result;
        }

        public NewEmployeesRequestDto GetById(long id)
        {
            return _mapper.Map<NewEmployeesRequestDto>(Found(_unitOfWork.NewEmployeesRequestRepo.GetById(id)));
        }

        /// <summary>
        /// The request with its signatures shown with their signers' names and decisions.
        /// </summary>
        public NewEmployeesRequestDto GetDetails(long id)
        {
            var dto = GetById(id);
            dto.NewEmployeesRequestSignatures = GetNewEmployeesRequestSignature(id).GetAwaiter().GetResult();
            return dto;
        }

        public NewEmployeesRequestDto GetWithOutSigById(long id)
        {
            return _mapper.Map<NewEmployeesRequestDto>(Found(_unitOfWork.NewEmployeesRequestRepo.GetWithOutSigById(id)));
        }

        /// <summary>
        /// Adds the request with its signers along the track when id is 0; else changes request
        /// id, which only its creator may do before any signer acted.
        /// </summary>
        public void SaveNewEmployeesRequest(NewEmployeesRequestDto newEmployeesRequest, long id, int actioBy)
        {
            _unitOfWork.LogData = LogData;
            if (id == 0)
            {
                AddRequest(new NewEmployeesRequest
                {
                    TrackCode = newEmployeesRequest.TrackCode,
                    CreationDate = newEmployeesRequest.CreationDate,
                    CreatedBy = actioBy,
                    MainType = (byte)RequestMainType.Normal
                }, newEmployeesRequest);
            }
            else
            {
                SetData(GetChangeable(id, actioBy), newEmployeesRequest);
            }
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Active users other than userCode, of the group when groupCode is given, whose employee
        /// works at the location.
        /// </summary>
        public List<SecurityUserDto> FindUsersByGroup(int locationCode, int userCode, int? groupCode)
        {
            return _mapper.Map<List<SecurityUserDto>>(_unitOfWork.SecurityUserRepo.FindUsersByGroup(locationCode, userCode, true, groupCode));
        }

        public Task<int> Remove(long id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            _unitOfWork.NewEmployeesRequestRepo.Remove(GetChangeable(id, actionBy));
            return Task.FromResult(_unitOfWork.Commit());
        }

        /// <summary>
        /// Only an approved, normal request of the caller, not canceled yet, can be canceled: a
        /// cancel request for the same employees goes along the track and the request is marked
        /// canceled, in one commit.
        /// </summary>
        public void CancelRequest(long id, int actionBy, DateTime actionDate)
        {
            _unitOfWork.LogData = LogData;
            var request = Found(_unitOfWork.NewEmployeesRequestRepo.GetById(id));
            if (request.DepartmentApproval != (byte)RequestStatus.Approved || request.MainType != (byte)RequestMainType.Normal
                || request.CreatedBy != actionBy || request.Canceled)
                throw new CustomException(WorkflowCommonRes.MsgCantCancelRequest);

            AddRequest(new NewEmployeesRequest
            {
                TrackCode = request.TrackCode,
                CreationDate = actionDate,
                CreatedBy = actionBy,
                MainType = (byte)RequestMainType.Cancelled,
                CancelRequestNumber = id
            }, _mapper.Map<NewEmployeesRequestDto>(request));
            request.Canceled = true;
            _unitOfWork.Commit();
        }

        /// <summary>
        /// The staff of the position in the section at the location: employees working, employees
        /// who left (to be replaced) and employees already asked for by open requests.
        /// </summary>
        public BranchStaffReplacementDataDto GetBranchStaffReplacementData(BranchStaffReplacementDataSearchDto search)
        {
            var repo = _unitOfWork.NewEmployeesRequestRepo;
            return new BranchStaffReplacementDataDto
            {
                ActiveEmployeesCount = repo.CountEmployees(search.LocationCode, search.SectionCode, search.PositionCode, true),
                LeftEmployeesCount = repo.CountEmployees(search.LocationCode, search.SectionCode, search.PositionCode, false),
                RequestedEmployeesCount = repo.CountRequestedEmployees(search.LocationCode, search.SectionCode, search.PositionCode)
            };
        }

        /// <summary>
        /// Sets the request's employment status and records the change in its history.
        /// </summary>
        public void ChangeEmployemntStatus(NewEmployeesRequestStatusDto dto)
        {
            _unitOfWork.LogData = LogData;
            var request = Found(_unitOfWork.NewEmployeesRequestRepo.GetById(dto.NewEmployeesRequestCode));
            request.EmploymentStatusCode = dto.EmploymentStatusCode;
            _unitOfWork.NewEmployeesRequestRepo.AddEmploymentStatusHistory(new NewEmployeesRequestEmploymentStatusHistory
            {
                NewEmployeesRequestCode = dto.NewEmployeesRequestCode,
                EmploymentStatusCode = dto.EmploymentStatusCode,
                Comment = dto.Comment,
                ActionBy = dto.ActionBy,
                ActionDate = dto.ActionDate
            });
            _unitOfWork.Commit();
        }

        /// <summary>
        /// The latest change of the request to status CurrentStatusCode; a blank one of that
        /// status when the request never had it.
        /// </summary>
        public NewEmployeesRequestStatusDto GetNewEmployeesRequestStatus(int requestId, int CurrentStatusCode)
        {
            Found(_unitOfWork.NewEmployeesRequestRepo.GetWithOutSigById(requestId));
            var change = _unitOfWork.NewEmployeesRequestRepo.GetEmploymentStatusHistory(requestId)
                .FirstOrDefault(p => p.EmploymentStatusCode == CurrentStatusCode);
            return change == null
                ? new NewEmployeesRequestStatusDto { NewEmployeesRequestCode = requestId, EmploymentStatusCode = CurrentStatusCode }
                : _mapper.Map<NewEmployeesRequestStatusDto>(change);
        }

        public List<NewEmployeesRequestEmploymentStatusHistoryDto> GetNewEmployeesRequestEmploymentStatusHistory(int requestId)
        {
            return _mapper.Map<List<NewEmployeesRequestEmploymentStatusHistoryDto>>(_unitOfWork.NewEmployeesRequestRepo.GetEmploymentStatusHistory(requestId));
        }

        private static NewEmployeesRequest Found(NewEmployeesRequest request)
        {
            return request ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }

        /// <summary>
        /// The request, when the user created it and no signer has acted on it yet.
        /// </summary>
        private NewEmployeesRequest GetChangeable(long id, int actionBy)
        {
            var request = Found(_unitOfWork.NewEmployeesRequestRepo.GetById(id));
            if (request.CreatedBy != actionBy || request.NewEmployeesRequestSignatures.Any(s => s.Approved != (byte)Approved.Pending))
                throw new CustomException(WorkflowCommonRes.MsgCantDeleteRequestHaveAction);
            return request;
        }

        private static void SetData(NewEmployeesRequest entity, NewEmployeesRequestDto dto)
        {
            entity.LocationCode = dto.LocationCode;
            entity.SectionCode = dto.SectionCode;
            entity.PositionCode = dto.PositionCode;
            entity.EmployeesCount = dto.EmployeesCount;
            entity.Comment = dto.Comment;
        }

        private void AddRequest(NewEmployeesRequest entity, NewEmployeesRequestDto dto)
        {
            SetData(entity, dto);
            foreach (var signer in GetTrackSigners(entity.TrackCode, entity.CreatedBy))
            {
                entity.NewEmployeesRequestSignatures.Add(new NewEmployeesRequestSignature
                {
                    SecurityUserCode = signer.UserCode,
                    StepNumber = signer.StepNumber,
                    Turn = signer.Turn,
                    Approved = (byte)Approved.Pending
                });
            }
            _unitOfWork.NewEmployeesRequestRepo.Add(entity);
        }
    }
}
