/*
 * Declares one asynchronous read that returns all signatures of an overtime request identified by
 * a long id.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using System.Threading.Tasks;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IOverTimeSymphonyRequestRepo
    {
        Task<List<OverTimeSymphonyRequestSignature>> GetAllSignaturesByOverTimeRequestId(long id);
    }
}
