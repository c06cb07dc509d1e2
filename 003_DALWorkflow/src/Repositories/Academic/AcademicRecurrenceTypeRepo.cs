/*
 * Implements the recurrence type repository contract for Academic_RecurrenceType, holding the
 * given WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicRecurrenceTypeRepo : IAcademicRecurrenceTypeRepo<Academic_RecurrenceType>
    {
        private readonly WorkflowContext _context;

        public AcademicRecurrenceTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
