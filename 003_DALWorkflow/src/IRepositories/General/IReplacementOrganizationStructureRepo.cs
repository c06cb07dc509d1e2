using DAL.Workflow.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.General
{
    public interface IReplacementOrganizationStructureRepo : IDisposable
    {
        void AddRange(List<ReplacementOrganizationStructure> entity);
        IQueryable<ReplacementOrganizationStructure> GetAll();
        void RemoveRange(int requestCode, int requestTypeCode);
        void Remove(ReplacementOrganizationStructure entity);
        /// <summary>
        /// The sections the employee manages: those of his active users of the manager type.
        /// </summary>
        IQueryable<Section> GetManagerSections(int managerCode);
    }
}
