/*
 * Handles academic sponsor workflow requests on top of MasterRequestsAppService, exchanging
 * WfMasterRequestDto with the academic sponsor repository through AutoMapper. Reads map the search
 * DTO to RequestSearchModel, query the repository, and treat an empty result as an error. Add and
 * Edit let the base class build the master request entity first, then fill in the sponsor-specific
 * track, sub-contract group and assignment codes on its AcademicSponser part. After that they
 * stage that part with the sponsor repository and commit once.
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
    public class AcademicSponserAppService:MasterRequestsAppService, IAcademicSponserAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public AcademicSponserAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine)
            : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// A page with Count of 0 or less throws NotExistException, so callers get an exception
        /// rather than an empty page.
        /// </summary>
        public PagingResult<WfMasterRequestDto> GetAll(RequestSearchDto search)
        {
            var searchModel= _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search);
            var academicSponserFundModel = _unitOfWork.AcademicSponserRepo.GetAll(searchModel);

            if (academicSponserFundModel.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<WfMasterRequestDto>>(academicSponserFundModel);
        }

        /// <summary>
        /// Works like GetAll, except fundStatusCode is passed to the repository as an extra filter;
        /// an empty result also throws NotExistException.
        /// </summary>
        public PagingResult<WfMasterRequestDto> GetRequestsByType(RequestSearchDto search,int fundStatusCode)
        {
            var searchModel = _mapper.Map<DAL.Workflow.Models.RequestSearchModel>(search);
            var academicSponserFundModel = _unitOfWork.AcademicSponserRepo.GetRequestsByType(searchModel, fundStatusCode);

            if (academicSponserFundModel.Count <= 0)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<PagingResult<WfMasterRequestDto>>(academicSponserFundModel);
        }
        public WfMasterRequestDto GetDetails(int id)
        {
            var academicSponserFundModel = _unitOfWork.AcademicSponserRepo.GetDetails(id);
            if (academicSponserFundModel != null)
            {
                return _mapper.Map<WfMasterRequestDto>(academicSponserFundModel);
            }
            throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }
        /// <summary>
        /// The three sponsor codes are not left to the mapper. They are copied by hand from the
        /// loaded AcademicSponser part, which must therefore be present on the returned record.
        /// </summary>
        public WfMasterRequestDto GetById(int id)
        {
            var academicSponserFundModel = _unitOfWork.AcademicSponserRepo.GetById(id);
            if (academicSponserFundModel==null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            var model= _mapper.Map<WfMasterRequestDto>(academicSponserFundModel);
            model.TrackTypeCode = academicSponserFundModel.AcademicSponser.TrackTypeCode;
            model.SubContractGroupCode = academicSponserFundModel.AcademicSponser.SubContractGroupCode;
            model.AssignmentCode = academicSponserFundModel.AcademicSponser.AssignmentCode;
            return model;
        }
        /// <summary>
        /// Differs from GetDetails only in which repository query it calls; a null result throws
        /// NotExistException.
        /// </summary>
        public WfMasterRequestDto GetWithOutSigById(int id)
        {
            var academicSponserFundModel = _unitOfWork.AcademicSponserRepo.GetWithOutSigById(id);
            if (academicSponserFundModel != null)
            {
                return _mapper.Map<WfMasterRequestDto>(academicSponserFundModel);
            }
            throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        }
        public int Add(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            // The duplicate-checking flag comes from the AcademicSponserReqIsApplyDuplicate
            // configuration parameter and is set on the DTO before the base Add sees it.
            // Convert.ToBoolean turns a null value into false.
            model.IsApplyDuplicate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AcademicSponserReqIsApplyDuplicate"));
            // The entity returned by the base class is then completed here. The sponsor codes are
            // set on its AcademicSponser part, that part is staged, and Commit runs once
            // afterwards.
            var entity = base.Add(model, out lstMailAddresses,false);
            entity.AcademicSponser.TrackTypeCode=model.TrackTypeCode;
            entity.AcademicSponser.SubContractGroupCode=model.SubContractGroupCode;
            entity.AcademicSponser.AssignmentCode=model.AssignmentCode;
            _unitOfWork.AcademicSponserRepo.Add(entity.AcademicSponser);

            var res= _unitOfWork.Commit();
            // MasterRequestCode is read after Commit, so the caller's DTO holds the code of the
            // saved request.
            model.MasterRequestCode = entity.MasterRequestCode;
            return res;
        }
        public int Edit(WfMasterRequestDto model, out List<EmployeeDto> lstMailAddresses)
        {
            model.IsApplyDuplicate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AcademicSponserReqIsApplyDuplicate"));
            // The sponsor part's MasterRequestCode is set explicitly; GetValueOrDefault turns a
            // null request code on the DTO into 0.
            var entity = base.Edit(model, out lstMailAddresses,false);
            entity.AcademicSponser.MasterRequestCode =model.MasterRequestCode.GetValueOrDefault();
            entity.AcademicSponser.TrackTypeCode = model.TrackTypeCode;
            entity.AcademicSponser.SubContractGroupCode = model.SubContractGroupCode;
            entity.AcademicSponser.AssignmentCode = model.AssignmentCode;
            _unitOfWork.AcademicSponserRepo.Edit(entity.AcademicSponser);

            return _unitOfWork.Commit();
        }
        public int Remove(int id)
        {
            // LogData is not declared in this class, so this is the inherited property handed to
            // the unit of work before the removal is staged.
            _unitOfWork.LogData = LogData;
            var model = _unitOfWork.AcademicSponserRepo.GetById(id);

            if (model == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            _unitOfWork.AcademicSponserRepo.Remove(model);
            return _unitOfWork.Commit();
        }
    }
}
