/*
 * Replaces a country configuration's detail rows and audit values on edit, and deletes a
 * configuration together with its details, through one shared WorkflowContext. Both methods first
 * load the stored row with its details, then only stage changes in the context, so nothing is
 * written until the context is saved.
 */
using System;
using System.Linq;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.General;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.General
{
    public class CountryConfigrationRepo : GenericAuditRepository<CountryConfigration, int>, ICountryConfigrationRepo
    {
        private WorkflowContext _context;
        public CountryConfigrationRepo(WorkflowContext context) : base(context)
        {
            _context = context;
        }

        public void EditCountryConfigration(CountryConfigration entity)
        {
            //edit or add details
            var original = _context.CountryConfigrations.Include(x => x.CountryConfigrationDetails)
                .Single(c => c.CountryConfigrationId == entity.CountryConfigrationId);
            if (original.CountryConfigrationDetails != null)
                _context.CountryConfigrationDetails.RemoveRange(original.CountryConfigrationDetails);
            
            
            // Details are replaced wholesale rather than matched: every stored row is removed
            // above and every incoming row is added here.
            if (entity.CountryConfigrationDetails.Any())
                _context.CountryConfigrationDetails.AddRange(entity.CountryConfigrationDetails);
            
            
            
            // Creation fields are copied from the stored audit so the SetValues call below keeps
            // the original creator and creation date instead of the incoming ones.
            entity.Audit.CreationDate = original.Audit.CreationDate;
            entity.Audit.CreatedBy = original.Audit.CreatedBy;
            _context.Entry(original.Audit).CurrentValues.SetValues(entity.Audit);
        }

        public void RemoveCountryConfigration(int id)
        {
            var original = _context.CountryConfigrations.Include(x => x.CountryConfigrationDetails)
                .Single(c => c.CountryConfigrationId == id);
            if (original.CountryConfigrationDetails != null)
                _context.CountryConfigrationDetails.RemoveRange(original.CountryConfigrationDetails);
            // The detail rows are staged for removal together with the parent in the same change
            // set.
            _context.CountryConfigrations.Remove(original);
        }
    }
}
