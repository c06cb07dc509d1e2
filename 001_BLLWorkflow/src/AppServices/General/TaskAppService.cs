/*
 * Lists, reads, saves and deletes employee tasks, each with a date, subject, notes, employee and
 * category. The paged search and GetEmployeeTask both project into TaskDto in the query and take
 * the category name in the current language from the category navigation. Both also treat the 'to'
 * date as the whole of that day. Save chooses between add and edit from the DTO's TaskCode and
 * sets the audit on the new entity or on the loaded original. Writes pass LogData to the unit of
 * work before any repository call and end in one Commit.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.General;
using DAL.Workflow;
using Microsoft.EntityFrameworkCore;
using Models.Workflow.General;
using SharedKernel.Global.Entities;
using SharedKernel.Global.Resource;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using TaskEntity = DAL.Workflow.Entities.General.Task;

namespace BLL.Workflow.AppServices.General
{
    public class TaskAppService : ITaskAppService, ILogData
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        /// <summary>
        /// given from controller filled with data to use it the repository layer 
        /// </summary>
        public LogData LogData { get; set; }

        public TaskAppService(IUnitOfWork unitOfWork,
              IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// Applies only the filters that are given; both dates are inclusive.
        /// </summary>
        public PagingResult<TaskDto> GetAll(TaskSearchDto search)
        {
            // Read once so every projected row uses the same name column.
            bool arabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            var allData = _unitOfWork.TaskRepo.GetAllQueryable().AsNoTracking();

            if (search.SrchEmployeeCode.HasValue)
                allData = allData.Where(x => x.EmployeeCode == search.SrchEmployeeCode);
            if (search.SrchCategoryTaskCode.HasValue)
                allData = allData.Where(x => x.CategoryTaskCode == search.SrchCategoryTaskCode);
            if (search.SrchFromDate.HasValue)
                allData = allData.Where(x => x.Date >= search.SrchFromDate.Value.Date);
            if (search.SrchToDate.HasValue)
                allData = allData.Where(x => x.Date < search.SrchToDate.Value.Date.AddDays(1));

            // Sorted newest first before paging, so the first page holds the latest tasks.
            return allData.OrderByDescending(x => x.Date).Select(x => new TaskDto
            {
                TaskCode = x.TaskCode,
                Date = x.Date,
                Nots = x.Nots,
                Supject = x.Supject,
                EmployeeCode = x.EmployeeCode,
                CategoryTaskCode = x.CategoryTaskCode,
                CategoryTaskName = arabic ? x.CategoryTaskCodeNavigation.Arabic_Name : x.CategoryTaskCodeNavigation.Name
            }).ToPagingResult(search.PagingRequest);
        }

        public TaskDto GetById(int id)
        {
            // No existence check is made here, unlike Save and Delete.
            var model = _unitOfWork.TaskRepo.GetById(id);
            return _mapper.Map<TaskDto>(model);
        }

        /// <summary>
        /// Both a null code and 0 add a new task; any other value edits.
        /// </summary>
        public void Save(TaskDto dto)
        {
            _unitOfWork.LogData = this.LogData;

            var entity = _mapper.Map<TaskEntity>(dto);

            if (!dto.TaskCode.HasValue || dto.TaskCode == 0)
            {
                // On add only the creator and creation date are set; the modified fields stay
                // unset.
                entity.Audit = new CreateModify { CreatedBy = this.LogData?.ActionBy ?? 0, CreationDate = DateTime.Now };
                _unitOfWork.TaskRepo.Add(entity);
            }
            else
            {
                // The original is loaded both to test that it exists and to take the audit update
                // below.
                var original = _unitOfWork.TaskRepo.GetById(entity.TaskCode) ?? throw new CustomException(CommonRes.MsgNoData);
                _unitOfWork.TaskRepo.Edit(entity.TaskCode, entity);
                // If the stored row has no audit yet, one is created with the current user as
                // creator before the modified fields are set.
                original.Audit ??= new CreateModify { CreatedBy = this.LogData?.ActionBy ?? 0, CreationDate = DateTime.Now };
                original.Audit.ModifiedBy = this.LogData?.ActionBy;
                original.Audit.ModificationDate = DateTime.Now;
            }

            _unitOfWork.Commit();
        }

        public void Delete(int id)
        {
            _unitOfWork.LogData = this.LogData;

            var task = _unitOfWork.TaskRepo.GetById(id) ?? throw new CustomException(CommonRes.MsgNoData);

            _unitOfWork.TaskRepo.Remove(task);
            _unitOfWork.Commit();
        }

        /// <summary>
        /// The employee's tasks between the dates (both inclusive), of one category when given.
        /// Sort type 1 lists the oldest first; any other value the newest first.
        /// </summary>
        public List<TaskDto> GetEmployeeTask(DateTime dtTaskFromDate, DateTime dtTaskToDate, int employeeCode, int? categoryTaskCode, byte sortType = 1)
        {
            bool arabic = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic;
            // Both dates are cut to midnight, and the upper bound stops short of the next
            // midnight, the same rule as GetAll.
            var query = _unitOfWork.TaskRepo.GetAllQueryable().AsNoTracking()
                .Where(p => p.EmployeeCode == employeeCode)
                .Where(p => p.Date >= dtTaskFromDate.Date && p.Date < dtTaskToDate.Date.AddDays(1));

            if (categoryTaskCode.HasValue)
                query = query.Where(p => p.CategoryTaskCode == categoryTaskCode);

            query = sortType == 1 ? query.OrderBy(p => p.Date) : query.OrderByDescending(p => p.Date);

            // Unlike GetAll there is no paging; every matching task is returned.
            return query.Select(p => new TaskDto
            {
                TaskCode = p.TaskCode,
                Date = p.Date,
                Nots = p.Nots,
                Supject = p.Supject,
                EmployeeCode = p.EmployeeCode,
                CategoryTaskCode = p.CategoryTaskCode,
                CategoryTaskName = arabic ? p.CategoryTaskCodeNavigation.Arabic_Name : p.CategoryTaskCodeNavigation.Name
            }).ToList();
        }
    }
}
