/*
 * Delegation request contract in which GetById and Remove are asynchronous, with Remove also
 * taking an actionBy value, while Add and the master request code lookup by delegation id are
 * synchronous.
 */
using Models.Workflow;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.AdministrativeRequests
{
    /// <summary>
    /// Employee delegation requests (تفويض).
    /// </summary>
    public interface IEmployeeDelegationRequestAppService : ILogData, ISendMailData
    {
        Task<WfMasterRequestDto> GetById(int id);
        Task<int> Remove(int id, int actionBy);
        int Add(WfMasterRequestDto model);
        int GetMasterRequestCodeByDelegationId(int delegationId);
    }
}
