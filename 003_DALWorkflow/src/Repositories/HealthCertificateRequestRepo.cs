/*
 * Serves health-certificate requests: master request searches, loads, edits and removals, plus
 * lookups of the employees and positions that need a certificate. Display reads use no tracking,
 * while GetById and the Edit and Remove methods work on tracked entities that the unit of work
 * saves.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    public class HealthCertificateRequestRepo : IHealthCertificateRequestRepo
    {
        private readonly WorkflowContext _context;

        public HealthCertificateRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Requests matching the search, newest first; the date bounds compare dates only.
        /// </summary>
        public IQueryable<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return MasterRequestQuery.Filter(_context.WfMasterRequests.AsNoTracking(), search);
        }

        public WfMasterRequest GetById(int id)
        {
            // Tracked, with its health-certificate details, so changes made to the result are
            // saved.
            return _context.WfMasterRequests.Include(p => p.HealthCertificateRequestNavigations).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public void Edit(HealthCertificateRequest entity)
        {
            // Marks every column of the detail modified, attaching it if it is detached; the
            // request row is untouched.
            _context.Entry(entity).State = EntityState.Modified;
        }

        /// <summary>
        /// The active employees of the user's section whose position needs a health certificate,
        /// with or without a health card as asked.
        /// </summary>
        public List<Employee> GetHealthCertificateEmployees(int actionBy, bool? haveHealthCard)
        {
            // Runs as its own query and picks the section of the employee linked to the acting
            // user.
            var sectionCode = _context.SecurityUsers.Where(u => u.SecurityUserCode == actionBy).Select(u => u.EmployeeCodeNavigation.SectionCode).FirstOrDefault();
            // Left as a query, so it becomes a subquery of the employee filter instead of a
            // separate round trip.
            var positions = _context.Positions.Where(p => p.NeedHealthCertificate).Select(p => p.PositionCode);
            var query = _context.Employees.AsNoTracking()
                .Where(e => e.Active == (byte)GeneralStatus.Active && e.SectionCode == sectionCode && positions.Contains(e.PositionCode));
            // Null applies no card filter. True keeps employees with at least one HealthCards row,
            // and false keeps those with none.
            if (haveHealthCard.HasValue)
                query = query.Where(e => _context.HealthCards.Any(c => c.EmployeeCode == e.EmployeeCode) == haveHealthCard.Value);
            return query.OrderBy(e => e.EmployeeCode).ToList();
        }

        public List<Position> GetPositionsHealthCertificate()
        {
            return _context.Positions.AsNoTracking().Where(p => p.NeedHealthCertificate).ToList();
        }

        public void Edit(WfMasterRequest entity)
        {
            var stored = _context.WfMasterRequests.Find(entity.MasterRequestCode);
            // When another object with the same key is already tracked, its values are copied onto
            // that instance, since EF Core rejects tracking two. Otherwise the given object is
            // marked Modified.
            if (stored == null || ReferenceEquals(stored, entity))
            {
                _context.Entry(entity).State = EntityState.Modified;
                return;
            }
            _context.Entry(stored).CurrentValues.SetValues(entity);
        }

        public void Add(WfMasterRequest entity)
        {
            _context.WfMasterRequests.Add(entity);
        }

        public void Remove(WfMasterRequest entity)
        {
            // Signatures are loaded and queued for deletion with the request, so one save removes
            // both.
            var signatures = _context.WfMasterRequestsSignatures.Where(s => s.MasterRequestCode == entity.MasterRequestCode).ToList();
            _context.WfMasterRequestsSignatures.RemoveRange(signatures);
            _context.WfMasterRequests.Remove(entity);
        }

        /// <summary>
        /// The request with its signatures.
        /// </summary>
        public WfMasterRequest GetDetails(int id)
        {
            // No tracking: the result is for display, and edits to it are not saved.
            return _context.WfMasterRequests.Include(p => p.WfMasterRequestsSignatures)
                .AsNoTracking().FirstOrDefault(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// The request alone, without its signatures.
        /// </summary>
        public WfMasterRequest GetWithOutSigById(int id)
        {
            return _context.WfMasterRequests.AsNoTracking().FirstOrDefault(p => p.MasterRequestCode == id);
        }
    }
}
