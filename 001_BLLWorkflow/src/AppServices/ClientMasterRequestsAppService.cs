using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using Models.Workflow;
using Models.Workflow.ClientRequests;
using Models.Workflow.Resource;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Shared workflow of the client users' requests (WF_ClientMasterRequests): adds, edits and
    /// removes a request and builds its signature chain along the request's track, each signer
    /// resolved in the request's section. Nothing is committed here; the caller commits.
    /// </summary>
    public class ClientMasterRequestsAppService : MasterRequestsAppService, IClientMasterRequestsAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public ClientMasterRequestsAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #region Add / Edit / Remove

        public WfClientMasterRequest Add(WfClientMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses, string sectionCode, bool cantAddOtherReqWhenHavePending = false)
        {
            var entity = MapValidated(dto, sectionCode, cantAddOtherReqWhenHavePending);
            _unitOfWork.ClientMasterRequestRepo.Add(entity);
            SaveRequestSignatures(entity, true, out lstMailAddresses);
            return entity;
        }

        public WfClientMasterRequest Edit(WfClientMasterRequestDto dto, out List<EmployeeDto> lstMailAddresses, string sectionCode, bool cantAddOtherReqWhenHavePending = false)
        {
            var entity = MapValidated(dto, sectionCode, cantAddOtherReqWhenHavePending);
            _unitOfWork.ClientMasterRequestRepo.Edit(entity);
            SaveRequestSignatures(entity, false, out lstMailAddresses);
            return entity;
        }

        /// <summary>
        /// Only the creator may remove a request, and only while no signer has acted on it.
        /// </summary>
        public Task Remove(WfClientMasterRequest entity, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            if (entity.CreatedBy != actionBy || !string.IsNullOrEmpty(_unitOfWork.ClientMasterRequestRepo.Remove(entity)))
                throw new CustomException(WorkflowCommonRes.MsgCantDeleteRequestHaveAction);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The request must not repeat one of the same type for the same employee (with
        /// IsApplyDuplicate or when a pending one blocks new ones).
        /// </summary>
        private WfClientMasterRequest MapValidated(WfClientMasterRequestDto dto, string sectionCode, bool cantAddOtherReqWhenHavePending)
        {
            _unitOfWork.LogData = LogData;
            var repo = _unitOfWork.ClientMasterRequestRepo;
            if ((dto.IsApplyDuplicate || cantAddOtherReqWhenHavePending)
                && !repo.ValidateDuplicateRequest(dto.MasterRequestCode, dto.RequestTypeId, dto.EmployeeCode, dto.RequestDate, cantAddOtherReqWhenHavePending))
                throw new ConflictException(ValidationMessageRes.MsgDuplicateRequest);
            var entity = _mapper.Map<WfClientMasterRequest>(dto);
            entity.SectionCode = sectionCode;
            return entity;
        }

        #endregion

        /// <summary>
        /// Walks the track steps in order, each signer resolved in the request's section. A step
        /// without an active signer stops the save unless it is skippable; on tracks that ignore
        /// duplicates a user already in the chain is left out. On an ordered track only the first
        /// step waits on its signer. lstMailAddresses gets the signers to notify now. The chain is
        /// stored on add, and on edit only when WFDeleteSignatureAndAddInRequestModified allows it.
        /// </summary>
        public void SaveRequestSignatures(WfClientMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses)
        {
            lstMailAddresses = new List<EmployeeDto>();
            var track = _unitOfWork.TrackRepo.GetById(entity.TrackCode);
            var signatures = new List<WfClientMasterRequestsSignature>();
            foreach (var item in track.WfTrackDetails.OrderBy(p => p.StepNumber))
            {
                var user = GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeTypeBySection(item.UserTypeId, item.UserId, entity.SectionCode), item.UserTypeId, item.UserId);
                if (user == null || user.UserId == 0 || user.Active == (byte)GeneralStatus.NotActive)
                {
                    if (!item.Skippable)
                        throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(item.UserTypeId)));
                    continue;
                }
                if (track.IgnoreDuplicateUser && signatures.Any(x => x.UserCode == user.UserId))
                    continue;

                bool yourTurn = !track.IsOrdered || signatures.Count == 0;
                signatures.Add(new WfClientMasterRequestsSignature
                {
                    MasterRequestCode = entity.MasterRequestCode,
                    UserCode = user.UserId,
                    StepNumber = signatures.Count + 1,
                    Approved = (byte)Approved.Pending,
                    Turn = yourTurn ? (byte)WfTurns.SignaturePendingYourTurn : (byte)WfTurns.SignaturePendingTurnOfOthers
                });
                if (yourTurn)
                    lstMailAddresses.Add(user);
            }

            if (!signatures.Any())
                throw new CustomException(WorkflowCommonRes.TrackCodeRequired);

            if (isAdd || Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameterKeys.WFDeleteSignatureAndAddInRequestModified))))
            {
                entity.WfClientMasterRequestsSignatures = signatures;
                _unitOfWork.ClientMasterRequestRepo.SaveRequestSignatures(entity);
            }
        }
    }
}
