/*
 * Lists the final signatures of a compensation request for a day of rest, ordered by StepNumber,
 * as untracked rows.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    public class CompensationDayOfRequestFinalSignatureRepo : ICompensationDayOfRequestFinalSignatureRepo
    {
        private readonly WorkflowContext _context;

        public CompensationDayOfRequestFinalSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Loads the request's employee, each signer's employee and the status with every row; an
        /// unknown request id gives an empty list.
        /// </summary>
        public List<CompensationRequestFinalDayRestSignature> GetCompensationRequestsFinalSignatures(long id)
        {
            return _context.CompensationRequestFinalDayRestSignatures.AsNoTracking()
                .Include(s => s.CompensationRequestForAdayOfRest.EmployeeCodeNavigation)
                .Include(s => s.UserCodeNavigation.EmployeeCodeNavigation)
                .Include(s => s.WfRequestStatus)
                .Where(s => s.CompensationRequestCode == id)
                .OrderBy(s => s.StepNumber)
                .ToList();
        }
    }
}
