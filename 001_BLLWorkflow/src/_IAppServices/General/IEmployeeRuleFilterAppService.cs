/*
 * Declares employee rule filter maintenance: read by id, full list, quick search as a plain list,
 * save with an optional id, remove, and a separate drop-down list call. Save and Remove return
 * int.
 */
using Models.Workflow.General;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.General
{
    public interface IEmployeeRuleFilterAppService : ILogData
    {
        EmployeeRuleFilterDto GetById(int id);
        IList<EmployeeRuleFilterDto> GetAll();
        List<EmployeeRuleFilterDto> GetAllSearch(QuickSearchDto search);
        int Save(EmployeeRuleFilterDto model, int id = 0);
        int Remove(int id);
        IList<EmployeeRuleFilterDto> GetEmployeeRuleFilterDropDown();
    }
}
