/*
 * Contract for a basis configuration service. It has asynchronous lookup, save, list save and
 * removal, synchronous listing and search, and a band salary query. Extending ILogData means
 * implementations also carry log data.
 */
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global;
using System.Collections.Generic;
using System.Threading.Tasks;
using Models.Workflow;

namespace BLL.Workflow._IAppServices
{
    public interface IBasisConfigurationAppService : ILogData
    {
        Task<BasisConfigurationDto> GetByIdAsync(int id);

        List<BasisConfigurationDto> GetAll();
        
        List<BasisConfigurationDto> GetAllSearch(BasisConfigurationSearchDto search);

        Task<int> SaveAsync(BasisConfigurationDto model, int id = 0);

        Task<int> SaveListAsync(List<BasisConfigurationDto> model, int id = 0);

        Task<List<BasisDto>> GetAssignmentRequestBandSalary();

        Task<int> RemoveAsync(int id);
    }
}
