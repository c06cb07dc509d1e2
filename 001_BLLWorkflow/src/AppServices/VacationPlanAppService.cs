using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities.General;
using Models.Workflow.General;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    public class VacationPlanAppService : IVacationPlanAppService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public VacationPlanAppService(IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// The stored plans of the year, narrowed by the month, employee and section when given.
        /// </summary>
        public List<VacationPlanDto> GetVacationPlan(VacationPlanSearch search)
        {
            bool arabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            var query = _unitOfWork.VacationPlanRepo.GetAll().Where(p => p.Year == search.Year);

            if (search.Month.HasValue)
                query = query.Where(p => p.Month == search.Month);
            if (search.EmployeeCode.HasValue)
                query = query.Where(p => p.EmployeeCode == search.EmployeeCode);
            if (!string.IsNullOrEmpty(search.SectionCode))
                query = query.Where(p => p.EmployeeCodeNavigation.SectionCode == search.SectionCode);

            return query.OrderBy(p => p.EmployeeCode).ThenBy(p => p.Month).Select(p => new VacationPlanDto
            {
                VacationPlanCode = p.VacationPlanCode,
                EmployeeCode = p.EmployeeCode,
                EmployeeName = arabic ? p.EmployeeCodeNavigation.Arabic_Name : p.EmployeeCodeNavigation.Name,
                Month = p.Month,
                Year = p.Year,
                Days = p.Days
            }).ToList();
        }

        /// <summary>
        /// Stores each plan: a plan of an employee, month and year replaces the stored one.
        /// </summary>
        public void Edit(List<VacationPlanDto> model)
        {
            _unitOfWork.LogData = this.LogData;

            foreach (var plan in _mapper.Map<List<WfVacationPlan>>(model))
            {
                plan.VacationPlanCode = 0;
                _unitOfWork.VacationPlanRepo.Edit(plan);
            }

            _unitOfWork.Commit();
        }
    }
}
