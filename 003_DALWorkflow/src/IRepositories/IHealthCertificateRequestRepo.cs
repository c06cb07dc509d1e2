/*
 * Health certificate request contract over workflow master requests. It offers a queryable search,
 * fetch by id with or without signatures or with details, and add, edit and remove. It also has an
 * Edit overload for the certificate entity itself and lookups of the employees and positions
 * involved.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface IHealthCertificateRequestRepo
    {
        IQueryable<WfMasterRequest> GetAll(RequestSearchModel search);
        WfMasterRequest GetById(int id);
        void Edit(WfMasterRequest entity);
        void Add(WfMasterRequest entity);
        void Remove(WfMasterRequest entity);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetWithOutSigById(int id);
        void Edit(HealthCertificateRequest entity);
        /// <summary>
        /// haveHealthCard null lists all of them.
        /// </summary>
        List<Employee> GetHealthCertificateEmployees(int actionBy, bool? haveHealthCard);
        List<Position> GetPositionsHealthCertificate();
    }
}
