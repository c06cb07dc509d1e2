/*
 * Declares task category maintenance with a paged and an unpaged GetAll overload, read by id, save
 * and delete. It also lists categories for one employee between a task from-date and to-date.
 */
using Models.Workflow.General;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.General
{
    public interface ICategoryTaskAppService : ILogData
    {
        PagingResult<CategoryTaskDto> GetAll(QuickSearchDto search);
        List<CategoryTaskDto> GetAll();
        CategoryTaskDto GetById(int id);
        void Save(CategoryTaskDto dto);
        void Delete(int id);
        List<CategoryTaskDto> GetCategoryTaskForProfile(int employeeCode, DateTime dtTaskFromDate, DateTime dtTaskToDate);
    }
}
