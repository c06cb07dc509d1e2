/*
 * Manages task categories through the unit of work. It offers a paged quick search, a full unpaged
 * list, lookup by id, add-or-edit save, delete, and the categories used by an employee's tasks
 * within a date range. Writes pass the caller's LogData to the unit of work before repository
 * changes and Commit. AutoMapper handles single-item reads and saves, while the list methods
 * project DTO fields by hand, so each fills only some of them. The profile query reads the task
 * repository first, then the category repository.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.General;
using DAL.Workflow;
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Models.Workflow.General;
using SharedKernel.Global.Dto;
using SharedKernel.Global.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.General
{

    public class CategoryTaskAppService : ICategoryTaskAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
 
        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public CategoryTaskAppService(IUnitOfWork unitOfWork,
              IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public PagingResult<CategoryTaskDto> GetAll(QuickSearchDto search)
        {
            var allData = _unitOfWork.CategoryTaskRepo.GetAllQueryable();

            // The filter applies only when the flag is set and the text is non-empty; it matches a
            // substring of either the English or the Arabic name.
            if (!string.IsNullOrEmpty(search.SrchQuickSearch) && search.IsQuickSearch)
            {
                allData = allData.Where(x => x.Name.Contains(search.SrchQuickSearch)
                || x.Arabic_Name.Contains(search.SrchQuickSearch)).AsQueryable().AsNoTracking();
            }

            var pagList = allData.Select(x => new CategoryTaskDto
            {
                CategoryTaskCode = x.CategoryTaskCode,
                Name = x.Name,
                Arabic_Name = x.Arabic_Name,
                IsActive=x.IsActive,
                SubmitBeforTaskDate=x.SubmitBeforTaskDate

            }).ToPagingResult(search.PagingRequest);

            return pagList;
        }

        public List<CategoryTaskDto> GetAll()
        {
            // Only the code and both names are filled; IsActive and SubmitBeforTaskDate keep their
            // defaults.
            var lstWorkPlan = _unitOfWork.CategoryTaskRepo.GetAll().Select(c => new CategoryTaskDto
            { CategoryTaskCode = c.CategoryTaskCode, Name = c.Name ,Arabic_Name=c.Arabic_Name}).ToList();
            return lstWorkPlan;
        }

        public CategoryTaskDto GetById(int id)
        {
            var model = _unitOfWork.CategoryTaskRepo.GetById(id);

            return _mapper.Map<CategoryTaskDto>(model);
        }

        public void Save(CategoryTaskDto dto)
        {
            // LogData is set before the repository call and Commit so the unit of work holds this
            // request's LogData.
            _unitOfWork.LogData = this.LogData;

            var entity = _mapper.Map<CategoryTask>(dto);

            // A null code and a code of 0 both mean a new category, so a DTO posted with code 0 is
            // added rather than edited.
            if (!dto.CategoryTaskCode.HasValue || dto.CategoryTaskCode == 0)
            {
                _unitOfWork.CategoryTaskRepo.Add(entity);
            }
            else
            {
                _unitOfWork.CategoryTaskRepo.Edit(entity.CategoryTaskCode, entity);
            }

            _unitOfWork.Commit();
        }

        public void Delete(int id)
        {
            _unitOfWork.LogData = this.LogData;

            // A missing id throws CustomException before Remove, so nothing is committed.
            var categoryTask = _unitOfWork.CategoryTaskRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.CategoryTaskRepo.Remove(categoryTask);
            _unitOfWork.Commit();
        }


        
        public List<CategoryTaskDto> GetCategoryTaskForProfile(int employeeCode, DateTime dtTaskFromDate, DateTime dtTaskToDate)
        {
            // Collects the category code of each of the employee's tasks dated within the
            // inclusive range, so codes may repeat. Both bounds compare full DateTime values, so
            // if dtTaskToDate is midnight, a task at 14:00 that day is left out.
            var lstCategoryTaskCodes = _unitOfWork.TaskRepo.GetAllQueryable().Where(p => p.EmployeeCode == employeeCode)
                .Where(p => p.Date >= dtTaskFromDate).Where(p => p.Date <= dtTaskToDate).Select(p => p.CategoryTaskCode).ToList();

            // Contains reduces repeated codes to one row per category; for example, task codes 3,
            // 3 and 5 yield categories 3 and 5. Only the code and a single name are set, picked by
            // the current language: Arabic_Name for Arabic, otherwise Name.
            return _unitOfWork.CategoryTaskRepo.GetAllQueryable().Where(p => lstCategoryTaskCodes.Contains(p.CategoryTaskCode))
                .Select(p => new CategoryTaskDto
                {
                    CategoryTaskCode = p.CategoryTaskCode,
                    CategoryTaskName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? p.Arabic_Name : p.Name,

                }).ToList();
        }
    }
}
