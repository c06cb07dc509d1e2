/*
 * Repository contract for bonus types, built on the shared domain repository and IDisposable. It
 * reads bonus types, their linked penalties and penalty categories, and a count tied to appraisal.
 * It also adds, edits and removes bonus types and swaps a bonus type's whole penalty list in one
 * call.
 */
using DAL.Workflow.Entities;
using DALTATO.ArchitectureBase.IRepositories;
using System;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IBonusTypeRepo : IDisposable, IDomainRepository<Entities.BasicData.BonusType>
    {
        IEnumerable<Entities.BasicData.BonusType> GetAll();
        Entities.BasicData.BonusType GetById(int id);
        /// <summary>
        /// The bonus type code is nullable, so callers may call it without a code.
        /// </summary>
        IEnumerable<Entities.BasicData.BonusTypePenalty> GetBonusTypePenalty(int? bonusTypeCode);
        /// <summary>
        /// Accepts a list of category codes, so the categories for many penalties come back in one
        /// call rather than one call per code.
        /// </summary>
        IEnumerable<Entities.BasicData.PenaltyCategories> GetpenaltyCategory(List<int> penaltyCategoryCode);
        List<Entities.BasicData.BonusType> GetBonusTypes();
        Entities.BasicData.BonusType GetBonusTypeByCode(int id);
        int GetBonusTypesRelatedToAppraisal();
        void Add(Entities.BasicData.BonusType entity);
        void Edit(Entities.BasicData.BonusType entity);
        void Remove(Entities.BasicData.BonusType entity);
        /// <summary>
        /// Replaces the penalty categories linked to the bonus type with the given ones.
        /// </summary>
        void ReplaceBonusTypePenalty(int bonusTypeCode, List<Entities.BasicData.BonusTypePenalty> penalties);
    }
}
