using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Models;
using Models.Workflow;
using SharedKernel.Global.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Collections.Generic;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Check-ins and check-outs of employees in the projects of their finger areas.
    /// </summary>
    public class FingerPrintInOutProjectAppService : IFingerPrintInOutProjectAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public FingerPrintInOutProjectAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// The check-ins in finger areas of the employee and dates searched, paged.
        /// </summary>
        public PagingResult<EmployeeFingerAreaPointDto> GetFingerPrintInOutProject(RequestSearchModel search)
        {
            var list = _unitOfWork.FingerAreaRepo.GetEmployeeFingerAreaPoint(new EmployeeFingerAreaPointSearchDto
            {
                EmployeeCode = search.SrchEmployeeCode,
                FromDate = search.SrchFromDate,
                ToDate = search.SrchToDate
            });
            return _mapper.Map<List<EmployeeFingerAreaPointDto>>(list).ToPagingResult(search);
        }

        /// <summary>
        /// Records the check-in; with a project it is logged in the project with its tasks and
        /// units. Returns the check-in's code.
        /// </summary>
        public int SaveFingerPrintInProject(FingerPrintInProjectDto value, int actionBy)
        {
            var model = _mapper.Map<FingerPrintInProjectModel>(value);
            return _unitOfWork.FingerPrintInOutProjectRepo.AddFingerPrintInProject(actionBy, model, value.FingerAreaProjectsCode > 0);
        }

        /// <summary>
        /// Records the check-out of check-in value.LogInId; returns the check-out's code.
        /// </summary>
        public int SaveFingerPrintOutProject(FingerPrintOutProjectDto value, int actionBy)
        {
            return _unitOfWork.FingerPrintInOutProjectRepo.SaveFingerPrintOutProject(actionBy, _mapper.Map<FingerPrintOutProjectModel>(value));
        }

        public FingerPrintInProjectDto GetById(int id)
        {
            var model = _unitOfWork.FingerPrintInOutProjectRepo.GetFingerPrintInProject(id);
            if (model == null)
                return null;

            var dto = _mapper.Map<FingerPrintInProjectDto>(model);
            dto.FingerAreaCheckPointLogCode = id;
            return dto;
        }

        public int Remove(int id)
        {
            if (_unitOfWork.FingerPrintInOutProjectRepo.GetFingerPrintInProject(id) == null)
                throw new CustomException(CommonRes.MsgNoData);

            return _unitOfWork.FingerPrintInOutProjectRepo.RemoveFingerPrintInProject(id);
        }
    }
}
