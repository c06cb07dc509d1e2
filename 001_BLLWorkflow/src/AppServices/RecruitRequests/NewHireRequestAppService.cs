using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using BLL.Workflow._IAppServices.RecruitRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices.RecruitRequests
{
    /// <summary>
    /// Service for new hire requests (the person hired, the position's conditions met, the
    /// documents given and the keepings handed over), signed along their track in their own
    /// signature table, then onboarded.
    /// </summary>
    public class NewHireRequestAppService : TrackRequestAppService, INewHireRequestAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public NewHireRequestAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        /// <summary>
        /// An empty page is raised as NotExistException.
        /// </summary>
        public PagingResult<NewHireRequestGridDto> GetAll(RequestSearchDto search)
        {
            bool isArabic = IsArabic;
            var result = _unitOfWork.NewHireRequestRepo.GetAll(_mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search))
                .Select(p => new NewHireRequestGridDto
                {
                    NewHireRequestCode = p.NewHireRequestCode,
                    EmployeeCode = p.EmployeeCode,
                    Name = p.Name,
                    Arabic_Name = p.Arabic_Name,
                    HiringDate = p.HiringDate,
                    PositionCode = p.PositionCode,
                    CreationDate = p.CreationDate,
                    MainType = p.MainType,
                    DepartmentApproval = p.DepartmentApproval,
                    DepartmentApprovalName = isArabic ? p.DepartmentApprovalNavigation.RequestStatusName : p.DepartmentApprovalNavigation.RequestStatusNameEn,
                    IsOnboarded = p.IsOnboarded
                }).ToPagingResult(search.PagingRequest);
            if (result.Count == 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return result;
        }

        /// <summary>
        /// The request as edited: every active document type with its file, the position's
        /// conditions and the keeping types, each marked as given for the request.
        /// </summary>
        public NewHireRequestDto GetById(int id)
        {
            return ToDto(Found(_unitOfWork.NewHireRequestRepo.GetById(id)), false);
        }

        /// <summary>
        /// The request as shown, its signatures, and the acting user's signature at its turn.
        /// locationCode is not used.
        /// </summary>
        public NewHireRequestDetailsDto GetDetails(int id, int locationCode, int actioBy)
        {
            var request = Found(_unitOfWork.NewHireRequestRepo.GetById(id));
            return new NewHireRequestDetailsDto
            {
                NewHireRequest = ToDto(request, true),
                Signatures = GetNewHireRequestSignature(id),
                PendingSignatureCode = request.NewHireRequestSignatures
                    .FirstOrDefault(s => s.UserCode == actioBy && s.Turn == 0 && s.Approved == (byte)Approved.Pending)?.NewHireRequestSignatureCode
            };
        }

        public NewHireRequestDto GetWithOutSigById(int id)
        {
            return _mapper.Map<NewHireRequestDto>(Found(_unitOfWork.NewHireRequestRepo.GetWithOutSigById(id)));
        }

        /// <summary>
        /// Adds the request with its signers along the track when it has no code yet; else changes
        /// it, which only its creator may do before any signer acted. The documents' files move
        /// from the user's temp folder to the request's folder. countryCode is not used.
        /// </summary>
        public void SaveNewHireRequest(NewHireRequestDto newHireRequest, int actioBy, string countryCode)
        {
            _unitOfWork.LogData = LogData;
            WF_NewHireRequest entity;
            if (newHireRequest.NewHireRequestCode.GetValueOrDefault() == 0)
            {
                entity = new WF_NewHireRequest
                {
                    TrackCode = newHireRequest.TrackCode,
                    CreationDate = newHireRequest.CreationDate,
                    CreatedBy = actioBy,
                    MainType = (byte)RequestMainType.Normal
                };
                AddRequest(entity, newHireRequest);
            }
            else
            {
                entity = GetChangeable(newHireRequest.NewHireRequestCode.Value, actioBy);
                SetData(entity, newHireRequest);
            }
            _unitOfWork.Commit();

            SaveAttachmentListFiles(entity.NewHireRequestFiles.Select(f => new RequestsFileDto { FileName = f.FileName }).ToList(),
                entity.NewHireRequestCode, (int)RequestType.NewHireRequest);
        }

        /// <summary>
        /// Removes the request with its signatures, documents, conditions and keepings, then its
        /// stored files.
        /// </summary>
        public int Remove(int id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            _unitOfWork.NewHireRequestRepo.Remove(GetChangeable(id, actionBy));
            var result = _unitOfWork.Commit();
            RemoveAttachmentListFiles((int)RequestType.NewHireRequest, id).GetAwaiter().GetResult();
            return result;
        }

        /// <summary>
        /// The documents of the request (none without a code): only those given when
        /// isForDetail, else every active document type with the file given for it.
        /// </summary>
        public List<NewHireRequestFilesDto> GetDocumentsFilesRead(int? newHireRequestCode, bool isForDetail)
        {
            var files = newHireRequestCode.HasValue
                ? Found(_unitOfWork.NewHireRequestRepo.GetById(newHireRequestCode.Value)).NewHireRequestFiles
                : new List<NewHireRequestFile>();
            return DocumentsFiles(files, isForDetail);
        }

        /// <summary>
        /// The position's active conditions, each marked as fulfilled where the request says so.
        /// </summary>
        public List<NewHireRequestConditionDto> GetNewHirePositionCondition(string positionCode, int? newHireRequestCode)
        {
            var conditions = newHireRequestCode.HasValue
                ? Found(_unitOfWork.NewHireRequestRepo.GetById(newHireRequestCode.Value)).NewHireRequestConditions
                : new List<NewHireRequestCondition>();
            return Conditions(positionCode, conditions);
        }

        /// <summary>
        /// The active keeping types, each marked as selected where the request holds it.
        /// </summary>
        public List<KeepingDto> GetKeepingHireRequest(int? newHireRequestCode)
        {
            var keepings = newHireRequestCode.HasValue
                ? Found(_unitOfWork.NewHireRequestRepo.GetById(newHireRequestCode.Value)).WF_Keepings
                : new List<WF_Keeping>();
            return Keepings(keepings);
        }

        /// <summary>
        /// Only an approved, normal request of the caller, not canceled nor onboarded yet, can be
        /// canceled: a cancel request for the same hire goes along the track and the request is
        /// marked canceled, in one commit.
        /// </summary>
        public void CancelRequest(int id, int actionBy, DateTime actionDate)
        {
            _unitOfWork.LogData = LogData;
            var request = Found(_unitOfWork.NewHireRequestRepo.GetById(id));
            if (request.DepartmentApproval != (byte)RequestStatus.Approved || request.MainType != (byte)RequestMainType.Normal
                || request.CreatedBy != actionBy || request.Canceled || request.IsOnboarded)
                throw new CustomException(WorkflowCommonRes.MsgCantCancelRequest);

            AddRequest(new WF_NewHireRequest
            {
                TrackCode = request.TrackCode,
                CreationDate = actionDate,
                CreatedBy = actionBy,
                MainType = (byte)RequestMainType.Cancelled,
                CancelRequestNumber = id
            }, ToDto(request, true));
            request.Canceled = true;
            _unitOfWork.Commit();
        }

        /// <summary>
        /// The request to edit (a new one of the user at the location when id is null) with the
        /// lookups of the form.
        /// </summary>
        public NewHireRequestPrepareSaveDto GetNewHireRequestPrepareSave(int? id, int actioBy, byte locationCode)
        {
            var request = id.HasValue
                ? GetById(id.Value)
                : new NewHireRequestDto
                {
                    CreatedBy = actioBy,
                    CreationDate = GetClientDateTime(DateTime.Now),
                    LocationCode = locationCode,
                    DocumentsFiles = DocumentsFiles(new List<NewHireRequestFile>(), false),
                    Conditions = new List<NewHireRequestConditionDto>(),
                    Keepings = Keepings(new List<WF_Keeping>())
                };
            return new NewHireRequestPrepareSaveDto { NewHireRequest = request, Lookups = GetRequestLookups() };
        }

        /// <summary>
        /// The request, the signature to save and all the request's signatures.
        /// </summary>
        public Task<NewHireRequestSignaturePrepareSaveDto> GetNewHireRequestForSaveSignature(int newHireRequestCode, int newHireRequestSignatureCode)
        {
            var request = Found(_unitOfWork.NewHireRequestRepo.GetById(newHireRequestCode));
            var signature = request.NewHireRequestSignatures.FirstOrDefault(s => s.NewHireRequestSignatureCode == newHireRequestSignatureCode)
                ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            return Task.FromResult(new NewHireRequestSignaturePrepareSaveDto
            {
                NewHireRequest = ToDto(request, true),
                Signature = _mapper.Map<NewHireRequestSignatureDto>(signature),
                Signatures = GetNewHireRequestSignature(newHireRequestCode)
            });
        }

        /// <summary>
        /// The active document types and keeping types.
        /// </summary>
        public NewHireRequestLookupsDto GetRequestLookups()
        {
            return new NewHireRequestLookupsDto
            {
                DocumentsTypes = _unitOfWork.DocumentsTypesRepo.GetAllQueryable().AsNoTracking().Where(p => p.IsActive).ToList()
                    .Select(p => new LookupDto { LookupCode = p.DocumentsTypeCode, LookupName = p.Name, LookupNameAr = p.Arabic_Name }).ToList(),
                KeepingTypes = _unitOfWork.KeepingTypeRepo.GetAllQueryable().AsNoTracking().Where(p => p.IsActive).ToList()
                    .Select(p => new LookupDto { LookupCode = p.KeepingTypeCode, LookupName = p.Name, LookupNameAr = p.Arabic_Name }).ToList()
            };
        }

        /// <summary>
        /// Marks the hire of an approved, normal request, not canceled nor onboarded yet, as
        /// actually onboarded by actionBy on actionDate.
        /// </summary>
        public void OnboardingActuallyEmployee(int id, int actionBy, DateTime actionDate)
        {
            _unitOfWork.LogData = LogData;
            var request = Found(_unitOfWork.NewHireRequestRepo.GetById(id));
            if (request.DepartmentApproval != (byte)RequestStatus.Approved || request.MainType != (byte)RequestMainType.Normal
                || request.Canceled || request.IsOnboarded)
                throw new CustomException(WorkflowCommonRes.MsgCantOnboardRequest);
            request.IsOnboarded = true;
            request.OnboardingDate = actionDate;
            request.OnboardedBy = actionBy;
            _unitOfWork.Commit();
        }

        private static bool IsArabic => ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;

        private static WF_NewHireRequest Found(WF_NewHireRequest request)
        {
            return request ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }

        private NewHireRequestDto ToDto(WF_NewHireRequest request, bool isForDetail)
        {
            var dto = _mapper.Map<NewHireRequestDto>(request);
            dto.DocumentsFiles = DocumentsFiles(request.NewHireRequestFiles, isForDetail);
            dto.Conditions = Conditions(request.PositionCode, request.NewHireRequestConditions);
            dto.Keepings = Keepings(request.WF_Keepings);
            return dto;
        }

        private List<NewHireRequestFilesDto> DocumentsFiles(ICollection<NewHireRequestFile> files, bool isForDetail)
        {
            return _unitOfWork.DocumentsTypesRepo.GetAllQueryable().AsNoTracking().ToList()
                .Where(t => files.Any(f => f.DocumentsTypeCode == t.DocumentsTypeCode) || (t.IsActive && !isForDetail))
                .Select(t => new NewHireRequestFilesDto
                {
                    DocumentsTypeCode = t.DocumentsTypeCode,
                    DocumentsTypeName = IsArabic ? t.Arabic_Name : t.Name,
                    FileName = files.FirstOrDefault(f => f.DocumentsTypeCode == t.DocumentsTypeCode)?.FileName
                }).ToList();
        }

        private List<NewHireRequestConditionDto> Conditions(string positionCode, ICollection<NewHireRequestCondition> conditions)
        {
            return _unitOfWork.PositionConditionRepo.GetByPosition(positionCode)
                .Select(c => new NewHireRequestConditionDto
                {
                    PositionConditionCode = c.PositionConditionCode,
                    ConditionName = IsArabic ? c.Arabic_Name : c.Name,
                    IsFulfilled = conditions.Any(r => r.PositionConditionCode == c.PositionConditionCode && r.IsFulfilled)
                }).ToList();
        }

        private List<KeepingDto> Keepings(ICollection<WF_Keeping> keepings)
        {
            return _unitOfWork.KeepingTypeRepo.GetAllQueryable().AsNoTracking().ToList()
                .Where(t => t.IsActive || keepings.Any(k => k.KeepingTypeCode == t.KeepingTypeCode))
                .Select(t => new KeepingDto
                {
                    KeepingTypeCode = t.KeepingTypeCode,
                    KeepingTypeName = IsArabic ? t.Arabic_Name : t.Name,
                    IsSelected = keepings.Any(k => k.KeepingTypeCode == t.KeepingTypeCode)
                }).ToList();
        }

        /// <summary>
        /// The request, when the user created it and no signer has acted on it yet.
        /// </summary>
        private WF_NewHireRequest GetChangeable(int id, int actionBy)
        {
            var request = Found(_unitOfWork.NewHireRequestRepo.GetById(id));
            if (request.CreatedBy != actionBy || request.NewHireRequestSignatures.Any(s => s.Approved != (byte)Approved.Pending))
                throw new CustomException(WorkflowCommonRes.MsgCantDeleteRequestHaveAction);
            return request;
        }

        /// <summary>
        /// The hire's data, and the documents given, conditions fulfilled and keepings selected in
        /// place of the request's former ones.
        /// </summary>
        private static void SetData(WF_NewHireRequest entity, NewHireRequestDto dto)
        {
            entity.EmployeeCode = dto.EmployeeCode;
            entity.Name = dto.Name;
            entity.Arabic_Name = dto.Arabic_Name;
            entity.HiringDate = dto.HiringDate;
            entity.Comment = dto.Comment;
            entity.LocationCode = dto.LocationCode;
            entity.PositionCode = dto.PositionCode;

            entity.NewHireRequestFiles.Clear();
            foreach (var file in (dto.DocumentsFiles ?? new List<NewHireRequestFilesDto>()).Where(f => !string.IsNullOrEmpty(f.FileName)))
                entity.NewHireRequestFiles.Add(new NewHireRequestFile { DocumentsTypeCode = file.DocumentsTypeCode, FileName = file.FileName });

            entity.NewHireRequestConditions.Clear();
            foreach (var condition in dto.Conditions ?? new List<NewHireRequestConditionDto>())
                entity.NewHireRequestConditions.Add(new NewHireRequestCondition { PositionConditionCode = condition.PositionConditionCode, IsFulfilled = condition.IsFulfilled });

            entity.WF_Keepings.Clear();
            foreach (var keeping in (dto.Keepings ?? new List<KeepingDto>()).Where(k => k.IsSelected))
                entity.WF_Keepings.Add(new WF_Keeping { KeepingTypeCode = keeping.KeepingTypeCode });
        }

        private void AddRequest(WF_NewHireRequest entity, NewHireRequestDto dto)
        {
            SetData(entity, dto);
            foreach (var signer in GetTrackSigners(entity.TrackCode, entity.CreatedBy))
            {
                entity.NewHireRequestSignatures.Add(new WF_NewHireRequestSignature
                {
                    UserCode = signer.UserCode,
                    StepNumber = signer.StepNumber,
                    Turn = signer.Turn,
                    Approved = (byte)Approved.Pending
                });
            }
            _unitOfWork.NewHireRequestRepo.Add(entity);
        }
    }
}
