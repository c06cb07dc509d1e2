/*
 * Reads resignation requests by ResignationRequestCode, with their track and, where needed, their
 * signatures. It also stages small updates: the follow-up flags on a request and new signature
 * files. Changes are stored when the context is saved.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class ResignationRequestRepo : IResignationRequestRepo
    {
        private readonly WorkflowContext _context;

        public ResignationRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public ResignationRequest GetById(int id)
        {
            // Tracked, with track and signatures loaded; null when the code is unknown.
            return GetByIdAsQueryable(id).FirstOrDefault();
        }

        public IQueryable<ResignationRequest> GetByIdAsQueryable(int id)
        {
            // Returned unexecuted, so callers can add filters or projections before it runs.
            return _context.ResignationRequests
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.ResignationRequestSignatures)
                .Where(p => p.ResignationRequestCode == id);
        }

        public ResignationRequest GetWithOutSigById(int id)
        {
            // Like GetById, but without loading the signatures.
            return _context.ResignationRequests
                .Include(p => p.TrackCodeNavigation)
                .FirstOrDefault(p => p.ResignationRequestCode == id);
        }

        public void UpdateFollowRequestColoum(int resignationRequestCode, bool salaryAdvanceRequired, bool airTicketRequired, bool visaRequired)
        {
            // First throws when the code is unknown; the tracked change is stored at the next
            // save.
            var request = _context.ResignationRequests.First(p => p.ResignationRequestCode == resignationRequestCode);
            request.SalaryAdvanceRequired = salaryAdvanceRequired;
            request.AirTicketRequired = airTicketRequired;
            request.VisaRequired = visaRequired;
        }

        public void SaveRequestSignaturFiles(List<RequestSignaturesFile> files)
        {
            _context.RequestSignaturesFiles.AddRange(files);
        }

        public int GetSignatureStepNumber(int resignationRequestSignatureCode)
        {
            // 0 when no signature has that code.
            return _context.ResignationRequestSignatures
                .Where(p => p.ResignationRequestSignatureCode == resignationRequestSignatureCode)
                .Select(p => p.StepNumber)
                .FirstOrDefault();
        }

        public string GetEmployeeName(int resignationRequestCode, bool isArabic)
        {
            // The name column is chosen inside the query; the result is null when the request is
            // unknown.
            return _context.ResignationRequests
                .Where(p => p.ResignationRequestCode == resignationRequestCode)
                .Select(p => isArabic ? p.EmployeesCodeNavigation.Arabic_Name : p.EmployeesCodeNavigation.Name)
                .FirstOrDefault();
        }
    }
}
