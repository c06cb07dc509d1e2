/*
 * Queries and updates penalty requests. GetAll returns the unfiltered set, GetByIdAsQueryable
 * loads one request with its track and signature rows, and GetById materializes that query. Edit
 * and AddRequestsFiles only change what the context tracks, and the caller's save writes them.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class PenaltyRequestRepo : IPenaltyRequestRepo
    {
        private readonly WorkflowContext _context;

        public PenaltyRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<PenaltyRequest> GetAll()
        {
            // The set comes back with nothing loaded or filtered, and it executes only when the
            // caller enumerates it.
            return _context.PenaltyRequests;
        }

        public PenaltyRequest GetById(int id)
        {
            // Null when no row has this code.
            return GetByIdAsQueryable(id).FirstOrDefault();
        }

        public IQueryable<PenaltyRequest> GetByIdAsQueryable(int id)
        {
            return _context.PenaltyRequests
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.WFPenaltyRequestSignature)
                .Where(p => p.PenaltyRequestCode == id);
        }

        public void Edit(PenaltyRequest entity)
        {
            // A tracked entity is left alone because its changes are already detected, so only a
            // detached one is attached through Update.
            if (_context.Entry(entity).State == EntityState.Detached)
            {
                _context.PenaltyRequests.Update(entity);
            }
        }

        public void AddRequestsFiles(List<RequestsFile> requestsFiles)
        {
            _context.RequestsFiles.AddRange(requestsFiles);
        }
    }
}
