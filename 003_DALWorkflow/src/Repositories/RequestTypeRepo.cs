/*
 * Reads and maintains request types and their e-mail notification setups, mostly through the
 * injected WorkflowContext. Two reads run SQL with DapperDataLayer against another database,
 * either on a branch connection or on a given connection string. Edits copy incoming values onto
 * the tracked row when one exists, and RemoveCheckTrack reports whether a type is still in use.
 * Every change is only staged until the context saves, and Dispose disposes the injected context
 * itself.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DALTATO.Dapper;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DAL.Workflow.Repositories
{
    public class RequestTypeRepo : IRequestTypeRepo
    {
        private WorkflowContext _context;

        public RequestTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<WfRequestType> GetAllTypeQueryable()
        {
            return _context.WfRequestTypes;
        }

        /// <summary>
        /// -2 when an employee track uses the request type, -1 when a track uses it, else 1 (it
        /// can be removed).
        /// </summary>
        public int RemoveCheckTrack(WfRequestType requestType)
        {
            // The employee-track check runs first, so a type used by both an employee track and a
            // track returns -2.
            if (_context.WfEmployeeTracks.Any(e => e.Track.RequestTypeId == requestType.RequestTypeId))
                return -2;
            if (_context.WfTracks.Any(t => t.RequestTypeId == requestType.RequestTypeId))
                return -1;
            return 1;
        }

        public Task<WfRequestType> GetByIdWithGroups(int id)
        {
            // Eager-loads the type's group and sub-contract group links. The task is returned
            // without awaiting and yields null when the id is unknown.
            return _context.WfRequestTypes
                .Include(p => p.RequestTypeGroupCodeNavigation)
                .Include(p => p.WFRequestTypeSubContractGroupNavigations)
                .FirstOrDefaultAsync(p => p.RequestTypeId == id);
        }

        public async Task<WfRequestType> GetById(int id)
        {
            // FindAsync returns an already tracked instance without a query, or else loads and
            // tracks it; it is null when the row is missing.
            return await _context.WfRequestTypes.FindAsync(id);
        }

        public WfRequestType GetRequestTypeById(int id)
        {
            return _context.WfRequestTypes.Find(id);
        }

        public Task<List<WfRequestType>> GetAllType()
        {
            return _context.WfRequestTypes.AsNoTracking().ToListAsync();
        }

        /// <summary>
        /// Copies the settings onto the stored request type.
        /// </summary>
        public void SaveRequestsSettings(WfRequestType requestsSettings)
        {
            // Find hands back the tracked instance for this key if there is one, so the branches
            // below never track two objects with the same key, which the context would refuse.
            var stored = _context.WfRequestTypes.Find(requestsSettings.RequestTypeId);
            if (stored == null || ReferenceEquals(stored, requestsSettings))
            {
                // When there is no stored row, or the caller passed the tracked object itself, the
                // whole entity is marked modified.
                _context.Entry(requestsSettings).State = EntityState.Modified;
                return;
            }
            // Copies the scalar values onto the tracked row, so only properties whose values
            // differ become modified.
            _context.Entry(stored).CurrentValues.SetValues(requestsSettings);
        }

        public Task<WFSendEmailSetup> GetSendNotificationEmailSetup(int requestTypeId)
        {
            // Only the first setup for the type is returned. Nothing orders the rows, so if there
            // are several setups, which one comes back is not fixed.
            return _context.WFSendEmailSetups.FirstOrDefaultAsync(p => p.RequestTypeId == requestTypeId);
        }

        public void EditSendEmailSetup(WFSendEmailSetup model)
        {
            var stored = _context.WFSendEmailSetups.Find(model.SendEmailSetupCode);
            if (stored == null || ReferenceEquals(stored, model))
            {
                _context.Entry(model).State = EntityState.Modified;
                return;
            }
            _context.Entry(stored).CurrentValues.SetValues(model);
        }

        public void AddSendEmailSetup(WFSendEmailSetup model)
        {
            _context.WFSendEmailSetups.Add(model);
        }

        public Task<bool> HaveNotificationEmailSetup(int requestTypeId)
        {
            return _context.WFSendEmailSetups.AnyAsync(p => p.RequestTypeId == requestTypeId);
        }

        public Task<List<SubContractGroup>> GetSubContractGroups()
        {
            return _context.SubContractGroups.AsNoTracking().ToListAsync();
        }

        public Task<List<WFRequestTypeGroup>> GetRequestTypesGroupsAll()
        {
            return _context.WFRequestTypeGroups.AsNoTracking().ToListAsync();
        }

        /// <summary>
        /// Request types in use and not archived.
        /// </summary>
        public List<WfRequestType> GetAllActiveTypes()
        {
            // Same filter as the SQL in GetAllActiveTypes(string), but run against the context and
            // untracked.
            return _context.WfRequestTypes.AsNoTracking().Where(p => p.IsUsed && !p.IsArchive).ToList();
        }

        public List<WFRequestTypeGroup> GetRequestTypesGroupsAllLst()
        {
            return _context.WFRequestTypeGroups.AsNoTracking().ToList();
        }

        public List<WfRequestType> GetAllActiveTypesByGroups(int requestTypeGroupCode)
        {
            return _context.WfRequestTypes.AsNoTracking()
                .Where(p => p.IsUsed && !p.IsArchive && p.RequestTypeGroupCode == requestTypeGroupCode).ToList();
        }

        public PagingResult<WfRequestType> GetAllSearch(RequestSearchModel search)
        {
            return _context.WfRequestTypes.AsNoTracking()
                .Where(p => search.SrchRequestType == null || p.RequestTypeId == search.SrchRequestType)
                .OrderBy(p => p.RequestTypeId)
                .ToPagingResult(search);
        }

        /// <summary>
        /// The request type as stored in the branch's own database.
        /// </summary>
        public WfRequestType GetById(int id, int branchId)
        {
            // Runs parameterised SQL on the branch's connection, outside the context. The result
            // is not tracked, reflects that database, and is null when no row matches.
            return DapperDataLayer.Query<WfRequestType>(ConnectionManager.GetConnectionStringByBranch(branchId),
                "SELECT * FROM WF_RequestType WHERE RequestTypeId=@RequestTypeId",
                new Dictionary<string, object> { { "RequestTypeId", id } }).FirstOrDefault();
        }

        /// <summary>
        /// The print form of the request type, 0 when none is set.
        /// </summary>
        public int GetRequestTypeRepoPrint(int requestTypeId)
        {
            // FirstOrDefault yields null both when no type has the id and when RequsetPrint is
            // null, and either way the result is 0. Example: a RequsetPrint of 3 gives 3.
            return _context.WfRequestTypes.Where(p => p.RequestTypeId == requestTypeId)
                .Select(p => p.RequsetPrint).FirstOrDefault() ?? 0;
        }

        public WfRequestType GetRequestTypeHint(int requestTypeId)
        {
            return _context.WfRequestTypes.AsNoTracking().FirstOrDefault(p => p.RequestTypeId == requestTypeId);
        }

        public bool CheckIsRequestTypeArchived(int requestTypeId)
        {
            // Returns false both for an unknown id and for a type that is not archived.
            return _context.WfRequestTypes.Any(p => p.RequestTypeId == requestTypeId && p.IsArchive);
        }

        public List<WfRequestType> GetAllActiveTypes(string conn)
        {
            // The connection string chooses the database; IsUsed=1 AND IsArchive=0 matches the
            // filter in the context version.
            return DapperDataLayer.Query<WfRequestType>(conn, "SELECT * FROM WF_RequestType WHERE IsUsed=1 AND IsArchive=0").ToList();
        }

        public List<WfRequestType> GetRequestTypesByIsAffectOnHR(bool isAffectOnHR = true)
        {
            return _context.WfRequestTypes.AsNoTracking().Where(p => p.IsAffectOnHR == isAffectOnHR).ToList();
        }

        /// <summary>
        /// Stores the closing date of each request type.
        /// </summary>
        public void SaveRequestTypesClosingDate(List<WfRequestType> wfRequestTypes)
        {
            foreach (var requestType in wfRequestTypes)
            {
                // Find costs one lookup per item unless the row is already tracked, and ids that
                // are not found are skipped without error.
                var stored = _context.WfRequestTypes.Find(requestType.RequestTypeId);
                if (stored != null)
                    stored.ClosingDate = requestType.ClosingDate;
            }
        }

        public IQueryable<WfRequestType> FindBy(Expression<Func<WfRequestType, bool>> predicate)
        {
            return _context.WfRequestTypes.Where(predicate);
        }

        public IQueryable<WFSendEmailSetup> GetAllSendNotificationEmailSetup()
        {
            return _context.WFSendEmailSetups;
        }

        public void Add(WfRequestType entity)
        {
            _context.WfRequestTypes.Add(entity);
        }

        public void Edit(WfRequestType entity)
        {
            // Marks all properties modified, so the save writes every column from this object.
            _context.Entry(entity).State = EntityState.Modified;
        }

        public void Remove(WfRequestType entity)
        {
            _context.WfRequestTypes.Remove(entity);
        }

        public void Dispose()
        {
            // Disposing the repository disposes the injected context too; setting the field to
            // null makes a second call return early.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
