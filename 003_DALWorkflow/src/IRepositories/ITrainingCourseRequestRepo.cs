/*
 * Reads and writes training course requests stored as WfMasterRequest entities. It offers a search
 * query, single-request lookups, an employee's course list and saving of a request's courses.
 * Unlike the master request contract, its GetDetails returns one entity rather than a query.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface ITrainingCourseRequestRepo
    {
        IQueryable<WfMasterRequest> GetAll(RequestSearchModel search);
        WfMasterRequest GetById(int id);
        void Edit(WfMasterRequest entity);
        void Add(WfMasterRequest entity);
        void Remove(WfMasterRequest entity);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetWithOutSigById(int id);
        List<Course> GetCourseList(int employeeCode);
        /// <summary>
        /// Replaces the request's stored courses with the given ones.
        /// </summary>
        void SaveCourses(int masterRequestCode, ICollection<TrainingCourseRequest> courses);
    }
}
