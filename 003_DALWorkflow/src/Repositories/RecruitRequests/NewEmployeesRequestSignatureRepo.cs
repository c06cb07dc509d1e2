using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Entities;
using System.Linq;
using System.Collections.Generic;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class NewEmployeesRequestSignatureRepo : INewEmployeesRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public NewEmployeesRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<NewEmployeesRequestSignature> GetNewEmployeesRequestSignature(long id)
        {
            return _context.NewEmployeesRequestSignatures.AsNoTracking()
                .Include(s => s.SecurityUserCodeNavigations.EmployeeCodeNavigation)
                .Include(s => s.RequestStatusCodeNavigations)
                .Where(s => s.NewEmployeesRequestCode == id)
                .OrderBy(s => s.StepNumber)
                .ToList();
        }
    }
}
