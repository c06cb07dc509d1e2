/*
 * Application service for finger-area log records. It reads one log by id and maps it to a DTO,
 * passes employee fingerprint search filters straight to a repository query, and saves a log
 * through a different repository. Every call goes through the unit of work, and the service keeps
 * no state beyond its injected dependencies.
 */
using AutoMapper;
using BLL.Workflow._IAppServices.AttendanceRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Models;
using Models.Workflow;
using System;
using System.Collections.Generic;

namespace BLL.Workflow.AppServices.AttendanceRequests
{
    public class FingerprintsOutsideProjectAppService : WFCommonRequestFunctions, IFingerprintsOutsideProjectAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// The base class receives the same unit of work and mapper that the fields keep here.
        /// </summary>
        public FingerprintsOutsideProjectAppService(IUnitOfWork unitOfWork, IMapper mapper, IRazorTemplateEngine razorTemplateEngine) : base(unitOfWork, mapper, razorTemplateEngine)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public FingerAreaLogInProjectDto GetById(int id)
        {
            FingerAreaLogsModel dal = _unitOfWork.FingerprintsOutsideProjectRepo.GetById(id);
            return _mapper.Map<FingerAreaLogsModel, FingerAreaLogInProjectDto>(dal);
        }

        public List<EmployeeFingerAreaPointgModel> GetEmployeeFingerprintsOutsideProject(int? employeeCode, DateTime? srchFromDate, DateTime? SrchToDate, int? SrchSectionCode, int? SrchDepartmentCode, int? SrchFingerAreaCode)
        {
            // All six filters are nullable and are forwarded unchanged, so how a null filter is
            // treated is decided by the repository query.
            return _unitOfWork.FingerprintsOutsideProjectRepo.GetEmployeeFingerprintsOutsideProject(employeeCode, srchFromDate, SrchToDate, SrchSectionCode, SrchDepartmentCode, SrchFingerAreaCode);
        }
        public bool SaveFingerAreaLogInProjects(FingerAreaLogsModel dto, int actionBy)
        {
            // The mapper's source and target are the same type, and its result is saved together
            // with actionBy; the repository's bool is returned as is.
            var dal = _mapper.Map<FingerAreaLogsModel>(dto);
            return _unitOfWork.FingerAreaRepo.SaveFingerAreaLogInProjects(dal, actionBy);
        }
    }
}
