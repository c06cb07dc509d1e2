/*
 * Handles co- and extra-curricular activity requests. It follows the award service but works
 * against AcademicCoExtraCurricularActivityRepo and the AcademicCoExtraCurricularActivity child of
 * each master request. Lookups and searches map repository results to WfMasterRequestDto and throw
 * NotExistException when nothing is found. Add and Edit read a duplicate-apply flag from
 * configuration, let the base MasterRequestsAppService build the master request and mail list,
 * attach the activity codes to the child, stage it and commit. The fields refer to the unit of
 * work and mapper that are also given to the base, so base and child changes share one Commit.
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
    public class AcademicCoExtraCurricularActivityAppService : MasterRequestsAppService, IAcademicCoExtraCurricularActivityAppService
    {
        #region Fields And Constructors

        private readonly IMapper _mapper;

        private readonly IUnitOfWork _unitOfWork;

        public AcademicCoExtraCurricularActivityAppService(IUnitOfWork unitOfWork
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
            // The search DTO is converted into the data-layer model. A Count of zero or less
            // throws NotExistException, so an empty page is never returned.
            var searchModel = _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search);
            var metaData = _unitOfWork.AcademicCoExtraCurricularActivityRepo.GetAll(searchModel);
            if (metaData.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<WfMasterRequestDto>>(metaData);
        }

        public PagingResult<WfMasterRequestDto> GetRequestsByType(RequestSearchDto search, int activityType)
        {
            var searchModel = _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search);
            // activityType goes to the repository unchanged as the extra filter.
            var metaData = _unitOfWork.AcademicCoExtraCurricularActivityRepo.GetRequestsByType(searchModel, activityType);
            if (metaData.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<WfMasterRequestDto>>(metaData);
        }

        public WfMasterRequestDto GetDetails(int id)
        {
            // GetDetails and GetWithOutSigById read through different repository calls but follow
            // the same not-found rule.
            var result = _unitOfWork.AcademicCoExtraCurricularActivityRepo.GetDetails(id);
            if (result != null)
            {
                return _mapper.Map<WfMasterRequestDto>(result);
            }
            throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }

        public WfMasterRequestDto GetById(int id)
        {
            var coExtraCurricularActivity = _unitOfWork.AcademicCoExtraCurricularActivityRepo.GetById(id);
            if (coExtraCurricularActivity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }

            // The mapping does not supply the track type, sub-contract group and assignment codes.
            // They are read from the activity child, so that child has to be loaded with the
            // request.
            var wfRequest = _mapper.Map<WfMasterRequestDto>(coExtraCurricularActivity);
            wfRequest.TrackTypeCode = coExtraCurricularActivity.AcademicCoExtraCurricularActivity.TrackTypeCode;
            wfRequest.SubContractGroupCode = coExtraCurricularActivity.AcademicCoExtraCurricularActivity.SubContractGroupCode;
            wfRequest.AssignmentCode = coExtraCurricularActivity.AcademicCoExtraCurricularActivity.AssignmentCode;

            return wfRequest;
        }

        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            var result = _unitOfWork.AcademicCoExtraCurricularActivityRepo.GetWithOutSigById(id);
            if (result != null)
            {
                return _mapper.Map<WfMasterRequestDto>(result);
            }

            throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }

        public int Add(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            // The flag is re-read from configuration on each add and replaces the caller's value.
            // A null parameter converts to false.
            model.IsApplyDuplicate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AcademicCo-ExtraReqIsApplyDuplicate"));

            // The order matters. The child exists only on the request the base returns, so the
            // codes are set after this call and before the single Commit.
            var wfMasterRequest = base.Add(model, out lstMailAddresses);

            wfMasterRequest.AcademicCoExtraCurricularActivity.TrackTypeCode = model.TrackTypeCode;
            wfMasterRequest.AcademicCoExtraCurricularActivity.SubContractGroupCode = model.SubContractGroupCode;
            wfMasterRequest.AcademicCoExtraCurricularActivity.AssignmentCode = model.AssignmentCode;

            _unitOfWork.AcademicCoExtraCurricularActivityRepo.Add(wfMasterRequest.AcademicCoExtraCurricularActivity);

            var result = _unitOfWork.Commit();

            // After the commit, the master request's code is written back into the model so the
            // caller can see which request was created.
            model.MasterRequestCode = wfMasterRequest.MasterRequestCode;

            return result;
        }

        public int Edit(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            model.IsApplyDuplicate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AcademicCo-ExtraReqIsApplyDuplicate"));

            var wfMasterRequest = base.Edit(model, out lstMailAddresses);

            // GetValueOrDefault turns a missing MasterRequestCode into 0 for the child's link.
            wfMasterRequest.AcademicCoExtraCurricularActivity.MasterRequestCode = model.MasterRequestCode.GetValueOrDefault();
            wfMasterRequest.AcademicCoExtraCurricularActivity.TrackTypeCode = model.TrackTypeCode;
            wfMasterRequest.AcademicCoExtraCurricularActivity.SubContractGroupCode = model.SubContractGroupCode;
            wfMasterRequest.AcademicCoExtraCurricularActivity.AssignmentCode = model.AssignmentCode;

            _unitOfWork.AcademicCoExtraCurricularActivityRepo.Edit(wfMasterRequest.AcademicCoExtraCurricularActivity);
            return _unitOfWork.Commit();
        }

        public int Remove(int id)
        {
            // The caller's LogData is passed to the unit of work before the removal is staged. An
            // unknown id throws first.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.AcademicCoExtraCurricularActivityRepo.GetById(id);
            if (entity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            _unitOfWork.AcademicCoExtraCurricularActivityRepo.Remove(entity);
            return _unitOfWork.Commit();
        }

    }
}
