/*
 * Declares one asynchronous call listing organization structures for a manager, narrowed by a
 * required request type code and by a request code and replacement employee code, both nullable.
 */
using Models.Workflow;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.General
{
    public interface IReplacementOrganizationStructureAppService : ILogData
    {
        Task<List<ReplacementOrganizationStructureGridDto>> GetOrganizationStructuresByManager(int managerCode, long? requestCode, int requestTypeCode, int? replacementEmployeeCode);
    }
}
