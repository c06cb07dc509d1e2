/*
 * Handles academic structural and institutional capacity-building expansion requests as a
 * specialisation of MasterRequestsAppService. It talks to the matching repository and maps results
 * to WfMasterRequestDto. Queries turn an empty or null result into NotExistException instead of
 * returning nothing. Add and Edit split the work: the base class produces the master request
 * entity, this class sets track type, sub-contract group and assignment codes on its
 * AcademicStructInstCapBuildExpansion part, and one Commit saves everything staged.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using BLL.Workflow.Helper;
using DAL.Workflow;
using Models.Workflow;
using SharedKernel.Global;
using ISendMailData = BLL.Workflow._IAppServices.ISendMailData;
using Models.Workflow.Resource;
using BLL.Workflow._IAppServices.Academic;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.Workflow.AppServices.Academic
{
    public class AcademicStructInstCapBuildExpansionAppService:MasterRequestsAppService, IAcademicStructInstCapBuildExpansionAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public AcademicStructInstCapBuildExpansionAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// The search DTO is mapped to the data-layer RequestSearchModel before the query. A result
        /// with Count 0 throws NotExistException rather than yielding an empty page.
        /// </summary>
        public PagingResult<WfMasterRequestDto> GetAll(RequestSearchDto search)
        {
            var searchModel= _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search);
            var applicantsActiveEmployeesFundModel = _unitOfWork.AcademicStructInstCapBuildExpansionRepo.GetAll(searchModel);

            if (applicantsActiveEmployeesFundModel.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<WfMasterRequestDto>>(applicantsActiveEmployeesFundModel);
        }

        /// <summary>
        /// activityTypeCode goes to the repository next to the mapped search model. An empty page
        /// again throws NotExistException, so paging past the last page raises an error.
        /// </summary>
        public PagingResult<WfMasterRequestDto> GetRequestsByType(RequestSearchDto search,int activityTypeCode)
        {
            var searchModel = _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search);
            var applicantsActiveEmployeesFundModel = _unitOfWork.AcademicStructInstCapBuildExpansionRepo.GetRequestsByType(searchModel, activityTypeCode);

            if (applicantsActiveEmployeesFundModel.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<WfMasterRequestDto>>(applicantsActiveEmployeesFundModel);
        }
        /// <summary>
        /// A null result throws NotExistException; otherwise the whole record is mapped with no
        /// manual field copying.
        /// </summary>
        public WfMasterRequestDto GetDetails(int id)
        {
            var applicantsActiveEmployeesFundModel = _unitOfWork.AcademicStructInstCapBuildExpansionRepo.GetDetails(id);
            if (applicantsActiveEmployeesFundModel != null)
            {
                return _mapper.Map<WfMasterRequestDto>(applicantsActiveEmployeesFundModel);
            }
            throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }
        /// <summary>
        /// After mapping, TrackTypeCode, SubContractGroupCode and AssignmentCode are copied by hand
        /// from the AcademicStructInstCapBuildExpansion part. That part must be loaded, or the copy
        /// cannot run.
        /// </summary>
        public WfMasterRequestDto GetById(int id)
        {
            var applicantsActiveEmployeesFundModel = _unitOfWork.AcademicStructInstCapBuildExpansionRepo.GetById(id);
            if (applicantsActiveEmployeesFundModel==null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            var model= _mapper.Map<WfMasterRequestDto>(applicantsActiveEmployeesFundModel);
            model.TrackTypeCode = applicantsActiveEmployeesFundModel.AcademicStructInstCapBuildExpansion.TrackTypeCode;
            model.SubContractGroupCode = applicantsActiveEmployeesFundModel.AcademicStructInstCapBuildExpansion.SubContractGroupCode;
            model.AssignmentCode = applicantsActiveEmployeesFundModel.AcademicStructInstCapBuildExpansion.AssignmentCode;
            return model;
        }
        /// <summary>
        /// Same null check and mapping as GetDetails, only with a different repository query.
        /// </summary>
        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            var applicantsActiveEmployeesFundModel = _unitOfWork.AcademicStructInstCapBuildExpansionRepo.GetWithOutSigById(id);
            if (applicantsActiveEmployeesFundModel != null)
            {
                return _mapper.Map<WfMasterRequestDto>(applicantsActiveEmployeesFundModel);
            }
            throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }
        public int Add(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            // The flag is read from the AcademicStructuralInstCapBReqIsApplyDuplicate
            // configuration key and stored on the DTO before the base Add runs. A null value
            // converts to false.
            model.IsApplyDuplicate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AcademicStructuralInstCapBReqIsApplyDuplicate"));

            // Entity building is left to the base Add with false as its last argument. This method
            // then completes the expansion part, stages it and commits once.
            var entity = base.Add(model, out lstMailAddresses,false);
            entity.AcademicStructInstCapBuildExpansion.TrackTypeCode=model.TrackTypeCode;
            entity.AcademicStructInstCapBuildExpansion.SubContractGroupCode=model.SubContractGroupCode;
            entity.AcademicStructInstCapBuildExpansion.AssignmentCode=model.AssignmentCode;
            _unitOfWork.AcademicStructInstCapBuildExpansionRepo.Add(entity.AcademicStructInstCapBuildExpansion);

            var res= _unitOfWork.Commit();
            // Set only after Commit, so the caller's DTO holds the saved request's code.
            model.MasterRequestCode = entity.MasterRequestCode;
            return res;
        }
        public int Edit(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            model.IsApplyDuplicate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AcademicStructuralInstCapBReqIsApplyDuplicate"));
            // The base Edit runs first. Then the expansion part is given the request code, where a
            // null DTO code becomes 0 through GetValueOrDefault, plus the three codes before it is
            // staged for editing.
            var entity = base.Edit(model, out lstMailAddresses,false);
            entity.AcademicStructInstCapBuildExpansion.MasterRequestCode =model.MasterRequestCode.GetValueOrDefault();
            entity.AcademicStructInstCapBuildExpansion.TrackTypeCode = model.TrackTypeCode;
            entity.AcademicStructInstCapBuildExpansion.SubContractGroupCode = model.SubContractGroupCode;
            entity.AcademicStructInstCapBuildExpansion.AssignmentCode = model.AssignmentCode;
            _unitOfWork.AcademicStructInstCapBuildExpansionRepo.Edit(entity.AcademicStructInstCapBuildExpansion);

            return _unitOfWork.Commit();
        }
        public int Remove(int id)
        {
            // The inherited LogData goes to the unit of work before the lookup. An unknown id
            // throws NotExistException and nothing is removed.
            _unitOfWork.LogData = LogData;
            var applicantsActiveEmployeesFundModel = _unitOfWork.AcademicStructInstCapBuildExpansionRepo.GetById(id);

            if (applicantsActiveEmployeesFundModel == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            _unitOfWork.AcademicStructInstCapBuildExpansionRepo.Remove(applicantsActiveEmployeesFundModel);
            return _unitOfWork.Commit();
        }
    }
}
