/*
 * Handles academic award requests. Searches and single lookups go through the unit of work's
 * AcademicAwardRepo and are mapped to WfMasterRequestDto. Add and Edit let the inherited
 * MasterRequestsAppService build the master request, then copy the track type, sub-contract group
 * and assignment codes onto its AcademicAward child and commit. The read paths throw
 * NotExistException instead of returning empty or null results. The fields hold the same unit of
 * work and mapper that are passed to the base constructor, so changes staged by the base and by
 * this class are saved together by one Commit call.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using BLL.Workflow._IAppServices.Academic;
using BLL.Workflow.Helper;
using DAL.Workflow;
using Models.Workflow;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using BLL.Workflow._IAppServices;

namespace BLL.Workflow.AppServices.Academic
{
    public class AcademicAwardAppService : MasterRequestsAppService, IAcademicAwardAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public AcademicAwardAppService(IUnitOfWork unitOfWork
                                       , IMapper mapper
                                       , IRazorTemplateEngine razorTemplateEngine
        )
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #endregion

        public PagingResult<WfMasterRequestDto> GetAll(RequestSearchDto search)
        {
            // The search DTO is mapped to the data-layer search model before the query runs. A
            // result whose Count is zero or less throws NotExistException, so callers never
            // receive an empty page.
            var searchModel = _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search);
            var metaData = _unitOfWork.AcademicAwardRepo.GetAll(searchModel);
            if (metaData.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<WfMasterRequestDto>>(metaData);
        }

        /// <summary>
        /// awardType goes to the repository unchanged as a filter, and an empty result throws just
        /// as it does in GetAll.
        /// </summary>
        public PagingResult<WfMasterRequestDto> GetRequestsByType(RequestSearchDto search, int awardType)
        {
            var searchModel = _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search);
            var metaData = _unitOfWork.AcademicAwardRepo.GetRequestsByType(searchModel, awardType);
            if (metaData.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<WfMasterRequestDto>>(metaData);
        }

        public WfMasterRequestDto GetDetails(int id)
        {
            var result = _unitOfWork.AcademicAwardRepo.GetDetails(id);
            if (result == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<WfMasterRequestDto>(result);
        }

        public WfMasterRequestDto GetById(int id)
        {
            var award = _unitOfWork.AcademicAwardRepo.GetById(id);
            if (award == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            // The mapping does not fill these three codes. They are copied from the AcademicAward
            // child, so the request the repository returns must carry that child, or these lines
            // throw NullReferenceException.
            var wfRequest = _mapper.Map<WfMasterRequestDto>(award);
            wfRequest.TrackTypeCode = award.AcademicAward.TrackTypeCode;
            wfRequest.SubContractGroupCode = award.AcademicAward.SubContractGroupCode;
            wfRequest.AssignmentCode = award.AcademicAward.AssignmentCode;

            return wfRequest;
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            var result = _unitOfWork.AcademicAwardRepo.GetWithOutSigById(id);
            if (result != null)
            {
                return _mapper.Map<WfMasterRequestDto>(result);
            }

            throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }

        public int Add(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            // The duplicate-apply flag is read from the configuration parameter on every call and
            // replaces anything the caller set. A null value converts to false.
            model.IsApplyDuplicate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AcademicAwardReqIsApplyDuplicate"));

            // The base builds the master request and fills the mail recipients. Only after that
            // are the award codes set on its AcademicAward child and the child staged, so a single
            // Commit saves both.
            var wfMasterRequest = base.Add(model, out lstMailAddresses);

            wfMasterRequest.AcademicAward.TrackTypeCode = model.TrackTypeCode;
            wfMasterRequest.AcademicAward.SubContractGroupCode = model.SubContractGroupCode;
            wfMasterRequest.AcademicAward.AssignmentCode = model.AssignmentCode;

            _unitOfWork.AcademicAwardRepo.Add(wfMasterRequest.AcademicAward);

            return _unitOfWork.Commit();
        }

        public int Edit(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            model.IsApplyDuplicate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AcademicAwardReqIsApplyDuplicate"));

            var wfMasterRequest = base.Edit(model, out lstMailAddresses);

            // GetValueOrDefault turns a null MasterRequestCode into 0, and the child then carries
            // 0 as its master code.
            wfMasterRequest.AcademicAward.MasterRequestCode = model.MasterRequestCode.GetValueOrDefault();
            wfMasterRequest.AcademicAward.TrackTypeCode = model.TrackTypeCode;
            wfMasterRequest.AcademicAward.SubContractGroupCode = model.SubContractGroupCode;
            wfMasterRequest.AcademicAward.AssignmentCode = model.AssignmentCode;

            _unitOfWork.AcademicAwardRepo.Edit(wfMasterRequest.AcademicAward);
            return _unitOfWork.Commit();
        }

        public int Remove(int id)
        {
            // LogData is handed to the unit of work before the delete is staged, so Commit has it.
            // An unknown id throws before anything is removed.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.AcademicAwardRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            _unitOfWork.AcademicAwardRepo.Remove(entity);
            return _unitOfWork.Commit();
        }

    }
}
