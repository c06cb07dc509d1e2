/*
 * Keeps the WorkflowContext for the medical inquiry request repository interface and adds no
 * members of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class MedicalInquiryRequestRepo : IMedicalInquiryRequestRepo
    {
        private readonly WorkflowContext _context;

        public MedicalInquiryRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
