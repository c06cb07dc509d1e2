/*
 * Declares overtime request reads, either as composable queries or as a loaded request, plus a
 * bulk save of final signatures.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IOverTimeRequestRepo
    {
        /// <summary>
        /// Deferred query over all requests; nothing is read until it is enumerated.
        /// </summary>
        IQueryable<OverTimeRequest> GetAllQueryable();
        /// <summary>
        /// The request with its track and its signatures.
        /// </summary>
        OverTimeRequest GetById(int id);
        IQueryable<OverTimeRequest> GetByIdAsQueryable(int id);
        void SaveRequestFinalSignatures(List<OverTimeRequestFinalSignature> finalSignatures);
    }
}
