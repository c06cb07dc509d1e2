/*
 * Declares a disposable repository for finger area projects. It adds projects and their units,
 * replaces finger-area links by removing and adding detail rows, checks project codes, unit codes
 * and cost centers for uniqueness, and reads projects in several shapes.
 */
using DAL.Workflow.Entities.General;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.General
{
    public interface IFingerAreaProjectRepo : IDisposable
    {
        void Add(FingerAreaProject entity);
        void Add(List<FingerAreaProject> entities);
        /// <summary>
        /// Takes the detail rows themselves, and GetFingerAreaProjectDetails returns them tracked,
        /// ready to pass here.
        /// </summary>
        void RemoveRange(ICollection<FingerAreaProjectDetail> entities);
        void AddRange(ICollection<FingerAreaProjectDetail> entities);
        void Add(List<FingerAreaUnit> entities);
        void Edit(FingerAreaProject entity);
        /// <summary>
        /// Uses 0 as the finger area code when the caller gives none.
        /// </summary>
        IQueryable<FingerAreaProject> GetAll(int fingerAreaCode = 0);
        FingerAreaProject GetById(int id);
        void Remove(FingerAreaProject entity);
        bool CheckUsedCostCenterInAnotherProject(FingerAreaProject entity);
        List<FingerAreaProject> GetAll(FingerAreaProjectsSerchModel searchModel);
        bool IsProjectCodeExist(FingerAreaProject entity);
        List<FingerAreaProject> GetAll();
        bool IsFingerAreaUnitsCodeExist(FingerAreaUnit model);
        /// <summary>
        /// The links of the finger area to its projects, tracked.
        /// </summary>
        List<FingerAreaProjectDetail> GetFingerAreaProjectDetails(int fingerAreaCode);
        /// <summary>
        /// The codes of the finger areas the project is linked to.
        /// </summary>
        List<int> GetFingerAreaCodesByProject(int fingerAreaProjectsCode);
    }
}
