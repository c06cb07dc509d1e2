/*
 * Loads, stages and removes training-course master requests and their course rows through the
 * shared context. Every change waits for the caller's commit.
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
    public class TrainingCourseRequestRepo : ITrainingCourseRequestRepo
    {
        private readonly WorkflowContext _context;

        public TrainingCourseRequestRepo(WorkflowContext context)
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
            // Tracked, with the training-course navigation loaded. Null for an unknown code.
            return _context.WfMasterRequests.Include(p => p.TrainingCourseRequestNavigation).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public void SaveCourses(int masterRequestCode, ICollection<TrainingCourseRequest> courses)
        {
            // Replaces the request's courses. All stored courses are staged for removal, and each
            // given course is added as a new row with its key reset to 0 and its MasterRequestCode
            // set to this request. An empty collection leaves the request with no courses.
            _context.RemoveRange(_context.Set<TrainingCourseRequest>().Where(c => c.MasterRequestCode == masterRequestCode).ToList());
            foreach (var course in courses)
            {
                course.TrainingCourseRequestCode = 0;
                course.MasterRequestCode = masterRequestCode;
                _context.Add(course);
            }
        }

        public void Edit(WfMasterRequest entity)
        {
            var stored = _context.WfMasterRequests.Find(entity.MasterRequestCode);
            // When nothing with the entity's key is stored, or the entity is the stored instance,
            // it is marked Modified. Otherwise its values are copied onto the instance Find
            // tracked, which avoids a duplicate-key tracking error.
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
            // Signatures are staged for removal alongside the request, so a single commit deletes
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
            // Untracked, so edits to the returned request or its signatures are not saved.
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

        /// <summary>
        /// The courses the employee attended.
        /// </summary>
        public List<Course> GetCourseList(int employeeCode)
        {
            return _context.Courses.AsNoTracking().Where(c => c.EmployeeCode == employeeCode).ToList();
        }
    }
}
