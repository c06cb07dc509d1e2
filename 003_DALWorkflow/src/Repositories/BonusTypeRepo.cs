/*
 * Reads bonus types and their penalty links, and stages changes to them in the workflow context.
 * Nothing here calls SaveChanges, so callers commit the batch. Remove and ReplaceBonusTypePenalty
 * first stage every BonusTypePenalties row of the type for deletion, so a type's links are always
 * replaced as a whole, never merged.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    public class BonusTypeRepo : IBonusTypeRepo
    {
        private WorkflowContext _context;

        public BonusTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IEnumerable<BonusType> GetAll()
        {
            return _context.BonusTypes.AsNoTracking().ToList();
        }

        public BonusType GetById(int id)
        {
            // Find may return an instance the context already tracks, and the result stays
            // tracked, unlike the AsNoTracking reads around it.
            return _context.BonusTypes.Find(id);
        }

        /// <summary>
        /// The penalties linked to the bonus type; a null code gives the links of every type.
        /// </summary>
        public IEnumerable<BonusTypePenalty> GetBonusTypePenalty(int? bonusTypeCode)
        {
            return _context.BonusTypePenalties.AsNoTracking()
                .Where(p => bonusTypeCode == null || p.BonusTypeCode == bonusTypeCode).ToList();
        }

        public IEnumerable<PenaltyCategories> GetpenaltyCategory(List<int> penaltyCategoryCode)
        {
            // The list becomes an SQL IN filter; an empty list returns no categories.
            return _context.PenaltyCategories.AsNoTracking()
                .Where(p => penaltyCategoryCode.Contains(p.PenaltyCategoryCode)).ToList();
        }

        public List<BonusType> GetBonusTypes()
        {
            return _context.BonusTypes.AsNoTracking().ToList();
        }

        public BonusType GetBonusTypeByCode(int id)
        {
            return _context.BonusTypes.AsNoTracking().FirstOrDefault(p => p.BonusTypeCode == id);
        }

        /// <summary>
        /// The code of the bonus type related to the appraisal, 0 when there is none.
        /// </summary>
        public int GetBonusTypesRelatedToAppraisal()
        {
            // The projection is to int, so FirstOrDefault gives 0 when no type is flagged. With
            // several flagged types, which code comes back depends on the order the database
            // returns them in.
            return _context.BonusTypes.Where(p => p.IsRelatedToAppraisal)
                .Select(p => p.BonusTypeCode).FirstOrDefault();
        }

        public void Add(BonusType entity)
        {
            _context.BonusTypes.Add(entity);
        }

        public void Edit(BonusType entity)
        {
            // Find returns the tracked instance if one is loaded, which decides between the two
            // paths below.
            var stored = _context.BonusTypes.Find(entity.BonusTypeCode);
            if (stored == null || ReferenceEquals(stored, entity))
            {
                // Setting the state to Modified attaches a detached entity and marks all of its
                // properties as changed.
                _context.Entry(entity).State = EntityState.Modified;
                return;
            }
            // Copying values onto the tracked row avoids attaching a second instance with the same
            // key, which EF Core rejects.
            _context.Entry(stored).CurrentValues.SetValues(entity);
        }

        public void Remove(BonusType entity)
        {
            // The type's penalty links are staged for deletion with it, so none of them outlives
            // the type.
            _context.BonusTypePenalties.RemoveRange(_context.BonusTypePenalties.Where(p => p.BonusTypeCode == entity.BonusTypeCode));
            _context.BonusTypes.Remove(entity);
        }

        public void ReplaceBonusTypePenalty(int bonusTypeCode, List<BonusTypePenalty> penalties)
        {
            // RemoveRange loads the type's current links and marks each one deleted.
            _context.BonusTypePenalties.RemoveRange(_context.BonusTypePenalties.Where(p => p.BonusTypeCode == bonusTypeCode));
            foreach (var penalty in penalties)
            {
                // The key is reset to 0 so that a link copied from a stored row is added as a new
                // row rather than taken for the one just marked deleted.
                penalty.BonusTypePenaltyCode = 0;
                // Every link is forced onto the given type, whatever code it carried in.
                penalty.BonusTypeCode = bonusTypeCode;
            }
            _context.BonusTypePenalties.AddRange(penalties);
        }

        public void Dispose()
        {
            // Repeated calls stop here once the first has disposed the context and set it to null.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
