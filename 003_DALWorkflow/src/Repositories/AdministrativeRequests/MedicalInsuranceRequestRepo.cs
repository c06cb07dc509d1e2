/*
 * Keeps the WorkflowContext for the medical insurance request repository interface and adds no
 * members of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class MedicalInsuranceRequestRepo : IMedicalInsuranceRequestRepo
    {
        private readonly WorkflowContext _context;

        public MedicalInsuranceRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
