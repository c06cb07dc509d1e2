using System;
using System.Collections.Generic;
using System.Linq;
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
    /// Service for casual requests (an event with its date, location and attendees), signed along
    /// their track in their own signature table.
    /// </summary>
    public class CasualRequestAppService : TrackRequestAppService, ICasualRequestAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public CasualRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        /// <summary>
        /// An empty page is raised as NotExistException.
        /// </summary>
        public PagingResult<CasualRequestGridDto> GetAll(RequestSearchDto search)
        {
            var result = _unitOfWork.CasualRequestRepo.GetAll(_mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search)).ToPagingResult(search.PagingRequest);
            if (result.Count == 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return _mapper.Map<PagingResult<CasualRequestGridDto>>(result);
        }

        public CasualRequestDto GetById(int id)
        {
            return _mapper.Map<CasualRequestDto>(Found(_unitOfWork.CasualRequestRepo.GetById(id)));
        }

        public CasualRequestDto GetDetails(int id)
        {
            return GetById(id);
        }

        public CasualRequestDto GetWithOutSigById(int id)
        {
            return _mapper.Map<CasualRequestDto>(Found(_unitOfWork.CasualRequestRepo.GetWithOutSigById(id)));
        }

        /// <summary>
        /// Adds the request with its signers along the track when id is 0; else changes the event
        /// of request id, which only its creator may do before any signer acted.
        /// </summary>
        public void SaveCasualRequest(CasualRequestDto newEmployeesRequest, int id, int actioBy)
        {
            _unitOfWork.LogData = LogData;
            if (id == 0)
            {
                AddRequest(new WF_CasualRequest
                {
                    TrackCode = newEmployeesRequest.TrackCode,
                    CreationDate = newEmployeesRequest.CreationDate,
                    CreatedBy = actioBy,
                    MainType = (byte)RequestMainType.Normal
                }, newEmployeesRequest);
            }
            else
            {
                SetEvent(GetChangeable(id, actioBy), newEmployeesRequest);
            }
            _unitOfWork.Commit();
        }

        public int Remove(int id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            _unitOfWork.CasualRequestRepo.Remove(GetChangeable(id, actionBy));
            return _unitOfWork.Commit();
        }

        /// <summary>
        /// Only an approved, normal request of the caller, not canceled yet, can be canceled: a
        /// cancel request for the same event goes along the track and the request is marked
        /// canceled, in one commit.
        /// </summary>
        public void CancelRequest(int id, int actionBy, DateTime actionDate)
        {
            _unitOfWork.LogData = LogData;
            var request = Found(_unitOfWork.CasualRequestRepo.GetById(id));
            if (request.DepartmentApproval != (byte)RequestStatus.Approved || request.MainType != (byte)RequestMainType.Normal
                || request.CreatedBy != actionBy || request.Canceled)
                throw new CustomException(WorkflowCommonRes.MsgCantCancelRequest);

            AddRequest(new WF_CasualRequest
            {
                TrackCode = request.TrackCode,
                CreationDate = actionDate,
                CreatedBy = actionBy,
                MainType = (byte)RequestMainType.Cancelled,
                CancelRequestNumber = id
            }, _mapper.Map<CasualRequestDto>(request));
            request.Canceled = true;
            _unitOfWork.Commit();
        }

        /// <summary>
        /// The section of the user with the positions held in it. locationCode is not used.
        /// </summary>
        public SectionPositionAndBudgetCustom GetSectionAndPositionsAndBuget(int SecurityUser, byte locationCode)
        {
            var sectionCode = _unitOfWork.SecurityUserRepo.GetById(SecurityUser)?.SectionCode;
            return new SectionPositionAndBudgetCustom
            {
                SectionCode = sectionCode,
                Positions = _mapper.Map<List<BudgetPositionDto>>(_unitOfWork.ManpowerBudgetRequestRepo.GetSectionPositions(sectionCode))
            };
        }

        /// <summary>
        /// The request, the user's section positions and the request's signers.
        /// </summary>
        public CasualRequestAndSectionPositionSecurityUsersCustom GetCasualRequestAndSectionPositionSecurityUsers(int SecurityUser, byte locationCode, int requestCode)
        {
            var request = Found(_unitOfWork.CasualRequestRepo.GetById(requestCode));
            return new CasualRequestAndSectionPositionSecurityUsersCustom
            {
                CasualRequest = _mapper.Map<CasualRequestDto>(request),
                SectionPositions = GetSectionAndPositionsAndBuget(SecurityUser, locationCode),
                SecurityUsers = request.WF_CasualRequestSignature.OrderBy(s => s.StepNumber)
                    .Select(s => _mapper.Map<SecurityUserDto>(_unitOfWork.SecurityUserRepo.GetById(s.UserCode))).ToList()
            };
        }

        private static WF_CasualRequest Found(WF_CasualRequest request)
        {
            return request ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }

        /// <summary>
        /// The request, when the user created it and no signer has acted on it yet.
        /// </summary>
        private WF_CasualRequest GetChangeable(int id, int actionBy)
        {
            var request = Found(_unitOfWork.CasualRequestRepo.GetById(id));
            if (request.CreatedBy != actionBy || request.WF_CasualRequestSignature.Any(s => s.Approved != (byte)Approved.Pending))
                throw new CustomException(WorkflowCommonRes.MsgCantDeleteRequestHaveAction);
            return request;
        }

        private static void SetEvent(WF_CasualRequest entity, CasualRequestDto dto)
        {
            entity.EventDateFrom = dto.EventDateFrom;
            entity.EventDateTo = dto.EventDateTo;
            entity.EventLocation = dto.EventLocation;
            entity.AttendeesCount = dto.AttendeesCount;
            entity.Comment = dto.Comment;
        }

        private void AddRequest(WF_CasualRequest entity, CasualRequestDto dto)
        {
            SetEvent(entity, dto);
            foreach (var signer in GetTrackSigners(entity.TrackCode, entity.CreatedBy))
            {
                entity.WF_CasualRequestSignature.Add(new WF_CasualRequestSignature
                {
                    UserCode = signer.UserCode,
                    StepNumber = signer.StepNumber,
                    Turn = signer.Turn,
                    Approved = (byte)Approved.Pending
                });
            }
            _unitOfWork.CasualRequestRepo.Add(entity);
        }
    }
}
