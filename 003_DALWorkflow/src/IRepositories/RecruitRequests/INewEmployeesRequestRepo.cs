using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface INewEmployeesRequestRepo
    {
        /// <summary>
        /// The tracked request with its signatures; null when it does not exist.
        /// </summary>
        NewEmployeesRequest GetById(long id);
        NewEmployeesRequest GetWithOutSigById(long id);
        /// <summary>
        /// The requests the user (SrchUserId) created, of the employment status asked for, newest first.
        /// </summary>
        IQueryable<NewEmployeesRequest> GetAll(RequestSearchModel search);
        void Add(NewEmployeesRequest entity);
        void Remove(NewEmployeesRequest entity);
        void AddEmploymentStatusHistory(NewEmployeesRequestEmploymentStatusHistory entity);
        /// <summary>
        /// The request's employment status changes, latest first.
        /// </summary>
        List<NewEmployeesRequestEmploymentStatusHistory> GetEmploymentStatusHistory(long id);
        /// <summary>
        /// The employees of the position in the section at the location, active or left.
        /// </summary>
        int CountEmployees(byte locationCode, string sectionCode, string positionCode, bool isActive);
        /// <summary>
        /// The employees asked for by the normal requests for the position in the section at the
        /// location that are neither refused nor canceled.
        /// </summary>
        int CountRequestedEmployees(byte locationCode, string sectionCode, string positionCode);
    }
}
