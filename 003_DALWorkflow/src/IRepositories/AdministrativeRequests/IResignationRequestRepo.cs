/*
 * Declares resignation request access: eager reads with or without signatures, a queryable by id
 * for further composition, and writes for follow-up flags and signature files.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IResignationRequestRepo
    {
        /// <summary>
        /// The request with its track and its signatures.
        /// </summary>
        ResignationRequest GetById(int id);
        /// <summary>
        /// Returns a query rather than a loaded entity, so callers can add includes or projections
        /// before it runs.
        /// </summary>
        IQueryable<ResignationRequest> GetByIdAsQueryable(int id);
        ResignationRequest GetWithOutSigById(int id);
        void UpdateFollowRequestColoum(int resignationRequestCode, bool salaryAdvanceRequired, bool airTicketRequired, bool visaRequired);
        void SaveRequestSignaturFiles(List<RequestSignaturesFile> files);
        int GetSignatureStepNumber(int resignationRequestSignatureCode);
        string GetEmployeeName(int resignationRequestCode, bool isArabic);
    }
}
