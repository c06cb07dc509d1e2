/*
 * Stores and queries finger area projects, their per-area detail rows and their units through a
 * WorkflowContext that this class disposes. Writes only stage adds, removals and value copies in
 * the context, which the caller must save. Edit and Remove reload the stored project with its
 * children by FingerAreaProjectsCode before changing it, and the project queries load CostCenter
 * and return untracked results. The cost center and project code checks exclude the entity's own
 * code, so they give the same answer on add and on edit.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.General;
using DALTATO.ExtensionMethods;
using System.Collections.Generic;
using System.Linq;
using System;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using DAL.Workflow.Models;

namespace DAL.Workflow.Repositories.General
{
    public class FingerAreaProjectRepo : IFingerAreaProjectRepo
    {

        #region property

        /// <summary>
        /// Set to null once disposed, so a second Dispose call does nothing.
        /// </summary>
        private WorkflowContext _context;

        #endregion

        #region constructor

        public FingerAreaProjectRepo(WorkflowContext context)
        {
            _context = context;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);

            // Take This Object Off The Finalization(Finalizer) Queue 
            // and prevent finalization code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Process only if mananged and unmanaged resources have
            // not been disposed of.
            if (!disposing) return;
            if (_context == null) return;
            _context.Dispose();
            _context = null;
        }

        #endregion

        #region method

        public void Add(FingerAreaProject entity)
        {
            _context.FingerAreaProjects.Add(entity);
        }

        public void Add(List<FingerAreaProject> entities)
        {
            _context.FingerAreaProjects.AddRange(entities);
        }

        /// <summary>
        /// These two act on detail rows, not on projects, so a project's area links can be changed
        /// without going through Edit.
        /// </summary>
        public void RemoveRange(ICollection<FingerAreaProjectDetail> entities)
        {
            _context.FingerAreaProjectDetails.RemoveRange(entities);
        }

        public void AddRange(ICollection<FingerAreaProjectDetail> entities)
        {
            _context.FingerAreaProjectDetails.AddRange(entities);
        }

        public void Add(List<FingerAreaUnit> entities)
        {
            _context.FingerAreaUnits.AddRange(entities);
        }

        /// <summary>
        /// Matches by FingerAreaProjectsCode; Single throws when no stored project has that code.
        /// </summary>
        public void Edit(FingerAreaProject entity)
        {
            var original = _context.FingerAreaProjects.Include(x => x.FingerAreaProjectDetails)
                .Include(x => x.Audit)
                .Single(c => c.FingerAreaProjectsCode == entity.FingerAreaProjectsCode);
            // Creation fields come from the stored audit so the SetValues on Audit below keeps the
            // original creator and date.
            entity.Audit.CreationDate = original.Audit.CreationDate;
            entity.Audit.CreatedBy = original.Audit.CreatedBy;

            // All stored details are removed and the incoming ones added, so a detail left out of
            // entity is deleted; a null or empty list leaves the project with no details.
            _context.FingerAreaProjectDetails.RemoveRange(original.FingerAreaProjectDetails);

            if (entity.FingerAreaProjectDetails != null && entity.FingerAreaProjectDetails.Count > 0)
            {
                _context.FingerAreaProjectDetails.AddRange(entity.FingerAreaProjectDetails);
            }

            // SetValues copies scalar properties only, so the project row and its Audit need
            // separate calls.
            _context.Entry(original).CurrentValues.SetValues(entity);
            _context.Entry(original.Audit).CurrentValues.SetValues(entity.Audit);
        }

        /// <summary>
        /// With fingerAreaCode 0 or less both WhereIf filters are skipped and every project is
        /// returned; with 5, the codes of projects linked to area 5 are read first and the project
        /// query keeps only those codes.
        /// </summary>
        public IQueryable<FingerAreaProject> GetAll(int fingerAreaCode = 0)
        {
            // ToList runs this query at once, so the code list is fixed before the returned
            // IQueryable is enumerated.
            var fingerAreaProjectsCode = _context.FingerAreaProjectDetails
                .WhereIf(fingerAreaCode > 0, p => p.FingerAreaCode == fingerAreaCode)
                .Select(p => p.FingerAreaProjectsCode).ToList();

            return _context.FingerAreaProjects
                .Include(x => x.CostCenter)
                .WhereIf(fingerAreaCode > 0, x => fingerAreaProjectsCode.Contains(x.FingerAreaProjectsCode))
                .AsNoTracking().AsQueryable();
        }

        /// <summary>
        /// Returns null when no project has this code; children are not loaded.
        /// </summary>
        public FingerAreaProject GetById(int id)
        {
            return _context.FingerAreaProjects.FirstOrDefault(p => p.FingerAreaProjectsCode == id);
        }

        /// <summary>
        /// The passed entity is replaced by a freshly loaded tracked copy, so only its
        /// FingerAreaProjectsCode matters, and Single throws if it is not found.
        /// </summary>
        public void Remove(FingerAreaProject entity)
        {
            entity = _context.FingerAreaProjects.Include(x => x.FingerAreaProjectDetails)
                .Include(p => p.FingerAreaUnits)
                .Single(p => p.FingerAreaProjectsCode == entity.FingerAreaProjectsCode);
            // Units and details are staged for removal before the project itself.
            if (entity.FingerAreaUnits != null)
            {
                _context.FingerAreaUnits.RemoveRange(entity.FingerAreaUnits);
            }
            _context.FingerAreaProjectDetails.RemoveRange(entity.FingerAreaProjectDetails);
            _context.FingerAreaProjects.Remove(entity);
        }

        /// <summary>
        /// True when a different project already uses this CostCenterCode; the code comparison lets
        /// an existing project keep its own cost center on edit.
        /// </summary>
        public bool CheckUsedCostCenterInAnotherProject(FingerAreaProject entity)
        {
            return _context.FingerAreaProjects.Any(p =>
                entity.FingerAreaProjectsCode != p.FingerAreaProjectsCode && p.CostCenterCode == entity.CostCenterCode);
        }

        /// <summary>
        /// Quick search and the detailed filters are exclusive: with IsQuickSearch set the detailed
        /// fields are ignored, and an empty SrchQuickSearch returns every project.
        /// </summary>
        public List<FingerAreaProject> GetAll(FingerAreaProjectsSerchModel searchModel)
        {
            var query = _context.FingerAreaProjects
                .Include(x => x.CostCenter)
                .AsNoTracking().AsQueryable();
           
            // Status 1 keeps active projects and 2 inactive ones; null or any other value applies
            // neither. Name filters compare lower-cased text, while cost center and project code
            // use Contains on the text as given.
            if (!searchModel.IsQuickSearch)
            {
                // apply filters
                query = query.WhereIf(!string.IsNullOrEmpty(searchModel.SrchArabicName),
                    x => x.ArabicName.ToLower().Contains(searchModel.SrchArabicName.ToLower()))
                             .WhereIf(!string.IsNullOrEmpty(searchModel.SrchName),
                                 x => x.Name.ToLower().Contains(searchModel.SrchName.ToLower()))
                             .WhereIf(!string.IsNullOrEmpty(searchModel.SrchCostCenterCode),
                                 x => x.CostCenterCode.Contains(searchModel.SrchCostCenterCode))
                             .WhereIf(!string.IsNullOrEmpty(searchModel.SrchProjectCode),
                                 x => x.ProjectCode.Contains(searchModel.SrchProjectCode))
                             .WhereIf(searchModel.Status != null && (int)searchModel.Status == 1,
                                 x => x.IsActive)
                             .WhereIf(searchModel.Status != null && (int)searchModel.Status == 2,
                                 x => !x.IsActive);
            }
            else if (!string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                query = ApplayQuickSearch(searchModel, query);
            }

            return query.ToList();
        }

        /// <summary>
        /// A project matches when any of its four text columns contains the quick search text;
        /// unlike the detailed filters, no lower-casing is applied here.
        /// </summary>
        private IQueryable<FingerAreaProject> ApplayQuickSearch(FingerAreaProjectsSerchModel search,
            IQueryable<FingerAreaProject> fingerAreaProjects)
        {
            fingerAreaProjects = fingerAreaProjects.Where(p =>
                p.ArabicName.Contains(search.SrchQuickSearch) ||
                p.Name.Contains(search.SrchQuickSearch) ||
                p.CostCenterCode.Contains(search.SrchQuickSearch) ||
                p.ProjectCode.Contains(search.SrchQuickSearch)
                );
            return fingerAreaProjects;
        }

        /// <summary>
        /// True when another project already has this ProjectCode; excluding the entity's own code
        /// lets an edit keep its code.
        /// </summary>
        public bool IsProjectCodeExist(FingerAreaProject entity)
        {
            return _context.FingerAreaProjects.Any(x =>
                entity.FingerAreaProjectsCode != x.FingerAreaProjectsCode && x.ProjectCode == entity.ProjectCode);
        }
        /// <summary>
        /// Unfiltered and untracked; unlike GetAll(int), which returns a query, this loads the list
        /// at once.
        /// </summary>
        public List<FingerAreaProject> GetAll()
        {
            return _context.FingerAreaProjects.Include(x => x.CostCenter)
                .AsNoTracking().ToList();
        }

        /// <summary>
        /// A unit counts as existing only when project code, unit number and unit code all match
        /// one stored unit; no row is excluded, so a stored unit checked against itself returns
        /// true.
        /// </summary>
        public bool IsFingerAreaUnitsCodeExist(FingerAreaUnit model)
        {
            return _context.FingerAreaUnits
                .Any(x => x.FingerAreaProjectCode == model.FingerAreaProjectCode && x.UnitNumber == model.UnitNumber &&  x.UnitCode == model.UnitCode);

        }


        /// <summary>
        /// Lists the detail rows that link projects to the given finger area.
        /// </summary>
        public List<FingerAreaProjectDetail> GetFingerAreaProjectDetails(int fingerAreaCode)
        {
            return _context.FingerAreaProjectDetails.Where(d => d.FingerAreaCode == fingerAreaCode).ToList();
        }

        /// <summary>
        /// The reverse of GetFingerAreaProjectDetails: returns the finger area codes linked to one
        /// project, one entry per detail row, so repeated rows give repeated codes.
        /// </summary>
        public List<int> GetFingerAreaCodesByProject(int fingerAreaProjectsCode)
        {
            return _context.FingerAreaProjectDetails.Where(d => d.FingerAreaProjectsCode == fingerAreaProjectsCode).Select(d => d.FingerAreaCode).ToList();
        }

        #endregion


    }
}
