/*
 * Handles delegation workflow requests. It loads one by id as a DTO, adds and removes it through
 * the master-request logic of the base class, and looks up a master request code from a delegation
 * id. Add and Remove each set the unit of work's LogData first, stage their changes, then commit
 * once. Their follow-up work, sending email or deleting attachments, runs only after that commit.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests;
using Models.Workflow.Resource;
using DALTATO.Exceptions;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// تفویض 
    /// </summary>
    public class EmployeeDelegationRequestAppService : MasterRequestsAppService, IEmployeeDelegationRequestAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public EmployeeDelegationRequestAppService(IUnitOfWork unitOfWork, IMapper mapper
            , IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork
            , mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<WfMasterRequestDto> GetById(int id)
        {
            var masterReq = _unitOfWork.EmployeeDelegationRequestRepo.GetById(id);
            // A missing request raises NotExistException instead of returning null.
            if (masterReq == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            return _mapper.Map<WfMasterRequestDto>(masterReq);
        }

        public async Task<int> Remove(int id, int actionBy)
        {
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.EmployeeDelegationRequestRepo.GetById(id);
            if (entity == null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            // Child delegation rows are removed explicitly only when MainType is General; for
            // other types only the base removal is staged before the commit.
            if (entity.MainType == (int)EnmMainType.General)
                _unitOfWork.EmployeeDelegationRequestRepo.Remove(entity.EmployeeDelegationRequestNavigations);
            await base.Remove(entity, actionBy);
            var result = _unitOfWork.Commit();
            // Attachment files are deleted only when the commit changed at least one row, so a
            // commit that writes nothing leaves the files in place.
            if (result > 0)
            {
                await RemoveAttachmentListFiles(entity);
                await RemoveAttachment(entity);
            }

            return result;
        }

        public int Add(WfMasterRequestDto model)
        {
            _unitOfWork.LogData = LogData;
            SetProperty(model);
            var managers = new List<EmployeeDto>();
            // The base overload builds the master request entity and hands back the managers list
            // through the out parameter; the empty list created above is replaced.
            var masterReqAdd = Add(model, out managers, false);
            _unitOfWork.EmployeeDelegationRequestRepo.Add(masterReqAdd.EmployeeDelegationRequestNavigations);
            var result = _unitOfWork.Commit();
            // The code assigned when the entity was built is copied into the DTO before
            // CheckAndSendEmail receives it.
            model.MasterRequestCode = masterReqAdd.MasterRequestCode;
            var createdBy = model.CreatedBy;
            CheckAndSendEmail(model, managers, createdBy);
            return result;
        }
       
        public int GetMasterRequestCodeByDelegationId(int delegationId)
        {
            return _unitOfWork.EmployeeDelegationRequestRepo.GetMasterRequestCodeByDelegationId(delegationId);
        }
        private static void SetProperty(WfMasterRequestDto model)
        {
            // A zero request type defaults to Delegation; any nonzero value is kept as given.
            if (model.RequestTypeCode == 0)
                model.RequestTypeCode = (int)EnmWfRequestType.Delegation;
        }
    }
}
