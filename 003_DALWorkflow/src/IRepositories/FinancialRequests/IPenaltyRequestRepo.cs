/*
 * Declares penalty request reads, either as deferred queries or as a loaded request, along with
 * edits and attaching request files.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface IPenaltyRequestRepo
    {
        IQueryable<PenaltyRequest> GetAll();
        /// <summary>
        /// The request with its track and its signatures.
        /// </summary>
        PenaltyRequest GetById(int id);
        /// <summary>
        /// Filters to one id but stays a query, so callers can shape it before it runs.
        /// </summary>
        IQueryable<PenaltyRequest> GetByIdAsQueryable(int id);
        void Edit(PenaltyRequest entity);
        void AddRequestsFiles(List<RequestsFile> requestsFiles);
    }
}
