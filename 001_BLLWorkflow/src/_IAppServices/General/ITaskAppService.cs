/*
 * Declares task maintenance with a paged search, read, save and delete, plus an employee task
 * listing over a date range.
 */
using Models.Workflow.General;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.General
{
    public interface ITaskAppService : ILogData
    {
        PagingResult<TaskDto> GetAll(TaskSearchDto search);
        TaskDto GetById(int id);
        void Save(TaskDto dto);
        void Delete(int id);
        /// <summary>
        /// categoryTaskCode is nullable, and sortType is 1 when the caller omits it.
        /// </summary>
        List<TaskDto> GetEmployeeTask(DateTime dtTaskFromDate, DateTime dtTaskToDate, int employeeCode, int? categoryTaskCode, byte sortType = 1);
    }
}
